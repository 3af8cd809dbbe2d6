using System;
using System.Xml;
using System.Collections;
using System.IO;

using MagicShopper.exceptions;
using com.dravirio.ECommerceApi.Util;

namespace MagicShopper.libraryUtil
{
	/// <summary>
	/// Constructs and builds the configuration file from settings on page
	/// </summary>
	public class XmlFileWriter
	{
		#region Local Variables
		private XmlDocument _doc;
		private XmlUtil _xmlUtil;
		private String _filename;
		private String _rootname;
		private bool _replaceContents;
		#endregion

		/// <summary>
		/// Copies any existing file to a ".temp" backup first so rollback can restore it. With
		/// replaceContents the file is overwritten with an empty root element before loading.
		/// </summary>
		public XmlFileWriter(String fileName, String rootName, bool replaceContents)
		{
			try
			{
				// Create a backup of the current file if it exists
				if (File.Exists(fileName))
				{
					File.Copy(fileName, fileName+".temp", true);
				}			

				_doc = new XmlDocument();
				// No resolver, so loading never fetches external DTDs or entities.
				_doc.XmlResolver = null;
				_filename = fileName;
				_rootname = rootName;
				_replaceContents = replaceContents;

				if (replaceContents)
				{
					XmlTextWriter textWriter = new XmlTextWriter(_filename, System.Text.Encoding.UTF8);

					//for better looking
					textWriter.Formatting = Formatting.Indented;
					textWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
					textWriter.WriteStartElement(_rootname);
					textWriter.Close();
				}

				_doc.Load(_filename);
			}
			catch (Exception e)
			{
				throw new ConfigurationException("Failed to initialise xml writer", e);
			}
		}

		public void addXmlElement(String nodeName, Hashtable attributes, String nodeValue)
		{
			try
			{
				XmlElement node = _doc.CreateElement(nodeName);
				// Appends under the document root, so the root element must exist.
				node.InnerText = nodeValue;

				if (attributes!=null)
				{
					IDictionaryEnumerator enumerator = attributes.GetEnumerator();
					while(enumerator.MoveNext())
					{
						// Get Key and value for each<li> element
						String key = enumerator.Key.ToString();
						String value = enumerator.Value.ToString();

						// Set the attribute based on the enumerator
						node.SetAttribute(key,value); 
					}
				}

				_doc.DocumentElement.AppendChild(node);

				
			}
			catch (Exception e)
			{
				throw new ConfigurationException("Failed to add xml node" + nodeName, e);
			}
		}

		public void addXmlElement(String xpathToParent, String nodeName, Hashtable attributes)
		{
			// Create node in xml file
			try
			{
				//create the element and add to main element
				XmlElement node = _doc.CreateElement(nodeName);

				_xmlUtil = new XmlUtil();
				if (xpathToParent==null)
				{
					if (attributes!=null)
					{
						IDictionaryEnumerator enumerator = attributes.GetEnumerator();
						while(enumerator.MoveNext())
						{
							// Get Key and value for each<li> element
							String key = enumerator.Key.ToString();
							String value = enumerator.Value.ToString();

							// Set the attribute based on the enumerator
							node.SetAttribute(key,value); 
						}
					}

					_doc.DocumentElement.AppendChild(node);
				}
				else
				{
					// Find parentNode in document using xpatchToParent
					XmlElement parentNode = (XmlElement)_xmlUtil.runXPath(_doc, xpathToParent);

					if (attributes!=null)
					{
						IDictionaryEnumerator enumerator = attributes.GetEnumerator();
						while(enumerator.MoveNext())
						{
							// Get Key and value for each<li> element
							String key = enumerator.Key.ToString();
							String value = enumerator.Value.ToString();

							// Set the attribute based on the enumerator
							node.SetAttribute(key,value); 
						}
					}

					parentNode.AppendChild(node);
				}
			}	
			catch (Exception e)
			{
				throw new ConfigurationException("Failed to add xml node" + nodeName, e);
			}
			finally
			{
				// Runs on success as well as on failure, copying the backup over the file; changes
				// made only in memory are kept until writeToFile.
				this.rollback();
			}
		}

