/*
 * Lets an administrator load a shopper by number, edit the details and save them through the
 * service manager. The number comes either from the "id" query string on first load, which then
 * locks the search controls, or from the search box. In both cases it is kept in view state under
 * ID_SHOPPER, and the update builds its Shopper from that view state value, not from the text box.
 * The country drop-down decides which of the state list, the province box and the free-text
 * country box are usable. country_ddl_SelectedIndexChanged applies this when the user changes the
 * choice, and setCountryStateProvince applies it when a record is loaded. Validation runs before
 * search and update, and the result is read from Page.IsValid.
 */
namespace MagicShopper.admin {
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceWebApi.Util;

public class shopperUpdate :  com.dravirio.ui.error.AdminErrorHandler
{
    protected System.Web.UI.WebControls.TextBox insertID_txt;
    protected System.Web.UI.WebControls.Button search_btn;
    protected System.Web.UI.WebControls.TextBox fn_txt;
    protected System.Web.UI.WebControls.TextBox ln_txt;
    protected System.Web.UI.WebControls.TextBox address1_txt;
    protected System.Web.UI.WebControls.TextBox address2_txt;
    protected System.Web.UI.WebControls.TextBox city_txt;
    protected System.Web.UI.WebControls.TextBox zip_txt;
    protected System.Web.UI.WebControls.TextBox province_txt;
    protected System.Web.UI.WebControls.TextBox phoneM_txt;
    protected System.Web.UI.WebControls.TextBox phoneE_txt;
    protected System.Web.UI.WebControls.TextBox fax_txt;
    protected System.Web.UI.WebControls.TextBox email_txt;    
    protected System.Web.UI.WebControls.TextBox userName_txt;
    protected System.Web.UI.WebControls.TextBox password_txt;
    protected System.Web.UI.WebControls.TextBox question_txt;
    protected System.Web.UI.WebControls.TextBox answer_txt;
    protected System.Web.UI.WebControls.CheckBox suspended_chb;
    protected System.Web.UI.WebControls.Label dateEnter_lbl;
    protected System.Web.UI.WebControls.Label dateCreated_lbl;
    protected System.Web.UI.WebControls.Label dateDeleted_lbl;
    protected System.Web.UI.WebControls.Button update_btn;
    protected System.Web.UI.WebControls.Label hidden_lbl;
    private string id;
    protected EeekSoft.Web.PopupWin popup;
    /// <summary>
    /// Record found by the last updateControlsFromId; update_btn_Click declares its own local sh
    /// and does not touch this field.
    /// </summary>
    private Shopper sh;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
    protected System.Web.UI.WebControls.DropDownList state_ddl;
    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
    protected System.Web.UI.WebControls.TextBox country_txt;
    protected System.Web.UI.WebControls.DropDownList country_ddl;
    protected System.Web.UI.WebControls.Label message_lbl;

