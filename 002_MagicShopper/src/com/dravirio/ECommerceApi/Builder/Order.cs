/*
 * Holds an order: shopper and cart ids, payment type and status, order status, and shipping and
 * billing names, addresses and contact fields. It also keeps a note, on top of the base id and
 * dates. The new-order constructor fixes payment status at 0 and fills all six phone, fax and
 * e-mail fields with ECommConstant.UNDEFINED_STRING. A second constructor rebuilds a stored order
 * with all three dates, and a third takes every field but only the suspension date. All values are
 * kept as given; the class checks and computes nothing.
 */
using System;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;

namespace com.dravirio.ECommerceApi.Builder
{
    /// <summary>
    /// Every field below has a matching get/set property, so any of them can change after
    /// construction.
    /// </summary>
    public class Order : AbstractPrimaryObject
    {
        /// <summary>
        /// These ids are stored as plain ints; nothing here checks that they refer to existing
        /// records.
        /// </summary>
        int _shopperId;
        int _shopCartId;
        int _paymentType;
        int _paymentStatus;
        int _orderStatusId;
        Address _shipInfo;
        Address _billInfo;
        string _orderShipFName;
        string _orderShipLName;

        string _orderShipPhone;
        string _orderShipFax;
        string _orderShipEmail;

        string _orderBillFName;
        string _orderBillLName;
        string _orderBillPhone;
        string _orderBillFax;
        string _orderBillEmail;
        string _orderNote;

        /* Used outside ECommerceApi */
        public Order(int _shopCartId,
            int _shopperId,
            int orderStatusId,
            int paymentType,
            string _sFn, string _sLn,
            Address _shipAddress,
            string _orderBillFName,
            string _orderBillLName,
            Address _billAddress,
            string orderNote)
        {
            // Watch the argument order: here the cart id comes before the shopper id. Both full
            // constructors take order id, then shopper id, then cart id. Swapping them still
            // compiles, because both are int.
            this._shopCartId = _shopCartId;
            this._shopperId = _shopperId;
            this._orderStatusId = orderStatusId;
            this._paymentType = paymentType;
            // A new order always starts with payment status 0, whatever its payment type.
            this._paymentStatus = 0;

            this._orderShipFName = _sFn;
            this._orderShipLName = _sLn;
            // The Address is a class, so this stores the caller's object by reference. Later edits
            // to that Address show up in this order.
            this._shipInfo = _shipAddress;

            // Shipping and billing contact fields are not parameters of this constructor. They
            // start as ECommConstant.UNDEFINED_STRING and can be set later through their
            // properties.
            this._orderShipPhone = ECommConstant.UNDEFINED_STRING;
            this._orderShipFax = ECommConstant.UNDEFINED_STRING;
            this._orderShipEmail = ECommConstant.UNDEFINED_STRING;

            this._orderBillFName = _orderBillFName;
            this._orderBillLName = _orderBillLName;
            // billInfo is set through its property while shipInfo is set on the field; both end up
            // in the same kind of backing field.
            this.billInfo = _billAddress;

            this._orderNote = orderNote;

            this._orderBillPhone = ECommConstant.UNDEFINED_STRING;
            this._orderBillFax = ECommConstant.UNDEFINED_STRING;
            this._orderBillEmail = ECommConstant.UNDEFINED_STRING;
        }



        /* Used outside to retrieve an Order from the database */
        public Order(int _orderId, int _shopperId,
            int _shopCartId, int orderStatusId, int paymentType, int paymentStatus,
            string _orderShipFName, string _orderShipLName, Address _infoAddress,
            string _orderShipPhone, string _orderShipFax, string _orderShipEmail,
            string _orderBillFName, string _orderBillLName, Address _billAddress,
            string _orderBillPhone, string _orderBillFax, string _orderBillEmail,
            string orderNote, DateTime dateCreated, DateTime dateSuspended, DateTime dateDeleted)
        {
            // In this form every field comes from the arguments. The dates arrive in the order
            // created, suspended, deleted.
            this.id = _orderId;
            this._shopperId = _shopperId;
            this._shopCartId = _shopCartId;
            this._orderStatusId = orderStatusId;
            this._paymentStatus = paymentStatus;
            this._paymentType = paymentType;

            this._orderShipFName = _orderShipFName;
            this._orderShipLName = _orderShipLName;
            this._orderBillFName = _orderBillFName;
            this._orderBillLName = _orderBillLName;
            this._shipInfo = _infoAddress;
            this._billInfo = _billAddress;
            this._orderShipPhone = _orderShipPhone;
            this._orderShipFax = _orderShipFax;
            this._orderShipEmail = _orderShipEmail;

            this._orderBillPhone = _orderBillPhone;
            this._orderBillFax = _orderBillFax;
            this._orderBillEmail = _orderBillEmail;
            this._orderNote = orderNote;
            this.DateCreated = dateCreated;
            this.DateDeleted = dateDeleted;
            this.DateSuspended = dateSuspended;            
        }

