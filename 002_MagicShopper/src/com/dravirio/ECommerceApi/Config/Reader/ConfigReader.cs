/*
 * Loads the shop's XML settings file once and caches every setting up front. The constructor calls
 * initializeConfiguration, which runs each private *Read method and stores its result in the
 * _config hashtable under an int key. Each public getter casts that cached entry back to its type.
 * A required node that is missing raises ConfigurationException while the reader is being built.
 * Text that cannot be parsed raises a parse exception at the same point. Shipping rules are
 * gathered into one ShippingTypes object, and payment types into a Hashtable.
 */
using System;
using System.Xml;
using MagicShopper.exceptions;
using System.Collections;
using MagicShopper.objects;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Util;
namespace com.dravirio.ECommerceApi.Config.Reader
{
	/// <summary>
	/// Summary description for CConfigReader.
	/// </summary>
	public class ConfigReader
	{
		
		/// <summary>
		/// Kept after loading, because rootGet and getSelectedPaymentType query it again on every
		/// call rather than using the cache.
		/// </summary>
		private XmlDocument configuration;
		public XmlUtil _xmlUtil;
		/// <summary>
		/// Values are boxed as object, so each getter's cast must match the type stored by the
		/// matching Read method. Otherwise the getter throws InvalidCastException.
		/// </summary>
		private Hashtable _config;
		public string _dbStr=ECommConstant.UNDEFINED_STRING;
		/// <summary>
		/// Arbitrary key numbers for _config. They only need to be distinct from each other.
		/// </summary>
		private int DBSTR=1, 
			CAT_IMG_DIR=2,
			SUB_CAT_IMG_DIR=3,
			PROD_IMG_DIR=4,
			THUMB_WIDTH=5,
			THUMB_HEIGHT=6,
			MENU_FOLDER=7,
			PAYPAL_EMAIL=8,
			PAYPAL_ONOFF=9,
			SEARCH_RESULTS_PER_PAGE=10,
			SEARCH_RESULTS_COLUMNS=11,
			SHIPPING_OPTION=12,
			SHIPPING_VALUE=13,
			SHIPPING_DATA=14,
			MAIL_SERVER=16,
			CONFIRM_EMAIL=17,
			USERNAME=18,
			PASSWORD=19,
			DOMAINURL=20,
			PAYMENT_TYPES=21;

		public ConfigReader()
		{
			initializeConfiguration();
		}

		/// <summary>
		/// Calling this again reloads the file, and a new Hashtable replaces the old one. This
		/// matters because Hashtable.Add throws on a duplicate key.
		/// </summary>
		public void initializeConfiguration()
		{
			configuration = new XmlDocument();
			// External DTDs and entities in the settings file are not resolved.
			configuration.XmlResolver = null;
			configuration.Load (ECommConstant.CONFIG_PATH);
			_xmlUtil=new XmlUtil();

			_config=new Hashtable();
			_config.Clear();
			// Reads run in this order, and the first one that throws stops the rest, so later
			// settings stay unread.
			_config.Add(DBSTR,dbStrRead());
			_config.Add(CAT_IMG_DIR,categoryImageDirRead());
			_config.Add(SUB_CAT_IMG_DIR,subCategoryImageDirRead());
			_config.Add(PROD_IMG_DIR,productImageDirRead());
			_config.Add(THUMB_WIDTH,thumbNailWidthRead());
			_config.Add(THUMB_HEIGHT,thumbNailHeightRead());
			_config.Add(MENU_FOLDER,menuFolderRead());
			_config.Add(PAYPAL_EMAIL,payPalBusinessEmailRead());
			_config.Add(PAYPAL_ONOFF,payPalOnOffRead());
			_config.Add(SEARCH_RESULTS_PER_PAGE,searchResultsPerPageRead());
			_config.Add(SEARCH_RESULTS_COLUMNS,searchResultsColumnsRead());
			_config.Add(SHIPPING_DATA,shippingDataRead());
			_config.Add(MAIL_SERVER,mailServerRead());
			_config.Add(CONFIRM_EMAIL,confirmEmailRead());
			_config.Add(USERNAME,usernameRead());
			_config.Add(PASSWORD,passwordRead());
			_config.Add(DOMAINURL,domainUrlRead());
			_config.Add(PAYMENT_TYPES,paymentTypeRead());

		}