    private void Page_Load(object sender, System.EventArgs e)
    {
         
        // Put user code to initialize the page here
        MagicShopper.utility.AdminContext.checkIfValidUser((int)AbstractPrimaryObject.ADMIN_INT,this.Response,this.Session,
                                                    "shopperUpdate");
        if (!this.Page.IsPostBack)
        {
            MagicShopper.utility.SessionManager.sessionGarbageCollect();
            // Gives the controls the same enabled and visible states as the final else branch of
            // the country handler, before any country is known.
            this.initializeControls();
            if (this.Request.QueryString.Get("id") != null)
            {
                id = this.Request.QueryString.Get("id");
                this.ViewState.Add("ID_SHOPPER", id);
                // int.Parse throws if the query string value is not a whole number. Disabling the
                // search box and button keeps the id fixed for this shopper.
                this.updateControlsFromId(int.Parse(id));                 
                insertID_txt.Enabled = false;
                search_btn.Enabled = false;
            }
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
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {    
        this.search_btn.Click += new System.EventHandler(this.search_btn_Click);
        this.country_ddl.SelectedIndexChanged += new System.EventHandler(this.country_ddl_SelectedIndexChanged);
        this.update_btn.Click += new System.EventHandler(this.update_btn_Click);
        this.Load += new System.EventHandler(this.Page_Load);

    }
#endregion

    private void search_btn_Click(object sender, System.EventArgs e)
    {
        if (!this.verifySearchModule())
            return;
        id = insertID_txt.Text;
        message_lbl.Text = String.Empty;
        // ViewState.Add replaces any existing value under the key, so a new search changes which
        // shopper a later update writes to.
        this.ViewState.Add("ID_SHOPPER",id);
        this.updateControlsFromId(Convert.ToInt32(this.ViewState["ID_SHOPPER"]));
		
    }

    private void update_btn_Click(object sender, System.EventArgs e)
    {
        if (!this.verifyFields())
            return;
        
        
        Address ad = null;
        Shopper sh = null;
        DateTime hidden_date= DateTime.Now;
        
        // The USA case tests the item's value and takes the state from the drop-down. The Others
        // case tests the item's text, uses ECommConstant.UNDEFINED_STRING as the state and takes
        // the country from the free-text box. Any other selection leaves ad null when the Shopper
        // is built.
        if (country_ddl.SelectedItem.Value.Equals("USA"))
                ad = new Address(address1_txt.Text,address2_txt.Text,city_txt.Text,state_ddl.SelectedValue,zip_txt.Text,province_txt.Text,country_ddl.SelectedItem.Text);
        else if (country_ddl.SelectedItem.Text.Equals("Others"))        
                ad = new Address(address1_txt.Text,address2_txt.Text,city_txt.Text,ECommConstant.UNDEFINED_STRING,zip_txt.Text,province_txt.Text,country_txt.Text);    

        // The id comes from view state rather than insertID_txt. The current time is passed as the
        // last constructor argument.
        sh = new Shopper(Convert.ToInt32(this.ViewState["ID_SHOPPER"]),fn_txt.Text,ln_txt.Text,ad,
                            phoneM_txt.Text,phoneE_txt.Text,fax_txt.Text,email_txt.Text,userName_txt.Text,
                            password_txt.Text,question_txt.Text,answer_txt.Text,hidden_date);        
        sh.DateSuspended = UIUtil.writeDateSuspendedCheckBox(suspended_chb);
        // The returned Shopper goes only into the local variable; the page shows the popup and
        // then clears the form.
        sh = (Shopper)SingletonFactory.ServiceManager.shopperUpdate(sh);     
        popupUtil.displayPopup(popup,"Update performed!");
        // Re-enables the search controls even when the shopper came from the query string, so
        // another shopper can be looked up after saving.
        search_btn.Enabled = true;
        insertID_txt.Text = string.Empty;    
        insertID_txt.Enabled = true;    
        this.clearControls();
    }
     
    private void updateControlsFromId(int id)
    {
        sh = SingletonFactory.ServiceManager.shopperLookup(id);
        // A null result and a shopper whose id equals UIConstants.UNLOGGED_SHOPPER are both
        // reported as not found, and the form is emptied.
        if (sh == null || sh.id == UIConstants.UNLOGGED_SHOPPER) 
        {
            message_lbl.Text = "Shopper does not exists!";
            this.clearControls();
        }
        else
        { 
            this.populateFields(     sh.id,sh.shopperFn, sh.shopperLn,
            sh.ShopAddress.address1,sh.ShopAddress.address2,sh.ShopAddress.city,
            sh.ShopAddress.state,sh.ShopAddress.zip,sh.ShopAddress.province,
            sh.ShopAddress.country,sh.shopperPhoneM,sh.shopperPhoneE,sh.shopperFax,
            sh.shopperEmail,sh.shopperDateEnter, sh.shopperUserName,sh.password,
            sh.shopperSecretQuestion,sh.shopperSecretAnswer,sh.DateCreated,sh.DateDeleted,
            sh.DateSuspended);
        }
    }
         
    private void populateFields(int id,string fn , string ln, string ad1, string ad2, string city,string state,string zip, string province, string country, string mPhone,string ePhone,string fax,
    string email,DateTime dateEnter,string userName,string password,string question,string answer,
    DateTime dateCreated,DateTime dateDeleted,DateTime suspendedDate)
    {
                 
    // must fields
    insertID_txt.Text = id.ToString();
    fn_txt.Text = fn;
    ln_txt.Text = ln;
    address1_txt.Text = ad1;
    address2_txt.Text = ad2;
    city_txt.Text = city;
    zip_txt.Text = zip;
    // For a USA address, setCountryStateProvince hides this box. For any other country it shows
    // the box, so the text set here is the one displayed.
    country_txt.Text = country;

    phoneM_txt.Text = mPhone;
    phoneE_txt.Text = ePhone;
    fax_txt.Text = fax;
    email_txt.Text = email;
    // The entry date is shown with plain ToString, while the created and deleted dates go through
    // UIUtil.checkDate.
    dateEnter_lbl.Text = dateEnter.ToString();
    userName_txt.Text = userName;
    question_txt.Text = question;
    password_txt.Text = password;
    answer_txt.Text = answer;
    dateCreated_lbl.Text = UIUtil.checkDate(dateCreated);
    dateDeleted_lbl.Text = UIUtil.checkDate(dateDeleted);
    // State and province are not written directly; this call picks the drop-down items and the
    // province text from the country.
    this.setCountryStateProvince(country,state,province);     
        
      // The suspended tick box is set from the suspension date, which mirrors
      // UIUtil.writeDateSuspendedCheckBox in the update path.
      UIUtil.readDateSuspendedCheckBox(suspended_chb,suspendedDate);
    }
     
    private void clearControls()
    {
      fn_txt.Text = String.Empty;
      ln_txt.Text =String.Empty;
      address1_txt.Text = String.Empty;
      address2_txt.Text = String.Empty;
      city_txt.Text = String.Empty;
      // Only values are reset, with both drop-downs going back to their first item. The enabled
      // and visible states left by the country logic, insertID_txt and message_lbl stay as they
      // are.
      state_ddl.SelectedIndex = 0;
      country_ddl.SelectedIndex = 0;
      zip_txt.Text = String.Empty;
      province_txt.Text = String.Empty;
      country_txt.Text = String.Empty;        
      phoneM_txt.Text = String.Empty;
      phoneE_txt.Text = String.Empty;
      fax_txt.Text = String.Empty;
      email_txt.Text = String.Empty;
      dateEnter_lbl.Text = String.Empty;
      userName_txt.Text = String.Empty;
      question_txt.Text = String.Empty;
      password_txt.Text = String.Empty;
      answer_txt.Text = String.Empty;
      dateCreated_lbl.Text = String.Empty;
      dateDeleted_lbl.Text = String.Empty;
      suspended_chb.Checked = false;
       
    }
#region FIELDS VERIFICATION          
    private bool verifyFields()
    {
      // Every rule below is given its field text before the single Page.Validate call at the end;
      // the method returns Page.IsValid.
      UIValidation.IsPositiveInteger(this.dynaValidator,this.insertID_txt.Text,true,
                                     "Shopper Number required");  
      UIValidation.isRequired(this.dynaValidator,this.fn_txt.Text,true,
                                     "First name required");  
      UIValidation.isRequired(this.dynaValidator,this.ln_txt.Text,true,
                                     "Last name required");  
      UIValidation.isRequired(this.dynaValidator,this.address1_txt.Text,true,
                                     "Address1 required.");  
      UIValidation.isRequired(this.dynaValidator,this.city_txt.Text,true,
                                     "City required.");   
      UIValidation.isRequired(this.dynaValidator,this.zip_txt.Text,true,
                                     "Zip required."); 
      UIValidation.isRequired(this.dynaValidator,this.phoneM_txt.Text,true,
                                     "Morning phone number required"); 
      UIValidation.isRequired(this.dynaValidator,this.phoneE_txt.Text,true,
                                     "Evening phone number required"); 
      UIValidation.isRequired(this.dynaValidator,this.email_txt.Text,true,
                                     "Valid email required.");
      UIValidation.isRequired(this.dynaValidator,this.userName_txt.Text,true,
                                     "User name required."); 
      UIValidation.isRequired(this.dynaValidator,this.password_txt.Text,true,
                                     "Password required."); 
      UIValidation.isRequired(this.dynaValidator,this.question_txt.Text,true,
                                     "Secret question required."); 
      UIValidation.isRequired(this.dynaValidator,this.answer_txt.Text,true,
                                     "Secret answer required."); 
      UIValidation.isEmail(this.dynaValidator,this.email_txt.Text,true,
                                     "Valid email required.");  
     // State selection and USA phone formats are checked only when the selected item's text is
     // USA.
     if (country_ddl.SelectedItem.Text.Equals("USA")) { 
       UIValidation.dropDownListNoZeroSelectedItem(dynaValidator,this.state_ddl.SelectedIndex,true,
                                     "State required.");  
       UIValidation.isUsaPhoneFormat(dynaValidator,this.phoneM_txt.Text,false,"USA phone number format: XXX-XXX-XXXX ");
       UIValidation.isUsaPhoneFormat(dynaValidator,this.phoneE_txt.Text,false,"USA phone number format: XXX-XXX-XXXX ");
       // The fax is optional, so its format is checked only when something has been typed.
       if (fax_txt.Text.Length != 0)
       UIValidation.isUsaPhoneFormat(dynaValidator,this.fax_txt.Text,false,"USA fax number format: XXX-XXX-XXXX ");
     }
     // With Others the free-text country is required. When the item whose text is Country is
     // selected, its index must be non-zero.
     if (country_ddl.SelectedItem.Text.Equals("Others")) 
     UIValidation.isRequired(this.dynaValidator,country_txt.Text, true, "Country required."); 
     else if (country_ddl.SelectedItem.Text.Equals("Country"))
     UIValidation.dropDownListNoZeroSelectedItem(this.dynaValidator,this.country_ddl.SelectedIndex,true,"Country required."); 
     
     this.Page.Validate();
     if (this.Page.IsValid) return true;
     else return false;
    }
     
    private bool verifySearchModule()
    {  
      UIValidation.IsPositiveInteger(this.dynaValidator,this.insertID_txt.Text,true,
                                     "Shopper Number required");   
      this.Page.Validate();
      if (this.Page.IsValid) return true;
      else return false;
    }
#endregion         

    private void country_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
    {
    // The focus script from UIRuntimeJS.setFocus has its @0 placeholder replaced by the
    // drop-down's client id and is registered to run at start-up, so focus returns to the
    // drop-down after this postback.
    string focus = MagicShopper.utility.UIRuntimeJS.setFocus;
    focus = focus.Replace("@0",country_ddl.ClientID); 
    this.Page.RegisterStartupScript("js",focus);    
    // USA enables only the state list and empties the province. Others enables province and
    // country text and resets the state to its first item. Any other choice disables all three, as
    // initializeControls does on first load.
    if (country_ddl.SelectedItem.Text.Equals("USA")) {
           province_txt.Text = String.Empty;        
            province_txt.Enabled = false;
            country_txt.Visible = false;
           state_ddl.Enabled = true;  
       } else if (country_ddl.SelectedItem.Text.Equals("Others")) {
            state_ddl.Enabled = false;
            state_ddl.SelectedIndex = 0;
            province_txt.Enabled = true;
            country_txt.Visible = true;
       } else {
              province_txt.Enabled = false;
              country_txt.Visible = false;
              state_ddl.Enabled = false;
       }
    }
    
    private void setCountryStateProvince(string country,string state,string province)
    {
       // Any country other than exactly "USA" is treated as Others: the stored name goes into the
       // visible country box and the province is shown.
       if (country.Equals("USA")) {
              country_txt.Visible = false;
              // SelectedValue must match an item value in the list, or ASP.NET throws, so "USA"
              // and "Others" have to exist as item values.
              country_ddl.SelectedValue = country;
              UIUtil.setSelectedItem(state_ddl,state);
              state_ddl.Enabled = true;  
              province_txt.Text = String.Empty;
              province_txt.Enabled = false;
       } else {
               country_txt.Visible = true;
               country_txt.Text = country;
               country_ddl.SelectedValue = "Others";
               state_ddl.Enabled = false;  
               province_txt.Enabled = true;
               province_txt.Text = province; 
       }
    }
     
    private void initializeControls()
    {   
     state_ddl.Enabled = false;  
     province_txt.Enabled = false;
     country_txt.Visible = false;
    }   
}
}