        /* Used inside to build an Order object */
        public Order(int _orderId, int _shopperId,
            int _shopCartId, int orderStatusId, int paymentType, int paymentStatus,
            string _orderShipFName, string _orderShipLName, Address _infoAddress,
            string _orderShipPhone, string _orderShipFax, string _orderShipEmail,
            string _orderBillFName, string _orderBillLName, Address _billAddress,
            string _orderBillPhone, string _orderBillFax, string _orderBillEmail,
            string orderNote, DateTime dateSuspended)
        {
            // This form takes every field except the creation and deletion dates. Creation
            // therefore keeps default(DateTime) and deletion keeps
            // ECommConstant.UNDEFINED_DATETIME from the base constructor.
            this.id = _orderId;
            this._shopperId = _shopperId;
            this._shopCartId = _shopCartId;
            this._orderStatusId = orderStatusId;
            this._paymentStatus = paymentStatus;
            this._paymentType = paymentType;

            this._orderShipFName = _orderShipFName;
            this._orderShipLName = _orderShipLName;
            this._orderBillFName = _orderBillFName;
            this._orderBillLName = _orderBillLName;
            this._shipInfo = _infoAddress;
            this._billInfo = _billAddress;
            this._orderShipPhone = _orderShipPhone;
            this._orderShipFax = _orderShipFax;
            this._orderShipEmail = _orderShipEmail;

            this._orderBillPhone = _orderBillPhone;
            this._orderBillFax = _orderBillFax;
            this._orderBillEmail = _orderBillEmail;
            this._orderNote = orderNote;
            this.DateSuspended = dateSuspended;
        }

        /// <summary>
        /// Gets and sets the shopper Id
        /// </summary>
        public int shopperId
        {
            get
            {
                return this._shopperId;
            }
            set
            {
                this._shopperId = value;
            }
        }

        /// <summary>
        /// Gets and sets the shopCart Id
        /// </summary>
        public int shopCartId
        {
            get
            {
                return this._shopCartId;
            }
            set
            {
                this._shopCartId = value;
            }
        }

        /// <summary>
        /// The shipping address
        /// </summary>
        public Address shipInfo
        {
            // The getter returns the stored Address reference. For an order built by the new-order
            // constructor, this is the caller's own object.
            get
            {
                return this._shipInfo;
            }
            set
            {
                this._shipInfo = value;
            }
        }

        public Address billInfo
        {
            get
            {
                return this._billInfo;
            }
            set
            {
                this._billInfo = value;
            }
        }

        /// <summary>
        /// Gets and sets orderShipFName
        /// </summary>
        public string orderShipFName
        {
            get
            {
                return this._orderShipFName;
            }
            set
            {
                this._orderShipFName = value;
            }
        }

        /// <summary>
        /// Gets and sets orderShipLName
        /// </summary>
        public string orderShipLName
        {
            get
            {
                return this._orderShipLName;
            }
            set
            {
                this._orderShipLName = value;
            }
        }

        public string orderBillFName
        {
            get
            {
                return this._orderBillFName;
            }
            set
            {
                this._orderBillFName = value;
            }
        }

        public string orderBillLName
        {
            get
            {
                return this._orderBillLName;
            }
            set
            {
                this._orderBillLName = value;
            }
        }


        /// <summary>
        /// Gets and sets the orderShipPhone
        /// </summary>
        public string orderShipPhone
        {
            get
            {
                return this._orderShipPhone;
            }
            set
            {
                this._orderShipPhone = value;
            }
        }

        /// <summary>
        /// Gets and sets the orderShipFax
        /// </summary>
        public string orderShipFax
        {
            get
            {
                return this._orderShipFax;
            }
            set
            {
                this._orderShipFax = value;
            }
        }

        /// <summary>
        /// Gets and sets the orderShipEmail
        /// </summary>
        public string orderShipEmail
        {
            get
            {
                return this._orderShipEmail;
            }
            set
            {
                this._orderShipEmail = value;
            }
        }

        public string orderBillPhone
        {
            get {
                return this._orderBillPhone;
            }
            set {
                this._orderBillPhone = value;
            }
        }
        public string orderBillFax
        {
            get
            {
                return this._orderBillFax;
            }
            set
            {
                this._orderBillFax = value;
            }
        }
        public string orderBillEmail
        {
            get
            {
                return this._orderBillEmail;
            }
            set
            {
                this._orderBillEmail = value;
            }
        }

        public string orderNote
        {
            get
            {
                return this._orderNote;
            }
            set
            {
                this._orderNote = value;
            }
        }

        /// <summary>
        /// An integer code kept as given; this class attaches no meaning to it.
        /// </summary>
        public int paymentType
        {
            get
            {
                return this._paymentType;
            }
            set
            {
                this._paymentType = value; 
            }
        }

        /// <summary>
        /// The new-order constructor sets this to 0 and the other two take a value; this setter can
        /// change it at any time.
        /// </summary>
        public int paymentStatus
        {
            get
            {
                return this._paymentStatus;
            }
            set
            {
                this._paymentStatus = value;
            }
        }

        /// <summary>
        /// Stored as given; no set of valid status ids is checked here.
        /// </summary>
        public int orderStatusId
        {
            get
            {
                return this._orderStatusId;
            }
            set
            {
                this._orderStatusId = value;
            }
        }
    }
}
