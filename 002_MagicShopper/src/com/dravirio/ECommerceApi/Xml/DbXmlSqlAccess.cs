/*
 * Loads the XML query catalogue at ECommConstant.XMLDB_PATH once per instance and returns SQL
 * statements or doc text by query name through XPath lookups under queryList, split into write and
 * read entries.
 */
using System;
using System.Xml;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.ECommException;

namespace com.dravirio.ECommerceApi.Xml
{
	public class DbXmlSqlAccess
	{
		private XmlDocument _xmlDoc;
		private XmlUtil _xmlUtil;
		
		public DbXmlSqlAccess()
		{
			_xmlDoc = new XmlDocument();
			
			try
			{
				// A missing file or malformed XML is rethrown as ECommDBXmlException wrapping the
				// original.
				_xmlDoc.Load(ECommConstant.XMLDB_PATH);
			}
			catch(Exception e)
			{
				throw new ECommDBXmlException("Error happened trying to read DB XML Config", e);
			}
			
			_xmlUtil = new XmlUtil();
		}

		
		public string queryWriteGet(string queryName)
		{
			String xPath;
			
			xPath = "queryList/write[queryName='" + queryName + "']/sqlStatement";
			
			XmlNode node = _xmlUtil.runXPath(_xmlDoc, xPath);
			
			// Returns the matched node's text content.
			return node.InnerText;
		}
		
		public string docWriteGet(string queryName)
		{
			String xPath;
			
			xPath = "queryList/write[queryName='" + queryName + "']/doc";
			
			XmlNode node = _xmlUtil.runXPath(_xmlDoc, xPath);
			
			return node.InnerText;
		}
		
		public string queryReadGet(string queryName)
		{
			String xPath;
			
			xPath = "queryList/read[queryName='" + queryName + "']/sqlStatement";
			
			XmlNode node = _xmlUtil.runXPath(_xmlDoc, xPath);
			
			return node.InnerText;
		}
		
		
		public XmlDocument xmlDoc
		{
			get
			{
				return _xmlDoc;
			}
		}
		
	}
}
