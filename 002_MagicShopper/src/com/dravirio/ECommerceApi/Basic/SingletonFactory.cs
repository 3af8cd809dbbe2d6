/*
 * Lazily creates and hands out one shared, process-wide instance of each service, cache, manager
 * and logger through static read-only properties. Each property checks its volatile field and
 * takes the lock only while that field is null. It then checks again and constructs, so after
 * first use a read takes no lock. This class never replaces an instance once created. Callers need
 * no setup order; the mail server is built from the configuration reader, which is created on
 * demand if it is still missing.
 */
using System;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceApi.Transaction;
using com.dravirio.ECommerceApi.Util;
using MagicShopper.objects;
using com.dravirio.ECommerceApi.Xml;
using com.dravirio.ECommerceApi.Config.Reader;
using com.dravirio.ECommerceWebApi.Reader;
using com.dravirio.ECommerceApi.Caching;
using MagicShopper.managers;
using log4net;
using System.Reflection;
using System.Web;
using MagicShopper.utility;

namespace com.dravirio.ECommerceApi.Basic
{
    /// <summary>
    /// A single lock object guards the first creation of every instance. A slow constructor in one
    /// property therefore delays first access to all the others, and no two instances are ever
    /// built at the same moment.
    /// </summary>
    public sealed class SingletonFactory
    {
        //Private constructor
        SingletonFactory() { }
        
        #region Threadsafe singleton
        /*
         * Double locking is to check the lock before instantiating the object out of fear that 
         * multiple threads check the “if” statement before the singleton is instantiated, 
         * thus allowing both threads to create the object.
         */
        static object syncRoot = new Object();

        /// <summary>
        /// The fields are volatile so that a thread seeing a non-null reference outside the lock
        /// also sees the fully constructed object. The unlocked first check relies on this.
        /// </summary>
        private volatile static DbXmlSqlAccess _dbXmlSqlAccess;
        private volatile static ConfigReader _configReader;
        private volatile static TransactionManager _transactionManager;
        private volatile static WebMapReader _webMapReader;
        private volatile static ProductCache _productCache;
        private volatile static DateTimeManager _dateTimeConfig;
        private volatile static NoticeCache _noticeCache;
        private volatile static SubCatCache _subCatCache;
        private volatile static MailServer _mailServer;
        private volatile static ServiceManager _serviceManager;
        private volatile static BusinessManager _businessManager;
        private volatile static LicenseManager _licenseManager;
        
        /// <summary>
        /// Every property below repeats this check, lock, recheck and construct sequence for its
        /// own field.
        /// </summary>
        public static DbXmlSqlAccess DbXmlSqlAccess
        {
            get
            {
                if (_dbXmlSqlAccess == null)
                {
                    lock (syncRoot)
                    {
                        if (_dbXmlSqlAccess == null)
                            _dbXmlSqlAccess = new DbXmlSqlAccess();
                    }
                }
                return _dbXmlSqlAccess;
            }
        }


        /// <summary>
        /// This field stays null if creating the logger fails. Logger can then return null, and a
        /// later access tries again.
        /// </summary>
        private volatile static ILog _logger;
        public static ILog Logger
        {
            get
            {
                if (_logger == null)
                {
                    lock (syncRoot)
                    {
                        if (_logger == null)
                            try
                            {
                                // Inside this getter the current method is get_Logger, declared on
                                // SingletonFactory, so the log4net logger is named after this
                                // class.
                                _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            }
                            catch (Exception e)
                            {
                                // On failure the stack trace is written into the current HTTP
                                // response and nothing is rethrown. This branch needs a live
                                // request context.
                                HttpContext.Current.Response.Write(e.StackTrace);
                            }
                    }
                }
                return _logger;
            }
        }

        public static ConfigReader ConfigReader
        {
            get
            {
                if (_configReader == null)
                {
                    lock (syncRoot)
                    {
                        if (_configReader == null)
                            _configReader = new ConfigReader();
                    }
                }
                return _configReader;
            }
        }

        /// <summary>
        /// Each construction of TransactionManager resets its static connection and transaction
        /// tables, so the first access here starts with empty tables.
        /// </summary>
        public static TransactionManager TransactionManager
        {
            get
            {
                if (_transactionManager == null)
                {
                    lock (syncRoot)
                    {
                        if (_transactionManager == null)
                            _transactionManager = new TransactionManager();
                    }
                }
                return _transactionManager;
            }
        }

        public static WebMapReader WebMapReader
        {
            get
            {
                if (_webMapReader == null)
                {
                    lock (syncRoot)
                    {
                        if (_webMapReader == null)
                            _webMapReader = new WebMapReader();
                    }
                }
                return _webMapReader;
            }
        }

        public static DateTimeManager DateTimeConfig
        {
            get
            {
                if (_dateTimeConfig == null)
                {
                    lock (syncRoot)
                    {
                        if (_dateTimeConfig == null)
                            _dateTimeConfig = new DateTimeManager();
                    }
                }
                return _dateTimeConfig;
            }
        }

        /// <summary>
        /// The property is exposed as ProductStorage while its field and type are ProductCache;
        /// NoticeStorage and SubCatListingStorage follow the same pattern.
        /// </summary>
        public static ProductCache ProductStorage
        {
            get
            {
                if (_productCache == null)
                {
                    lock (syncRoot)
                    {
                        if (_productCache == null)
                            _productCache = new ProductCache();
                    }
                }
                return _productCache;
            }
        }

        public static NoticeCache NoticeStorage
        {

            get
            {
                if (_noticeCache == null)
                {
                    lock (syncRoot)
                    {
                        if (_noticeCache == null)
                            _noticeCache = new NoticeCache();
                    }
                }
                return _noticeCache;
            }
        }

        public static SubCatCache SubCatListingStorage
        {

            get
            {
                if (_subCatCache == null)
                {
                    lock (syncRoot)
                    {
                        if (_subCatCache == null)
                            _subCatCache = new SubCatCache();
                    }
                }
                return _subCatCache;
            }
        }

        

        public static MailServer MailServer
        {

            get
            {
                if (_mailServer == null)
                {
                    lock (syncRoot)
                    {
                        // ConfigReader here is the property above, which may take syncRoot again.
                        // A C# lock is re-entrant for the thread that already holds it, so this
                        // nested acquisition does not deadlock.
                        if (_mailServer == null)
                            _mailServer = new MailServer(ConfigReader.mailServer());
                    }
                }
                return _mailServer;
            }
        }

        public static ServiceManager ServiceManager
        {

            get
            {
                if (_serviceManager == null)
                {
                    lock (syncRoot)
                    {
                        if (_serviceManager == null)
                            _serviceManager = new ServiceManager();
                    }
                }
                return _serviceManager;
            }
        }

        public static BusinessManager BusinessManager
        {

            get
            {
                if (_businessManager == null)
                {
                    lock (syncRoot)
                    {
                        if (_businessManager == null)
                            _businessManager = new BusinessManager();
                    }
                }
                return _businessManager;
            }
        }

        public static LicenseManager LicenseManager
        {

            get
            {
                if (_licenseManager == null)
                {
                    lock (syncRoot)
                    {
                        if (_licenseManager == null)
                            _licenseManager = new LicenseManager();
                    }
                }
                return _licenseManager;
            }
        }
        
        #endregion
    }
}
