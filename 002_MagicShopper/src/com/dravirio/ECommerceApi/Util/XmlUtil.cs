/*
 * Wraps XPath selection on XmlDocument: runXPath returns the first matching node or null, and the
 * static variant returns every match as a node list.
 */
using System.Xml;

namespace com.dravirio.ECommerceApi.Util
{
	public class XmlUtil
	{
		public XmlUtil()
		{
		}

		public XmlNode runXPath(XmlDocument xmlDoc, string xpathQuery)
		{
			XmlNode node= xmlDoc.SelectSingleNode(xpathQuery);
			return node;
		}

		public static XmlNodeList runXPathSelectMultipleNodes(XmlDocument xmlDoc, string xpathQuery)
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes(xpathQuery);
			return nodeList;
		}
	}
}
