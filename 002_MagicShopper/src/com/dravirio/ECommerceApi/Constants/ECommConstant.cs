/*
 * Gathers the shop's fixed names, marker values and file locations in one place, so the UI,
 * database and caching code share the same strings. The const fields come first. The static fields
 * are filled in by the static constructor, which runs once, before any of them is first read, and
 * builds most file paths from the application's base directory. The cache classes, for example,
 * load INTERNAL_CONFIG_PATH in their constructors, so that path must be set before any cache is
 * created, which the type initializer guarantees.
 */
using System;
using System.IO;

namespace com.dravirio.ECommerceApi.Constants {
	/// <summary>
    /// Class that encapsulates the general constant values used by the ecommerceapi, as well as all 
    /// static constants for UI presentation.
	/// </summary>
    public class ECommConstant {

        /// <summary>
        /// Shipping type numbers run 1 to 4 and MAX_SHIPPING_TYPES is 4, so adding a type means
        /// adding a constant here and raising that count with it.
        /// </summary>
        public const int SHIPPING1 = 1;
        public const int SHIPPING2 = 2;
        public const int SHIPPING3 = 3;
        public const int SHIPPING4 = 4;

        public const int MAX_SHIPPING_TYPES = 4;
        public const int MAX_PAYMENT_TYPES = 4;
        public const string SHIPPINGATTRIBUTE_NAME = "check";
        public const string SHIPPINGATTRIBUTE_VALUE = "true";

        /// <summary>
        /// There are four shipping names, ship0 to ship3, matching MAX_SHIPPING_TYPES; they are
        /// numbered from 0, while SHIPPING1 to SHIPPING4 start at 1.
        /// </summary>
        public const string SHIPPINGNAME0 = "ship0";
        public const string SHIPPINGNAME1 = "ship1";
        public const string SHIPPINGNAME2 = "ship2";
        public const string SHIPPINGNAME3 = "ship3";
        public const string ON = "on";
        public const string OFF = "off";
        public const string HEADER = "header";

        public const string CHECKOUT_BT = "checkout";
        public const string DELETE_BT = "deleteFromCart";
        public const string ADD_TO_CART_BT = "addToCart";
        public const string CONTINUESHOPPING_BT = "continueShopping";
        public const string ENLARGEIMAGE_BT = "enlarge";
        public const string UPDATE_BT = "update";

        // Adding menu constants
        public const string HEADERMENU = "headerMenu";
        public const string MENUBACK = "menuBack";

        // Product Display Constants
        public const string PROD_DESC_HEADER = "prodDescHeader";
        public const string PROD_DESC_FOOTER = "prodDescFooter";
        public const string FOOTER_MENU = "footerMenu";

        // Adding Product Images
        public const string JPG_EXTENTION = ".jpg extention required";
        public const string JPG = ".jpg";
        public const string SHOP_IMG_FILE_PATH = @"..\storeImg";
        public const string CSS_FILE_PATH = @"\styles";

        // Query names in the DB XML
        public const string PRODUCT_CREATE = "PRODUCT_CREATE";
        public const string PRODUCT_UPDATE = "PRODUCT_UPDATE";
        public const string PRODUCT_DELETE = "PRODUCT_DELETE";
        public const string PRODUCT_LOOKUP = "PRODUCT_LOOKUP";
        public const string ORDERSTATUS_CREATE = "ORDERSTATUS_CREATE";
        public const string ORDERSTATUS_UPDATE = "ORDERSTATUS_UPDATE";
        public const string ORDERSTATUS_DELETE = "ORDERSTATUS_DELETE";
        public const string ORDERSTATUS_LOOKUP = "ORDERSTATUS_LOOKUP";
        /// <summary>
        /// The value, ORDERED_LOOKUP, differs from the field name; lookups use the value, so the
        /// XML query must carry that spelling.
        /// </summary>
        public const string ORDER_LOOKUP = "ORDERED_LOOKUP";

