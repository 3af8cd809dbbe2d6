/*
 * Holds one decoded license: its type code, domain, validity dates and named string parameters, as
 * filled by LicenseGenerator.readLicense.
 */
using System;
using System.Collections;

namespace com.dravirio.ECommerceApi.Util
{
	/// <summary>
	/// Summary description for License.
	/// </summary>
	public class License
	{

		
		/// <summary>
		/// Type codes written into and read back from license keys; PRODUCT_LIMIT_LICENSE is the
		/// one readLicense gives a PRODUCTS_ALLOWED parameter.
		/// </summary>
		public static int UNLIMITED_LICENSE = 0;
		public static int TRIAL_LICENSE     = 1;
		public static int PRODUCT_LIMIT_LICENSE = 2;
		
		public static string PRODUCTS_ALLOWED = "productsAllowed";
		
		
		private int _licenseType;
		/// <summary>
		/// Both dates stay DateTime.MinValue until set.
		/// </summary>
		private DateTime _startDate;
		private DateTime _endDate;
		private string _domainUrl;
		private Hashtable _parameters;
		
		public License(int licenseType, string domainUrl)
		{
			_licenseType = licenseType;
			_domainUrl = domainUrl;
			_parameters = new Hashtable();
		}
		
		public int licenseType
		{
			get
			{
				return _licenseType;
			}
		}
		
		public string domainUrl
		{
			get
			{
				return _domainUrl;
			}
		}
		
		public DateTime startDate
		{
			get
			{
				return _startDate;
			}
			
			set
			{
				_startDate = value;
			}
		}
		
		public DateTime endDate
		{
			get
			{
				return _endDate;
			}
			
			set
			{
				_endDate = value;
			}
		}
		
		public Hashtable parameters
		{
			get
			{
				return _parameters;
			}
			
			set
			{
				_parameters = value;
			}
		}
		
		public void setParam(String key, String value)
		{
			// Hashtable.Add throws ArgumentException if the key is already present, so each
			// parameter can be set once per table; getParam returns null for an absent key.
			_parameters.Add(key,value);
		}
		
		public string getParam(String key)
		{
			return (string)_parameters[key];
		}
	}
}