		public void addXmlElement(String xpathToParent, String nodeName, Hashtable attributes, String nodeValue)
		{
			// Create node in xml file
			try
			{
				//create the element and add to main element
				XmlElement node = _doc.CreateElement(nodeName);

				_xmlUtil = new XmlUtil();
				// Find parentNode in document using xpatchToParent
				XmlElement parentNode = (XmlElement)_xmlUtil.runXPath(_doc, xpathToParent);

				node.InnerText = nodeValue;

				if (attributes!=null)
				{
					IDictionaryEnumerator enumerator = attributes.GetEnumerator();
					while(enumerator.MoveNext())
					{
						// Get Key and value for each<li> element
						String key = enumerator.Key.ToString();
						String value = enumerator.Value.ToString();

						// Set the attribute based on the enumerator
						node.SetAttribute(key,value); 
					}
				}

				parentNode.AppendChild(node);
	
			}	
			catch (Exception e)
			{
				throw new ConfigurationException("Failed to add xml node" + nodeName, e);
			}
		}

		public void addXmlElement(String xpathToParent, String nodeName, String attName, String attValue, String nodeValue)
		{
			// Create node in xml file
			try
			{
				//create the element and add to main element
				XmlElement node = _doc.CreateElement(nodeName);

				_xmlUtil = new XmlUtil();
				// Find parentNode in document using xpatchToParent
				XmlElement parentNode = (XmlElement)_xmlUtil.runXPath(_doc, xpathToParent);

				node.InnerText = nodeValue;

				// The attribute is set only when both name and value are given.
				if ((attName!=null) && (attValue!=null))
				{
					node.SetAttribute(attName,attValue); 
				}


				parentNode.AppendChild(node);
	
			}	
			catch (Exception e)
			{
				throw new ConfigurationException("Failed to add xml node" + nodeName, e);
			}
		}

		public void modifyXmlElement(String xpathToParent, String nodeName, String newValue)
		{
			try
			{
				_xmlUtil = new XmlUtil();
				// Find the node to update
				XmlNode currentNode = _xmlUtil.runXPath(_doc, xpathToParent+"/"+nodeName);

				// Modifying means removing the node and appending a new one without attributes, so
				// it moves to the end of its parent and loses any attributes it had.
				currentNode.ParentNode.RemoveChild(currentNode);
				addXmlElement(xpathToParent,nodeName,null,newValue);

			}

			catch(Exception e)
			{
				throw new ConfigurationException("Failed to modify xml node"+nodeName, e);
			}
		}


		/// <summary>
		/// Both branches end by saving the in-memory document over the file, which replaces
		/// whatever the root skeleton wrote first.
		/// </summary>
		public void writeToFile()
		{
			try
			{
				if (_replaceContents)
				{
					_doc.Save(_filename);
				}
				else
				{
					// Write the based config file to disk
					XmlTextWriter textWriter = new XmlTextWriter(_filename, System.Text.Encoding.UTF8);

					//for better looking
					textWriter.Formatting = Formatting.Indented;
					textWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
					textWriter.WriteStartElement(_rootname);
					textWriter.Close();
					_doc.Save(_filename);
				}
			}

			catch (Exception e)
			{
				throw new ConfigurationException("Failed to write configuration to file", e);
			}
		}

		/// <summary>
		/// Does nothing when no backup was made, which is the case when the file did not exist at
		/// construction.
		/// </summary>
		public void rollback()
		{
			// Restore file if a temporary backup exists
			if (_filename!=null && File.Exists(_filename+".temp")) 
			{
				File.Copy(_filename+".temp", _filename , true);
			}
		}

	}
}
