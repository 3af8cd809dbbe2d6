/*
 * Runs the admin sign-in page and its password-recovery panels. A login click validates email and
 * password, asks the shared BusinessManager to check them, records the admin id in AdminContext on
 * success and redirects, while failures are shown in a label. Recovery takes two steps that share
 * one session entry: find_btn looks up the admin's secret question by email and stores the
 * returned table under TEMPHASHTABLE, and submit_btn compares the typed answer against that stored
 * table. Hidden panels are revealed by filling the two placeholders of a client script template
 * and registering it as a startup script.
 */
namespace MagicShopper.admin
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using com.dravirio.ECommerceApi.Constants;
	using com.dravirio.ECommerceBusinessApi;
	using com.dravirio.ECommerceWebApi.Util;

    using MagicShopper.utility;
    using Maverick.Crazy.Web.Controls;
    using com.dravirio.ECommerceApi.Basic;
    using com.dravirio.ui.error;

    /// <summary>
    /// Summary description for loginDefault.
    /// </summary>
    public class loginDefault : com.dravirio.ui.error.AdminErrorHandler
    {

        #region System Generated

        protected System.Web.UI.WebControls.TextBox email_txt;
        protected System.Web.UI.WebControls.TextBox pwd_txt;
        protected System.Web.UI.WebControls.Button login_btn;
        protected System.Web.UI.WebControls.LinkButton forgotPass_lnk;
        /// <summary>
        /// Recovery controls: emailAddress_txt drives the lookup, secretQ_lbl shows the question
        /// found, and secretA takes the typed answer.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox emailAddress_txt;
        protected System.Web.UI.WebControls.Button find_btn;
        protected System.Web.UI.WebControls.Label secretQ_lbl;
        protected System.Web.UI.WebControls.TextBox secretA;

        protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
        protected System.Web.UI.WebControls.Label authMsg_lbl;
        protected System.Web.UI.WebControls.Label message_lbl;
        protected System.Web.UI.WebControls.Label password_lbl;
        protected System.Web.UI.WebControls.Button submit_btn;

        #endregion
        #region Page Event

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
            if (!IsPostBack)
            {
                // Only the first GET blanks these fields; email_txt is not among them, and
                // postbacks keep whatever was typed.
                this.clearControls();
            }
        }

        #endregion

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
            this.login_btn.Click += new System.EventHandler(this.login_btn_Click);
            this.forgotPass_lnk.Click += new System.EventHandler(this.forgotPass_lnk_Click);
            this.find_btn.Click += new System.EventHandler(this.find_btn_Click);
            this.secretA.TextChanged += new System.EventHandler(this.secretA_TextChanged);
            this.submit_btn.Click += new System.EventHandler(this.submit_btn_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region Submit Events
        private void login_btn_Click(object sender, System.EventArgs e)
		{
			// verify the bean
			if (!this.verifyTopTable()) 
			{
				return;
			}
					
			// get the business manager
			BusinessManager bm = SingletonFactory.BusinessManager;
		    
		    // Get the ADMIN_ID from the DB and maintain with ifValidUser using a common Datacontext class and validate it from every page.
		    
		    Hashtable _message = bm.loginAdmin(email_txt.Text, pwd_txt.Text);
		    
			// The MESSAGE entry of the returned table selects the branch; a value matching none of
			// the three leaves authMsg_lbl unchanged.
			if(_message[ECommConstant.MESSAGE].Equals(ECommConstant.SUCCESS))
			{
				AdminContext.loginAdmin((int)_message[ECommConstant.ADMIN_ID]);
				// The redirect target comes from the query string and is used only when
				// login.isLocalPageName accepts it, so a value of orders goes to orders.aspx and
				// anything else goes to begin.aspx. Passing false lets the request run to its end
				// instead of aborting the thread.
				if(Request.QueryString.Get(UIConstants.REDIRECT) != null && login.isLocalPageName(Request.QueryString.Get(UIConstants.REDIRECT)))
				{
					Response.Redirect(Request.QueryString.Get(UIConstants.REDIRECT) + ".aspx", false);
				}
				else
				{
					Response.Redirect("begin.aspx", false);
				}
			}
			else if(_message[ECommConstant.MESSAGE].Equals(ECommConstant.PASSWORD_FAILED))
			{
				authMsg_lbl.Text = "Wrong Password. Please try again.";
			}
			else if(_message[ECommConstant.MESSAGE].Equals(ECommConstant.USER_NOT_FOUND))
			{
				authMsg_lbl.Text = "Email Id not found";  
			}		
		}

		private void forgotPass_lnk_Click(object sender, System.EventArgs e)
		{			
			// The template's @0 is replaced with an element id and @1 with a class name, here
			// making forgotPassTbl visible after the postback.
			string str = UIRuntimeJS.changeClassOfElement;
			str = str.Replace("@0", "forgotPassTbl");
			str = str.Replace("@1", "show");
			
			this.Page.RegisterStartupScript("js", str);
		}
		
		private void find_btn_Click(object sender, System.EventArgs e)
		{
			if(!verifyMiddleTable())
				return;
			
			BusinessManager bm = SingletonFactory.BusinessManager;
			
			Hashtable adminTable = bm.getSecretInformationForAdmin(emailAddress_txt.Text);
			
			// Stored even when the lookup returns null, so submit_btn then sees null and repeats
			// the lookup.
			SessionManager.add(ECommConstant.TEMPHASHTABLE, adminTable, true);
			
			if(adminTable != null)
			    secretQ_lbl.Text = (string) adminTable[AbstractPrimaryObject.SECRET_QUESTION];
		    else
		    {   
		      
		        this.message_lbl.Text = "UserName does not exist. Try again.";
		        string val = UIRuntimeJS.changeClassOfElement;
			    val = val.Replace("@0", "forgotPassTbl");
			    val = val.Replace("@1", "show");
			    this.Page.RegisterStartupScript("js", val);
		    }
		    
		    // Every registration here uses the key js, and a startup script whose key is already
		    // registered on the page is not added again, so after the not-found branch this secret
		    // reveal is not emitted.
		    string str = UIRuntimeJS.changeClassOfElement;
			str = str.Replace("@0", "secret");
			str = str.Replace("@1", "show");  
			this.Page.RegisterStartupScript("js", str);
		            
		}
		
		private void submit_btn_Click(object sender, System.EventArgs e)
		{
			if(!verifyBottomTable())
				return;
				
			// A null entry, from a failed lookup or an expired session, sends control back through
			// find_btn_Click with the email still in emailAddress_txt.
			Hashtable adminTable = (Hashtable)SessionManager.get(ECommConstant.TEMPHASHTABLE);
			if(adminTable == null)
			{
				find_btn_Click(sender, e);
				return;
			}
						
			string a = secretA.Text;
			string b = (string)adminTable[AbstractPrimaryObject.SECRET_ANSWER];
			
			// Both sides are upper-cased and trimmed, so a typed " paris " matches a stored
			// "Paris".
			if(a.ToUpper().Trim().Equals(b.ToUpper().Trim()))
			{			    
				password_lbl.Text = "The password is : " + (string)adminTable[AbstractPrimaryObject.SECRET_PASSWORD];
				
				// Either outcome re-reveals the secret panel so the result label stays visible
				// after the postback.
				string str = UIRuntimeJS.changeClassOfElement;
				str = str.Replace("@0", "secret");
				str = str.Replace("@1", "show");
				
				this.Page.RegisterStartupScript("js", str);
			}
			else
			{
			    password_lbl.Text = "The answer is wrong. Try again.";
			    
			    string str = UIRuntimeJS.changeClassOfElement;
				str = str.Replace("@0", "secret");
				str = str.Replace("@1", "show");			    
				
				this.Page.RegisterStartupScript("js", str);
			}
		}
		#endregion

        #region validation form

        /// <summary>
        /// Each verify method adds required-field rules for its own panel to the shared
        /// DynaValidator; Page.Validate then runs every validator on the page and IsValid reports
        /// the combined result.
        /// </summary>
        private bool verifyTopTable()
		{
			UIValidation.isRequired(dynaValidator, email_txt.Text, true, "Valid email required.");
			UIValidation.isRequired(dynaValidator, pwd_txt.Text, true, "Password required.");
			
			Page.Validate();
			
			if(!Page.IsValid)
				return false;
				
			return true;			
		}
		
		private bool verifyMiddleTable()
		{
			UIValidation.isRequired(dynaValidator, emailAddress_txt.Text, true, "Valid email required.");
			
			Page.Validate();
			
			if(!Page.IsValid)
				return false;
				
			return true;
		}
		
		private bool verifyBottomTable()
		{
		    UIValidation.isRequired(dynaValidator, secretA.Text, true, "Secret question required.");
		    
		    Page.Validate();
			
			if(!Page.IsValid)
				return false;
				
			return true;
		}
		
		#endregion

		private void clearControls()
		{
			pwd_txt.Text = "";
			authMsg_lbl.Text = "";
			emailAddress_txt.Text = "";
			message_lbl.Text = "";
			secretA.Text = "";
			password_lbl.Text = "";
		}

		private void secretA_TextChanged(object sender, System.EventArgs e)
		{
		}
	}
}
