/*
 * Holds an administrator record: names, an Address, phone and fax numbers, e-mail, user name,
 * password, and secret question and answer, on top of the base id and dates. The two short
 * constructors take a last name, e-mail and credentials. They fill the rest with
 * ECommConstant.UNDEFINED_STRING, except the user name, which copies the e-mail. A full
 * constructor leaves id and dates at the base defaults, and a database constructor also sets the
 * id and all three dates. Every value is stored exactly as given; the class checks and transforms
 * nothing.
 */
using System;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Basic;

namespace com.dravirio.ECommerceApi.Builder
{
    public class Admin : AbstractPrimaryObject
    {
        string _adminFN;
        string _adminLN;
        Address _adminAddress;
        string _adminPhoneM;
        string _adminPhoneE;
        string _adminFax;
        string _adminEmail;
        /// <summary>
        /// This is set separately from _adminEmail; only the two short constructors copy the e-mail
        /// into it.
        /// </summary>
        string _adminUserName;
        string _password;
        string _adminSecretQuestion;
        string _adminSecretAnswer;

        /// <summary>
        /// This short form has no id, so id stays ECommConstant.UNDEFINED_INT from the base
        /// constructor. The user name is set to the e-mail, so adminUserName and adminEmail hold
        /// the same string.
        /// </summary>
        public Admin(string adminLN, string adminEmail, string password, string adminSecretQuestion, string adminSecretAnswer)
        {
            this._adminEmail = adminEmail;
            this._password = password;
            this._adminSecretQuestion = adminSecretQuestion;
            this._adminSecretAnswer = adminSecretAnswer;
            // The placeholder uses the five-argument Address constructor, so all seven of its
            // fields become ECommConstant.UNDEFINED_STRING.
            _adminAddress = new Address(ECommConstant.UNDEFINED_STRING, ECommConstant.UNDEFINED_STRING, ECommConstant.UNDEFINED_STRING,
                ECommConstant.UNDEFINED_STRING, ECommConstant.UNDEFINED_STRING);
            _adminPhoneE = ECommConstant.UNDEFINED_STRING;
            _adminPhoneM = ECommConstant.UNDEFINED_STRING;
            _adminFax = ECommConstant.UNDEFINED_STRING;
            // Names are set through their properties while the other fields are set directly; both
            // reach the same backing fields.
            this.adminFn = ECommConstant.UNDEFINED_STRING;
            this.adminLn = adminLN;
            _adminUserName = adminEmail;

        }

        /// <summary>
        /// Same as the short form above, but it also stores the given id through the base property.
        /// </summary>
        public Admin(int id, string adminLN, string adminEmail, string password, string adminSecretQuestion, string adminSecretAnswer)
        {
            this.id = id;
            this._adminEmail = adminEmail;
            this._password = password;
            this._adminSecretQuestion = adminSecretQuestion;
            this._adminSecretAnswer = adminSecretAnswer;
            _adminAddress = new Address(ECommConstant.UNDEFINED_STRING, ECommConstant.UNDEFINED_STRING, ECommConstant.UNDEFINED_STRING,
                ECommConstant.UNDEFINED_STRING, ECommConstant.UNDEFINED_STRING);
            _adminPhoneE = ECommConstant.UNDEFINED_STRING;
            _adminPhoneM = ECommConstant.UNDEFINED_STRING;
            _adminFax = ECommConstant.UNDEFINED_STRING;
            this.adminFn = ECommConstant.UNDEFINED_STRING;
            this.adminLn = adminLN;
            _adminUserName = adminEmail;

        }

        /*
         * Construct an Admin object
         */
        public Admin(string adminFn, string adminLn,
            Address adminAddress, string adminPhoneM,
            string adminPhoneE, string adminFax,
            string adminEmail, string adminUserName, 
            string password, string adminSecretQuestion, string adminSecretAnswer)
        {
            // This full form takes no id or dates. The id stays ECommConstant.UNDEFINED_INT, the
            // creation date stays default(DateTime), and deletion and suspension stay
            // ECommConstant.UNDEFINED_DATETIME. The user name is taken as given and may differ
            // from the e-mail.
            this._adminFN = adminFn;
            this._adminLN = adminLn;
            this._adminAddress = adminAddress;
            this._adminPhoneM = adminPhoneM;
            this._adminPhoneE = adminPhoneE;
            this._adminFax = adminFax;
            this._adminEmail = adminEmail;
            this._adminUserName = adminUserName;     
            this._password = password;
            this._adminSecretQuestion = adminSecretQuestion;
            this._adminSecretAnswer = adminSecretAnswer;
        }