        /// <summary>
        /// These statics are assigned by the static constructor below. Files are found from the
        /// application's base directory (the web root, or a test's output folder), so they are
        /// set without an HttpContext.
        /// </summary>
        public static int UNDEFINED_INT;
        /// <summary>
        /// UNDEFINED_DATETIME is set to midnight on 1 January 1900. Like UNDEFINED_INT and
        /// UNDEFINED_FLOAT (both -1), it marks an unset value, so comparisons should use these
        /// fields rather than repeat the literals.
        /// </summary>
        public static DateTime UNDEFINED_DATETIME;
        public static String UNDEFINED_STRING;
        public static float UNDEFINED_FLOAT;
        /// <summary>
        /// DBNULL is a non-empty marker string, kept distinct from UNDEFINED_STRING, which is
        /// empty.
        /// </summary>
        public static string DBNULL;
        public static int WARRANTYCATEGORYID;
        public static string IDENTITY;
        public static string SETUPINPROGRESS;
        public static string XMLDB_PATH;
        public static string SETUPSQL;
        public static string BACKUPSQL;
        public static string BACKUPCONSTRAINTS;
        public static string DROPSQL;
        public static string AGREEMENT;
        public static string CSS_FILE_SHOPPER;
        public static string METADATA_FILE;
        public static string BACKUP_DIRECTORY;
        public static string BACKUP_FILE;
        public static int DB_BACKUP_FILE_LENGTH;
        public static string BACKUP_FILE_EXTENTION;
        public static string NUMBER_OF_BACKUP_FILES;
        public static string CSS_SHOPPER_SIDE_DIRECTORY;
        public static string METADATA_DIRECTORY;
        public static string CSS_FILE_NAME;
        public static string METADATA_FILE_NAME;
        public static string CONFIG_PATH;
        public static string INTERNAL_CONFIG_PATH;
        public static string ADMIN_MENU_PATH;
        public static string LOG_CONFIG_PATH;
        public static string WEB_MAP_PATH;
        public static string STORE_MENU_PATH;
        public static string LICENSE_FILE;
        public static string IDENTITY_GET;

        public static string CURRENCYSYMBOL;
        public static string SUCCESS;
        public static string PASSWORD_FAILED;
        public static string USER_NOT_FOUND;
        public static string CURRENTSHOPPER;
        public static string SHOPPER_ID;
        public static string MESSAGE;
        public static string TEMPHASHTABLE;
        public static string ADMIN_ID;
        public static string INT_TYPE;
        public static string STRING_TYPE;
        public static int ROWSDELETEPAGE;

        /// <summary>
        /// Set to 4 by the static constructor, matching the four range keys RANGE0 to RANGE3.
        /// </summary>
        public static int MAX_RANGE_SHIPPING_OPTIONS;

        // Shipping Rule keys and values
        public static string PERCENTAGE_SHIPPING;
        public static string PERCENTAGE;
        public static string RANGE0;
        public static string RANGE1;
        public static string RANGE2;
        public static string RANGE3;
        public static string FIXED_SHIPPING;
        public static string RANGE_SHIPPING;
        public static string FREE_AFTER;
        public static string SHIPPING_RULE;
        public static string SELECTED_METHOD;
        public static string FROM;
        public static string TO;

        public static string CURRENTORDER;
        public static string CURRENTSHOPCART;
        public static string SHOPCART;
        public static string CURRENTADMIN;
        public static string MAGICSHOPPER;
        public static string CURRENTSEARCHTEXT;

        public static string PAYMENT_UNVERIFIED;
        public static string PAYMENT_VERIFIED;
        public static string ORDER_PACKED;
        public static string ORDER_SHIPPED;
        public static string ORDER_DELIVERED;
        public static string EXCEPTION;
        public static string ADMINEXCEPTION;

        public static string CREDIT_CARD;
        public static string MONEY_ORDER;
        public static string CHEQUE;
        public static string PAYPAL;

