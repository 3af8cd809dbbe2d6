/*
 * Admin page for viewing and editing a single order: it loads the order, shows its shipping and
 * billing details and cart items, and saves changes. On every request the admin user is checked.
 * On the first request, an "id" query value is stored in ViewState under "ID_ORDER", and the
 * controls are filled through updateControlsFromId, which chains orderLookup, populateFields and
 * updateSCIdataGrid. The search button runs the same chain for a typed id. The update button
 * validates through dynaValidator, builds Address objects according to each country dropdown, maps
 * the shown payment text back to its key, and sends a new Order carrying the ViewState id to
 * orderUpdate.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maverick.Crazy.Web.Controls;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceWebApi.Util;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ui.error;


namespace MagicShopper.admin {
	/// <summary>
	/// ASP.NET binds the protected control fields below to the markup controls whose IDs match
	/// their names, so renaming a field means renaming the control in the markup too.
	/// </summary>
	public class orderUpdate : AdminErrorHandler {
			
		#region declarations
		protected System.Web.UI.WebControls.CheckBox suspended_chb;
		protected System.Web.UI.WebControls.Label dateCreated_lbl;
		protected System.Web.UI.WebControls.Button update_btn;
		protected System.Web.UI.WebControls.TextBox shopCartId_txt;
		protected System.Web.UI.WebControls.TextBox lnBill_txt;
		protected System.Web.UI.WebControls.TextBox address1Bill_txt;
		protected System.Web.UI.WebControls.TextBox address2Bill_txt;
		protected System.Web.UI.WebControls.TextBox cityBill_txt;
		protected System.Web.UI.WebControls.TextBox zipBill_txt;
		protected System.Web.UI.WebControls.TextBox provinceBill_txt;
		protected System.Web.UI.WebControls.TextBox countryBill_txt;
		protected System.Web.UI.WebControls.TextBox faxBill_txt;
		protected System.Web.UI.WebControls.TextBox emailBill_txt;
		protected System.Web.UI.WebControls.TextBox fnShip_txt;
		protected System.Web.UI.WebControls.TextBox lnShip_txt;
		protected System.Web.UI.WebControls.TextBox address1Ship_txt;
		protected System.Web.UI.WebControls.TextBox address2Ship_txt;
		protected System.Web.UI.WebControls.TextBox cityShip_txt;
		protected System.Web.UI.WebControls.TextBox zipShip_txt;
		protected System.Web.UI.WebControls.TextBox provinceShip_txt;
		protected System.Web.UI.WebControls.TextBox countryShip_txt;
		protected System.Web.UI.WebControls.TextBox faxShip_txt;
		protected System.Web.UI.WebControls.TextBox emailShip_txt;
		protected System.Web.UI.WebControls.TextBox phoneBill_txt;
		protected System.Web.UI.WebControls.TextBox phoneShip_txt;
	
		protected System.Web.UI.WebControls.TextBox fnBill_txt;
		/// <summary>
		/// Only set during the first request; each postback builds a new page instance, so later
		/// handlers read the order id from ViewState["ID_ORDER"] instead of this field.
		/// </summary>
		private String id;

		
		protected EeekSoft.Web.PopupWin popup;
		protected System.Web.UI.WebControls.Label suspendedHV_lbl;


		protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
		protected System.Web.UI.WebControls.TextBox orderNote_txt;


		protected System.Web.UI.WebControls.Label hidden_lbl;

		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox shopperId_txt;
		protected System.Web.UI.WebControls.HyperLink shopper_lnk;
		// A navigable string is bound to this hyperlink control
		protected System.Web.UI.WebControls.HyperLink shopCart_link;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
		protected System.Web.UI.WebControls.DropDownList stateBill_ddl;
		protected System.Web.UI.WebControls.DropDownList stateShip_ddl;

		protected System.Web.UI.WebControls.TextBox insertID_txt;
		protected System.Web.UI.WebControls.Button search_btn;
		protected System.Web.UI.WebControls.Label message_lbl;
		protected System.Web.UI.WebControls.TextBox paymentType_txt;
		#endregion

		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected DynaValidator dynaValidator;
		protected System.Web.UI.WebControls.DropDownList countryShip_ddl;
		protected System.Web.UI.WebControls.DropDownList countryBill_ddl;

		protected System.Web.UI.WebControls.DataGrid sci_dg;
		protected System.Web.UI.WebControls.Label items_lbl;
		protected System.Web.UI.WebControls.TextBox orderStatusId_txt;
		protected System.Web.UI.WebControls.HyperLink orderStatusId_link;

		#region Methods
		/// <summary>
		/// The user check runs on every request; the query-string load runs only on the first one,
		/// and postbacks rely on ViewState for the order id.
		/// </summary>
		private void Page_Load(object sender, EventArgs e) {
			
			// Runs before the IsPostBack test, so the admin check covers postbacks such as search
			// and update, not just the first load.
			MagicShopper.utility.AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT, Response, Session, "orderUpdate");
			if(!Page.IsPostBack){
				MagicShopper.utility.SessionManager.sessionGarbageCollect();
				// With no "id" query value the page starts empty, and the search box and button
				// stay enabled for typing an order number.
				if(Request.QueryString.Get("id")!=null){
				// editable mode operation
					id = Request.QueryString.Get("id");
					// update_btn_Click reads this ViewState entry to know which order to save;
					// Int32.Parse on the next line throws FormatException if the query value is
					// not numeric.
					ViewState.Add("ID_ORDER", id);
					updateControlsFromId(Int32.Parse(id));
					// Disabling search keeps the page tied to the order named in the query string.
					insertID_txt.Enabled = false;
					search_btn.Enabled = false;
				}
			}

		}

		private void updateControlsFromId(int id){

			// When the lookup returns null, the page shows a message, clears the fields and hides
			// the item grid, then returns before populateFields so no order data is read.
			Order order = SingletonFactory.ServiceManager.orderLookup(id);
			if(order==null){
				message_lbl.Text = "The order doesn't exist.";
				clearControls();
				sci_dg.Visible = false;
				return;
			}

			// Flattens the order into the page fields, reading ship and bill addresses through
			// order.shipInfo and order.billInfo, then binds the cart items for the same id.
			populateFields(order.id, order.shopperId, order.shopCartId, order.orderStatusId, order.paymentType, order.paymentStatus,
				order.orderShipFName, order.orderShipLName, order.shipInfo.address1, order.shipInfo.address2, order.shipInfo.city, order.shipInfo.state, order.shipInfo.zip, order.shipInfo.province, order.shipInfo.country, 
				order.orderShipPhone, order.orderShipFax, order.orderShipEmail,
				order.orderBillFName, order.orderBillLName, order.billInfo.address1, order.billInfo.address2, order.billInfo.city, order.billInfo.state, order.billInfo.zip, order.billInfo.province, order.billInfo.country, 
				order.orderBillPhone, order.orderBillFax, order.orderBillEmail,
				order.orderNote, order.DateCreated, order.DateSuspended, order.DateDeleted);
			
			updateSCIdataGrid(id);

		}
		
		/// <summary>
		/// Makes the grid visible again, since a failed lookup in updateControlsFromId hides it.
		/// </summary>
		private void updateSCIdataGrid(int orderId){

			BusinessManager bm = SingletonFactory.BusinessManager;

			sci_dg.Visible = true;
			sci_dg.DataSource = bm.shoppingCartItemForOrder(orderId);
			sci_dg.DataBind();

		}

		private void populateFields(int id, int shopperId, int shopCartId, int orderStatusId, int paymentType, int paymentStatus, 
			string fnship, string lnship, string ad1ship, String ad2ship, string cityship, 
			string stateship, string zipship, 
			string provinceship, string countryship, 
			string phoneship, string faxship, string emailship,
			string fnbill, string lnbill, string ad1bill, String ad2bill, string citybill, 
			string statebill, string zipbill, 
			string provincebill, string countrybill, 
			string phonebill, string faxbill, string emailbill, 
			String orderNote, DateTime dateCreated, DateTime dateSuspended, DateTime dateDeleted){
			
			// Putting the id back into the search box matters for saving, because verifyFields
			// requires insertID_txt to hold a positive integer.
			insertID_txt.Text = id.ToString();
			UIUtil.readDateSuspendedCheckBox(suspended_chb, dateSuspended);
			// Links lead to the related admin pages; for example, shopperId 42 gives
			// "shopperUpdate.aspx?id=42".
			shopper_lnk.NavigateUrl = "shopperUpdate.aspx?id=" + shopperId;
			shopperId_txt.Text = shopperId.ToString();
			// The shopper, cart and status ids and the payment type are shown read-only, and
			// update_btn_Click parses them back to build the Order.
			shopperId_txt.Enabled = false;
			paymentType_txt.Enabled = false;
			shopCart_link.NavigateUrl = "shoppingCartUpdate.aspx?id=" + shopCartId;
			shopCartId_txt.Text =shopCartId.ToString();
			shopCartId_txt.Enabled = false;

			orderStatusId_link.NavigateUrl = "orderStatusUpdate.aspx?id=" + orderStatusId;
			orderStatusId_txt.Text =orderStatusId.ToString();
			orderStatusId_txt.Enabled = false;
			// Payment Type
			IDictionaryEnumerator ide = Payment.paymentType.GetEnumerator();
			while (ide.MoveNext()){	
				if(ide.Key.ToString().Equals(paymentType.ToString())){
					paymentType_txt.Text = ide.Value.ToString();
					break;
				}				
			} 
			
			// SHIPPING
			fnShip_txt.Text = fnship;
			
			lnShip_txt.Text = lnship;
			address1Ship_txt.Text = ad1ship;
			address2Ship_txt.Text = ad2ship;
			cityShip_txt.Text = cityship;
			zipShip_txt.Text = zipship;
			phoneShip_txt.Text = phoneship;
			faxShip_txt.Text = faxship;
			
			// BILLING
			fnBill_txt.Text = fnbill;
			
			lnBill_txt.Text = lnbill;
			address1Bill_txt.Text = ad1bill;
			address2Bill_txt.Text = ad2bill;
			cityBill_txt.Text = citybill;
			zipBill_txt.Text = zipbill;
			phoneBill_txt.Text = phonebill;
			faxBill_txt.Text = faxbill;
			emailBill_txt.Text = emailbill;
			
			emailShip_txt.Text = emailship;
			orderNote_txt.Text = orderNote;

			// Country, state and province are set separately because which controls show or are
			// enabled depends on whether each country equals "USA".
			setCountryStateProvince(countryship, stateship, provinceship, 
										countrybill, statebill, provincebill);

			// Only the creation date is shown as text; dateSuspended drives the checkbox, and
			// dateDeleted is received but not displayed.
			dateCreated_lbl.Text = UIUtil.checkDate(dateCreated);
						
		}
		#endregion
	
		#region Web Form Designer generated code
	
		/// <summary>
		/// InitializeComponent wires the event handlers, including Page_Load, before base.OnInit
		/// runs, so they are attached before the Load event fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.countryBill_ddl.SelectedIndexChanged += new System.EventHandler(this.countryBill_ddl_SelectedIndexChanged);
			this.countryShip_ddl.SelectedIndexChanged += new System.EventHandler(this.countryShip_ddl_SelectedIndexChanged);
			this.stateBill_ddl.SelectedIndexChanged += new System.EventHandler(this.stateBill_ddl_SelectedIndexChanged);
			this.stateShip_ddl.SelectedIndexChanged += new System.EventHandler(this.stateShip_ddl_SelectedIndexChanged);
			this.update_btn.Click += new System.EventHandler(this.update_btn_Click);
			this.search_btn.Click += new EventHandler(this.search_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region EventHandler
		private void search_btn_Click(object sender, EventArgs e) {
		
			// On a validation failure this returns before ViewState is touched, so any order id
			// loaded earlier stays current.
			if(!verifySearchModule()) return;
			message_lbl.Text = "";
			// StateBag.Add replaces an existing "ID_ORDER" value, so a later update saves to the
			// order just searched.
			ViewState.Add("ID_ORDER", insertID_txt.Text);
			updateControlsFromId(Int32.Parse(insertID_txt.Text));
			
		}

		/// <summary>
		/// Saves the form as an order with the id from ViewState; it runs only after verifyFields
		/// passes.
		/// </summary>
		private void update_btn_Click(object sender, EventArgs e) {
			if(!verifyFields()) return;
			Address billAddress = null;
			Address shipAddress = null;
			
			// BILLING
			if (countryBill_ddl.SelectedItem.Value.Equals("USA")){
				// US billing address: the state comes from the state dropdown, and the country is
				// the dropdown value.
				billAddress = new Address(address1Bill_txt.Text, 		
					address2Bill_txt.Text, 
					cityBill_txt.Text, 
					stateBill_ddl.SelectedValue, 
					zipBill_txt.Text, 
					provinceBill_txt.Text, 
					countryBill_ddl.SelectedItem.Value
				);						
			}
			else if (countryBill_ddl.SelectedItem.Text.Equals("Others")){
				// Non-US billing address: the state is the fixed string "NO", and the country is
				// the typed text from countryBill_txt.
				billAddress = new Address(address1Bill_txt.Text, 		
					address2Bill_txt.Text, 
					cityBill_txt.Text, 
					"NO", 
					zipBill_txt.Text, 
					provinceBill_txt.Text, 
					countryBill_txt.Text
  				);
				
			}
			// SHIPPING
			if (countryShip_ddl.SelectedItem.Value.Equals("USA")){
				shipAddress = new Address(address1Ship_txt.Text, 		
					address2Ship_txt.Text, 
					cityShip_txt.Text, 
					stateShip_ddl.SelectedValue, 
					zipShip_txt.Text, 
					provinceShip_txt.Text, 
					countryShip_ddl.SelectedItem.Value
					);						
			}
			else if (countryShip_ddl.SelectedItem.Text.Equals("Others")){
				// Non-US shipping address: the state is ECommConstant.UNDEFINED_STRING, and the
				// country is taken from countryShip_txt.
				shipAddress = new Address(address1Ship_txt.Text, 		
					address2Ship_txt.Text, 
					cityShip_txt.Text, 
					ECommConstant.UNDEFINED_STRING, 
					zipShip_txt.Text, 
					provinceShip_txt.Text, 
					countryShip_txt.Text
					);
				
			}
			// Payment Type
			IDictionaryEnumerator ide = Payment.paymentType.GetEnumerator();
			// Reverse of the lookup in populateFields: it finds the key whose value equals the
			// shown text, and paymentTypeID stays 0 when no value matches.
			int paymentTypeID = 0;
			while (ide.MoveNext()){	
				if(paymentType_txt.Text.Equals(ide.Value.ToString())){
					paymentTypeID = Int32.Parse(ide.Key.ToString());				
					break;
				}				
			}

			// Requires ViewState to already hold "ID_ORDER" from the query string or a search. The
			// payment status is sent as UNDEFINED_INT and the creation date as UNDEFINED_DATETIME.
			Order newOrder = new Order(
				Convert.ToInt32(ViewState["ID_ORDER"].ToString()),
				Int32.Parse(shopperId_txt.Text),
				Int32.Parse(shopCartId_txt.Text),
				Int32.Parse(orderStatusId_txt.Text),
				paymentTypeID,
				ECommConstant.UNDEFINED_INT,
				fnShip_txt.Text,
				lnShip_txt.Text,
				shipAddress,
				phoneShip_txt.Text,
				faxShip_txt.Text,
				emailShip_txt.Text,
				fnBill_txt.Text,
				lnBill_txt.Text,
				billAddress,
				phoneBill_txt.Text,
				faxBill_txt.Text,
				emailBill_txt.Text,
				orderNote_txt.Text,
				ECommConstant.UNDEFINED_DATETIME
				);
			
			// The suspended date is set after construction, taken from the checkbox state through
			// UIUtil.
			newOrder.DateSuspended = UIUtil.writeDateSuspendedCheckBox( suspended_chb);
			newOrder = SingletonFactory.ServiceManager.orderUpdate(newOrder);
			
			// The confirmation popup is shown once the service call returns.
			popupUtil.displayPopup(popup, "Update performed");
		}

		/// <summary>
		/// Resets the identity, address and contact fields and moves both state dropdowns to their
		/// first item; other controls keep their values.
		/// </summary>
		private void clearControls(){

				dateCreated_lbl.Text = "";
				shopperId_txt.Text = "";
				shopCartId_txt.Text = "";

				fnShip_txt.Text = "";
				lnShip_txt.Text = "";
				address1Ship_txt.Text = "";
				address2Ship_txt.Text = "";
				cityShip_txt.Text = "";
				stateShip_ddl.SelectedIndex = 0;
				zipShip_txt.Text = "";
				provinceShip_txt.Text = "";
				countryShip_txt.Text = "";
				phoneShip_txt.Text = "";
				faxShip_txt.Text = "";

				fnBill_txt.Text = "";
				lnBill_txt.Text = "";
				address1Bill_txt.Text = "";
				address2Bill_txt.Text = "";
				cityBill_txt.Text = "";
				stateBill_ddl.SelectedIndex = 0;
				zipBill_txt.Text = "";
				provinceBill_txt.Text = "";
				countryBill_txt.Text = "";
				phoneBill_txt.Text = "";
				faxBill_txt.Text = "";
				emailBill_txt.Text = "";

				emailShip_txt.Text = "";				
		}

		private void stateBill_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			// The form is cleared whenever UIUtil.checkDDL returns false for the newly selected
			// billing state index.
			if (!UIUtil.checkDDL(stateBill_ddl.SelectedIndex)){
				clearControls();
			}
		}

		private void stateShip_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		#endregion
		
		#region private validation modules
		private bool verifySearchModule(){
		
			// Registers a rule on dynaValidator; Page.Validate then runs every page validator, and
			// Page.IsValid gives the result.
			UIValidation.IsPositiveInteger(dynaValidator, insertID_txt.Text, true, "Order Number required.");

			Page.Validate();
			if(Page.IsValid) return true;
			return false;

		}

		private bool verifyFields(){

			// All rules are registered first, and none decides the outcome until Page.Validate
			// runs at the end.
			UIValidation.IsPositiveInteger(dynaValidator, insertID_txt.Text, true, "Order Number required.");
			UIValidation.IsPositiveInteger(dynaValidator, shopperId_txt.Text, true, "Shopper Number required");
			UIValidation.IsPositiveInteger(dynaValidator, shopCartId_txt.Text, true, "Shopping cart number required.");
			
			UIValidation.IsPositiveInteger(dynaValidator, shopperId_txt.Text, true, "Shopper Number required");

			// BILLING
			UIValidation.isRequired(dynaValidator, fnBill_txt.Text, true, "Billing first name required");
			UIValidation.isRequired(dynaValidator, lnBill_txt.Text, true, "Billing last name required");		 
			UIValidation.isRequired(dynaValidator, address1Bill_txt.Text, true, "Billing address1 required.");			
			UIValidation.isRequired(dynaValidator, cityBill_txt.Text, true, "Billing city required.");						
			UIValidation.isRequired(dynaValidator, zipBill_txt.Text, true, "Billing zip required.");						
			UIValidation.isRequired(dynaValidator, phoneBill_txt.Text, true, "Billing phone required");			
			UIValidation.isEmail(dynaValidator, emailBill_txt.Text, true, "Valid billing email required.");

			// SHIPPING
			UIValidation.isRequired(dynaValidator, fnShip_txt.Text, true, "Shipping first name required");
			UIValidation.isRequired(dynaValidator, lnShip_txt.Text, true, "Shipping last name required");		 
			UIValidation.isRequired(dynaValidator, address1Ship_txt.Text, true, "Shipping address1 required.");			
			UIValidation.isRequired(dynaValidator, cityShip_txt.Text, true, "Shipping city required.");						
			UIValidation.isRequired(dynaValidator, zipShip_txt.Text, true, "Shipping zip required.");						
			UIValidation.isRequired(dynaValidator, phoneShip_txt.Text, true, "Shipping phone required");			
			UIValidation.isEmail(dynaValidator, emailShip_txt.Text, true, "Valid shipping email required.");

			// Country-specific rules follow the selected item's Text: for "USA" a state other than
			// index 0 is required, the phone is format-checked, and the fax is checked only when
			// it is not empty.
			if (countryBill_ddl.SelectedItem.Text.Equals("USA")){
				UIValidation.dropDownListNoZeroSelectedItem(dynaValidator,stateBill_ddl.SelectedIndex, true, "Billing state required.");
				UIValidation.isUsaPhoneFormat(dynaValidator, phoneBill_txt.Text, false,  "USA phone number format: XXX-XXX-XXXX ");
				if(faxBill_txt.Text.Length!=0)UIValidation.isUsaPhoneFormat(dynaValidator, faxBill_txt.Text, false,  "USA fax number format: XXX-XXX-XXXX ");
			}

			// For "Others", both the typed country and the province are required.
			if (countryBill_ddl.SelectedItem.Text.Equals("Others")){
				UIValidation.isRequired(dynaValidator, countryBill_txt.Text, true, "Billing country required.");
				UIValidation.isRequired(dynaValidator, provinceBill_txt.Text, true, "Province required.");
				}

			else if (countryBill_ddl.SelectedItem.Text.Equals("Country")){
				UIValidation.dropDownListNoZeroSelectedItem(dynaValidator, countryBill_ddl.SelectedIndex, true, "Billing country required.");
			}
			

			// The same USA rules apply to the shipping side: a nonzero state index, the phone
			// format, and the fax format only when a fax was entered.
			if (countryShip_ddl.SelectedItem.Text.Equals("USA")){
				UIValidation.dropDownListNoZeroSelectedItem(dynaValidator,stateShip_ddl.SelectedIndex, true, "Shipping state required.");
				UIValidation.isUsaPhoneFormat(dynaValidator, phoneShip_txt.Text, false,  "USA phone number format: XXX-XXX-XXXX ");
				if(faxShip_txt.Text.Length!=0)UIValidation.isUsaPhoneFormat(dynaValidator, faxShip_txt.Text, false,  "USA fax number format: XXX-XXX-XXXX ");
			}

			// As on the billing side, "Others" requires a typed country and province, and a
			// "Country" selection fails the nonzero-index rule.
			if (countryShip_ddl.SelectedItem.Text.Equals("Others")){
				UIValidation.isRequired(dynaValidator, countryShip_txt.Text, true, "Country required.");
				UIValidation.isRequired(dynaValidator, provinceShip_txt.Text, true, "Province required.");
			}
			else if (countryShip_ddl.SelectedItem.Text.Equals("Country")){
				UIValidation.dropDownListNoZeroSelectedItem(dynaValidator, countryShip_ddl.SelectedIndex, true, "Shipping country required.");
			}

			// Returns the combined result of every rule registered above.
			Page.Validate();
			if(Page.IsValid) return true;
			return false;
		}
		#endregion
		
		#region Private Methods

		/// <summary>
		/// For each side, a country of "USA" selects it in the country dropdown, selects the state,
		/// hides the country text box, and clears and disables the province. Any other value, such
		/// as "Canada", is shown in the country text box while the dropdown is set to "Others", the
		/// state dropdown is disabled, and the province is filled.
		/// </summary>
		private void setCountryStateProvince(String countryShip, String stateShip, String provinceShip, 
												String countryBill, String stateBill, String provinceBill){
			
			if (countryShip.Equals("USA")){
				countryShip_txt.Visible = false;
				countryShip_ddl.SelectedValue = countryShip;
				UIUtil.setSelectedItem(countryShip_ddl, countryShip);

				stateShip_ddl.SelectedValue=stateShip;
				UIUtil.setSelectedItem(stateShip_ddl, stateShip);
				provinceShip_txt.Text = "";
				provinceShip_txt.Enabled = false;
				
			} else {
				countryShip_txt.Visible = true;
				countryShip_txt.Text = countryShip;
				countryShip_ddl.SelectedValue = "Others";
				UIUtil.setSelectedItem(countryShip_ddl, "Others");
				stateShip_ddl.Enabled = false;
				provinceShip_txt.Text = provinceShip;
			}

			// Billing follows the same split; on the US branch it also re-enables the billing
			// state dropdown.
			if (countryBill.Equals("USA")){
				countryBill_txt.Visible = false;
				countryBill_ddl.SelectedValue = countryBill;
				UIUtil.setSelectedItem(countryBill_ddl, countryBill);

				stateBill_ddl.SelectedValue=stateBill;
				UIUtil.setSelectedItem(stateBill_ddl, stateBill);
				stateBill_ddl.Enabled = true;
				provinceBill_txt.Text = "";
				provinceBill_txt.Enabled = false;
			} else {
				countryBill_txt.Visible = true;
				countryBill_txt.Text = countryBill;
				countryBill_ddl.SelectedValue = "Others";
				UIUtil.setSelectedItem(countryBill_ddl, countryBill);
				stateBill_ddl.Enabled = false;
				provinceBill_txt.Text = provinceBill;
			}

		}

		private void countryBill_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			
			string js;
			js = utility.UIRuntimeJS.setFocus;
			js = js.Replace("@0", countryBill_ddl.ClientID);
			Page.RegisterStartupScript("js", js);
			// "USA" enables the state dropdown and hides and clears the country and province
			// inputs; "Others" does the reverse and empties the province box.
			if (countryBill_ddl.SelectedItem.Text.Equals("USA")){
				provinceBill_txt.Enabled = false;
				provinceBill_txt.Text = "";
				countryBill_txt.Visible = false;
				stateBill_ddl.Enabled = true;
			}
			else if (countryBill_ddl.SelectedItem.Text.Equals("Others")){
				provinceBill_txt.Text = "";
				provinceBill_txt.Enabled = true;
				stateBill_ddl.Enabled = false;
				countryBill_txt.Visible = true;
			}
			else {
				provinceBill_txt.Enabled = false;
				countryBill_txt.Visible = false;
				stateBill_ddl.Enabled = false;
			}
		}

		/// <summary>
		/// Shipping counterpart of the billing country handler, toggling the shipping state,
		/// province and country inputs the same way.
		/// </summary>
		private void countryShip_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			
			string js;
			js = utility.UIRuntimeJS.setFocus;
			js = js.Replace("@0", countryShip_ddl.ClientID);
			Page.RegisterStartupScript("js", js);
			if (countryShip_ddl.SelectedItem.Text.Equals("USA")){
				provinceShip_txt.Enabled = false;
				provinceShip_txt.Text = "";
				countryShip_txt.Visible = false;
				stateShip_ddl.Enabled = true;
			}
			else if (countryShip_ddl.SelectedItem.Text.Equals("Others")){
				provinceShip_txt.Text = "";
				provinceShip_txt.Enabled = true;
				stateShip_ddl.Enabled = false;
				countryShip_txt.Visible = true;
			}
			else {
				provinceShip_txt.Enabled = false;
				countryShip_txt.Visible = false;
				stateShip_ddl.Enabled = false;
			}
		}
		#endregion

	}

}