        /// <summary>
        /// Construct Admin object from DB
        /// </summary>
        /// <param name="adminFn"></param>
        /// <param name="adminLn"></param>
        /// <param name="adminAddress"></param>
        /// <param name="adminPhoneM"></param>
        /// <param name="adminPhoneE"></param>
        /// <param name="adminFax"></param>
        /// <param name="adminEmail"></param>
        /// <param name="adminUserName"></param>
        public Admin(int adminId, string adminFn, string adminLn,
            Address adminAddress, string adminPhoneM,
            string adminPhoneE, string adminFax,
            string adminEmail, string adminUserName,
            string password, string adminSecretQuestion, string adminSecretAnswer,
            DateTime dateCreated, DateTime dateSuspended, DateTime dateDeleted)
        {
            // The dates arrive as created, suspended, deleted, which differs from the order of the
            // base class properties. A caller mapping database columns must follow this parameter
            // list.
            this.id = adminId;
            this._adminFN = adminFn;
            this._adminLN = adminLn;
            this._adminAddress = adminAddress;
            this._adminPhoneM = adminPhoneM;
            this._adminPhoneE = adminPhoneE;
            this._adminFax = adminFax;
            this._adminEmail = adminEmail;
            this._adminUserName = adminUserName;
            this._password = password;
            this._adminSecretQuestion = adminSecretQuestion;
            this._adminSecretAnswer = adminSecretAnswer;
            this.DateCreated = dateCreated;
            this.DateSuspended = dateSuspended;
            this.DateDeleted = dateDeleted;
        }

        /// <summary>
        /// Gets and sets the admin first name
        /// </summary>
        public string adminFn
        {
            get
            {
                return this._adminFN;
            }
            set
            {
                this._adminFN = value;
            }
        }

        /// <summary>
        /// Gets and sets the admin last name
        /// </summary>
        public string adminLn
        {
            get
            {
                return this._adminLN;
            }
            set
            {
                this._adminLN = value;
            }
        }

        /// <summary>
        /// The getter returns the stored Address reference itself. Changing its fields through this
        /// property therefore changes this Admin's address.
        /// </summary>
        public Address adminAddress
        {
            get
            {
                return this._adminAddress;
            }
            set
            {
                this._adminAddress = value;
            }
        }

        /// <summary>
        /// Gets and sets the admin mobile number
        /// </summary>
        public string adminPhoneM
        {
            get
            {
                return this._adminPhoneM;
            }
            set
            {
                this._adminPhoneM = value;
            }
        }
        /// <summary>
        /// Gets and sets the office number
        /// </summary>
        public string adminPhoneE
        {
            get
            {
                return this._adminPhoneE;
            }
            set
            {
                this._adminPhoneE = value;
            }
        }
        /// <summary>
        /// Gets and sets the home fax number
        /// </summary>
        public string adminFax
        {
            get
            {
                return this._adminFax;
            }
            set
            {
                this._adminFax = value;
            }
        }
        /// <summary>
        /// Gets and sets the admin email
        /// </summary>
        public string adminEmail
        {
            get
            {
                return this._adminEmail;
            }
            set
            {
                this._adminEmail = value;
            }
        }
        /// <summary>
        /// Gets and sets the admin username
        /// </summary>
        public string adminUserName
        {
            get
            {
                return this._adminUserName;
            }
            set
            {
                this._adminUserName = value;
            }
        }

        /// <summary>
        /// Holds the password string exactly as it was passed to a constructor or setter; this
        /// class does not transform it.
        /// </summary>
        public string password
        {
            get
            {
                return this._password;
            }
            set
            {
                this._password = value;
            }
        }

        /// <summary>
        /// Gets and sets the admin secret question
        /// </summary>
        public string adminSecretQuestion
        {
            get
            {
                return this._adminSecretQuestion;
            }
            set
            {
                this._adminSecretQuestion = value;
            }
        }
        /// <summary>
        /// Gets and sets the admin secret answer
        /// </summary>
        public string adminSecretAnswer
        {
            get
            {
                return this._adminSecretAnswer;
            }
            set
            {
                this._adminSecretAnswer = value;
            }
        }



    }
}
