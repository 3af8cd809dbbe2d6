/*
 * Holds one shopper's account data: names, address, two phone slots, fax, email, user name,
 * password, secret question and answer, and an entry date. The id and the created, deleted and
 * suspended dates come from AbstractPrimaryObject. The four constructors differ only in how much
 * they set. The shortest fills every missing string with ECommConstant.UNDEFINED_STRING and the
 * entry date with UNDEFINED_DATETIME. The other three copy their arguments, and the two that take
 * an id also set the inherited id. Each property reads or writes its field directly, with no
 * checks or conversion.
 */
using System;

namespace com.dravirio.ECommerceApi.Builder
{
	public class Shopper : com.dravirio.ECommerceApi.Basic.AbstractPrimaryObject
	{
		#region Shopper Properties 
    
		/// <summary>
		/// Backing fields for the properties below, set only by the constructors and by those
		/// property setters.
		/// </summary>
		private string _shopperFN;
		private string _shopperLN;
		private Address shopAddress;
		/// <summary>
		/// _shopperPhoneM and _shopperPhoneE are two separate phone slots, filled and defaulted
		/// independently of each other.
		/// </summary>
		private string _shopperPhoneM;
		private string _shopperPhoneE;
		private string _shopperFax;
		private string _shopperEmail;
		private string _shopperUserName ; 
		private string _password ;
		private string _shopperSecretQuestion;
		private string _shopperSecretAnswer;		
		/// <summary>
		/// DateTime is a value type and cannot be null, so the reduced constructor marks an unknown
		/// entry date with ECommConstant.UNDEFINED_DATETIME.
		/// </summary>
		private DateTime _shopperDateEnter; 
    
		#endregion
    
		#region Shopper Constructor
		/// <summary>
		/// Copies every argument but sets no id and no lifecycle dates, so those keep whatever the
		/// base class gives them. Use this one for a shopper that is not yet stored.
		/// </summary>
		public Shopper 
			(
			string _shopperFn
			, string _shopperLn
			, Address shopAddress
			, string _shopperPhoneM
			, string _shopperPhoneE
			, string _shopperFax
			, string _shopperEmail
			, string _shopperUserName
			, string _password
			, string _shopperSecretQuestion
			, string _shopperSecretAnswer
			, DateTime _shopperDateEnter)
		{				
			this._shopperFN = _shopperFn;
			this._shopperLN = _shopperLn;
			this.shopAddress = shopAddress;
			this._shopperPhoneM = _shopperPhoneM;
			this._shopperPhoneE = _shopperPhoneE;
			this._shopperFax = _shopperFax;
			this._shopperEmail = _shopperEmail;
			this._shopperUserName = _shopperUserName;
			this._password = _password;
			this._shopperSecretQuestion = _shopperSecretQuestion;
			this._shopperSecretAnswer = _shopperSecretAnswer;
			this._shopperDateEnter = _shopperDateEnter;
		}
		
		/// <summary>
		/// Takes only last name, address, login and recovery fields. First name, both phones, fax
		/// and email become UNDEFINED_STRING and the entry date becomes UNDEFINED_DATETIME, so
		/// callers test against those constants rather than null.
		/// </summary>
		public Shopper 
			(
			string _shopperLn
			, Address shopAddress
			, string _shopperUserName
			, string _password
			, string _shopperSecretQuestion
			, string _shopperSecretAnswer)
		{				
			this._shopperFN = com.dravirio.ECommerceApi.Constants.ECommConstant.UNDEFINED_STRING;
			this._shopperLN = _shopperLn;
			this.shopAddress = shopAddress;
			this._shopperPhoneM = com.dravirio.ECommerceApi.Constants.ECommConstant.UNDEFINED_STRING;
			this._shopperPhoneE = com.dravirio.ECommerceApi.Constants.ECommConstant.UNDEFINED_STRING;
			this._shopperFax = com.dravirio.ECommerceApi.Constants.ECommConstant.UNDEFINED_STRING;
			this._shopperEmail = com.dravirio.ECommerceApi.Constants.ECommConstant.UNDEFINED_STRING;
			this._shopperUserName = _shopperUserName;
			this._password = _password;
			this._shopperSecretQuestion = _shopperSecretQuestion;
			this._shopperSecretAnswer = _shopperSecretAnswer;
			this._shopperDateEnter = com.dravirio.ECommerceApi.Constants.ECommConstant.UNDEFINED_DATETIME;
		}
		
