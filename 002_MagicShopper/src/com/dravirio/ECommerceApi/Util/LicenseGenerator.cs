/*
 * Builds license keys as DIVIDER-delimited plain text encrypted with Gateway, reads them back into
 * License objects, and writes keys to the web application's license file. Each key holds type,
 * start date, end date and domain, with lite keys adding a PRODUCTS_ALLOWED name and limit pair.
 * readLicense decrypts, splits with StringTokenizer and reads parts by position.
 */
using System;
using System.Text;
using System.IO;
using MagicShopper.libraryUtil;
using com.dravirio.ECommerceApi.Constants;

namespace com.dravirio.ECommerceApi.Util
{
	/// <summary>
	/// Summary description for LicenseGenerator.
	/// </summary>
	public class LicenseGenerator
	{
		public static string DIVIDER                = "|||";
		/// <summary>
		/// Written as both dates of full and lite keys.
		/// </summary>
		public static DateTime UNDEFINED_DATETIME   = new DateTime(1900,1,1,0,0,0);
		public static int LITE_LICENSE_PRODUCT_LIMIT = 5;
		public static int TRIAL_LENGTH               = 30; 
		
		public LicenseGenerator()
		{
			
		}
		
		public static string createFullLicense(string source)
		{
			
			StringBuilder buffer = new StringBuilder();
			
			// Example for source "abc": "|||0|||D|||D|||abc|||", where D is the long date string
			// of UNDEFINED_DATETIME; StringTokenizer drops the outer dividers, leaving four parts.
			buffer.Append(DIVIDER);
			
			buffer.Append(License.UNLIMITED_LICENSE);
			
			buffer.Append(DIVIDER);
			
			buffer.Append(UNDEFINED_DATETIME.ToLongDateString());
			
			buffer.Append(DIVIDER);
			
			buffer.Append(UNDEFINED_DATETIME.ToLongDateString());
			
			buffer.Append(DIVIDER);
			
			buffer.Append(source);
			
			buffer.Append(DIVIDER);
			
			return Gateway.encode(buffer.ToString());
		}
		
		public static string createTrialLicense(string source)
		{
			StringBuilder buffer = new StringBuilder();
			
			buffer.Append(DIVIDER);
			
			buffer.Append(License.TRIAL_LICENSE);
			
			buffer.Append(DIVIDER);
			
			buffer.Append(System.DateTime.Today.ToLongDateString());
			
			buffer.Append(DIVIDER);
			
			// The trial ends 30 days after the day the key is created.
			buffer.Append(System.DateTime.Today.AddDays(30).ToLongDateString());
			
			buffer.Append(DIVIDER);
			
			buffer.Append(source);
			
			buffer.Append(DIVIDER);

			return Gateway.encode(buffer.ToString());
		}
		
		public static string createLiteLicense(string source)
		{
			StringBuilder buffer = new StringBuilder();
			
			buffer.Append(DIVIDER);
			
			buffer.Append(License.PRODUCT_LIMIT_LICENSE);
			
			buffer.Append(DIVIDER);
			
			buffer.Append(UNDEFINED_DATETIME.ToLongDateString());
			
			buffer.Append(DIVIDER);
			
			buffer.Append(UNDEFINED_DATETIME.ToLongDateString());
			
			buffer.Append(DIVIDER);
			
			buffer.Append(source);
			
			buffer.Append(DIVIDER);
			
			buffer.Append(License.PRODUCTS_ALLOWED);
			
			buffer.Append(DIVIDER);
			
			buffer.Append(LITE_LICENSE_PRODUCT_LIMIT);
			
			buffer.Append(DIVIDER);
			
			return Gateway.encode(buffer.ToString());
		}
		
		public static License readLicense(string enclicense)
		{
			string license                = Gateway.decode(enclicense);
			
			StringTokenizer st            = new StringTokenizer(license, DIVIDER);
			
			string[] parts                = st.getTokens();

			// Positions follow the create methods: 0 type, 1 start, 2 end, 3 domain; the lite name
			// and limit at 4 and 5 are not read.
			int licenseType               = int.Parse(parts[0]);
			
			License lic                   = new License(licenseType, parts[3]);
			
			// Dates were written with ToLongDateString and DateTime.Parse reads them with the
			// current culture.
			lic.startDate                 = System.DateTime.Parse(parts[1]);
			lic.endDate                   = System.DateTime.Parse(parts[2]);
			
			if(licenseType == License.PRODUCT_LIMIT_LICENSE)
			{
				// The limit set here is LITE_LICENSE_PRODUCT_LIMIT, not the value stored in the
				// key.
				lic.setParam(License.PRODUCTS_ALLOWED,LITE_LICENSE_PRODUCT_LIMIT.ToString());
			}
			
			return lic;
		}
		
		public static void createTrialLicenseFile(string domainName)
		{
			// An empty domain writes no file.
			if(domainName.Length == 0 || domainName.Equals(""))
			{
				return;
			}
			
			string trialLicenseKey = createTrialLicense(domainName);
			// Needs a current HTTP request to map the path; File.CreateText replaces any existing
			// license file.
			StreamWriter file = File.CreateText(System.Web.HttpContext.Current.Server.MapPath(ECommConstant.LICENSE_FILE));
			file.Write(trialLicenseKey);
			file.Flush();		
			file.Close();
		}
		
		public static void createUnlimitedLicenseFile(string licenseKey)
		{
			StreamWriter file = File.CreateText(System.Web.HttpContext.Current.Server.MapPath(ECommConstant.LICENSE_FILE));
			// The key is written as given, without decoding or checking it.
			file.Write(licenseKey);
			file.Flush();		
			file.Close();
		}
	}
}
