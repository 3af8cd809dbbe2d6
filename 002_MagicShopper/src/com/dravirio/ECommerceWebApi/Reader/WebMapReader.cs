/*
 * Loads an XML mapping document from ECommConstant.WEB_MAP_PATH when constructed, then answers
 * each mapGet call by running an XPath over its forward entries and returning the text of the
 * matching path.
 */
namespace com.dravirio.ECommerceWebApi.Reader{
	using System.Xml;

	using com.dravirio.ECommerceApi.Constants;

	using com.dravirio.ECommerceApi.Util;

	

	public class WebMapReader{



		private XmlDocument configuration;

		public string webmap = ECommConstant.UNDEFINED_STRING;

		private XmlUtil _xmlUtil;



		public WebMapReader(){

			configuration = new XmlDocument();

			configuration.Load(ECommConstant.WEB_MAP_PATH);			

			_xmlUtil = new XmlUtil();

		}





		public string mapGet(string map){

		

			XmlNode node = 		_xmlUtil.runXPath(configuration, "webMapping/forward[name='" + map + "']/path");

			return node.InnerText;

		}



	}		

}
