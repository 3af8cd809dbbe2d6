/*
 * Reads a license key from a file, found through the current HTTP request's server path, decodes
 * it with LicenseGenerator and answers questions about it. The constructor does the first read,
 * and validateLicense retries it on each call while the last read failed with an IOException. The
 * decoded license type is then turned into one of the public status codes. Trial checks count
 * whole days from the license start date against LicenseGenerator.TRIAL_LENGTH. The product-limit
 * check compares the license's allowed-product count with the product count from the business
 * manager.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Web;

using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;

namespace com.dravirio.ECommerceApi.Util
{
    /// <summary>
    /// Summary description for LicenseManager.
    /// 
    /// This class manages the license. It will give out information on type of
    /// license, number of trial days left etc.
    /// </summary>
    public class LicenseManager
    {
        /// <summary>
        /// Holds the license from the last successful read; each successful readLicense replaces
        /// it.
        /// </summary>
        private License _license;

        public int LICENSE_NOTFOUND = -1;
	    public int VALID_LICENSE = 1;
	    public int TRIAL_LICENSE = 2;
	    public int TRIAL_LICENSE_EXPIRED = 3;
	    public int INVALID_LICENSE = 1;
        /// <summary>
        /// Set when reading the file threw an IOException, so that validateLicense rereads the file
        /// on every call until a read succeeds.
        /// </summary>
        public bool _licenseNotFound = false;

        public LicenseManager()
        {
            readLicense();
        }

        public int validateLicense()
        {
            if (_licenseNotFound == true)
                readLicense();

            if (_licenseNotFound == true)
                return LICENSE_NOTFOUND;

            if (_license.licenseType == License.TRIAL_LICENSE)
                return TRIAL_LICENSE;

            if (_license.licenseType == License.UNLIMITED_LICENSE || _license.licenseType == License.PRODUCT_LIMIT_LICENSE)
                return VALID_LICENSE;

            else
                return INVALID_LICENSE;
        }

        public DateTime licenseStartTime()
        {
            return _license.startDate;
        }

        public DateTime licenseEndTime()
        {
            return _license.endDate;
        }

        /*
         * This function will check the state of license.
         */ 
        public bool validTrial()
        {
            DateTime startTime = licenseStartTime();
            if (startTime == ECommConstant.UNDEFINED_DATETIME)
                return false;

            // Example: if TRIAL_LENGTH were 30 and the start date ten days before today, (Today -
            // start).Days is 10 and 20 days remain, so the trial is valid; on day 30 the result
            // reaches 0 and the trial is rejected.
            int daysRemaining = (LicenseGenerator.TRIAL_LENGTH - (DateTime.Today - startTime).Days);
            if (daysRemaining <= 0)
                return false;
            else
                return true;
        }

        /*
         * This method is called to find number of trial days 
         * left on the license.
         */
        public int trialLicenseDaysRemaining()
        {
            // Unlike validTrial, this skips the undefined-start-date check and returns zero or a
            // negative number once the trial has run out.
            return (LicenseGenerator.TRIAL_LENGTH - (DateTime.Today - licenseStartTime()).Days);
        }

        /*
         * This method reads the license key from the license file.
         */ 
        private void readLicense()
        {
            try
            {
                // HttpContext.Current must be set, so this only works while a request is being
                // handled.
                StreamReader sr = File.OpenText(HttpContext.Current.Server.MapPath(ECommConstant.LICENSE_FILE));
                string sLicenseKey = sr.ReadToEnd();
                sr.Close();

                // Only an IOException is caught, so any other exception from opening the file or
                // decoding the key reaches the caller, including the constructor.
                _license = LicenseGenerator.readLicense(sLicenseKey);
                _licenseNotFound = false;
            }
            catch (IOException)
            {       // If the file is not found, this block gets executed
                _licenseNotFound = true;
            }
        }

        public bool match(String domain, String key)
        {
            // Decodes the key passed in rather than the loaded license; a key is accepted when its
            // domain matches or when it is any trial key.
            License license = LicenseGenerator.readLicense(key);

            if (license.domainUrl.Equals(domain))
                return true;
            
            if (license.licenseType == License.TRIAL_LICENSE)
                return true;
            
            return false;
        }

        public bool checkValidLiteLicense()
        {
            // Only product-limited licenses are capped; every other license type passes.
            if (_license.licenseType != License.PRODUCT_LIMIT_LICENSE)
                return true;

            int allowedProducts = int.Parse(_license.getParam(License.PRODUCTS_ALLOWED));
            int productCount = SingletonFactory.BusinessManager.countProducts();

            // The count must stay strictly below the limit, so with 10 products allowed, a shop
            // that already has 10 fails.
            if (productCount < allowedProducts)
                return true;

            return false;
        }
    }
}