		//DATABASE CONNECTION STRING
		private string dbStrRead()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/dbStr");
			// A missing node is reported with its XPath, so the message names the exact element to
			// add to the file.
			if(node == null) {
				throw new ConfigurationException("Configuration Value missing :[config/dbStr]");
			}
			return node.InnerText;
		}
		
		public string dbStrGet()
		{
			return (string)_config[DBSTR];
		}

		//ROOT NODE
		public XmlNode rootGet()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config");
			if(node == null) {
				throw new ConfigurationException("Configuration Value missing :[config]");
			}
			return node;
		}

		// CATEGORY IMAGE DIRECTORY
		private string categoryImageDirRead()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/categoryImageDir");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/categoryImageDir]");
			}
			return node.InnerText;
		}
	
		public string categoryImageDirGet()
		{
			return (string)_config[CAT_IMG_DIR];
		}

		// SUB-CATEGORY IMAGE DIRECTORY
		private string subCategoryImageDirRead()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/subCategoryImageDir");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/subCategoryImageDir]");
			}
			return node.InnerText;
		}

		public string subCategoryImageDirGet()
		{
			return (string)_config[SUB_CAT_IMG_DIR];
		}

		// PRODUCT IMAGE DIRECTORY
		private string productImageDirRead()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/productImageDir");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/productImageDir]");
			}
			return node.InnerText;
		}

		public string productImageDirGet()
		{
			return (string)_config[PROD_IMG_DIR];
		}

		// THUMBNAIL WIDTH
		public int thumbNailWidthRead()
		{
			int result;
			XmlNode node=_xmlUtil.runXPath(configuration,"config/thumbNailWidth");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/thumbNailWidth]");
			}
			// int.Parse rejects text that is not a plain integer. For example, "120" gives 120,
			// while "120px" or an empty element throws FormatException.
			result=int.Parse(node.InnerText);
			return result;
		}

		public int thumbNailWidthGet()
		{
			return (int)_config[THUMB_WIDTH];
		}
		
		// THUMBNAIL HEIGHT
		public int thumbNailHeightRead()
		{
			int result;
			XmlNode node=_xmlUtil.runXPath(configuration,"config/thumbNailHeight");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/thumbNailHeight]");
			}
			result=int.Parse(node.InnerText);
			return result;
		}

		public int thumbNailHeightGet()
		{
			return (int)_config[THUMB_HEIGHT];
		}

		// MENU FOLDER
		private string menuFolderRead()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/menuFolder");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/menuFolder]");
			}
			return node.InnerText;
		}
		public string domainUrlGet()
		{
		
			return (string)_config[DOMAINURL];
		}
		private string domainUrlRead()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/domainUrl");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/domainUrl]");
			}
			return node.InnerText;
		}
		public string menuFolderGet()
		{
			return (string)_config[MENU_FOLDER];
		}
		
		//PAYPAL BUSINESS EMAIL
		private string payPalBusinessEmailRead()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/payPalBusinessEmail");
			return node.InnerText;
		}

		public string payPalBusinessEmail()
		{
			return (string)_config[PAYPAL_EMAIL];
		}

		//PAYPAL ON-OFF
		private bool payPalOnOffRead()
		{
			bool result;
			XmlNode node=_xmlUtil.runXPath(configuration,"config/payPalOnOff");
			// The comparison is case-sensitive. Only the exact text "on" enables the setting, so
			// "On" or "yes" yields false.
			if(node.InnerText.Equals("on"))result=true;else result=false;
			return result;
		}
		
		public bool payPalOnOff()
		{
			return (bool)_config[PAYPAL_ONOFF];
		}

		//SEARCH RESULT PER PAGE
		private int searchResultsPerPageRead()
		{
			int result;
			XmlNode node=_xmlUtil.runXPath(configuration,"config/searchResultsPerPage");
			result=int.Parse(node.InnerText);
			return result;
		}
		public int searchResultsPerPage()
		{
			return (int)_config[SEARCH_RESULTS_PER_PAGE];
		}
		private int searchResultsColumnsRead()
		{
			int result;
			XmlNode node=_xmlUtil.runXPath(configuration,"config/searchResultsColumns");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/searchResultsColumns]");
			}
			result=int.Parse(node.InnerText);
			return result;
		}
		public int searchResultsColumns()
		{
			return (int)_config[SEARCH_RESULTS_COLUMNS];
		}
		public int fixedShippingOption()
		{
			return (int)_config[SHIPPING_OPTION];
		}
		public string fixedShippingValue(int value)
		{
			return (string)_config[SHIPPING_VALUE];
		}
		private XmlNode fixedShippingValueRead(int value)
		{
			// The option index is appended to the path. For example, a value of 2 queries
			// config/shippingRule/ship2, whose text is used as that option's name.
			XmlNode node=_xmlUtil.runXPath(configuration,"config/shippingRule/ship"+value);
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/shippingRule/ship"+value+"]");
			}
			return node;
		}
		/// <summary>
		/// Scans the node's attributes in order and returns true at the first one whose name and
		/// value both match exactly. It returns false if none match or the node has no attributes.
		/// </summary>
		private bool checkForAttribute(string attributeName, string attributeValue, XmlNode node){
			XmlAttributeCollection attribute=node.Attributes;
			IEnumerator enumer=attribute.GetEnumerator();
			while(enumer.MoveNext()){
				XmlAttribute attr=(XmlAttribute)enumer.Current;
				if (attr.Name.Equals(attributeName) && attr.Value.Equals(attributeValue)){
					return true;
				}
				
			}
			return false; 
		}
		/// <summary>
		/// Builds a ShippingTypes object for four shipping options, indexed 0 to 3. For each option
		/// it reads a name, a fixed-charge free-after amount, and a percentage with its free-after
		/// amount. It also reads a table of range rows per option, plus the selected method. Every
		/// referenced node must exist, or construction fails.
		/// </summary>
		private ShippingTypes shippingDataRead()
		{
			ShippingTypes sTypes=new ShippingTypes();

			// For fixed shipping charge
			for (int i=0; i<4;i++){
				XmlNode node=fixedShippingValueRead(i);
				// Only the presence of a check attribute is tested, not its value. This matches
				// ConfigWriter, which writes check="true" on selected entries. Unchecked options
				// still get their name stored, without a check flag.
				if (node.Attributes["check"] !=null){
					switch (i){
						case 0:
							sTypes.addShippingNames(0,node.InnerText);
							sTypes.addShippingCheck(0,true);
							break;
						case 1:
							sTypes.addShippingNames(1,node.InnerText);
							sTypes.addShippingCheck(1,true);
							break;
						case 2:
							sTypes.addShippingNames(2,node.InnerText);
							sTypes.addShippingCheck(2,true);
							break;
						case 3:
							sTypes.addShippingNames(3,node.InnerText);
							sTypes.addShippingCheck(3,true);
							break;
					}
						
				}else{
				switch(i){
					case 0:
						sTypes.addShippingNames(0,node.InnerText);
						break;
					case 1:
						sTypes.addShippingNames(1,node.InnerText);
						break;
					case 2:
						sTypes.addShippingNames(2,node.InnerText);
						break;
					case 3:
						sTypes.addShippingNames(3,node.InnerText);
						break;
				}
				}
			}
			for(int i=0;i<4;i++){	
				// The free-after amount is read from a separate branch:
				// config/shippingRule/fixedShipping/ship{i}/freeAfter.
				sTypes.addfixedShippingFA(i,fixedShippingFreeAfterRead(i));
			}
			// For Percentage shipping charge
			for(int i=0;i<4;i++){	
				sTypes.addPercentageShipping(i,percentageShippingRead(i));
				sTypes.addPercentageShippingFA(i,percentageShippingFreeAfterRead(i));
			}
			// For Range shipping Charge
			for (int i=0; i<4;i++){
				// Each of the four options needs ECommConstant.MAX_RANGE_SHIPPING_OPTIONS rows.
				// For example, i=1 and j=0 reads ship1/option0, which supplies @from, @to and its
				// own text as the charge.
				for(int j=0; j<ECommConstant.MAX_RANGE_SHIPPING_OPTIONS;j++){
					sTypes.addFromRangeShipping(i,j,rangeShippingOptionFromRead(i,j));
					sTypes.addToRangeShipping(i,j,rangeShippingOptionToRead(i,j));
					sTypes.addValueRangeShipping(i,j,rangeShippingOptionValueRead(i,j));
					// The free-after amount depends only on i, so the same value is stored for
					// every row j of that option.
					sTypes.addRangeShippingFA(i,j,rangeShippingFreeAfterRead(i));

				}
			}
			//For Selected Shipping
			sTypes.setShippingMethod(shippingRuleSelectedTypeRead());
			return sTypes;
		}
		private int shippingRuleSelectedTypeRead()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/shippingRule/selectedMethod");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/shippingRule/selectedMethod]");
			}
			// The selected method must be an integer, as it is parsed with int.Parse.
			int val=int.Parse(node.InnerText);
			return val;
		}
		private float fixedShippingFreeAfterRead(int option)
		{
			
			XmlNode node=_xmlUtil.runXPath(configuration,"config/shippingRule/fixedShipping/ship"+option+"/freeAfter");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/shippingRule/fixedShipping/ship "+option+"/freeAfter]");
			}
			
			
			// Double.Parse uses the current culture, so a decimal comma or point must match the
			// server's locale. For example, "49.99" becomes 49.99f after narrowing to float.
			float result=(float)(Double.Parse(node.InnerText));
			return result;
		}
		private float percentageShippingFreeAfterRead(int option)
		{
			
			XmlNode node=_xmlUtil.runXPath(configuration,"config/shippingRule/percentageShipping/ship"+option+"/freeAfter");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/shippingRule/percentageShipping/ship"+option+"/freeAfter ]");
			}
			
			
			float result=(float)(Double.Parse(node.InnerText));
			return result;
		}
		private float percentageShippingRead(int option)
		{
			
			XmlNode node=_xmlUtil.runXPath(configuration,"config/shippingRule/percentageShipping/ship"+option+"/percentage");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/shippingRule/percentageShipping/ship"+option+"/percentage]");
			}
			
			
			float result=(float)(Double.Parse(node.InnerText));
			return result;
		}
		private float rangeShippingFreeAfterRead(int type)
		{
			
			XmlNode node=_xmlUtil.runXPath(configuration,"config/shippingRule/rangeShipping/ship"+type+"/freeAfter");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/shippingRule/rangeShipping/ship"+type+"/freeAfter]");
			}
			
			float result=(float)(Double.Parse(node.InnerText));
			return result;
		}
		private float rangeShippingOptionFromRead(int type, int optionNumber)
		{
			// The path ends in @from, which selects an attribute node, and an attribute's
			// InnerText is its value. So <option0 from="0" to="50">5</option0> yields 0 here.
			XmlNode node=_xmlUtil.runXPath(configuration,"config/shippingRule/rangeShipping/ship"+type+"/option"+optionNumber+"/@from");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/shippingRule/rangeShipping/ship"+type+"/option"+optionNumber+"/@from]");
			}
			
			float result=(float)(Double.Parse(node.InnerText));
			return result;
		}
		private float rangeShippingOptionToRead(int type, int optionNumber)
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/shippingRule/rangeShipping/ship"+type+"/option"+optionNumber+"/@to");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/shippingRule/rangeShipping/ship"+type+"/option"+optionNumber+"/@to]");
			}
			
			float result=(float)(Double.Parse(node.InnerText));
			return result;
		}
		private float rangeShippingOptionValueRead(int type, int optionNumber)
		{
			// Without an attribute step, this reads the option element's text content, which is 5
			// in the same example.
			XmlNode node=_xmlUtil.runXPath(configuration,"config/shippingRule/rangeShipping/ship"+type+"/option"+optionNumber);
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/shippingRule/rangeShipping/ship"+type+"/option"+optionNumber+"]");
			}
			
			float result=(float)(Double.Parse(node.InnerText));
			return result;
		}		
		public ShippingTypes shippingData()
		{
			return (ShippingTypes)_config[SHIPPING_DATA];
		}

		private string mailServerRead()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/mail/mailServer");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/mail/mailServer ]");
			}
			return node.InnerText;
		}
		public string mailServer()
		{
			return (string)_config[MAIL_SERVER];
		}

		private string confirmEmailRead()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/mail/confirmEmail");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/mail/confirmEmail ]");
			}
			return node.InnerText;
		}

		public string confirmEmail()
		{
			return (string)_config[CONFIRM_EMAIL];
		}

		private string usernameRead()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/mail/username");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/mail/username ]");
			}
			return node.InnerText;
		}
		public string username()
		{
			return (string)_config[USERNAME];
		}

		/// <summary>
		/// Read and cached like the other mail settings, as plain text taken straight from the
		/// file.
		/// </summary>
		private string passwordRead()
		{
			XmlNode node=_xmlUtil.runXPath(configuration,"config/mail/password");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/mail/password ]");
			}
			return node.InnerText;
		}
		public string password()
		{
			return (string)_config[PASSWORD];
		}
		/// <summary>
		/// Every child of config/payment becomes one entry, with the node name as key and its text
		/// as value. For example, &lt;card&gt;true&lt;/card&gt; gives "card" → "true". Two children
		/// with the same name make Hashtable.Add throw ArgumentException. A comment node would be
		/// added under the key "#comment".
		/// </summary>
		public Hashtable paymentTypeRead()
		{
			Hashtable paymentTypes= new Hashtable();
			XmlNode node=_xmlUtil.runXPath(configuration,"config/payment");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/payment]");
			}
			IEnumerator enumer=node.ChildNodes.GetEnumerator();
			while(enumer.MoveNext()){
				XmlNode childNode=(XmlNode)enumer.Current;
					paymentTypes.Add(childNode.Name,childNode.InnerText);
			}

			return paymentTypes;
		}
		/// <summary>
		/// Unlike the cached paymentTypeRead result, this queries the loaded document on each call.
		/// It keeps only children whose text is exactly "true", so "True" or "yes" are left out. An
		/// empty payment element yields an empty table.
		/// </summary>
		public Hashtable getSelectedPaymentType()
		{
			Hashtable paymentTypes= new Hashtable();
			XmlNode node=_xmlUtil.runXPath(configuration,"config/payment");
			if (node==null){
				throw new ConfigurationException("Configuration Value missing :[config/payment ]");
			}
			IEnumerator enumer=node.ChildNodes.GetEnumerator();
			while(enumer.MoveNext()){
				XmlNode childNode=(XmlNode)enumer.Current;
				if(childNode.InnerText.Equals("true"))
					paymentTypes.Add(childNode.Name,childNode.InnerText);
			}

			return paymentTypes;
		}
		
	//end of class
	}

//end of namespace
}
