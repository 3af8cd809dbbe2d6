/*
 * Collects a shopper's billing details and optional separate shipping details, validates them,
 * saves the order and sends the shopper on to the page for the chosen payment type. On first load,
 * Page_Load fills the form from any order whose id is held in session and builds the payment list
 * from configuration. On every request it shows or hides the shipping fieldset from address_chb.
 * Checkout1_Click checks login, runs one of two validators chosen by address_chb, creates or
 * updates the order, recalculates cart tax from the billing state, stores the order id in session
 * and redirects.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using com.dravirio.ECommerceWebApi.Util;
using MagicShopper.utility;

namespace MagicShopper
{
  /// <summary>
  /// Summary description for checkout_.
  /// </summary>
  public class checkout : com.dravirio.ui.error.ErrorHandler {
    /// <summary>
    /// These protected fields are bound by ID to the server controls declared in the page markup,
    /// so renaming a control on either side breaks the binding.
    /// </summary>
    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected System.Web.UI.WebControls.TextBox fnBill_txt;
    protected System.Web.UI.WebControls.TextBox lnBill_txt;
    protected System.Web.UI.WebControls.TextBox address1Bill_txt;
    protected System.Web.UI.WebControls.TextBox address2Bill_txt;
    protected System.Web.UI.WebControls.TextBox cityBill_txt;
    protected System.Web.UI.WebControls.DropDownList stateBill_ddl;
    protected System.Web.UI.WebControls.TextBox zipBill_txt;
    protected System.Web.UI.WebControls.TextBox phoneBill_txt;
    protected System.Web.UI.WebControls.TextBox faxBill_txt;
    protected System.Web.UI.WebControls.TextBox emailBill_txt;
    protected System.Web.UI.WebControls.TextBox orderNote_txt;
    protected System.Web.UI.WebControls.TextBox fnShip_txt;
    protected System.Web.UI.WebControls.TextBox lnShip_txt;
    protected System.Web.UI.WebControls.TextBox address1Ship_txt;
    protected System.Web.UI.WebControls.TextBox address2Ship_txt;
    protected System.Web.UI.WebControls.TextBox cityShip_txt;
    protected System.Web.UI.WebControls.TextBox zipShip_txt;
    protected System.Web.UI.WebControls.TextBox phoneShip_txt;
    protected System.Web.UI.WebControls.TextBox faxShip_txt;
    protected System.Web.UI.WebControls.TextBox emailShip_txt;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
    /// <summary>
    /// Every UIValidation call receives this control, and Page.Validate later folds the registered
    /// checks into Page.IsValid.
    /// </summary>
    protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
    protected System.Web.UI.WebControls.ImageButton checkout1_btn;
    protected System.Web.UI.WebControls.DropDownList countryBill_ddl;
    protected System.Web.UI.WebControls.TextBox countryBill_txt;
    protected System.Web.UI.WebControls.DropDownList countryShip_ddl;
    protected System.Web.UI.WebControls.DropDownList stateShip_ddl;
    protected System.Web.UI.WebControls.TextBox provinceShip_txt;
    protected System.Web.UI.WebControls.TextBox countryShip_txt;
    protected System.Web.UI.WebControls.TextBox provinceBill_txt;
    protected System.Web.UI.HtmlControls.HtmlGenericControl shipInfo_fs;
    protected System.Web.UI.WebControls.CheckBox load_chb;
    protected System.Web.UI.WebControls.CheckBox address_chb;
    protected System.Web.UI.HtmlControls.HtmlGenericControl billInfo_fs;
    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
    protected System.Web.UI.WebControls.DropDownList paymentType_ddl;
    /// <summary>
    /// Holds the order for the current request only, because a new page instance is built for each
    /// request. It is set by populateAddressIfOrderExist on first load, so on the checkout postback
    /// it starts out null.
    /// </summary>
    com.dravirio.ECommerceApi.Builder.Order o;

    private void Page_Load(object sender, System.EventArgs e) {
      // Fills the form only on first load. On postbacks view state keeps the shopper's input, so
      // filling it again would overwrite edits and add the payment items a second time.
      if( !Page.IsPostBack ) {
        initializeControls();

        // populate order info
        populateAddressIfOrderExist();

        // load payment type in the dropdown list
        loadPaymentType();
      }

      // show the shipInfo fieldset
      if( address_chb.Checked ) {
        // This runs after populateAddressIfOrderExist, so an order restored with differing
        // addresses keeps the shipping fieldset visible.
        shipInfo_fs.Visible = true;
      }
      else {
        shipInfo_fs.Visible = false;
      }
    }

    #region Web Form Designer generated code
    protected override void OnInit(EventArgs e) {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      // InitializeComponent attaches the Load handler and the control handlers before base.OnInit,
      // so they are in place before the Load event is raised.
      base.OnInit(e);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.load_chb.CheckedChanged += new System.EventHandler(this.load_chb_CheckedChanged);
      this.countryBill_ddl.SelectedIndexChanged += new System.EventHandler(this.countryBill_ddl_SelectedIndexChanged);
      this.checkout1_btn.Click += new System.Web.UI.ImageClickEventHandler(this.Checkout1_Click);
      this.countryShip_ddl.SelectedIndexChanged += new System.EventHandler(this.countryShip_ddl_SelectedIndexChanged);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion

    /// <summary>
    /// PopulateAddressIfOrderExist
    /// </summary>
    private void populateAddressIfOrderExist() {
      // The session value is unboxed as an int below, so the CURRENTORDER entry must hold an int
      // order id when it is present.
      if( SessionManager.get(com.dravirio.ECommerceApi.Constants.ECommConstant.CURRENTORDER) != null ) {
        // first get orderId to lookup order
        int orderId = (int) SessionManager.get(com.dravirio.ECommerceApi.Constants.ECommConstant.CURRENTORDER);
        com.dravirio.ECommerceApi.ServiceManager svcMgr = com.dravirio.ECommerceApi.Basic.SingletonFactory.ServiceManager;

        // The looked-up order is kept in o and copied field by field into both the billing and
        // shipping controls.
        o = svcMgr.orderLookup(orderId);

        fnBill_txt.Text = o.orderBillFName;
        lnBill_txt.Text = o.orderBillLName;
        address1Bill_txt.Text = o.billInfo.address1;
        address2Bill_txt.Text = o.billInfo.address2;
        cityBill_txt.Text = o.billInfo.city;
        UIUtil.setSelectedItem (stateBill_ddl, o.billInfo.state );
        UIUtil.setSelectedItem (countryBill_ddl, o.billInfo.country );
        zipBill_txt.Text = o.billInfo.zip;
        provinceBill_txt.Text = o.billInfo.province;
        phoneBill_txt.Text = o.orderBillPhone;
        faxBill_txt.Text = o.orderBillFax;
        emailBill_txt.Text = o.orderBillEmail;

        fnShip_txt.Text = o.orderShipFName;
        lnShip_txt.Text = o.orderShipLName;
        address1Ship_txt.Text = o.shipInfo.address1;
        address2Ship_txt.Text = o.shipInfo.address2;
        cityShip_txt.Text = o.shipInfo.city;
        UIUtil.setSelectedItem (stateShip_ddl, o.shipInfo.state);
        UIUtil.setSelectedItem (countryShip_ddl, o.shipInfo.country);
        zipShip_txt.Text = o.shipInfo.zip;
        provinceShip_txt.Text = o.shipInfo.province;
        phoneShip_txt.Text = o.orderShipPhone;
        faxShip_txt.Text = o.orderShipFax;
        emailShip_txt.Text = o.orderShipEmail;
        orderNote_txt.Text = o.orderNote;

        // toggle the shipping address, if it is different then billing address
        if( !o.billInfo.Equals (o.shipInfo ) ) {
          shipInfo_fs.Visible = true;
          address_chb.Checked = true;
        }
      }
    }

    /// <summary>
    /// LoadPaymentType
    /// </summary>
    private void loadPaymentType() {
      // The outer loop walks the configured types. For each one, the inner loop scans
      // Payment.paymentType for entries whose value, as a string, equals the configured key, and
      // adds one list item per match. If entry K maps to "X" and "X" is configured, the item shows
      // paymentNames[K] and carries K as its value. Item order follows Hashtable enumeration.
      Hashtable types = com.dravirio.ECommerceApi.Basic.SingletonFactory.ConfigReader.getSelectedPaymentType();

      System.Collections.IDictionaryEnumerator enumerator1 = types.GetEnumerator();
      while( enumerator1.MoveNext() ) {
        DictionaryEntry paymentType = (DictionaryEntry) enumerator1.Current;

        // for each selected payment type like paypal, credit card
        System.Collections.IDictionaryEnumerator enumerator2 = com.dravirio.ECommerceApi.Builder.Payment.paymentType.GetEnumerator();
        while( enumerator2.MoveNext() ) {
          DictionaryEntry p = (DictionaryEntry) enumerator2.Current;

          if( paymentType.Key.ToString().Equals (p.Value.ToString()) ) {
            // The item value is later parsed with Int32.Parse into o.paymentType, and is also used
            // as the key into Payment.redirectPage. Both uses depend on this key string.
            paymentType_ddl.Items.Add (new ListItem (com.dravirio.ECommerceApi.Builder.Payment.paymentNames[p.Key.ToString()].ToString(),p.Key.ToString() ));
          }
        }
      }

      // set the paypal at select="selected"
      UIUtil.setSelectedItem (paymentType_ddl, "paypal");
    }

    /// <summary>
    /// Registers required-field checks for the billing fields only, plus country-dependent checks
    /// on the item text. "USA" requires a state choice, "Others" requires a typed country, and
    /// "Country" adds an index check on the country list itself. The method then returns
    /// Page.IsValid after Page.Validate.
    /// </summary>
    private bool verifyBillInfo() {
      UIValidation.checkTextBox ( dynaValidator, fnBill_txt.Text, true, fnBill_txt);
      UIValidation.checkTextBox ( dynaValidator, lnBill_txt.Text, true, lnBill_txt);
      UIValidation.checkTextBox ( dynaValidator, address1Bill_txt.Text, true, address1Bill_txt);
      UIValidation.checkTextBox ( dynaValidator, cityBill_txt.Text, true, cityBill_txt);
      UIValidation.checkTextBox ( dynaValidator, zipBill_txt.Text, true, zipBill_txt);
      UIValidation.isZipNumber ( dynaValidator, phoneBill_txt.Text, false, phoneShip_txt);
      UIValidation.checkTextBox ( dynaValidator, emailBill_txt.Text, true, emailBill_txt);

      // do a usa check for the state
      if( countryBill_ddl.SelectedItem.Text.Equals ("USA")) {
        UIValidation.checkDropDownList ( dynaValidator, stateBill_ddl.SelectedIndex, true, stateBill_ddl);
      }

      if( countryBill_ddl.SelectedItem.Text.Equals ("Others")) {
        UIValidation.checkTextBox ( dynaValidator, countryBill_txt.Text, true, countryBill_txt);
      }
      else if( countryBill_ddl.SelectedItem.Text.Equals ("Country")) {
        UIValidation.checkDropDownList ( dynaValidator, countryBill_ddl.SelectedIndex, true, countryBill_ddl);
      }

      // The checks are registered first. Page.Validate then runs the page's validators, and
      // IsValid gives the combined result.
      Page.Validate();
      if( Page.IsValid ) {
        return true;
      }
      else {
        return false;
      }
    }


    /// <summary>
    /// VerifyShopperInfo
    /// </summary>
    private bool verifyShopperInfo() {
      // bill info
      UIValidation.checkTextBox ( dynaValidator, fnBill_txt.Text, true, fnBill_txt);
      // verifyShopperInfo covers both addresses. Zip, phone and fax go through isZipNumber, with
      // only zip required. The country list text then adds state, USA phone-format and country
      // checks for each side.
      UIValidation.checkTextBox ( dynaValidator, lnBill_txt.Text, true, lnBill_txt);
      UIValidation.checkTextBox ( dynaValidator, address1Bill_txt.Text, true, address1Bill_txt);
      UIValidation.checkTextBox ( dynaValidator, cityBill_txt.Text, true, cityBill_txt);
      UIValidation.isZipNumber ( dynaValidator, zipBill_txt.Text, true, zipBill_txt);
      UIValidation.isZipNumber ( dynaValidator, phoneBill_txt.Text, false, phoneBill_txt);
      UIValidation.isZipNumber ( dynaValidator, faxBill_txt.Text, false, faxBill_txt);

      // ship info
      UIValidation.checkTextBox ( dynaValidator, fnShip_txt.Text, true, fnShip_txt);
      UIValidation.checkTextBox ( dynaValidator, lnShip_txt.Text, true, lnShip_txt);
      UIValidation.checkTextBox ( dynaValidator, address1Ship_txt.Text, true, address1Ship_txt);
      UIValidation.checkTextBox ( dynaValidator, cityShip_txt.Text, true, cityShip_txt);
      UIValidation.isZipNumber ( dynaValidator, zipShip_txt.Text, true, zipShip_txt);
      UIValidation.isZipNumber ( dynaValidator, phoneShip_txt.Text, false, phoneShip_txt);
      UIValidation.isZipNumber ( dynaValidator, faxShip_txt.Text, false, faxShip_txt);

      // do a usa check for the state
      if( countryBill_ddl.SelectedItem.Text.Equals ("USA")) {
        UIValidation.checkDropDownList ( dynaValidator, stateBill_ddl.SelectedIndex, true, stateBill_ddl);
        UIValidation.isUsaPhoneFormat ( dynaValidator, phoneBill_txt.Text, false, "USA phone number format: XXX-XXX-XXXX ");
        UIValidation.checkDropDownList ( dynaValidator, countryBill_ddl.SelectedIndex, true, countryBill_ddl);
        if( faxBill_txt.Text.Length!=0 ) {
          // only validate if the txt is not emtpy, the is set to non-required, thus use it
          UIValidation.isUsaPhoneFormat ( dynaValidator, faxBill_txt.Text, false, "USA fax number format: XXX-XXX-XXXX ");
        }
      }
      if( countryBill_ddl.SelectedItem.Text.Equals ("Others")) {
        UIValidation.checkTextBox ( dynaValidator, countryBill_txt.Text, true, countryBill_txt);
        UIValidation.checkDropDownList ( dynaValidator, countryBill_ddl.SelectedIndex, true, countryBill_ddl);
      }
      else if( countryBill_ddl.SelectedItem.Text.Equals ("Country")) {
        UIValidation.checkDropDownList ( dynaValidator, countryBill_ddl.SelectedIndex, true, countryBill_ddl);
      }

      // do a usa check for the state
      if( countryShip_ddl.SelectedItem.Text.Equals ("USA")) {
        UIValidation.checkDropDownList ( dynaValidator, countryShip_ddl.SelectedIndex, true, countryShip_ddl);
        UIValidation.checkDropDownList ( dynaValidator, stateShip_ddl.SelectedIndex, true, stateShip_ddl);
        UIValidation.isUsaPhoneFormat ( dynaValidator, phoneShip_txt.Text, false, "USA phone number format: XXX-XXX-XXXX ");
        if( faxShip_txt.Text.Length!=0 ) {
          // only validate if the txt is not emtpy, the is set to non-required, thus use it
          UIValidation.isUsaPhoneFormat ( dynaValidator, faxShip_txt.Text, false, "USA fax number format: XXX-XXX-XXXX ");
        }
      }

      if( countryShip_ddl.SelectedItem.Text.Equals ("Others")) {
        UIValidation.checkTextBox ( dynaValidator, countryShip_txt.Text, true, countryShip_txt);
        UIValidation.checkDropDownList ( dynaValidator, countryShip_ddl.SelectedIndex, true, countryShip_ddl);
      }
      else if( countryShip_ddl.SelectedItem.Text.Equals ("Country")) {
        UIValidation.checkDropDownList ( dynaValidator, countryShip_ddl.SelectedIndex, true, countryShip_ddl);
      }

      // As in verifyBillInfo, the result is Page.IsValid after Page.Validate, covering billing and
      // shipping checks together.
      Page.Validate();
      if( Page.IsValid ) {
        return true;
      }
      else {
        return false;
      }
    }


    /// <summary>
    /// Checkout1_Click
    /// </summary>
    private void Checkout1_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
      // Response.Redirect with false does not end the response, so the return is needed to stop
      // the order from being built for a shopper who is not logged in.
      if( ! AdminContext.isShopperLoggedIn() ) {
        Response.Redirect ( "login.aspx?redirect=checkout", false);
        return;
      }

      // A ticked address_chb means the shipping address differs, so both addresses are validated.
      // Otherwise only billing is validated, and billing is reused for shipping.
      if( address_chb.Checked ) {
        // billing and shipping address is different, user has to verify both
        if( ! verifyShopperInfo()) {
          return;
        }
      }
      else {
        // only billing info is required, user has to fill in
        if( !verifyBillInfo()) {
          return;
        }
      }

      com.dravirio.ECommerceApi.ServiceManager svcMgr = com.dravirio.ECommerceApi.Basic.SingletonFactory.ServiceManager;
      // Both session entries are unboxed as int, so a logged-in shopper with a cart id in session
      // is assumed here.
      int shopperId = (int) SessionManager.get ( com.dravirio.ECommerceApi.Constants.ECommConstant.CURRENTSHOPPER);
      int shopCartId = (int) SessionManager.get ( com.dravirio.ECommerceApi.Constants.ECommConstant.CURRENTSHOPCART);

      // get the shopcart for the tax update, and subtotal
      com.dravirio.ECommerceApi.Builder.ShopCart sc = svcMgr.shopCartLookup (shopCartId);

      // billing Address
      com.dravirio.ECommerceApi.Builder.Address bAddress = null;
      // "USA" is matched on the item value and takes the state from the list. "Others" is matched
      // on the item text, uses UNDEFINED_STRING for the state and takes the country from the
      // free-text box.
      if( countryBill_ddl.SelectedItem.Value.Equals ( "USA")) {
        bAddress = new com.dravirio.ECommerceApi.Builder.Address (
          address1Bill_txt.Text, // string user defined address1
          address2Bill_txt.Text, // string user defined address2
          cityBill_txt.Text, // string user defined city
          stateBill_ddl.SelectedValue, // string state
          zipBill_txt.Text, // string zip
          provinceBill_txt.Text,
          countryBill_ddl.SelectedItem.Value );
      }
      else if( countryBill_ddl.SelectedItem.Text.Equals ("Others")) {
        bAddress = new com.dravirio.ECommerceApi.Builder.Address (
          address1Bill_txt.Text, // string user defined address1
          address2Bill_txt.Text, // string user defined address2
          cityBill_txt.Text, // string user defined city
          com.dravirio.ECommerceApi.Constants.ECommConstant.UNDEFINED_STRING, // string state
          zipBill_txt.Text, // string zip
          provinceBill_txt.Text,
          countryBill_txt.Text);
      }

      bAddress.address2 = address2Bill_txt.Text;
      bAddress.city = cityBill_txt.Text;

      com.dravirio.ECommerceApi.Builder.Address sAddress = null;
      // Assigning bAddress means the order's billInfo and shipInfo refer to one Address object.
      if( !address_chb.Checked ) {
        // shipping address is same as the billing address
        sAddress = bAddress;

        // With no order id in session, a new Order is built and later saved through orderCreate.
        // The -1 discount id means none, and the 0 payment type is replaced below.
        if( o == null && SessionManager.get( com.dravirio.ECommerceApi.Constants.ECommConstant.CURRENTORDER) == null ) {

          o = new com.dravirio.ECommerceApi.Builder.Order (
            shopCartId, shopperId,
            -1 /* shopper discountId : if any*/, 0 /* payment type, set below */,
            fnBill_txt.Text, lnBill_txt.Text,
            sAddress, // shipping address
            fnBill_txt.Text, lnBill_txt.Text,
            bAddress, // billing address
            orderNote_txt.Text );
        }
        else {
          // Otherwise the order is re-read by the id in session, and its names, addresses and note
          // are overwritten with the form values.
          o = svcMgr.orderLookup((int) SessionManager.get ( com.dravirio.ECommerceApi.Constants.ECommConstant.CURRENTORDER));
          // update existing order
          o.orderBillFName = fnBill_txt.Text;
          o.orderShipFName = fnBill_txt.Text;
          o.orderBillLName = lnBill_txt.Text;
          o.orderShipLName = lnBill_txt.Text;
          o.billInfo = bAddress;
          o.shipInfo = sAddress;
          o.orderNote = orderNote_txt.Text;
        }

        // With a single address, the shipping contact fields copy the billing phone, email and
        // fax.
        o.orderShipPhone = phoneBill_txt.Text;
        o.orderShipEmail = emailBill_txt.Text;
        o.orderShipFax = faxBill_txt.Text;
      }
      else {
        // Any shipping country value other than "USA", including the placeholder, uses the typed
        // country and an undefined state.
        if( countryShip_ddl.SelectedItem.Value.Equals ("USA")) {
          sAddress = new com.dravirio.ECommerceApi.Builder.Address (
            address1Ship_txt.Text, // string user defined address1
            address2Ship_txt.Text, // string user defined address2
            cityShip_txt.Text, // string user defined city
            stateShip_ddl.SelectedItem.Value, // string state
            zipShip_txt.Text, // string zip
            provinceShip_txt.Text,
            countryShip_ddl.SelectedItem.Value );
        }
        else {
          sAddress = new com.dravirio.ECommerceApi.Builder.Address (
            address1Ship_txt.Text, // string user defined address1
            address2Ship_txt.Text, // string user defined address2
            cityShip_txt.Text, // string user defined city
            com.dravirio.ECommerceApi.Constants.ECommConstant.UNDEFINED_STRING, // string state
            zipShip_txt.Text, // string zip
            provinceShip_txt.Text,
            countryShip_txt.Text);
        }
        sAddress.city = cityShip_txt.Text;

        if( o == null && SessionManager.get( com.dravirio.ECommerceApi.Constants.ECommConstant.CURRENTORDER) == null ) {
          // Unlike the single-address branch, the shipping names come from the shipping fields
          // here, while the billing names still come from the billing fields.
          o = new com.dravirio.ECommerceApi.Builder.Order (
            shopCartId, shopperId,
            -1 /* shopper discountId : if any*/, 0 /* payment type, set below */,
            fnShip_txt.Text, lnShip_txt.Text,
            sAddress, // shipping address
            fnBill_txt.Text, lnBill_txt.Text,
            bAddress, // billing address
            orderNote_txt.Text );
        }
        else {
          o = svcMgr.orderLookup((int) SessionManager.get ( com.dravirio.ECommerceApi.Constants.ECommConstant.CURRENTORDER));
          // update existing order
          o.orderBillFName = fnBill_txt.Text;
          o.orderShipFName = fnShip_txt.Text;
          o.orderBillLName = lnBill_txt.Text;
          o.orderShipLName = lnShip_txt.Text;
          o.billInfo = bAddress;
          o.shipInfo = sAddress;
          o.orderNote = orderNote_txt.Text;
        }

        // The shipping contact fields come from the separate shipping inputs in this branch.
        o.orderShipPhone = phoneShip_txt.Text;
        o.orderShipEmail = emailShip_txt.Text;
        o.orderShipFax = faxShip_txt.Text;
      }

      // Billing contact fields and the chosen payment type are set the same way whichever address branch ran.
      o.paymentType = Int32.Parse(paymentType_ddl.SelectedItem.Value);
      o.orderBillFax = faxBill_txt.Text;
      o.orderBillPhone = phoneBill_txt.Text;
      o.orderBillEmail = emailBill_txt.Text;

      // set order status to pending
      com.dravirio.ECommerceApi.Builder.OrderStatus os;
      // A new order first gets a freshly created OrderStatus whose id is attached before
      // orderCreate. An existing order is saved with orderUpdate. Either way, the returned order
      // replaces o, so o.id below is the stored id.
      if( SessionManager.get( com.dravirio.ECommerceApi.Constants.ECommConstant.CURRENTORDER) == null ) {
        os = new com.dravirio.ECommerceApi.Builder.OrderStatus();
        os = svcMgr.orderStatusCreate (os);
        o.orderStatusId = os.id;
        // then create a new order in file
        o = svcMgr.orderCreate (o);
      }
      else {
        o = svcMgr.orderUpdate (o);
      }

      com.dravirio.ECommerceBusinessApi.BusinessManager bizMgr = com.dravirio.ECommerceApi.Basic.SingletonFactory.BusinessManager;
      // The rate comes from the saved order's billing state and is multiplied by the cart
      // subtotal; for example, a rate of 0.07 on a subtotal of 50 gives a tax of 3.5. Non-USA
      // addresses pass UNDEFINED_STRING to taxGet.
      float tax = bizMgr.taxGet (o.billInfo.state);
      sc.Tax = tax * sc.Subtotal;
      svcMgr.shopCartUpdate (sc);

      // keep the current order in session
      SessionManager.add ( com.dravirio.ECommerceApi.Constants.ECommConstant.CURRENTORDER, o.id, false );

      // redirect to the payment page
      string payment = paymentType_ddl.SelectedItem.Value;
      // The PayPal page address gets "?orderId=" appended directly, without checking for an
      // existing query string.
      if ( payment.Equals ( com.dravirio.ECommerceApi.Builder.Payment.PAYPAL ) ) {
        // redirect to the paypal page
        Response.Redirect ( (string) com.dravirio.ECommerceApi.Builder.Payment.redirectPage[payment] + "?orderId=" + o.id, false );
        return;
      }
      else {
        // not paypal then the same general place, simple setting, used by the admin
        // The thank-you notice's address already carries a query string (notice.aspx?id=6).
        string page = (string) com.dravirio.ECommerceApi.Builder.Payment.redirectPage[payment];
        // Adds '?' when the page has no query string and '&' when it does. For order 42, pay.aspx
        // becomes pay.aspx?orderId=42, and notice.aspx?id=6 becomes notice.aspx?id=6&orderId=42.
        Response.Redirect ( page + (page.IndexOf('?') < 0 ? "?" : "&") + "orderId=" + o.id , false );
      }
    }

    /// <summary>
    /// Switches the billing inputs on the selected text. "USA" enables the state list and clears
    /// and disables the province. "Others" shows the free-text country and enables the province.
    /// Any other choice disables or hides all three. The state selection itself is never reset
    /// here.
    /// </summary>
    private void countryBill_ddl_SelectedIndexChanged(object sender, System.EventArgs e) {
      if( countryBill_ddl.SelectedItem.Text.Equals ("USA")) {
        provinceBill_txt.Enabled = false;
        provinceBill_txt.Text = "";

        countryBill_txt.Visible = false;
        stateBill_ddl.Enabled = true;
      }
      else if( countryBill_ddl.SelectedItem.Text.Equals ("Others")) {
        stateBill_ddl.Enabled = false;

        countryBill_txt.Visible = true;
        provinceBill_txt.Enabled = true;
      }
      else {
        provinceBill_txt.Enabled = false;
        countryBill_txt.Visible = false;
        stateBill_ddl.Enabled = false;
      }
    }

    /// <summary>
    /// Same rules as countryBill_ddl_SelectedIndexChanged, applied to the shipping controls.
    /// </summary>
    private void countryShip_ddl_SelectedIndexChanged(object sender, System.EventArgs e) {
      if( countryShip_ddl.SelectedItem.Text.Equals ("USA")) {
        provinceShip_txt.Enabled = false;
        provinceShip_txt.Text = "";

        countryShip_txt.Visible = false;
        stateShip_ddl.Enabled = true;
      }
      else if( countryShip_ddl.SelectedItem.Text.Equals ("Others")) {
        stateShip_ddl.Enabled = false;

        countryShip_txt.Visible = true;
        provinceShip_txt.Enabled = true;
      }
      else {
        provinceShip_txt.Enabled = false;
        countryShip_txt.Visible = false;
        stateShip_ddl.Enabled = false;
      }
    }

    /// <summary>
    /// Runs only on first load. It starts with the province boxes disabled and the free-text
    /// country boxes hidden, and leaves the state lists as the markup sets them.
    /// </summary>
    private void initializeControls () {
      provinceBill_txt.Enabled = false;
      countryBill_txt.Visible = false;
      provinceShip_txt.Enabled = false;
      countryShip_txt.Visible = false;
    }

    /// <summary>
    /// Ticked, this copies the shopper's stored profile into the billing fields, with the phone
    /// taken from shopperPhoneM. Unticked, it blanks them and resets both lists to their first
    /// item.
    /// </summary>
    private void load_chb_CheckedChanged(object sender, System.EventArgs e) {
      if( load_chb.Checked ) {
        // load bill info from db
        int shopperId = (int) SessionManager.get ( com.dravirio.ECommerceApi.Constants.ECommConstant.CURRENTSHOPPER);
        // The shopper is looked up by the id unboxed from session, so this requires a logged-in
        // shopper.
        com.dravirio.ECommerceApi.ServiceManager svcMgr = com.dravirio.ECommerceApi.Basic.SingletonFactory.ServiceManager;

        com.dravirio.ECommerceApi.Builder.Shopper s = svcMgr.shopperLookup (shopperId);
        fnBill_txt.Text = s.shopperFn;
        lnBill_txt.Text = s.shopperLn;
        address1Bill_txt.Text = s.ShopAddress.address1;
        address2Bill_txt.Text = s.ShopAddress.address2;
        cityBill_txt.Text = s.ShopAddress.city;
        UIUtil.setSelectedItem (stateBill_ddl, s.ShopAddress.state );
        UIUtil.setSelectedItem (countryBill_ddl, s.ShopAddress.country );
        zipBill_txt.Text = s.ShopAddress.zip;
        provinceBill_txt.Text = s.ShopAddress.province;
        phoneBill_txt.Text = s.shopperPhoneM;
        faxBill_txt.Text = s.shopperFax;
        emailBill_txt.Text = s.shopperEmail;
      }
      else {
        // clear form
        fnBill_txt.Text = "";
        lnBill_txt.Text = "";
        address1Bill_txt.Text = "";
        address2Bill_txt.Text = "";
        cityBill_txt.Text = "";
        // The current item is deselected before item 0 is selected. A DropDownList with more than
        // one selected item throws when it renders.
        stateBill_ddl.SelectedItem.Selected = false;
        stateBill_ddl.Items[0].Selected = true;
        countryBill_ddl.SelectedItem.Selected = false;
        countryBill_ddl.Items[0].Selected = true;
        zipBill_txt.Text = "";
        provinceBill_txt.Text = "";
        phoneBill_txt.Text = "";
        faxBill_txt.Text = "";
        emailBill_txt.Text = "";
      }
    }
  }
}
