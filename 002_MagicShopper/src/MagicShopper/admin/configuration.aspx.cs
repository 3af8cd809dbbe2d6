/*
 * Admin page that shows the store's configuration in form controls, lets an administrator edit it,
 * and writes the whole configuration back to the XML config file. On the first request, Page_Load
 * checks admin access, hides the three shipping fieldsets and calls loadConfiguration, which
 * copies every value from the shared ConfigReader singleton into the controls and then shows the
 * one fieldset that matches the saved shipping method. Later postbacks from the shipping-method
 * dropdown and the four option checkboxes only change which controls are visible. On submit,
 * verifyControls runs all the validators, and update_txt_Click then rebuilds the file element by
 * element, parent before child: general settings, shipping rules for options 0 to 3 (fixed,
 * percentage and range), and payment types. After the file is written it re-initialises the
 * ConfigReader and calls dropAll on the product and subcategory storage singletons.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maverick.Crazy.Web.Controls;
using EeekSoft.Web;
using log4net;
using com.dravirio.ECommerceApi.ECommException;
using com.dravirio.ECommerceApi.Config.Reader;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceWebApi.Util;
using MagicShopper.objects;
using MagicShopper.utility;
using MagicShopper.libraryUtil;
using com.dravirio.ui.error;

namespace MagicShopper.admin
{
    /// <summary>
    /// Page class for the configuration screen; it extends the admin error handler base class, so
    /// exceptions rethrown from update_txt_Click are left to that base class to handle.
    /// </summary>
    public class configuration : com.dravirio.ui.error.AdminErrorHandler
    {
        //controls
		protected System.Web.UI.WebControls.TextBox conStr_txt;		
		 protected System.Web.UI.WebControls.TextBox productImage_txt;
		 protected System.Web.UI.WebControls.TextBox thumbnailWidth_txt;
		 protected System.Web.UI.WebControls.TextBox thumbnailHeight_txt;													
		 protected System.Web.UI.WebControls.TextBox menuFolder_txt;
		 /// <summary>
		 /// PayPal on/off switch; it is loaded from payPalOnOff() and saved as the text "on" or
		 /// "off" by setPaymentType.
		 /// </summary>
		 protected System.Web.UI.WebControls.CheckBox payPal_chb;
		 protected System.Web.UI.WebControls.TextBox payPalBusinessEmail_txt;
		 protected System.Web.UI.WebControls.TextBox mailServer_;
		 protected System.Web.UI.WebControls.TextBox searchResultPerPage_txt;
		 protected System.Web.UI.WebControls.TextBox searchResultsColumns_txt;
		 protected System.Web.UI.WebControls.TextBox confirEmail;
		 protected System.Web.UI.WebControls.TextBox username_txt;
		 protected System.Web.UI.WebControls.TextBox password_txtx;
		 /// <summary>
		 /// Ticks whether shipping option 0 is offered; on save, a ticked box adds the attribute
		 /// check="true" to the ship0 element under shippingRule.
		 /// </summary>
		 protected System.Web.UI.WebControls.CheckBox option0_chb;
		 protected System.Web.UI.WebControls.CheckBox option1_chb;
		 protected System.Web.UI.WebControls.TextBox mailServer_txt;
		 protected System.Web.UI.WebControls.TextBox confirEmail_txt;
		 protected System.Web.UI.WebControls.TextBox password_txt;		
		 protected System.Web.UI.WebControls.CheckBox option2_chb;
		 protected System.Web.UI.WebControls.CheckBox option3_chb;
		 /// <summary>
		 /// Display name of shipping option 0; it is required only while option0_chb is ticked and
		 /// is hidden together with label0_lb.
		 /// </summary>
		 protected System.Web.UI.WebControls.TextBox value0_txt;
		 protected System.Web.UI.WebControls.TextBox value1_txt;
		 protected System.Web.UI.WebControls.TextBox value2_txt;
		 protected System.Web.UI.WebControls.TextBox value3_txt;
		 /// <summary>
		 /// Item values "0", "1" and "2" pick the fixed, percentage and range fieldsets, as
		 /// compared in loadConfiguration and shipMethod_ddl_SelectedIndexChanged.
		 /// </summary>
		 protected System.Web.UI.WebControls.DropDownList shipMethod_ddl;		
         /// <summary>
         /// Range grid naming is fromShip{option}_{row}: the first digit is the shipping option (0
         /// to 3) and the second is the range row (0 to 3), matching the argument order of
         /// getFromRangeShipping(option,row).
         /// </summary>
         protected System.Web.UI.WebControls.TextBox fromShip0_0_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip0_1_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip0_2_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip0_3_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip1_0_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip1_1_txt;	
		 protected System.Web.UI.WebControls.TextBox fromShip1_2_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip1_3_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip2_0_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip2_1_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip2_2_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip2_3_txt;			
		 protected System.Web.UI.WebControls.TextBox fromShip3_0_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip3_1_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip3_2_txt;
		 protected System.Web.UI.WebControls.TextBox fromShip3_3_txt;
         /// <summary>
         /// Upper bound of each range row, using the same {option}_{row} indexing as the fromShip
         /// boxes.
         /// </summary>
         protected System.Web.UI.WebControls.TextBox toShip0_0_txt;
		 protected System.Web.UI.WebControls.TextBox toShip0_1_txt;
		 protected System.Web.UI.WebControls.TextBox toShip0_2_txt;
		 protected System.Web.UI.WebControls.TextBox toShip0_3_txt;
		 protected System.Web.UI.WebControls.TextBox toShip1_0_txt;
		 protected System.Web.UI.WebControls.TextBox toShip1_1_txt;	
		 protected System.Web.UI.WebControls.TextBox toShip1_2_txt;
		 protected System.Web.UI.WebControls.TextBox toShip1_3_txt;
		 protected System.Web.UI.WebControls.TextBox toShip2_0_txt;
		 protected System.Web.UI.WebControls.TextBox toShip2_1_txt;
		 protected System.Web.UI.WebControls.TextBox toShip2_2_txt;
		 protected System.Web.UI.WebControls.TextBox toShip2_3_txt;			
		 protected System.Web.UI.WebControls.TextBox toShip3_0_txt;
		 protected System.Web.UI.WebControls.TextBox toShip3_1_txt;
		 protected System.Web.UI.WebControls.TextBox toShip3_2_txt;
		 protected System.Web.UI.WebControls.TextBox toShip3_3_txt;
		 /// <summary>
		 /// Shipping charge for each range row, with the same {option}_{row} indexing; it is saved
		 /// as the text of the RANGEn element.
		 /// </summary>
		 protected System.Web.UI.WebControls.TextBox valueShip0_0_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip0_1_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip0_2_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip0_3_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip1_0_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip1_1_txt;	
		 protected System.Web.UI.WebControls.TextBox valueShip1_2_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip1_3_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip2_0_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip2_1_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip2_2_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip2_3_txt;
		 /// <summary>
		 /// Range-shipping free-after amount for each option; it is loaded with
		 /// getRangeShippingFA(option,0) and saved as FREE_AFTER under rangeShipping/shipN.
		 /// </summary>
		 protected System.Web.UI.WebControls.TextBox freeAfterShip0_txt;
		 protected System.Web.UI.WebControls.TextBox freeAfterShip1_txt;
		 protected System.Web.UI.WebControls.TextBox freeAfterShip2_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip3_0_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip3_1_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip3_2_txt;
		 protected System.Web.UI.WebControls.TextBox valueShip3_3_txt;
		 protected System.Web.UI.WebControls.TextBox freeAfterShip3_txt;
		 /// <summary>
		 /// Fixed-shipping free-after amount, with one box per shipping option 0 to 3.
		 /// </summary>
		 protected System.Web.UI.WebControls.TextBox fixedShip_0_txt;
		 protected System.Web.UI.WebControls.TextBox fixedShip_1_txt;
		 protected System.Web.UI.WebControls.TextBox fixedShip_2_txt;
		 protected System.Web.UI.WebControls.TextBox fixedShip_3_txt;
		 /// <summary>
		 /// Percentage used by percentage shipping for each option; the matching free-after boxes
		 /// follow.
		 /// </summary>
		 protected System.Web.UI.WebControls.TextBox percentShip0_percent_txt;
		 protected System.Web.UI.WebControls.TextBox percentShip1_percent_txt;
		 protected System.Web.UI.WebControls.TextBox percentShip2_percent_txt;
		 protected System.Web.UI.WebControls.TextBox percentShip3_percent_txt;
		 protected System.Web.UI.WebControls.TextBox percentShip0_freeAfter_txt;
		 protected System.Web.UI.WebControls.TextBox percentShip1_freeAfter_txt;
		 protected System.Web.UI.WebControls.TextBox percentShip2_freeAfter_txt;
		 protected System.Web.UI.WebControls.TextBox percentShip3_freeAfter_txt;
		 /// <summary>
		 /// Caption of value0_txt; option0_chb_CheckedChanged shows or hides it along with the text
		 /// box.
		 /// </summary>
		 protected System.Web.UI.WebControls.Label label0_lb;
		 protected System.Web.UI.WebControls.Label label1_lb;
		 protected System.Web.UI.WebControls.Label label2_lb;
		 protected System.Web.UI.WebControls.Label label3_lb;
		 protected System.Web.UI.WebControls.Button submit_txt;
		 protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		 /// <summary>
		 /// Every UIValidation call in verifyControls receives this validator, and Page.Validate
		 /// then decides the outcome.
		 /// </summary>
		 protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		 protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
		 protected EeekSoft.Web.PopupWin popu;
		 /// <summary>
		 /// Fieldsets for the three shipping methods; at most one is visible at a time after load
		 /// or after a dropdown change.
		 /// </summary>
		 protected System.Web.UI.HtmlControls.HtmlGenericControl fixedShip_fld;
		 protected System.Web.UI.HtmlControls.HtmlGenericControl percentage_fld;
		 protected System.Web.UI.HtmlControls.HtmlGenericControl range_fld;
		 protected EeekSoft.Web.PopupWin Popupwin1;
		 protected System.Web.UI.WebControls.TextBox domainUrl_txt;
		 protected System.Web.UI.WebControls.CheckBox creditCard_chb;
		 /// <summary>
		 /// Payment-type list; paymentTypeGet fills it with external (display) names, and the save
		 /// step maps those names back to internal element names.
		 /// </summary>
		 protected System.Web.UI.WebControls.CheckBoxList paymentTypeList_chbl;
        /// <summary>
        /// Popup that shows the "Update performed" message after a successful save.
        /// </summary>
        protected PopupWin popup;
      

		/// <summary>
		/// Load handler. The access check runs on every request, postbacks included, before
		/// anything is read; the configuration is loaded only on the first request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{           
			// Put user code to initialize the page here
            AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT, Response,Session,"configuration");
            // Postbacks skip the reload so that the admin's edits, carried back in the posted
            // form, are not overwritten with the stored values before the click handlers read
            // them.
            if(!Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
				// All three fieldsets start hidden. loadConfiguration shows only the one whose
				// dropdown value is "0", "1" or "2", so a saved method with any other value leaves
				// all three hidden.
				fixedShip_fld.Visible = false;
				percentage_fld.Visible = false;
				range_fld.Visible = false;
				loadConfiguration();                
			}
		}

        /// <summary>
        /// Fills every control from the configuration singleton. Numbers are turned into strings
        /// with ToString, so the boxes hold the same text form that update_txt_Click later writes
        /// back.
        /// </summary>
        private void loadConfiguration()
        {
            // This is the same shared instance that update_txt_Click re-initialises after a save.
            ConfigReader configReader = SingletonFactory.ConfigReader;
			// Re-initialised before any getter is called, so the values shown come from this
			// initialisation and not from an earlier one.
			configReader.initializeConfiguration();
            conStr_txt.Text = configReader.dbStrGet();
			productImage_txt.Text = configReader.productImageDirGet();
			thumbnailHeight_txt.Text = configReader.thumbNailHeightGet().ToString();
			thumbnailWidth_txt.Text = configReader.thumbNailWidthGet().ToString();
			menuFolder_txt.Text = configReader.menuFolderGet();	
			searchResultPerPage_txt.Text = configReader.searchResultsPerPage().ToString();
			searchResultsColumns_txt.Text = configReader.searchResultsColumns().ToString();
			// The ternary yields exactly the boolean that payPalOnOff() returns.
			payPal_chb.Checked = configReader.payPalOnOff() ? true : false;
			payPalBusinessEmail_txt.Text = configReader.payPalBusinessEmail();
			mailServer_txt.Text = configReader.mailServer() ;
			username_txt.Text = configReader.username() ;
			password_txt.Text = configReader.password() ;
			confirEmail_txt.Text = configReader.confirmEmail() ;
			domainUrl_txt.Text = configReader.domainUrlGet();
			// Payment items are added only here, on the first request. On postbacks the list keeps
			// the items that the list control restores from its persisted state.
			paymentTypeGet(configReader);
		  //--------------------
			ShippingTypes shippingTypes = configReader.shippingData();
			// The dropdown gets the method names first, so the item selected on the next line
			// already exists.
			UIUtil.populate_ddl(shipMethod_ddl,shippingTypes.getShippingMethodNames());
			// Selects the item whose value is the stored method number as text; for example,
			// method 2 selects "2", and the code below then shows only range_fld.
			UIUtil.setSelectedItem(shipMethod_ddl,shippingTypes.getShippingMethod().ToString());
			
			//===Fixed  shipping
			fixedShip_0_txt.Text = shippingTypes.getFixedShippingFA(0).ToString();
			// The argument is the shipping option index 0 to 3, which is the same index as the
			// suffix of the box name.
			fixedShip_1_txt.Text = shippingTypes.getFixedShippingFA(1).ToString();
			fixedShip_2_txt.Text = shippingTypes.getFixedShippingFA(2).ToString();
			fixedShip_3_txt.Text = shippingTypes.getFixedShippingFA(3).ToString();

			//===Percentage shipping
			percentShip0_percent_txt.Text = shippingTypes.getPercentageShippingPercent(0).ToString();
			// Percent values for options 1 to 3; the free-after amounts of the same options
			// follow.
			percentShip1_percent_txt.Text = shippingTypes.getPercentageShippingPercent(1).ToString();
			percentShip2_percent_txt.Text = shippingTypes.getPercentageShippingPercent(2).ToString();
			percentShip3_percent_txt.Text = shippingTypes.getPercentageShippingPercent(3).ToString();
			percentShip0_freeAfter_txt.Text = shippingTypes.getPercentageShippingFA(0).ToString();
			percentShip1_freeAfter_txt.Text = shippingTypes.getPercentageShippingFA(1).ToString();
			percentShip2_freeAfter_txt.Text = shippingTypes.getPercentageShippingFA(2).ToString();
			percentShip3_freeAfter_txt.Text = shippingTypes.getPercentageShippingFA(3).ToString();

			//===Range shipping
			fromShip0_0_txt.Text = shippingTypes.getFromRangeShipping(0,0).ToString();
			// Arguments are (option, row): fromShip0_1 holds the lower bound of row 1 for option
			// 0.
			fromShip0_1_txt.Text = shippingTypes.getFromRangeShipping(0,1).ToString();
			fromShip0_2_txt.Text = shippingTypes.getFromRangeShipping(0,2).ToString();
			fromShip0_3_txt.Text = shippingTypes.getFromRangeShipping(0,3).ToString();
			
			fromShip1_0_txt.Text = shippingTypes.getFromRangeShipping(1,0).ToString();
			fromShip1_1_txt.Text = shippingTypes.getFromRangeShipping(1,1).ToString();
			fromShip1_2_txt.Text = shippingTypes.getFromRangeShipping(1,2).ToString();
			fromShip1_3_txt.Text = shippingTypes.getFromRangeShipping(1,3).ToString();
			
			fromShip2_0_txt.Text = shippingTypes.getFromRangeShipping(2,0).ToString();
			fromShip2_1_txt.Text = shippingTypes.getFromRangeShipping(2,1).ToString();
			fromShip2_2_txt.Text = shippingTypes.getFromRangeShipping(2,2).ToString();
			fromShip2_3_txt.Text = shippingTypes.getFromRangeShipping(2,3).ToString();

			fromShip3_0_txt.Text = shippingTypes.getFromRangeShipping(3,0).ToString();
			fromShip3_1_txt.Text = shippingTypes.getFromRangeShipping(3,1).ToString();
			fromShip3_2_txt.Text = shippingTypes.getFromRangeShipping(3,2).ToString();
			fromShip3_3_txt.Text = shippingTypes.getFromRangeShipping(3,3).ToString();

			//--
			toShip0_0_txt.Text = shippingTypes.getToRangeShipping(0,0).ToString();
			// Upper bounds, read with the same (option, row) pairs as the lower bounds above.
			toShip0_1_txt.Text = shippingTypes.getToRangeShipping(0,1).ToString();
			toShip0_2_txt.Text = shippingTypes.getToRangeShipping(0,2).ToString();
			toShip0_3_txt.Text = shippingTypes.getToRangeShipping(0,3).ToString();
			
			toShip1_0_txt.Text = shippingTypes.getToRangeShipping(1,0).ToString();
			toShip1_1_txt.Text = shippingTypes.getToRangeShipping(1,1).ToString();
			toShip1_2_txt.Text = shippingTypes.getToRangeShipping(1,2).ToString();
			toShip1_3_txt.Text = shippingTypes.getToRangeShipping(1,3).ToString();
			
			toShip2_0_txt.Text = shippingTypes.getToRangeShipping(2,0).ToString();
			toShip2_1_txt.Text = shippingTypes.getToRangeShipping(2,1).ToString();
			toShip2_2_txt.Text = shippingTypes.getToRangeShipping(2,2).ToString();
			toShip2_3_txt.Text = shippingTypes.getToRangeShipping(2,3).ToString();

			toShip3_0_txt.Text = shippingTypes.getToRangeShipping(3,0).ToString();
			toShip3_1_txt.Text = shippingTypes.getToRangeShipping(3,1).ToString();
			toShip3_2_txt.Text = shippingTypes.getToRangeShipping(3,2).ToString();
			toShip3_3_txt.Text = shippingTypes.getToRangeShipping(3,3).ToString();
			//--

			valueShip0_0_txt.Text = shippingTypes.getValueRangeShipping(0,0).ToString();
			// Charge for each row, with the same (option, row) indexing.
			valueShip0_1_txt.Text = shippingTypes.getValueRangeShipping(0,1).ToString();
			valueShip0_2_txt.Text = shippingTypes.getValueRangeShipping(0,2).ToString();
			valueShip0_3_txt.Text = shippingTypes.getValueRangeShipping(0,3).ToString();
			
			valueShip1_0_txt.Text = shippingTypes.getValueRangeShipping(1,0).ToString();
			valueShip1_1_txt.Text = shippingTypes.getValueRangeShipping(1,1).ToString();
			valueShip1_2_txt.Text = shippingTypes.getValueRangeShipping(1,2).ToString();
			valueShip1_3_txt.Text = shippingTypes.getValueRangeShipping(1,3).ToString();
			
			valueShip2_0_txt.Text = shippingTypes.getValueRangeShipping(2,0).ToString();
			valueShip2_1_txt.Text = shippingTypes.getValueRangeShipping(2,1).ToString();
			valueShip2_2_txt.Text = shippingTypes.getValueRangeShipping(2,2).ToString();
			valueShip2_3_txt.Text = shippingTypes.getValueRangeShipping(2,3).ToString();

			valueShip3_0_txt.Text = shippingTypes.getValueRangeShipping(3,0).ToString();
			valueShip3_1_txt.Text = shippingTypes.getValueRangeShipping(3,1).ToString();
			valueShip3_2_txt.Text = shippingTypes.getValueRangeShipping(3,2).ToString();
			valueShip3_3_txt.Text = shippingTypes.getValueRangeShipping(3,3).ToString();

			// Each option's range free-after is read with row argument 0, one value per option.
			freeAfterShip0_txt.Text = shippingTypes.getRangeShippingFA(0,0).ToString();
			freeAfterShip1_txt.Text = shippingTypes.getRangeShippingFA(1,0).ToString();
			freeAfterShip2_txt.Text = shippingTypes.getRangeShippingFA(2,0).ToString();
			freeAfterShip3_txt.Text = shippingTypes.getRangeShippingFA(3,0).ToString();
            
			//===Shipping name
			value0_txt.Text = shippingTypes.getShippingName(0);
			// Option names are loaded whether or not the option is ticked; the checkboxes are set
			// afterwards from getCheckedShipNames.
			value1_txt.Text = shippingTypes.getShippingName(1);
			value2_txt.Text = shippingTypes.getShippingName(2);
			value3_txt.Text = shippingTypes.getShippingName(3);

			//===Check checkBox shipping name
			checkShippingCheckBox(shippingTypes.getCheckedShipNames());
			
			//===Display Fixed Shipping
			if(shipMethod_ddl.SelectedItem.Value == "0")
			{
				// The three ifs are independent, but a value can equal at most one of "0", "1" and
				// "2", so at most one fieldset ends up visible.
				fixedShip_fld.Visible = true;
				percentage_fld.Visible = false;
				range_fld.Visible = false;
			}
			//===Display By Percentage
			if(shipMethod_ddl.SelectedItem.Value == "1")
			{
				// Percentage method: only percentage_fld is shown.
				percentage_fld.Visible = true;
				fixedShip_fld.Visible = false;
				range_fld.Visible = false;
			}
			//===Display Range Shipping
			if(shipMethod_ddl.SelectedItem.Value == "2")
			{
				// Range method: only range_fld is shown.
				range_fld.Visible = true;
				percentage_fld.Visible = false;
				fixedShip_fld.Visible = false;
			}
        }

        #region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load, Click and change handlers are
		/// attached before the page raises those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The base class's OnInit still runs after the handlers are wired.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.option0_chb.CheckedChanged += new System.EventHandler(this.option0_chb_CheckedChanged);
			this.option1_chb.CheckedChanged += new System.EventHandler(this.option1_chb_CheckedChanged);
			this.option2_chb.CheckedChanged += new System.EventHandler(this.option2_chb_CheckedChanged);
			this.option3_chb.CheckedChanged += new System.EventHandler(this.option3_chb_CheckedChanged);
			this.shipMethod_ddl.SelectedIndexChanged += new System.EventHandler(this.shipMethod_ddl_SelectedIndexChanged);
			this.submit_txt.Click += new System.EventHandler(this.update_txt_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Save handler. If validation fails it returns before anything is written; otherwise it
		/// adds every element in order, writes the file, refreshes the config singleton, shows a
		/// popup and then clears two storage singletons.
		/// </summary>
		private void update_txt_Click(object sender, System.EventArgs e)
		{
				// A false result leaves the validator messages on the page and the file untouched.
				if(!verifyControls())
					return;
				try
				{
					// The writer targets the config path with root element "config"; every
					// addXmlElement call names its parent by path, so each parent must be added
					// before any of its children.
					XmlFileWriter xmlReader =   
						new XmlFileWriter(   
						ECommConstant.CONFIG_PATH, 
						"config",
						true  );

					// The arguments are parent path, element name, attributes (null for none) and
					// text value; the text is taken straight from the validated text boxes.
					xmlReader.addXmlElement("/config","dbStr",null,conStr_txt.Text);
					xmlReader.addXmlElement("/config","menuFolder",null,menuFolder_txt.Text);
					// These two directories are always saved with fixed placeholder text, since no
					// control on the page supplies them.
					xmlReader.addXmlElement("/config","categoryImageDir",null,"FUTURE RELEASE");
					xmlReader.addXmlElement("/config","subCategoryImageDir",null,"FUTURE RELEASE");
					xmlReader.addXmlElement("/config","productImageDir",null,productImage_txt.Text);
					xmlReader.addXmlElement("/config","thumbNailWidth",null,thumbnailWidth_txt.Text);
					xmlReader.addXmlElement("/config","thumbNailHeight",null,thumbnailHeight_txt.Text);
					xmlReader.addXmlElement("/config","searchResultsPerPage",null,searchResultPerPage_txt.Text);
					xmlReader.addXmlElement("/config","searchResultsColumns",null,searchResultsColumns_txt.Text);
					xmlReader.addXmlElement("/config","payPalBusinessEmail",null,payPalBusinessEmail_txt.Text);
					// Stored as "on" or "off" through setPaymentType, which is the text form that
					// loadConfiguration reads back through payPalOnOff().
					xmlReader.addXmlElement("/config","payPalOnOff",null,setPaymentType());
					// Container element with no value; it must exist before the four /config/mail
					// children are added.
					xmlReader.addXmlElement("/config","mail",null);
					xmlReader.addXmlElement("/config/mail","mailServer",null,mailServer_txt.Text);
					xmlReader.addXmlElement("/config/mail","confirmEmail",null,confirEmail_txt.Text);
					xmlReader.addXmlElement("/config/mail","username",null,username_txt.Text);
					// The password is saved as the raw text of the box.
					xmlReader.addXmlElement("/config/mail","password",null,password_txt.Text);
					// domainUrl is written last among the general settings, before the
					// shippingRule container is added.
					xmlReader.addXmlElement("/config","domainUrl",null,domainUrl_txt.Text);				
					//===shippingRule
					xmlReader.addXmlElement("/config",ECommConstant.SHIPPING_RULE,null);
					//===what type of shipping user selected
					xmlReader.addXmlElement("/config/shippingRule","selectedMethod",null,shipMethod_ddl.SelectedItem.Value.ToString());
					//===add value + attribute (check true or false)
					Hashtable attributes = new Hashtable();
					// One table holding check="true" is shared by all four options; options that
					// are not ticked get an element with no attribute at all, not check="false".
					attributes.Add("check","true");
					// The element text is written whether the box is ticked or not, so a name
					// typed for an unticked option is kept in the file.
					if(option0_chb.Checked == true)
						xmlReader.addXmlElement("/config/shippingRule","ship0", attributes,value0_txt.Text);
					else
						xmlReader.addXmlElement("/config/shippingRule","ship0",null,value0_txt.Text);

					// Same pattern as ship0, for option 1.
					if(option1_chb.Checked == true)
						xmlReader.addXmlElement("/config/shippingRule","ship1", attributes,value1_txt.Text);
					else
						xmlReader.addXmlElement("/config/shippingRule","ship1",null,value1_txt.Text);

					// Same pattern as ship0, for option 2.
					if(option2_chb.Checked == true)
						xmlReader.addXmlElement("/config/shippingRule","ship2", attributes,value2_txt.Text);
					else
						xmlReader.addXmlElement("/config/shippingRule","ship2",null,value2_txt.Text);

					// Same pattern as ship0, for option 3.
					if(option3_chb.Checked == true)
						xmlReader.addXmlElement("/config/shippingRule","ship3", attributes,value3_txt.Text);
					else
						xmlReader.addXmlElement("/config/shippingRule","ship3",null,value3_txt.Text);
					//===Fixed shipping
				xmlReader.addXmlElement("/config/shippingRule",ECommConstant.FIXED_SHIPPING,null);
				
				//===Record ship method 0
				xmlReader.addXmlElement("/config/shippingRule/fixedShipping","ship0",null);
				//===Record Free After
				xmlReader.addXmlElement("/config/shippingRule/fixedShipping/ship0",ECommConstant.FREE_AFTER,null,fixedShip_0_txt.Text);

				//===Record ship method 1
				xmlReader.addXmlElement("/config/shippingRule/fixedShipping","ship1",null);
				//===Record Free After
				xmlReader.addXmlElement("/config/shippingRule/fixedShipping/ship1",ECommConstant.FREE_AFTER,null,fixedShip_1_txt.Text);

				//===Record ship method 2
				xmlReader.addXmlElement("/config/shippingRule/fixedShipping","ship2",null);
				//===Record Free After
				xmlReader.addXmlElement("/config/shippingRule/fixedShipping/ship2",ECommConstant.FREE_AFTER,null,fixedShip_2_txt.Text);

				//===Record ship method 3
				xmlReader.addXmlElement("/config/shippingRule/fixedShipping","ship3",null);
				//===Record Free After
				xmlReader.addXmlElement("/config/shippingRule/fixedShipping/ship3",ECommConstant.FREE_AFTER,null,fixedShip_3_txt.Text);

				//===Percentage Shipping
				xmlReader.addXmlElement("/config/shippingRule",ECommConstant.PERCENTAGE_SHIPPING,null);

				//===Record Percentage ship0
				xmlReader.addXmlElement("/config/shippingRule/percentageShipping","ship0",null);
				// Each percentageShipping/shipN element gets two children, the percentage and the
				// free-after amount, and both are written even when empty because these fields are
				// validated as optional.
				xmlReader.addXmlElement("/config/shippingRule/percentageShipping/ship0",ECommConstant.PERCENTAGE,null,percentShip0_percent_txt.Text);
				// The free-after child of percentageShipping/ship0 comes from its own box,
				// separate from the fixed and range free-after boxes.
				xmlReader.addXmlElement("/config/shippingRule/percentageShipping/ship0",ECommConstant.FREE_AFTER,null,percentShip0_freeAfter_txt.Text);

				//===Record Percentage ship1
				xmlReader.addXmlElement("/config/shippingRule/percentageShipping","ship1",null);
				// Same two children for option 1.
				xmlReader.addXmlElement("/config/shippingRule/percentageShipping/ship1",ECommConstant.PERCENTAGE,null,percentShip1_percent_txt.Text);
				xmlReader.addXmlElement("/config/shippingRule/percentageShipping/ship1",ECommConstant.FREE_AFTER,null,percentShip1_freeAfter_txt.Text);

				//===Record Percentage ship2
				xmlReader.addXmlElement("/config/shippingRule/percentageShipping","ship2",null);
				// Same two children for option 2.
				xmlReader.addXmlElement("/config/shippingRule/percentageShipping/ship2",ECommConstant.PERCENTAGE,null,percentShip2_percent_txt.Text);
				xmlReader.addXmlElement("/config/shippingRule/percentageShipping/ship2",ECommConstant.FREE_AFTER,null,percentShip2_freeAfter_txt.Text);

				//===Record Percentage ship3
				xmlReader.addXmlElement("/config/shippingRule/percentageShipping","ship3",null);
				// Same two children for option 3.
				xmlReader.addXmlElement("/config/shippingRule/percentageShipping/ship3",ECommConstant.PERCENTAGE,null,percentShip3_percent_txt.Text);
				xmlReader.addXmlElement("/config/shippingRule/percentageShipping/ship3",ECommConstant.FREE_AFTER,null,percentShip3_freeAfter_txt.Text);

					// Attribute table reused for every range row. It is cleared after each row
					// because Hashtable.Add throws ArgumentException when the FROM or TO key is
					// already present.
					Hashtable ranges = new Hashtable();
				//Range shipping0
				xmlReader.addXmlElement("/config/shippingRule",ECommConstant.RANGE_SHIPPING,null);
				
				//===Record Range ship0
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping","ship0",null);	
			
				//===Record Range shipping From:To: shipping value0
				ranges.Add(ECommConstant.FROM,fromShip0_0_txt.Text);
				// Example: fromShip0_0 "0", toShip0_0 "50" and valueShip0_0 "5" give a RANGE0
				// element under rangeShipping/ship0 with the two bound attributes and the text 5.
				ranges.Add(ECommConstant.TO,toShip0_0_txt.Text);
				// Row n of each option is always written as element RANGEn, whatever values the
				// boxes hold, so empty rows are saved too.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship0",ECommConstant.RANGE0,ranges,valueShip0_0_txt.Text);
				// Clearing here keeps the next row's Add calls from failing on duplicate keys.
				ranges.Clear();

				//===Record Range shipping From:To: shipping value1
				ranges.Add(ECommConstant.FROM,fromShip0_1_txt.Text);
				ranges.Add(ECommConstant.TO,toShip0_1_txt.Text);
				// Row 1 of option 0, written with the same FROM, TO and value pattern.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship0",ECommConstant.RANGE1,ranges,valueShip0_1_txt.Text);
				ranges.Clear();

				//===Record Range shipping From:To: shipping value2
				ranges.Add(ECommConstant.FROM,fromShip0_2_txt.Text);
				ranges.Add(ECommConstant.TO,toShip0_2_txt.Text);
				// Row 2 of option 0.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship0",ECommConstant.RANGE2,ranges,valueShip0_2_txt.Text);
				ranges.Clear();

				//===Record Range shipping From:To: shipping value3
				ranges.Add(ECommConstant.FROM,fromShip0_3_txt.Text);
				ranges.Add(ECommConstant.TO,toShip0_3_txt.Text);
				// Row 3 of option 0; its free-after child follows after the four rows.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship0",ECommConstant.RANGE3,ranges,valueShip0_3_txt.Text);
				ranges.Clear();
				
				//===Record free after shipping price
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship0",ECommConstant.FREE_AFTER,null,freeAfterShip0_txt.Text);

				//Range shipping1			
				//===Record Range ship1
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping","ship1",null);	
			
				//===Record Range shipping From:To: shipping value0
				ranges.Add(ECommConstant.FROM,fromShip1_0_txt.Text);
				ranges.Add(ECommConstant.TO,toShip1_0_txt.Text);
				// Option 1 repeats the same four rows and free-after under rangeShipping/ship1,
				// which is added just above.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship1",ECommConstant.RANGE0,ranges,valueShip1_0_txt.Text);
				ranges.Clear();

				//===Record Range shipping From:To: shipping value1
				ranges.Add(ECommConstant.FROM,fromShip1_1_txt.Text);
				ranges.Add(ECommConstant.TO,toShip1_1_txt.Text);
				// Row 1 of option 1.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship1",ECommConstant.RANGE1,ranges,valueShip1_1_txt.Text);
				ranges.Clear();

				//===Record Range shipping From:To: shipping value2
				ranges.Add(ECommConstant.FROM,fromShip1_2_txt.Text);
				ranges.Add(ECommConstant.TO,toShip1_2_txt.Text);
				// Row 2 of option 1.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship1",ECommConstant.RANGE2,ranges,valueShip1_2_txt.Text);
				ranges.Clear();

				//===Record Range shipping From:To: shipping value3
				ranges.Add(ECommConstant.FROM,fromShip1_3_txt.Text);
				ranges.Add(ECommConstant.TO,toShip1_3_txt.Text);
				// Row 3 of option 1.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship1",ECommConstant.RANGE3,ranges,valueShip1_3_txt.Text);
				ranges.Clear();
				
				//===Record free after shipping price
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship1",ECommConstant.FREE_AFTER,null,freeAfterShip1_txt.Text);


				//Range shipping2			
				//===Record Range ship2
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping","ship2",null);	
			
				//===Record Range shipping From:To: shipping value0
				ranges.Add(ECommConstant.FROM,fromShip2_0_txt.Text);
				ranges.Add(ECommConstant.TO,toShip2_0_txt.Text);
				// Option 2 follows the same structure under rangeShipping/ship2.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship2",ECommConstant.RANGE0,ranges,valueShip2_0_txt.Text);
				ranges.Clear();

				//===Record Range shipping From:To: shipping value1
				ranges.Add(ECommConstant.FROM,fromShip2_1_txt.Text);
				ranges.Add(ECommConstant.TO,toShip2_1_txt.Text);
				// Row 1 of option 2.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship2",ECommConstant.RANGE1,ranges,valueShip2_1_txt.Text);
				ranges.Clear();

				//===Record Range shipping From:To: shipping value2
				ranges.Add(ECommConstant.FROM,fromShip2_2_txt.Text);
				ranges.Add(ECommConstant.TO,toShip2_2_txt.Text);
				// Row 2 of option 2.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship2",ECommConstant.RANGE2,ranges,valueShip2_2_txt.Text);
				ranges.Clear();

				//===Record Range shipping From:To: shipping value3
				ranges.Add(ECommConstant.FROM,fromShip2_3_txt.Text);
				ranges.Add(ECommConstant.TO,toShip2_3_txt.Text);
				// Row 3 of option 2.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship2",ECommConstant.RANGE3,ranges,valueShip2_3_txt.Text);
				ranges.Clear();
				
				//===Record free after shipping price
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship2",ECommConstant.FREE_AFTER,null,freeAfterShip2_txt.Text);


				//Range shipping3			
				//===Record Range ship3
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping","ship3",null);	
			
				//===Record Range shipping From:To: shipping value0
				ranges.Add(ECommConstant.FROM,fromShip3_0_txt.Text);
				ranges.Add(ECommConstant.TO,toShip3_0_txt.Text);
				// Option 3 follows the same structure under rangeShipping/ship3.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship3",ECommConstant.RANGE0,ranges,valueShip3_0_txt.Text);
				ranges.Clear();

				//===Record Range shipping From:To: shipping value1
				ranges.Add(ECommConstant.FROM,fromShip3_1_txt.Text);
				ranges.Add(ECommConstant.TO,toShip3_1_txt.Text);
				// Row 1 of option 3.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship3",ECommConstant.RANGE1,ranges,valueShip3_1_txt.Text);
				ranges.Clear();

				//===Record Range shipping From:To: shipping value2
				ranges.Add(ECommConstant.FROM,fromShip3_2_txt.Text);
				ranges.Add(ECommConstant.TO,toShip3_2_txt.Text);
				// Row 2 of option 3.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship3",ECommConstant.RANGE2,ranges,valueShip3_2_txt.Text);
				ranges.Clear();

				//===Record Range shipping From:To: shipping value3
				ranges.Add(ECommConstant.FROM,fromShip3_3_txt.Text);
				ranges.Add(ECommConstant.TO,toShip3_3_txt.Text);
				// Row 3 of option 3, the last range row written.
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship3",ECommConstant.RANGE3,ranges,valueShip3_3_txt.Text);
				ranges.Clear();
				
				//===Record free after shipping price
				xmlReader.addXmlElement("/config/shippingRule/rangeShipping/ship3",ECommConstant.FREE_AFTER,null,freeAfterShip3_txt.Text);

				//==Insert payment types
				xmlReader.addXmlElement("/config","payment",null);
				// Every item in the list produces one element, "true" or "false", so the saved
				// payment section lists each type the page shows, not only the selected ones.
				IEnumerator items = paymentTypeList_chbl.Items.GetEnumerator();
				while(items.MoveNext())
				{
					// Items are ListItem instances added by paymentTypeGet.
					ListItem newItem = (ListItem)items.Current;
					// Selected reflects the admin's ticks from the posted form.
					if(newItem.Selected)
					{
						// The display text is mapped back to the internal element name. A text
						// that is not in the table makes the Hashtable lookup, and therefore the
						// element name, null.
						xmlReader.addXmlElement("/config/payment",(string)Payment.paymentNameExternalToInternal[newItem.Text],null,"true");
					}
					else
					{
						// Unselected types are kept in the file with the value "false".
						xmlReader.addXmlElement("/config/payment",(string)Payment.paymentNameExternalToInternal[newItem.Text],null,"false");
					}
				}
					// Called only after all elements above have been added.
					xmlReader.writeToFile();

					// Re-initialises the shared reader so that later reads, including the next
					// loadConfiguration, pick up the new file.
					SingletonFactory.ConfigReader.initializeConfiguration();	
					// The confirmation popup is shown only when writing and reloading raised no
					// exception.
					popupUtil.displayPopup(popup,"Update performed");	
				}
				catch (System.IO.FileNotFoundException e1)
				{
					// The more specific missing-file case is caught first; the message names the
					// configured path and the original exception is passed on as the inner
					// exception.
					string msg = "File: " + ECommConstant.CONFIG_PATH + " not found. Original error :" ;
					// Rethrowing exits the handler, so the storage reset below is skipped on any
					// failure.
					throw new ECommDbException(msg,e1);
				}
				catch (System.Exception ee)
				{
					// Any other failure during the build, the write or the reload is wrapped the
					// same way, with its own message.
					string msg = "Unable to write to file " + ECommConstant.CONFIG_PATH + " Original error :" ;
					throw new ECommDbException(msg,ee);
				}

				// Reached only after a successful save, because both catch blocks throw; the
				// product and subcategory storage singletons then have dropAll called on them.
				SingletonFactory.ProductStorage.dropAll();
				SingletonFactory.SubCatListingStorage.dropAll();
		}
		#region RuntimeJS
		private void option0_chb_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each call reads a fresh copy of the template string, so the "@0" token is always
			// present to replace.
			string javaFocus = UIRuntimeJS.setFocus;
			javaFocus = javaFocus.Replace("@0",value0_txt.ClientID);
			// All four handlers register under the key "js"; a second registration with the same
			// key in one request is ignored, so only the first script registered in that request
			// is kept.
			Page.RegisterStartupScript("js",javaFocus);

			// Visibility simply follows the checkbox state.
			if(option0_chb.Checked)
			{
				label0_lb.Visible = true;
				value0_txt.Visible = true;
			}
			else
			{
				label0_lb.Visible = false;
				value0_txt.Visible = false;
			}
		}

		/// <summary>
		/// Same behaviour as option0_chb_CheckedChanged, for value1_txt and label1_lb.
		/// </summary>
		private void option1_chb_CheckedChanged(object sender, System.EventArgs e)
		{
			string javaFocus = UIRuntimeJS.setFocus;
			javaFocus = javaFocus.Replace("@0",value1_txt.ClientID);
			Page.RegisterStartupScript("js",javaFocus);

			if(option1_chb.Checked)
			{
				label1_lb.Visible = true;
				value1_txt.Visible = true;
			}
			else
			{
				label1_lb.Visible = false;
				value1_txt.Visible = false;
			}
		}

		/// <summary>
		/// Same behaviour, for option 2's name box and caption.
		/// </summary>
		private void option2_chb_CheckedChanged(object sender, System.EventArgs e)
		{
			string javaFocus = UIRuntimeJS.setFocus;
			javaFocus = javaFocus.Replace("@0",value2_txt.ClientID);
			Page.RegisterStartupScript("js",javaFocus);


			if(option2_chb.Checked)
			{
				label2_lb.Visible = true;
				value2_txt.Visible = true;
			}
			else
			{
				label2_lb.Visible = false;
				value2_txt.Visible = false;
			}
		}

		/// <summary>
		/// Same behaviour, for option 3's name box and caption.
		/// </summary>
		private void option3_chb_CheckedChanged(object sender, System.EventArgs e)
		{
			
			string javaFocus = UIRuntimeJS.setFocus;
			javaFocus = javaFocus.Replace("@0",value3_txt.ClientID);
			Page.RegisterStartupScript("js",javaFocus);

			
			if(option3_chb.Checked)
			{		
				label3_lb.Visible = true;
				value3_txt.Visible = true;
			}
			else
			{
				label3_lb.Visible = false;
				value3_txt.Visible = false;
			}
		}
		#endregion
		/// <summary>
		/// Turns the PayPal checkbox into the "on"/"off" text saved under payPalOnOff.
		/// </summary>
		private string setPaymentType()
		{
			if(payPal_chb.Checked)
				return "on";
			else
				return "off";			
		}
		/// <summary>
		/// Registers every field check with the dynamic validator, then runs page validation and
		/// returns Page.IsValid. All checks are registered before Page.Validate, so every failing
		/// field is reported at once rather than only the first.
		/// </summary>
		private bool verifyControls() 
		{ 
			// General settings pass true for the third argument, while all shipping number checks
			// below pass false.
			UIValidation.isRequired(dynaValidator,conStr_txt.Text,true,"Connection string required.");
			UIValidation.isRequired(dynaValidator,menuFolder_txt.Text,true,"Menu folder required.");
			UIValidation.isRequired(dynaValidator,productImage_txt.Text,true,"Product image folder required.");
			// The numeric checks also take the text box itself as an argument, unlike the other
			// calls.
			UIValidation.IsRequiredNumeric(dynaValidator,thumbnailWidth_txt.Text,true,thumbnailWidth_txt,"Thumbnail width required.","Thumbnail width must be numeric.");
			UIValidation.IsRequiredNumeric(dynaValidator,thumbnailHeight_txt.Text,true,thumbnailHeight_txt,"Thumbnail height required.","Thumbnail height must be numeric.");
			// Both search layout values go through IsPositiveInteger, a different check from the
			// numeric one used for the thumbnail sizes.
			UIValidation.IsPositiveInteger(dynaValidator,searchResultPerPage_txt.Text,true,"Search result per page required.");
			UIValidation.IsPositiveInteger(dynaValidator,searchResultsColumns_txt.Text,true,"Search result per column required.");			
			UIValidation.isRequired(dynaValidator,payPalBusinessEmail_txt.Text,true,"Valid Paypal business email required.");			
			UIValidation.isRequired(dynaValidator,domainUrl_txt.Text,true,"Domain Url required.");			
			//===Validate fields for fixed shipping
			UIValidation.isFloat(dynaValidator,fixedShip_0_txt.Text,false,"Fixed shipping (Free After) ship0 wrong format");
			UIValidation.isFloat(dynaValidator,fixedShip_1_txt.Text,false,"Fixed shipping (Free After) ship1 wrong format");
			UIValidation.isFloat(dynaValidator,fixedShip_2_txt.Text,false,"Fixed shipping (Free After) ship2 wrong format");
			UIValidation.isFloat(dynaValidator,fixedShip_3_txt.Text,false,"Fixed shipping (Free After) ship3 wrong format");

			//===Validate fields for Percentage shipping
			UIValidation.isFloat(dynaValidator,percentShip0_percent_txt.Text,false,"Percentage shipping (Percentage) ship0 wrong format");
			// Percent values for options 1 to 3.
			UIValidation.isFloat(dynaValidator,percentShip1_percent_txt.Text,false,"Percentage shipping (Percentage) ship1 wrong format");
			UIValidation.isFloat(dynaValidator,percentShip2_percent_txt.Text,false,"Percentage shipping (Percentage) ship2 wrong format");
			UIValidation.isFloat(dynaValidator,percentShip3_percent_txt.Text,false,"Percentage shipping (Percentage) ship3 wrong format");
			UIValidation.isFloat(dynaValidator,percentShip0_freeAfter_txt.Text,false,"Percentage shipping (Free After) ship0 wrong format");
			UIValidation.isFloat(dynaValidator,percentShip1_freeAfter_txt.Text,false,"Percentage shipping (Free After) ship1 wrong format");
			UIValidation.isFloat(dynaValidator,percentShip2_freeAfter_txt.Text,false,"Percentage shipping (Free After) ship2 wrong format");
			UIValidation.isFloat(dynaValidator,percentShip3_freeAfter_txt.Text,false,"Percentage shipping (Free After) ship3 wrong format");

			//===Validate fields for Range shipping
			//===ship0
			UIValidation.isFloat(dynaValidator,fromShip0_0_txt.Text,false,"Range shipping (From) ship0 line 1 wrong format");
			UIValidation.isFloat(dynaValidator,fromShip0_1_txt.Text,false,"Range shipping (From) ship0 line 2 wrong format");
			UIValidation.isFloat(dynaValidator,fromShip0_2_txt.Text,false,"Range shipping (From) ship0 line 3 wrong format");
			UIValidation.isFloat(dynaValidator,fromShip0_3_txt.Text,false,"Range shipping (From) ship0 line 4 wrong format");

			//===ship1
			UIValidation.isFloat(dynaValidator,fromShip1_0_txt.Text,false,"Range shipping (From) ship1 line 1 wrong format");
			UIValidation.isFloat(dynaValidator,fromShip1_1_txt.Text,false,"Range shipping (From) ship1 line 2 wrong format");
			UIValidation.isFloat(dynaValidator,fromShip1_2_txt.Text,false,"Range shipping (From) ship1 line 3 wrong format");
			UIValidation.isFloat(dynaValidator,fromShip1_3_txt.Text,false,"Range shipping (From) ship1 line 4 wrong format");

			//===ship2
			UIValidation.isFloat(dynaValidator,fromShip2_0_txt.Text,false,"Range shipping (From) ship2 line 1 wrong format");
			UIValidation.isFloat(dynaValidator,fromShip2_1_txt.Text,false,"Range shipping (From) ship2 line 2 wrong format");
			UIValidation.isFloat(dynaValidator,fromShip2_2_txt.Text,false,"Range shipping (From) ship2 line 3 wrong format");
			UIValidation.isFloat(dynaValidator,fromShip2_3_txt.Text,false,"Range shipping (From) ship2 line 4 wrong format");

			//===ship3
			UIValidation.isFloat(dynaValidator,fromShip3_0_txt.Text,false,"Range shipping (From) ship3 line 1 wrong format");
			UIValidation.isFloat(dynaValidator,fromShip3_1_txt.Text,false,"Range shipping (From) ship3 line 2 wrong format");
			UIValidation.isFloat(dynaValidator,fromShip3_2_txt.Text,false,"Range shipping (From) ship3 line 3 wrong format");
			UIValidation.isFloat(dynaValidator,fromShip3_3_txt.Text,false,"Range shipping (From) ship3 line 4 wrong format");

			//---To
			//===ship0
			UIValidation.isFloat(dynaValidator,toShip0_0_txt.Text,false,"Range shipping (To) ship0 line 1 wrong format");
			UIValidation.isFloat(dynaValidator,toShip0_1_txt.Text,false,"Range shipping (To) ship0 line 2 wrong format");
			UIValidation.isFloat(dynaValidator,toShip0_2_txt.Text,false,"Range shipping (To) ship0 line 3 wrong format");
			UIValidation.isFloat(dynaValidator,toShip0_3_txt.Text,false,"Range shipping (To) ship0 line 4 wrong format");

			//===ship1
			UIValidation.isFloat(dynaValidator,toShip1_0_txt.Text,false,"Range shipping (To) ship1 line 1 wrong format");
			UIValidation.isFloat(dynaValidator,toShip1_1_txt.Text,false,"Range shipping (To) ship1 line 2 wrong format");
			UIValidation.isFloat(dynaValidator,toShip1_2_txt.Text,false,"Range shipping (To) ship1 line 3 wrong format");
			UIValidation.isFloat(dynaValidator,toShip1_3_txt.Text,false,"Range shipping (To) ship1 line 4 wrong format");

			//===ship2
			UIValidation.isFloat(dynaValidator,toShip2_0_txt.Text,false,"Range shipping (To) ship2 line 1 wrong format");
			UIValidation.isFloat(dynaValidator,toShip2_1_txt.Text,false,"Range shipping (To) ship2 line 2 wrong format");
			UIValidation.isFloat(dynaValidator,toShip2_2_txt.Text,false,"Range shipping (To) ship2 line 3 wrong format");
			UIValidation.isFloat(dynaValidator,toShip2_3_txt.Text,false,"Range shipping (To) ship2 line 4 wrong format");

			//===ship3
			UIValidation.isFloat(dynaValidator,toShip3_0_txt.Text,false,"Range shipping (To) ship3 line 1 wrong format");
			UIValidation.isFloat(dynaValidator,toShip3_1_txt.Text,false,"Range shipping (To) ship3 line 2 wrong format");
			UIValidation.isFloat(dynaValidator,toShip3_2_txt.Text,false,"Range shipping (To) ship3 line 3 wrong format");
			UIValidation.isFloat(dynaValidator,toShip3_3_txt.Text,false,"Range shipping (To) ship3 line 4 wrong format");

			//---Value
			//===ship0
			UIValidation.isFloat(dynaValidator,valueShip0_0_txt.Text,false,"Range shipping (Value) ship1 line 1 wrong format");
			UIValidation.isFloat(dynaValidator,valueShip0_1_txt.Text,false,"Range shipping (Value) ship1 line 2 wrong format");
			UIValidation.isFloat(dynaValidator,valueShip0_2_txt.Text,false,"Range shipping (Value) ship1 line 3 wrong format");
			UIValidation.isFloat(dynaValidator,valueShip0_3_txt.Text,false,"Range shipping (Value) ship1 line 4 wrong format");
	
			//===ship1
			UIValidation.isFloat(dynaValidator,valueShip1_0_txt.Text,false,"Range shipping (Value) ship1 line 1 wrong format");
			UIValidation.isFloat(dynaValidator,valueShip1_1_txt.Text,false,"Range shipping (Value) ship1 line 2 wrong format");
			UIValidation.isFloat(dynaValidator,valueShip1_2_txt.Text,false,"Range shipping (Value) ship1 line 3 wrong format");
			UIValidation.isFloat(dynaValidator,valueShip1_3_txt.Text,false,"Range shipping (Value) ship1 line 4 wrong format");

			//===ship2
			UIValidation.isFloat(dynaValidator,valueShip2_0_txt.Text,false,"Range shipping (Value) ship2 line 1 wrong format");
			UIValidation.isFloat(dynaValidator,valueShip2_1_txt.Text,false,"Range shipping (Value) ship2 line 2 wrong format");
			UIValidation.isFloat(dynaValidator,valueShip2_2_txt.Text,false,"Range shipping (Value) ship2 line 3 wrong format");
			UIValidation.isFloat(dynaValidator,valueShip2_3_txt.Text,false,"Range shipping (Value) ship2 line 4 wrong format");

			//===ship3
			UIValidation.isFloat(dynaValidator,valueShip3_0_txt.Text,false,"Range shipping (Value) ship3 line 1 wrong format");
			UIValidation.isFloat(dynaValidator,valueShip3_1_txt.Text,false,"Range shipping (Value) ship3 line 2 wrong format");
			UIValidation.isFloat(dynaValidator,valueShip3_2_txt.Text,false,"Range shipping (Value) ship3 line 3 wrong format");
			UIValidation.isFloat(dynaValidator,valueShip3_3_txt.Text,false,"Range shipping (Value) ship3 line 4 wrong format");

			//===ship free after
			UIValidation.isFloat(dynaValidator,freeAfterShip0_txt.Text,false,"Range shipping (Free After) ship0 wrong format");
			UIValidation.isFloat(dynaValidator,freeAfterShip1_txt.Text,false,"Range shipping (Free After) ship1 wrong format");
			UIValidation.isFloat(dynaValidator,freeAfterShip2_txt.Text,false,"Range shipping (Free After) ship2 wrong format");
			UIValidation.isFloat(dynaValidator,freeAfterShip3_txt.Text,false,"Range shipping (Free After) ship3 wrong format");

			// checkSelectedPaymentType returns false when no item is ticked, including when the
			// list is empty, and that fails this check.
			UIValidation.paymentTypeRequired(dynaValidator,checkSelectedPaymentType(),"At least one payment type needs to be selected.");			
			// An option's name is required only while its checkbox is ticked; unticked options may
			// be left blank.
			if(option0_chb.Checked)
				UIValidation.isRequired(dynaValidator,value0_txt.Text,true,"Value for Ship1 required");
			if(option1_chb.Checked)
				UIValidation.isRequired(dynaValidator,value1_txt.Text,true,"Value for Ship1 required");
			if(option2_chb.Checked)
				UIValidation.isRequired(dynaValidator,value2_txt.Text,true,"Value for Ship1 required");
			if(option3_chb.Checked)
				UIValidation.isRequired(dynaValidator,value3_txt.Text,true,"Value for Ship1 required");

			// Page.Validate evaluates the validators registered above; IsValid is meaningful only
			// after this call.
			Page.Validate();
			if(Page.IsValid)
			   return true;
			else
				return false;
		}

		/// <summary>
		/// Builds a table with keys "ship0" to "ship3" for the ticked options only, each holding
		/// the option's name text. With nothing ticked it returns an empty table.
		/// </summary>
		public Hashtable checkedOptions()
		{
			Hashtable shipping = new Hashtable();
			if(option0_chb.Checked)
				shipping.Add("ship0",value0_txt.Text);
			if(option1_chb.Checked)
				shipping.Add("ship1",value1_txt.Text);
			if(option2_chb.Checked)
				shipping.Add("ship2",value2_txt.Text);
			if(option3_chb.Checked)
				shipping.Add("ship3",value3_txt.Text);
			
			return shipping;
		}

		/// <summary>
		/// Ticks option checkboxes for the keys of the given table. Each key is parsed as an
		/// integer, and only keys 0 to 3 tick a box. Boxes are never unticked here. A non-numeric
		/// key makes int.Parse throw FormatException. Example: keys "0" and "2" tick option0_chb
		/// and option2_chb.
		/// </summary>
		private void checkShippingCheckBox(Hashtable selectedShipping)
		{
			IDictionaryEnumerator enumerator = selectedShipping.GetEnumerator();
			while(enumerator.MoveNext())
			{
				// The key is converted to text first, so both integer and string keys parse the
				// same way.
				string index = enumerator.Key.ToString();
				if( int.Parse(index) == 0 )
					option0_chb.Checked = true;
				if( int.Parse(index) == 1 )
					option1_chb.Checked = true;
				if( int.Parse(index) == 2 )
					option2_chb.Checked = true;
				if( int.Parse(index) == 3 )
					option3_chb.Checked = true;
			}
		}

		/// <summary>
		/// Dropdown change handler; it applies the same visibility rule as the end of
		/// loadConfiguration, so the two must stay in step if method values change.
		/// </summary>
		private void shipMethod_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//===Display Fixed Shipping
			if(shipMethod_ddl.SelectedItem.Value == "0")
			{
				// "0" shows only the fixed-shipping fieldset.
				fixedShip_fld.Visible = true;
				percentage_fld.Visible = false;
				range_fld.Visible = false;
			}
			//===Display By Percentage
			if(shipMethod_ddl.SelectedItem.Value == "1")
			{
				// "1" shows only the percentage fieldset.
				percentage_fld.Visible = true;
				fixedShip_fld.Visible = false;
				range_fld.Visible = false;
			}
			//===Display Range Shipping
			if(shipMethod_ddl.SelectedItem.Value == "2")
			{
				// "2" shows only the range fieldset.
				range_fld.Visible = true;
				percentage_fld.Visible = false;
				fixedShip_fld.Visible = false;
			}
		}

		/// <summary>
		/// Adds one list item per payment type read from the configuration, using the external
		/// display name, and ticks it when the stored value is the text "true". Items appear in
		/// Hashtable enumeration order, which is not sorted.
		/// </summary>
		private void paymentTypeGet(ConfigReader configReader)
		{
		// Keys are internal payment names and values are their stored flags.
		Hashtable paymentTypes = configReader.paymentTypeRead();
				IDictionaryEnumerator enumerator = paymentTypes.GetEnumerator();
				while(enumerator.MoveNext())
				{
					DictionaryEntry element = (DictionaryEntry)enumerator.Current;
					
					// The item is created with a null value, so its Value falls back to its Text.
					paymentTypeList_chbl.Items.Add(new ListItem((string)Payment.paymentNameInternalToExternal[element.Key.ToString()],null));
					// The item is found again by its display text; if two internal names map to
					// the same text, FindByText returns the first match.
					ListItem newItem = paymentTypeList_chbl.Items.FindByText((string)Payment.paymentNameInternalToExternal[element.Key.ToString()]);
					// The comparison is exact and case-sensitive: "True" or "yes" leaves the item
					// unticked.
					if(element.Value.ToString().Equals("true"))
					{
						newItem.Selected = true;
					}
					else
					{
						newItem.Selected = false;
					}
		}
		}

		/// <summary>
		/// Returns true as soon as any item has been seen as selected. The loop still visits every
		/// item, and an empty list gives false.
		/// </summary>
		private bool checkSelectedPaymentType()
		{
			IEnumerator items = paymentTypeList_chbl.Items.GetEnumerator();
			// Starts false, so the result stays false unless some item is selected.
			bool whaType = false;
			while(items.MoveNext())
			{
				ListItem newItem = (ListItem)items.Current;
				if(newItem.Selected)
					whaType = true;
			}
			return whaType;
		}
    }
}
