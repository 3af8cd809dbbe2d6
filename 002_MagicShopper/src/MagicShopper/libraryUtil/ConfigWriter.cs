/*
 * Writes the shop's settings file at ECommConstant.CONFIG_PATH. writeXml first truncates the file
 * so it holds only an empty configList root. It then reloads that file into the shared
 * configuration document and appends one config element built by createChild. Any earlier contents
 * are lost on each call.
 */
using com.dravirio.ECommerceApi.Constants;
using System.Web;
using System.Xml;
using System.Data.SqlClient;
using System.Collections;
using com.dravirio.ECommerceApi.Util;

namespace MagicShopper.libraryUtil
{
	/// <summary>
	/// Summary description for ConfigWriter.
	/// </summary>
	public class ConfigWriter
	{		
		private XmlDocument configuration;
		public XmlUtil _xmlUtil;
		public string _dbStr=ECommConstant.UNDEFINED_STRING;
		private string filename;
		public ConfigWriter()
		{
			
			configuration = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched when the freshly
			// written file is loaded back.
			configuration.XmlResolver = null;
			filename = ECommConstant.CONFIG_PATH;
			
		}

		public void writeXml(Hashtable table, Hashtable optionChecked)
		{
			XmlTextWriter writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8);
			writer.Formatting = Formatting.Indented;

			writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
			writer.WriteStartElement("configList");			
			// Close ends the still-open configList element, leaving an empty root that Load can
			// parse.
			writer.Close();

			configuration.Load(filename);

			XmlNode root = configuration.DocumentElement;
			XmlElement child = createChild(table,"config",optionChecked);
			root.AppendChild(child);
			configuration.Save(filename);
		}


		/// <summary>
		/// Each table entry becomes a child element named after its key, with the value's text as
		/// content. Keys that are not valid XML names make CreateElement throw. Child order follows
		/// Hashtable enumeration, so it is unspecified.
		/// </summary>
		public XmlElement createChild(Hashtable table,string parent, Hashtable optionChecked)
		{

			XmlElement addnewChild = configuration.CreateElement(parent);
			IDictionaryEnumerator dict=table.GetEnumerator();
			while (dict.MoveNext())
			{
				XmlElement xmlNode = configuration.CreateElement(dict.Key.ToString());	
				IDictionaryEnumerator optionEnumer=optionChecked.GetEnumerator();
				while(optionEnumer.MoveNext()){
					// Keys are compared as strings, so a key of 5 in one table matches "5" in the
					// other. Only key presence in optionChecked matters, not its value.
					if (optionEnumer.Key.ToString()==dict.Key.ToString())
					{
						xmlNode.SetAttribute("check","true");
						break;
					}
				} 
				xmlNode.InnerText = dict.Value.ToString();
				addnewChild.AppendChild(xmlNode);
			}

			return addnewChild;
		}
	}
}