        static ECommConstant()
        {
            // For a base directory of C:\site\, conf becomes C:\site\conf and INTERNAL_CONFIG_PATH
            // becomes C:\site\conf\internalConfig.xml.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            string conf = Path.Combine(root, "conf");

            UNDEFINED_INT = -1;
            UNDEFINED_DATETIME = new DateTime(1900, 1, 1, 0, 0, 0);
            UNDEFINED_STRING = "";
            UNDEFINED_FLOAT = -1f;
            DBNULL = "$$DBNULL$$";
            WARRANTYCATEGORYID = 6;
            IDENTITY = "identity";
            SETUPINPROGRESS = "setupInProgress";
            XMLDB_PATH = Path.Combine(conf, "queries.xml");
            SETUPSQL = Path.Combine(conf, "setup.xml");
            BACKUPSQL = Path.Combine(conf, "backup.xml");
            BACKUPCONSTRAINTS = Path.Combine(conf, "backupConstraints.xml");
            DROPSQL = Path.Combine(conf, "drop.xml");
            AGREEMENT = Path.Combine(conf, "agreement.txt");
            // Values starting with ~/ are not combined with the base directory. They stay
            // application-relative, so the code that uses them must map them to a physical path,
            // unlike CSS_FILE_SHOPPER beside them.
            CSS_SHOPPER_SIDE_DIRECTORY = "~/styles";
            CSS_FILE_NAME = "shopper.css";
            // Nested Path.Combine joins three parts: a base of C:\site\ gives
            // C:\site\styles\shopper.css. The assignments here run in order, so CSS_FILE_NAME must
            // be set above this line; Path.Combine throws on a null part.
            CSS_FILE_SHOPPER = Path.Combine(Path.Combine(root, "styles"), CSS_FILE_NAME);
            METADATA_DIRECTORY = "~/conf";
            METADATA_FILE_NAME = "metadata.txt";
            // This also reads a name set just above, METADATA_FILE_NAME, so that assignment must
            // stay before this one.
            METADATA_FILE = Path.Combine(conf, METADATA_FILE_NAME);
            BACKUP_DIRECTORY = "~/backup/";
            BACKUP_FILE = "backup";
            DB_BACKUP_FILE_LENGTH = 100;
            BACKUP_FILE_EXTENTION = ".sql";
            CONFIG_PATH = Path.Combine(conf, "config.xml");
            INTERNAL_CONFIG_PATH = Path.Combine(conf, "internalConfig.xml");
            ADMIN_MENU_PATH = Path.Combine(conf, "adminMenu.xml");
            LOG_CONFIG_PATH = Path.Combine(conf, "log4net.config");
            WEB_MAP_PATH = Path.Combine(conf, "webMap.xml");
            LICENSE_FILE = "~/conf/license.txt";
            // This is SQL Server text that returns the last identity value generated on the
            // current connection, in any scope.
            IDENTITY_GET = "select @@IDENTITY";

            SUCCESS = "success";
            PASSWORD_FAILED = "passwordFailed";
            USER_NOT_FOUND = "userNotFound";
            CURRENTSHOPPER = "currentShopper";
            MESSAGE = "message";
            TEMPHASHTABLE = "tempHashtable";
            ADMIN_ID = "adminId";
            INT_TYPE = "int";
            STRING_TYPE = "string";
            ROWSDELETEPAGE = 10;
            MAX_RANGE_SHIPPING_OPTIONS = 4;

            PERCENTAGE_SHIPPING = "percentageShipping";
            PERCENTAGE = "percentage";
            // The range options use the keys option0 to option3, four in all, matching
            // MAX_RANGE_SHIPPING_OPTIONS.
            RANGE0 = "option0";
            RANGE1 = "option1";
            RANGE2 = "option2";
            RANGE3 = "option3";
            FIXED_SHIPPING = "fixedShipping";
            RANGE_SHIPPING = "rangeShipping";
            FREE_AFTER = "freeAfter";
            SHIPPING_RULE = "shippingRule";
            SELECTED_METHOD = "selectedMethod";
            FROM = "from";
            TO = "to";

            CURRENTORDER = "currentOrder";
            CURRENTSHOPCART = "currentShopCart";
            CURRENTADMIN = "currentAdmin";
            MAGICSHOPPER = "MAGICSHOPPER";
            CURRENTSEARCHTEXT = "currentSearchText";

            // These status values are display text with spaces. C# string equality is ordinal, so
            // a status compared against them must match case and spacing exactly.
            PAYMENT_UNVERIFIED = "Payment Unverified";
            PAYMENT_VERIFIED = "Payment Verified";
            ORDER_PACKED = "Order Packed";
            ORDER_SHIPPED = "Order Shipped";
            ORDER_DELIVERED = "Order Delivered";
            EXCEPTION = "exception";
            ADMINEXCEPTION = "adminException";
        }
    }
}
