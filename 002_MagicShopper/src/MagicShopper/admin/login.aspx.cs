/*
 * Serves the admin login page. On the first request it checks the license and sends the browser to
 * the license-entry or trial page when needed. The login button validates its fields,
 * authenticates through BusinessManager, checks the license again, records the admin in
 * AdminContext and redirects. Password recovery runs in three steps: the link reveals a hidden
 * section through a startup script, the find button looks up the account's secret data and stores
 * the returned Hashtable in session under TEMPHASHTABLE, and the submit button compares the typed
 * answer against that stored table.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maverick.Crazy.Web.Controls;
using MagicShopper.utility;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceWebApi.Util;
using MagicShopper.objects;
using com.dravirio.ui.error;
using log4net;
using log4net.Config;
using EeekSoft.Web;


namespace MagicShopper.admin{
	public class login : AdminErrorHandler{

		protected System.Web.UI.WebControls.TextBox email_txt;
		protected System.Web.UI.WebControls.TextBox pwd_txt;
		protected System.Web.UI.WebControls.Button login_btn;
		protected System.Web.UI.WebControls.LinkButton forgotPass_lnk;
		protected System.Web.UI.WebControls.TextBox emailAddress_txt;
		protected System.Web.UI.WebControls.Button find_btn;
		protected System.Web.UI.WebControls.Label secretQ_lbl;
		protected System.Web.UI.WebControls.TextBox secretA;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected DynaValidator dynaValidator;
		protected System.Web.UI.WebControls.Label authMsg_lbl;
		protected System.Web.UI.WebControls.Label message_lbl;
		protected System.Web.UI.WebControls.Label password_lbl;
		protected System.Web.UI.WebControls.Button submit_btn;

		/// <summary>
		/// The license check runs only on the first GET, not on postbacks. A valid license returns
		/// at once and leaves the form shown; any unrecognised result sets an error label instead
		/// of redirecting.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				int licenseCheck = SingletonFactory.LicenseManager.validateLicense();
				
				// if license is valid
				if( licenseCheck == SingletonFactory.LicenseManager.VALID_LICENSE ){   
					return;
				}
				// if license did not pass
				else if( licenseCheck == SingletonFactory.LicenseManager.LICENSE_NOTFOUND ){
					// Passing false to Redirect lets the page lifecycle go on instead of ending
					// the request with a ThreadAbortException.
					Response.Redirect("enterlicense.aspx", false);
				}
				// this is a demo license
				else if( licenseCheck == SingletonFactory.LicenseManager.TRIAL_LICENSE ){
					
					// if the demo license is expired
					if( !SingletonFactory.LicenseManager.validTrial()){
						Response.Redirect("enterlicense.aspx", false);
					}
	
					// this is the first time we ve received a trial license
					if( Context.Request.QueryString.Get("trial") == null ){
						// Appending Request.Url.Query carries the current parameters along, and a
						// request that already has a trial parameter skips this redirect.
						Response.Redirect("trial.aspx" + Request.Url.Query, false);
					}
				}
				// some sort of error happened
				else if( licenseCheck == SingletonFactory.LicenseManager.LICENSE_NOTFOUND ){
					Response.Redirect("enterlicense.aspx", false);
				}
				else
				{
					this.authMsg_lbl.Text = "An error happened.";
				}
			}
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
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
			forgotPass_lnk.Click += new System.EventHandler(this.forgotPass_lnk_Click);
			find_btn.Click += new System.EventHandler(this.find_btn_Click);
			submit_btn.Click += new System.EventHandler(this.submit_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region TOP_TABLE
		/// <summary>
		/// loginAdmin returns a Hashtable whose MESSAGE entry is compared against SUCCESS,
		/// PASSWORD_FAILED and USER_NOT_FOUND; any other value leaves authMsg_lbl unchanged.
		/// </summary>
		private void login_btn_Click(object sender, System.EventArgs e)
		{
			if (!verifyTopTable())
				return;
			BusinessManager bm = SingletonFactory.BusinessManager;
			Hashtable authHashTable = bm.loginAdmin(email_txt.Text, pwd_txt.Text);
			if(authHashTable[ECommConstant.MESSAGE].Equals(ECommConstant.SUCCESS))
			{
        
         // Login goes ahead with either a full license or a trial that validTrial still accepts;
         // otherwise the admin is sent to license entry.
         if( SingletonFactory.LicenseManager.validateLicense() == SingletonFactory.LicenseManager.VALID_LICENSE || SingletonFactory.LicenseManager.validTrial()){
				   // The ADMIN_ID entry is unboxed straight to int, so it must hold a boxed int.
				   AdminContext.loginAdmin( (int)authHashTable[ECommConstant.ADMIN_ID]);
				   string redirectPage = Request.QueryString.Get( UIConstants.REDIRECT );
				   // The redirect parameter is a bare page name, and ".aspx" is appended to it.
				   // For example, "metadata" becomes metadata.aspx, while a value holding a colon
				   // or starting with a slash falls back to begin.aspx.
				   if(redirectPage != null && isLocalPageName(redirectPage)) 
					   Response.Redirect(redirectPage + ".aspx", false);
				   else
					   Response.Redirect("begin.aspx", false);
         }
         else{
            Response.Redirect( "enterlicense.aspx", false );
         }
				return;
			}
			else if(authHashTable[ECommConstant.MESSAGE].Equals(ECommConstant.PASSWORD_FAILED))
			{
				authMsg_lbl.Text = "Wrong Password. Please try again.";
				return;
			}
			else if(authHashTable[ECommConstant.MESSAGE].Equals(ECommConstant.USER_NOT_FOUND))
			{
				authMsg_lbl.Text = "Email Id not found";
			}
					
		}

		private void forgotPass_lnk_Click(object sender, System.EventArgs e)
		{
			if( email_txt.Text.Equals("Give me the secret"))
			{
				String js = UIRuntimeJS.changeClassOfElement ;
				js = js.Replace("@0", "givemethesecret");
				js = js.Replace("@1", "show");
			
				this.Page.RegisterStartupScript("sec", js );
				return;
			}
			
				String js2 = UIRuntimeJS.changeClassOfElement;
				js2 = js2.Replace("@0", "forgotPassTbl");
				js2 = js2.Replace("@1", "show");

				
				this.Page.RegisterStartupScript("js", js2 );

		}
		#endregion

		#region MIDDLE_TABLE
		/// <summary>
		/// The lookup result is put in session so that submit_btn_Click, on a later postback, can
		/// check the answer without querying again.
		/// </summary>
		private void find_btn_Click(object sender, System.EventArgs e)
		{
			if (!verifyMiddleTable())
				return;
			BusinessManager bm = SingletonFactory.BusinessManager;
			Hashtable getSecretHashTable =  bm.getSecretInformationForAdmin(emailAddress_txt.Text);
			SessionManager.add(ECommConstant.TEMPHASHTABLE, getSecretHashTable, true);
			if(getSecretHashTable != null)
			{
				secretQ_lbl.Text = (string)getSecretHashTable[AbstractPrimaryObject.SECRET_QUESTION];
			}
			else
			{
				// On an unknown address the recovery section is shown again, because the postback
				// re-renders it with its default class.
				message_lbl.Text = "UserName does not exist. Try again.";
				String js = UIRuntimeJS.changeClassOfElement ;
				js = js.Replace("@0", "forgotPassTbl");
				js = js.Replace("@1", "show");
			
				this.Page.RegisterStartupScript("js", js );
				return;
			}
			
		}

		private void submit_btn_Click(object sender, System.EventArgs e)
		{
			if (!verifyBottomTable())
				return;
			// If the session entry is missing, the lookup is redone from emailAddress_txt; the
			// user then answers again against the refreshed table.
			Hashtable getSecretHashTable = (Hashtable)SessionManager.get(ECommConstant.TEMPHASHTABLE);
			if(getSecretHashTable == null)
			{
				find_btn_Click(sender, e);
				return;
			}
			string secretAns = secretA.Text;
			string storedAns = (string)getSecretHashTable[AbstractPrimaryObject.SECRET_ANSWER];
			// Both sides are upper-cased and trimmed, so " Blue " matches "blue".
			if(secretAns.ToUpper().Trim().Equals(storedAns.ToUpper().Trim() ))
			{
				password_lbl.Text = "The password is : "+ (string)getSecretHashTable[AbstractPrimaryObject.SECRET_PASSWORD];
				String js = UIRuntimeJS.changeClassOfElement ;
				js = js.Replace("@0", "secret");
				js = js.Replace("@1", "show");
			
				this.Page.RegisterStartupScript("js", js );
				return;
			}
			else
			{
				// A wrong answer still reveals the "secret" section so that the message in
				// password_lbl is visible.
				password_lbl.Text = "The answer is wrong. Try again.";
				String js = UIRuntimeJS.changeClassOfElement ;
				js = js.Replace("@0", "secret");
				js = js.Replace("@1", "show");
			
				this.Page.RegisterStartupScript("js", js );
			}
			
		}
		#endregion
		#region VALIDATIONS
		/// <summary>
		/// Each isRequired call passes a field and its message to dynaValidator before
		/// Page.Validate runs. IsValid then reflects every validator on the page, not only these
		/// fields.
		/// </summary>
		private bool verifyTopTable()
		{
			UIValidation.isRequired(dynaValidator, email_txt.Text,true,"Valid email required.");
			UIValidation.isRequired(dynaValidator, pwd_txt.Text,true,"Password required.");	
			Page.Validate();
			if (Page.IsValid)
				return true;
			else
				return false;
		}

		private bool verifyMiddleTable()
		{
			UIValidation.isRequired(dynaValidator, emailAddress_txt.Text,true,"Valid email required.");	
			Page.Validate();
			if (Page.IsValid)
				return true;
			else
				return false;
		}

		private bool verifyBottomTable()
		{
			UIValidation.isRequired(dynaValidator, secretA.Text,true,"Secret question required.");	
			Page.Validate();
			if (Page.IsValid)
				return true;
			else
				return false;
		}
		#endregion

		/// <summary>
		/// Accepts only relative page names. For example, "orderDelete" gives true, while "",
		/// "a:b", "/x" and "\x" give false, which keeps the login redirect within the admin folder.
		/// </summary>
		internal static bool isLocalPageName(string page)
		{
			if (page.Length == 0 || page.IndexOf(':') >= 0)
				return false;
			return !page.StartsWith("/") && !page.StartsWith("\\");
		}

		private void clearControls()
		{
			pwd_txt.Text = "";
			authMsg_lbl.Text = "";
			emailAddress_txt.Text = "";
			message_lbl.Text = "";
			secretA.Text = "";
			password_lbl.Text = "";
		}

	}
}