		/// <summary>
		/// Same as the first constructor, but it also writes the inherited id, for a shopper that
		/// already has a stored identity.
		/// </summary>
		public Shopper 
			(
			int _shopId
			, string _shopperFn
			, string _shopperLn
			, Address shopAddress
			, string _shopperPhoneM
			, string _shopperPhoneE
			, string _shopperFax
			, string _shopperEmail
			, string _shopperUserName
			, string _password
			, string _shopperSecretQuestion
			, string _shopperSecretAnswer
			, DateTime _shopperDateEnter)
		{
			this.id = _shopId;
			this._shopperFN = _shopperFn;
			this._shopperLN = _shopperLn;
			this.shopAddress = shopAddress;
			this._shopperPhoneM = _shopperPhoneM;
			this._shopperPhoneE = _shopperPhoneE;
			this._shopperFax = _shopperFax;
			this._shopperEmail = _shopperEmail;
			this._shopperUserName = _shopperUserName;
			this._password = _password;
			this._shopperSecretQuestion = _shopperSecretQuestion;
			this._shopperSecretAnswer = _shopperSecretAnswer;
			this._shopperDateEnter = _shopperDateEnter;			
		}
		/// <summary>
		/// Extends the id constructor with the inherited DateCreated, DateDeleted and
		/// DateSuspended. Note the argument order: created, then deleted, then suspended.
		/// </summary>
		public Shopper 
			(
			int _shopId
			, string _shopperFn
			, string _shopperLn
			, Address shopAddress
			, string _shopperPhoneM
			, string _shopperPhoneE
			, string _shopperFax
			, string _shopperEmail
			, string _shopperUserName
			, string _password
			, string _shopperSecretQuestion
			, string _shopperSecretAnswer
			, DateTime _shopperDateEnter
			, DateTime _dateCreated
			, DateTime _dateDeleted
			, DateTime _dateSuspended)
		{
			this.id = _shopId;
			this._shopperFN = _shopperFn;
			this._shopperLN = _shopperLn;
			this.shopAddress = shopAddress;
			this._shopperPhoneM = _shopperPhoneM;
			this._shopperPhoneE = _shopperPhoneE;
			this._shopperFax = _shopperFax;
			this._shopperEmail = _shopperEmail;
			this._shopperUserName = _shopperUserName;
			this._password = _password;
			this._shopperSecretQuestion = _shopperSecretQuestion;
			this._shopperSecretAnswer = _shopperSecretAnswer;
			this._shopperDateEnter = _shopperDateEnter;
			this.DateCreated = _dateCreated;
			this.DateDeleted = _dateDeleted;
			this.DateSuspended = _dateSuspended;
		}
		#endregion

		#region Shopper getters and setters

		/// <summary>
		/// Each accessor in this region passes its value straight through, so a setter can
		/// overwrite a constructor default, such as an UNDEFINED_STRING, with any value, including
		/// null.
		/// </summary>
		public string shopperFn
		{
			get
			{
				return _shopperFN;
			}
			set
			{
				_shopperFN = value;
			}
		}

		public string shopperLn
		{
			get
			{
				return _shopperLN;
			}
			set
			{
				_shopperLN = value;
			}
		}

		public DateTime shopperDateEnter
		{
			get
			{
				return _shopperDateEnter;
			}
			set
			{
				_shopperDateEnter = value;
			}
		}

		public string shopperUserName
		{
			get
			{
				return _shopperUserName;
			}
			set
			{
				_shopperUserName = value;
			}
		}

		/// <summary>
		/// Returned exactly as stored; this class does no hashing or other transformation of the
		/// password.
		/// </summary>
		public string password
		{
			get
			{
				return _password;
			}
			set
			{
				_password = value;
			}
		}

		public string shopperSecretQuestion
		{
			get
			{
				return _shopperSecretQuestion;
			}
			set
			{
				_shopperSecretQuestion = value;
			}
		}

		public string shopperSecretAnswer
		{
			get
			{
				return _shopperSecretAnswer;
			}
			set
			{
				_shopperSecretAnswer = value;
			}
		}


		/// <summary>
		/// Unlike the other properties, this one starts with a capital letter and wraps the field
		/// shopAddress.
		/// </summary>
		public Address ShopAddress
		{
			get
			{
				return shopAddress;
			}
			set
			{
				shopAddress = value;
			}
		}

		public string shopperPhoneM
		{
			get
			{
				return _shopperPhoneM;
			}
			set
			{
				_shopperPhoneM = value;
			}
		}


		public string shopperPhoneE
		{
			get
			{
				return _shopperPhoneE;
			}
			set
			{
				_shopperPhoneE = value;
			}
		}

		public string shopperEmail
		{
			get
			{
				return _shopperEmail;
			}
			set
			{
				_shopperEmail = value;
			}
		}

		public string shopperFax
		{
			get
			{
				return _shopperFax;
			}
			set
			{
				_shopperFax = value;
			}
		}
		
		#endregion
	}
}
