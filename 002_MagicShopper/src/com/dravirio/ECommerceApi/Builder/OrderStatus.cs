/*
 * Records how far an order has progressed and how it is being shipped, on top of the id and dates
 * inherited from AbstractPrimaryObject. A static constructor builds two lookup tables shared by
 * all instances: stage number to ECommConstant stage value, and carrier code to display name. The
 * first two constructors fill every unknown field with an ECommConstant UNDEFINED marker. The
 * longest constructor restores a full record from the database. Properties read and write the
 * fields directly, without checking them.
 */
namespace com.dravirio.ECommerceApi.Builder
{
    using com.dravirio.ECommerceApi.Basic;
    using com.dravirio.ECommerceApi.Constants;
    using System;
    using System.Collections;

    /// <summary>
    /// Status and shipping details of an order.
    /// </summary>
    public class OrderStatus : AbstractPrimaryObject
    {
        //objects variables
        private int _stage;
        /// <summary>
        /// Both dates start as ECommConstant.UNDEFINED_DATETIME in the non-database constructors,
        /// which marks a date that has not been set yet.
        /// </summary>
        private DateTime _dateShipped;
        private DateTime _dateDelivered;
        private int _shippingCourrierType;
        private string _statusNotes;
        private string _shippingNotes;
        private string _courrierWebAddress;
        //static members
        private static Hashtable _orderstatusStages;
        private static Hashtable _carrierNames;
        /// <summary>
        /// Runs once before the class is first used, so both tables exist before any instance or
        /// static property reads them.
        /// </summary>
        static OrderStatus()
        {
            _orderstatusStages = new Hashtable();
            // Stage numbers 0 to 4 map in order from unverified payment to delivered.
            _orderstatusStages.Add(0, ECommConstant.PAYMENT_UNVERIFIED);
            _orderstatusStages.Add(1, ECommConstant.PAYMENT_VERIFIED);
            _orderstatusStages.Add(2, ECommConstant.ORDER_PACKED);
            _orderstatusStages.Add(3, ECommConstant.ORDER_SHIPPED);
            _orderstatusStages.Add(4, ECommConstant.ORDER_DELIVERED);

            _carrierNames = new Hashtable();
            // Carrier codes -1 to 2 map to display names, with -1 listed as Undefined.
            _carrierNames.Add(-1, "Undefined");
            _carrierNames.Add(0, "UPS");
            _carrierNames.Add(1, "FEDEX");
            _carrierNames.Add(2, "POST");
        }
        #region constructors
        /// <summary>
        /// Creates an orderstatus object with an id and a stage.
        /// </summary>
        public OrderStatus(int orderStatusId, int orderStatusStage)
        {
            this.id = orderStatusId;
            this._stage = orderStatusStage;
            this._dateShipped = ECommConstant.UNDEFINED_DATETIME;
            this._dateDelivered = ECommConstant.UNDEFINED_DATETIME;
            this._shippingCourrierType = ECommConstant.UNDEFINED_INT;
            this._statusNotes = ECommConstant.UNDEFINED_STRING;
            this._shippingNotes = ECommConstant.UNDEFINED_STRING;
            this._courrierWebAddress = ECommConstant.UNDEFINED_STRING;
        }
        /// <summary>
        /// Leaves the inherited id unset and starts at stage 0, the PAYMENT_UNVERIFIED entry.
        /// </summary>
        public OrderStatus()
        {
            this._stage = 0;
            this._dateShipped = ECommConstant.UNDEFINED_DATETIME;
            this._dateDelivered = ECommConstant.UNDEFINED_DATETIME;
            this._shippingCourrierType = ECommConstant.UNDEFINED_INT;
            this._statusNotes = ECommConstant.UNDEFINED_STRING;
            this._shippingNotes = ECommConstant.UNDEFINED_STRING;
            this._courrierWebAddress = ECommConstant.UNDEFINED_STRING;
        }
        /// <summary>
        /// Creates an orderstatus object when fetching from database.
        /// </summary>
        public OrderStatus(int _orderStatusId, int _orderStatusStage, DateTime _orderStatDateShipping, DateTime _orderStatDateDelivered,
                           int shipCourType, string _orderStatusNotes, string _orderStatusShippingNotes, string courWebAddress,DateTime dateCreated, DateTime dateDeleted, DateTime dateSuspended)
        {
            // Every field, including the inherited created, deleted and suspended dates, is taken
            // from the arguments without checks.
            this.id = _orderStatusId;
            this._stage = _orderStatusStage;
            this._dateShipped = _orderStatDateShipping;
            this._dateDelivered = _orderStatDateDelivered;
            this._shippingCourrierType = shipCourType;
            this._statusNotes = _orderStatusNotes;
            this._shippingNotes = _orderStatusShippingNotes;
            this._courrierWebAddress = courWebAddress;
            this.DateCreated = dateCreated;
            this.DateDeleted = dateDeleted;
            this.DateSuspended = dateSuspended;

            
        }

        #endregion
        #region properties
        /// <summary>
        /// Return/sets a stage of a particular order
        /// </summary>
        public int stage
        {
            // Any int is stored; it is not checked against the keys of orderstatusStages.
            get { return this._stage; }
            set { this._stage = value; }
        }
        /// <summary>
        /// Return/sets a date shipped for an order
        /// </summary>
        public System.DateTime dateShipped
        {
            get { return this._dateShipped; }
            set { this._dateShipped = value; }
        }
        /// <summary>
        /// .Return/sets a date fulfilled for an order
        /// </summary>
        public System.DateTime dateFulfilled
        {
            // dateFulfilled reads and writes the delivered date field.
            get { return this._dateDelivered; }
            set { this._dateDelivered = value; }
        }
        public int shippingCourrierType
        {
            get { return this._shippingCourrierType; }
            // Any int is stored; it is not checked against the keys of carrierNames.
            set { this._shippingCourrierType = value; }
        }
        /// <summary>
        /// Return/sets a status notes for an order
        /// </summary>
        public string statusNote
        {
            get { return this._statusNotes; }
            set { this._statusNotes = value; }
        } 
        /// <summary>
        /// Return/sets a shipping notes
        /// </summary>
        public string shippingNotes
        {
            get { return this._shippingNotes; }
            set { this._shippingNotes = value; }
        }
        public string courrierWebAddress
        {
            get { return this._courrierWebAddress; }
            set { this._courrierWebAddress = value; }
        }
        public static System.Collections.Hashtable orderstatusStages
        {
            // Returns the shared static table itself, so an edit made through it is seen by every
            // caller in the process.
            get { return _orderstatusStages; }
        }
        public static System.Collections.Hashtable carrierNames
        {
            get { return _carrierNames; }
        }
        #endregion
    }
}
