/*
 * Registers a new shopper from the form and signs them in. Each postback first runs the field
 * checks and rejects an email that already belongs to a shopper. It then builds an Address from
 * the country choice, creates the Shopper through the service manager, logs in with the
 * just-entered email and password, and redirects. The country drop-down's change handler and
 * initializeControls share the job of enabling or hiding the state, province and free-text country
 * inputs, so those three controls always match the current country choice.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ui.error;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceWebApi.Util;

namespace MagicShopper
{
	public class registration : ErrorHandler
	{ 
    protected System.Web.UI.WebControls.TextBox fn_txt;
    protected System.Web.UI.WebControls.TextBox ln_txt;
    protected System.Web.UI.WebControls.TextBox address1_txt;
    protected System.Web.UI.WebControls.TextBox address2_txt;
    protected System.Web.UI.WebControls.TextBox city_txt;
    protected System.Web.UI.WebControls.DropDownList country_ddl;
    protected System.Web.UI.WebControls.TextBox country_txt;
    protected System.Web.UI.WebControls.DropDownList state_ddl;
    protected System.Web.UI.WebControls.TextBox zip_txt;
    protected System.Web.UI.WebControls.TextBox province_txt;
    protected System.Web.UI.WebControls.TextBox dayPhone_txt;
    protected System.Web.UI.WebControls.TextBox eveningPhone_txt;
    protected System.Web.UI.WebControls.TextBox fax_txt;
    protected System.Web.UI.WebControls.TextBox email_txt;
    protected System.Web.UI.WebControls.TextBox userName_txt;
    protected System.Web.UI.WebControls.TextBox password_txt;
    protected System.Web.UI.WebControls.TextBox confimPassword_txt;
    protected System.Web.UI.WebControls.TextBox secretQuestion_txt;
    protected System.Web.UI.WebControls.TextBox secretAnswer_txt;
    protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected System.Web.UI.WebControls.Label message_lbl;
    protected System.Web.UI.WebControls.Button register_btn;

  

    /// <summary>
    /// Only the first GET clears session leftovers and sets the initial control state. On postbacks
    /// the enabled/visible settings come back from view state, as last changed by
    /// country_ddl_SelectedIndexChanged.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
		{
      if (!Page.IsPostBack)
      { 
        utility.SessionManager.sessionGarbageCollect();

        //Initialze the controls 
        initializeControls();
      }
    }

		#region Web Form Designer generated code
    override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
      this.country_ddl.SelectedIndexChanged += new System.EventHandler(this.country_ddl_SelectedIndexChanged);
      this.register_btn.Click += new System.EventHandler(this.register_btn_Click);
      this.Load += new System.EventHandler(this.Page_Load);
    }
		#endregion

    private void register_btn_Click(object sender, System.EventArgs e)
    {
      // When verifyFields fails, nothing is created and the page re-renders with the validation
      // summary.
      if (!verifyFields())
      { 
        return; 
      }

      ServiceManager serviceManager = SingletonFactory.ServiceManager;
      BusinessManager businessManager = SingletonFactory.BusinessManager;

      //Check whether the email already exists.
      if (businessManager.shopperIdGetByEmail(this.email_txt.Text) != ECommConstant.UNDEFINED_INT)
      { 
        // A shopper id other than UNDEFINED_INT means the email is taken. The typed value is
        // HTML-encoded before it goes into the label, and the box is cleared so the same address
        // is not resubmitted.
        message_lbl.Text = "The email address " + HttpUtility.HtmlEncode(this.email_txt.Text) + " already exists. Try a different one." ;
        email_txt.Text = "";
        return; 
      }

      //Address field 
      Address address = null;
      // This branch tests the item's Value for "USA", while the next one tests its Text for
      // "Others". Any other selection leaves address null when it is passed to the Shopper
      // constructor.
      if (country_ddl.SelectedItem.Value.Equals("USA"))
      {
        address = new Address(this.address1_txt.Text,
                              this.address2_txt.Text,
                              this.city_txt.Text,
                              this.state_ddl.SelectedValue,
                              this.zip_txt.Text,
                              this.province_txt.Text,
                              country_ddl.SelectedItem.Text);
      }
      else if (country_ddl.SelectedItem.Text.Equals("Others"))
      {
        // For "Others" there is no state, so UNDEFINED_STRING goes in its place and the typed
        // country_txt replaces the drop-down text.
        address = new Address(this.address1_txt.Text,
                              this.address2_txt.Text,
                              this.city_txt.Text,
                              ECommConstant.UNDEFINED_STRING,
                              this.zip_txt.Text,
                              this.province_txt.Text,
                              country_txt.Text);
      }

      string shopperMail = email_txt.Text;
      // The constructor takes the last name, address, email, password and secret question and
      // answer. The first name, fax and phones are set on the object afterwards.
      Shopper newShopper = new Shopper(this.ln_txt.Text,
                                        address, 
                                        shopperMail,
                                        this.password_txt.Text,
                                        this.secretQuestion_txt.Text,
                                        this.secretAnswer_txt.Text );

      newShopper.shopperFn = fn_txt.Text;
      newShopper.shopperEmail = this.email_txt.Text;
      newShopper.shopperFax = this.fax_txt.Text;
      newShopper.shopperPhoneM = this.dayPhone_txt.Text;
      newShopper.shopperPhoneE = eveningPhone_txt.Text;
 
      // The returned Shopper replaces the local one, and its shopperEmail is the value later put
      // in the confirmation link.
      newShopper = serviceManager.shopperCreate(newShopper);

      //Automatic login by setting the current shopper
      BusinessManager bm = SingletonFactory.BusinessManager;

      // The login uses the same email and password just stored, so a newly created account signs
      // in without a second form. If the result is not SUCCESS, the shopper is simply not logged
      // in and the redirect still happens.
      Hashtable logInResults = bm.loginShopper(email_txt.Text, password_txt.Text);

      if (logInResults[ECommConstant.MESSAGE].Equals(ECommConstant.SUCCESS))
      {
        utility.AdminContext.loginShopper((int)logInResults[ECommConstant.CURRENTSHOPPER]);
      }

      //Check if the request was to redirect 
      string redirectPage = Request.QueryString[UIConstants.REDIRECT];
      // The redirect target comes from the query string, so it is used only when isLocalPage
      // accepts it. Otherwise the confirmation page is shown. For example, redirect=checkout goes
      // to checkout.aspx.
      if (redirectPage != null && isLocalPage(redirectPage))
      {
        // The false argument lets the request finish normally instead of ending the response at
        // this point.
        Response.Redirect(redirectPage + ".aspx", false);
      }
      else
        Response.Redirect("registerConfirmation.aspx?email=" + HttpUtility.UrlEncode(newShopper.shopperEmail), false);
    }

    /// <summary>
    /// Accepts only a bare page name that gets ".aspx" appended.
    /// </summary>
    private static bool isLocalPage(string page)
    {
      // An empty string would make page[0] throw. Any colon rejects values that carry a scheme or
      // drive.
      if (page.Length == 0 || page.IndexOf(':') >= 0)
        return false;
      char first = page[0];
      // A leading slash or backslash, including the "//" form, whitespace or a control character
      // is refused, so the target stays relative to this folder.
      return first != '/' && first != '\\' && !Char.IsWhiteSpace(first) && !Char.IsControl(first);
    }

    /// <summary>
    /// For USA, the state list is enabled and the province is cleared and locked. For Others, the
    /// free-text country and the province are opened. Any other choice disables all three.
    /// </summary>
    private void country_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (country_ddl.SelectedItem.Text.Equals("USA"))
      {
        province_txt.Enabled = false; 
        province_txt.Text = "";
        country_txt.Visible = false;
        state_ddl.Enabled = true;
      }
      else if (country_ddl.SelectedItem.Text.Equals("Others"))
      {
        state_ddl.Enabled = false;
        country_txt.Visible = true;
        province_txt.Enabled = true;
      }
      else
      {
        province_txt.Enabled = false;
        country_txt.Visible = false;
        state_ddl.Enabled = false;

      }
    }

    /// <summary>
    /// Every check is given the same dynaValidator. The result comes only from Page.IsValid after
    /// Page.Validate, so the order of the checks does not change the outcome.
    /// </summary>
    private bool verifyFields()
    {
      //Mandatory fields 
      UIValidation.checkTextBox(dynaValidator, fn_txt.Text, true, fn_txt);
      UIValidation.checkTextBox(dynaValidator, ln_txt.Text, true, ln_txt);
      UIValidation.checkTextBox(dynaValidator, address1_txt.Text, true, address1_txt);
      UIValidation.checkTextBox(dynaValidator, city_txt.Text, true, city_txt);
      UIValidation.checkTextBox(dynaValidator, zip_txt.Text, true, zip_txt);

      //Use specific 
      if (country_ddl.SelectedItem.Value.Equals("USA"))
      {
        // The day phone is format-checked for USA, with required set to false. The fax is checked
        // only when something was typed.
        UIValidation.isUsaPhoneFormat(dynaValidator, dayPhone_txt.Text, false, "USA phone number format: XXX-XXX-XXXX ");
        if (fax_txt.Text.Length != 0)
          UIValidation.isUsaPhoneFormat(dynaValidator, fax_txt.Text, false, "USA fax number format: XXX-XXX-XXXX ");
      }
      
      UIValidation.checkTextBox(dynaValidator, this.email_txt.Text, true, email_txt);
      UIValidation.areTextBoxesSame(dynaValidator, this.password_txt.Text, this.confimPassword_txt.Text, true, this.password_txt, confimPassword_txt, "Password and confirm password need to match.");
      UIValidation.checkTextBox(dynaValidator, this.secretQuestion_txt.Text, true, this.secretQuestion_txt);
      UIValidation.checkTextBox(dynaValidator, this.secretAnswer_txt.Text, true, this.secretAnswer_txt);
      UIValidation.isEmail(dynaValidator, this.email_txt.Text, true, "Valid email required.");

      //Check if " United States" is selected. If so, make sure the state drop down is not missed
      if (country_ddl.SelectedItem.Text.Equals("USA"))
      {
        // For USA, both the state and the country drop-downs also get a required-selection check.
        UIValidation.checkDropDownList(dynaValidator, state_ddl.SelectedIndex, true, state_ddl);
        UIValidation.checkDropDownList(dynaValidator, country_ddl.SelectedIndex, true, country_ddl);
      }

      //Check if " Other" is selected. If so, make sure the country text box is not missed.
      if (country_ddl.SelectedItem.Text.Equals("Others"))
      {
        UIValidation.checkTextBox(dynaValidator, country_txt.Text, true, country_txt);
        UIValidation.checkDropDownList(dynaValidator, country_ddl.SelectedIndex, true, country_ddl);
      }
      else if (country_ddl.SelectedItem.Text.Equals("Country"))
      {       
        // When the selected text is "Country", only the country drop-down's selection check is
        // added.
        UIValidation.checkDropDownList(dynaValidator, country_ddl.SelectedIndex, true, country_ddl);
      }

      //Validate now!
      this.Page.Validate();
      // IsValid reflects every validator run by Page.Validate, including any declared in the page
      // markup.
      if (this.Page.IsValid)
        return true;
      else
        return false;
    }

    /*
     * initializeControls 
     * 
     * Enables disables all the controls as needed
     * 
     * */
    private void initializeControls()
    {
      // These are the same settings as the "any other country" branch of the selection handler.
      this.state_ddl.Enabled = false;
      this.province_txt.Enabled = false;
      this.country_txt.Visible = false;
    }

	}//End class
}//End namespace
