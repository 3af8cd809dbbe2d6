/*
 * Reads a date-time format string once, when constructed, from the text of the
 * config/datetime/format node in the XML configuration at a fixed path, and exposes it read-only
 * through Format.
 */
using System;
using System.Xml;

namespace MagicShopper.managers
{

	public class DateTimeManager
	{
        private XmlDocument configuration;
        private string _format;

         public DateTimeManager()
        {
            try
            {
                configuration = new XmlDocument();
                configuration.Load(com.dravirio.ECommerceApi.Constants.ECommConstant.INTERNAL_CONFIG_PATH);
                com.dravirio.ECommerceApi.Util.XmlUtil xu = new com.dravirio.ECommerceApi.Util.XmlUtil();
                XmlNode node = xu.runXPath(configuration, "config/datetime/format");
                _format = node.InnerText;
            }
            catch (Exception e)
            {
                // Any error while loading or querying surfaces as this one exception type, with
                // the original error kept as its cause.
                throw new MagicShopper.exceptions.ConfigurationException("Could not load datetime config", e);
            }
        }

        public string Format
        {
            get
            {
                return _format;
            }
        }

	}
}
