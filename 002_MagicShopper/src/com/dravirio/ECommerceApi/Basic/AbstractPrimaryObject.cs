/*
 * Base class that gives each derived record an integer id and creation, deletion and suspension
 * dates, each behind a get/set property. C# runs this parameterless constructor before any derived
 * constructor body, so a derived object keeps these starting values for every field its own
 * constructor does not assign. The class also carries shared public string keys and two integer
 * codes.
 */
using System;
using com.dravirio.ECommerceApi.Constants;

namespace com.dravirio.ECommerceApi.Basic
{
    public class AbstractPrimaryObject
    {
        int _id;
        DateTime _dateCreated;
        DateTime _dateDeleted;
        DateTime _dateSuspended;

        public static string SECRET_QUESTION = "secretQuestion";
        public static string SECRET_ANSWER = "secretAnswer";
        public static string SECRET_PASSWORD = "password";
        public static string CATEGORY = "category";
        public static string SUBCATEGORY = "subCategory";
        public static string PRODUCT = "product";
        public static string ORDER = "order";
        public static string ORDERSTATUS = "orderStatus";
        public static string PROPERTYNAME = "propertyName";
        public static string HOTSELLERS = "hotSellers";
        public static string SHOPPINGCART = "shoppingCart";
        public static string SHOPPINGCARTITEM = "shoppingCartItem";
        public static string SHIPPING = "shipping";
        public static string SHOPPER = "shopper";

        /// <summary>
        /// These are static fields rather than constants, so their values are read at run time.
        /// </summary>
        public static int ADMIN_INT = 0;
        public static int SHOPPER_INT = 1;


        public AbstractPrimaryObject()
        {
            _id = ECommConstant.UNDEFINED_INT;
            // Creation starts at default(DateTime), which is DateTime.MinValue, while deletion and
            // suspension start at ECommConstant.UNDEFINED_DATETIME. A check for an unset date must
            // therefore compare each field with its own starting value.
            _dateCreated = new DateTime();
            _dateDeleted = ECommConstant.UNDEFINED_DATETIME;
            _dateSuspended = ECommConstant.UNDEFINED_DATETIME;
        }

        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public DateTime DateCreated
        {
            get
            {
                return this._dateCreated;
            }
            set
            {
                this._dateCreated = value;
            }
        }

        public DateTime DateDeleted
        {
            get
            {
                return this._dateDeleted;
            }
            set
            {
                this._dateDeleted = value;
            }
        }

        public DateTime DateSuspended
        {
            get
            {
                return this._dateSuspended;
            }
            set
            {
                this._dateSuspended = value;
            }
        }

        
    }
}
