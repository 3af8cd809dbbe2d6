/*
 * Holds one payment's order id and card details, with the id and dates inherited from
 * AbstractPrimaryObject. Static tables, filled once by the static constructor, link payment-type
 * keys "1" to "4" to internal codes, display names and the next page to show. Internal codes and
 * display names can be converted in both directions through the paired tables.
 */
namespace com.dravirio.ECommerceApi.Builder
{
    using System.Collections;
    using com.dravirio.ECommerceApi.Basic;

    /// <summary>
    /// Payment details of an order.
    /// </summary>
    public class Payment : AbstractPrimaryObject
    {

        //hashmap to convert type to value
        public static Hashtable paymentType;
        /// <summary>
        /// All these tables are public static fields and are not readonly, so any code can edit or
        /// replace them, and the change is seen everywhere.
        /// </summary>
        public static Hashtable paymentNames;
        public static Hashtable paymentNameInternalToExternal;
        public static Hashtable paymentNameExternalToInternal;
        public static Hashtable redirectPage;

        //instance members
        private int _orderId;
        private string _paymentCardType;
        private string _paymentCardNumber;
        private string _paymentCardExpiration;
        private string _paymentCardName;

        //static payment type key
        public static string PAYPAL = "1" ;
        static Payment()
        {
            paymentType = new Hashtable();
            paymentNames = new Hashtable();
            paymentNameInternalToExternal = new Hashtable();
            paymentNameExternalToInternal = new Hashtable();
            redirectPage = new Hashtable();

            // Keys are strings, so a lookup with the int 1 finds nothing. Chaining this table into
            // paymentNameInternalToExternal gives a display name, for example "3" gives "paypal",
            // which gives "PayPal".
            paymentType.Add("1","credit_card");
            paymentType.Add("2","cheque");
            paymentType.Add("3", "paypal");
            paymentType.Add("4", "money_order");

            paymentNameInternalToExternal.Add("credit_card", "Credit Card");
            paymentNameInternalToExternal.Add("cheque", "Cheque");
            paymentNameInternalToExternal.Add("paypal", "PayPal");
            paymentNameInternalToExternal.Add("money_order", "Money Order");

            paymentNameExternalToInternal.Add("Credit Card","credit_card");
            paymentNameExternalToInternal.Add("Cheque","cheque");
            paymentNameExternalToInternal.Add("PayPal","paypal");
            paymentNameExternalToInternal.Add("Money Order","money_order");

            // Display names by key; "3" is spelled "Paypal" here but "PayPal" in the
            // internal-to-external table, so names taken by the two routes compare unequal.
            paymentNames.Add("1","Credit Card");
            paymentNames.Add("2","Cheque");
            paymentNames.Add("3","Paypal");
            paymentNames.Add("4","Money Order");

            // Keys "1" and "3" lead to paypalConfirm.aspx, while "2" and "4" lead to the notice
            // page with Notice.THANKYOUID appended; that value is read once, when this constructor
            // runs.
            redirectPage.Add("1","paypalConfirm.aspx");
            redirectPage.Add("2", "notice.aspx?id=" + global::MagicShopper.objects.Notice.THANKYOUID);
            redirectPage.Add("3", "paypalConfirm.aspx");
            redirectPage.Add("4", "notice.aspx?id=" + global::MagicShopper.objects.Notice.THANKYOUID);
        }
        /// <summary>
        /// Leaves the inherited id unset; the six-argument form below also sets it.
        /// </summary>
        public Payment(int _orderId,string _paymentCardType,string _paymentCardNumber,string _paymentCardExpiration,string _paymentCardName)
        {
            this._orderId = _orderId;
            this._paymentCardType = _paymentCardType;
            this._paymentCardNumber = _paymentCardNumber;
            this._paymentCardExpiration = _paymentCardExpiration;
            this._paymentCardName = _paymentCardName;
        }
        public Payment(int paymentId,int orderId,string paymentCardType,string paymentCardNumber,string paymentCardExpiration,string paymentCardName)
        {
            this.id = paymentId;
            this._orderId = orderId;
            this._paymentCardType = paymentCardType;
            this._paymentCardNumber = paymentCardNumber;
            this._paymentCardExpiration = paymentCardExpiration;
            this._paymentCardName = paymentCardName;
        }
        public int orderId
        {
            get { return this._orderId; }
            set { this._orderId = value; }
        }
        public string paymentCardType
        {
            get { return this._paymentCardType; }
            set { this._paymentCardType = value; }
        }
        public string paymentCardNumber
        {
            get { return this._paymentCardNumber; }
            set { this._paymentCardNumber = value; }
        }
        public string paymentCardExpiration
        {
            get { return this._paymentCardExpiration; }
            set { this._paymentCardExpiration = value; }
        }
        public string paymentCardName
        {
            get { return this._paymentCardName; }
            set { this._paymentCardName = value; }
        }

    }
}
