/*
 * Drives the shopper sign-in page and its forgotten-password flow. Logging in asks the shared
 * BusinessManager to check email and password, records the shopper on success and redirects.
 * Recovery takes several postbacks: the link reveals the lookup table, find_btn fetches the
 * shopper's secret data and parks it in session, and submit_btn compares the typed answer with
 * that session copy. Hidden panels are revealed by filling a client-side script template and
 * registering it as a startup script.
 */
namespace MagicShopper
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using com.dravirio.ui.error;
	using Maverick.Crazy.Web.Controls;
	using com.dravirio.ECommerceApi;
	using com.dravirio.ECommerceApi.Constants;
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi.Builder;
	using com.dravirio.ECommerceWebApi.Util;
	using com.dravirio.ECommerceBusinessApi;
	
	using MagicShopper.utility;

	/// <summary>
	/// Summary description for login.
	/// </summary>
	public class login : ErrorHandler
	{
		#region FIELDS
		protected System.Web.UI.WebControls.TextBox pwd_txt;
		protected System.Web.UI.WebControls.Button login_btn;
		protected System.Web.UI.WebControls.LinkButton forgotPass_lnk;
		protected System.Web.UI.WebControls.TextBox emailAddress_txt;
		protected System.Web.UI.WebControls.Button find_btn;
		protected System.Web.UI.WebControls.Label secretQ_lbl;
		protected System.Web.UI.WebControls.TextBox secretA;
		protected System.Web.UI.WebControls.Button submit_btn;
		protected System.Web.UI.WebControls.Label message_lbl;
		protected System.Web.UI.WebControls.Label password_lbl;
		protected System.Web.UI.WebControls.Label authMsg_lbl;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		protected System.Web.UI.WebControls.TextBox email_txt;
		#endregion
		#region PAGE EVENT
		private void Page_Load(object sender, System.EventArgs e)
		{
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.login_btn.Click += new System.EventHandler(this.login_btn_Click);
			this.forgotPass_lnk.Click += new System.EventHandler(this.forgotPass_lnk_Click);
			this.find_btn.Click += new System.EventHandler(this.find_btn_Click);
			this.submit_btn.Click += new System.EventHandler(this.submit_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region CONTROL EVENTS
		private void login_btn_Click(object sender, System.EventArgs e)
		{
			

			BusinessManager mgr = SingletonFactory.BusinessManager;

			Hashtable result = mgr.loginShopper(email_txt.Text, pwd_txt.Text);
			// The result table's MESSAGE entry selects the branch; a message other than these
			// three leaves authMsg_lbl unchanged.
			if(result[ECommConstant.MESSAGE].Equals(ECommConstant.SUCCESS))
			{
				AdminContext.loginShopper((int)result[ECommConstant.CURRENTSHOPPER]);
				// The redirect target comes from the query string without its extension and is
				// used only if admin.login.isLocalPageName accepts it; otherwise the shopper lands
				// on shopcart.aspx. Passing false lets the rest of the page lifecycle keep
				// running.
				if(Request.QueryString.Get(UIConstants.REDIRECT) != null && admin.login.isLocalPageName(Request.QueryString.Get(UIConstants.REDIRECT)))
					Response.Redirect(Request.QueryString.Get(UIConstants.REDIRECT)+".aspx",false);
				else
					Response.Redirect("shopcart.aspx",false);
			}
			else if(result[ECommConstant.MESSAGE].Equals(ECommConstant.PASSWORD_FAILED))
			{
				authMsg_lbl.Text = "Wrong Password. Please try again.";
			}
			else if(result[ECommConstant.MESSAGE].Equals(ECommConstant.USER_NOT_FOUND))
			{
				authMsg_lbl.Text = "Email Id not found";
			}
		}

		private void forgotPass_lnk_Click(object sender, System.EventArgs e)
		{
			// The template's @0 placeholder takes the element id and @1 the class to apply, here
			// making forgotPassTbl visible.
			string strResult = UIRuntimeJS.changeClassOfElement;
			strResult = strResult.Replace("@0", "forgotPassTbl");
			strResult = strResult.Replace("@1", "show");
			
			Page.RegisterStartupScript("js",strResult);
		}

		private void find_btn_Click(object sender, System.EventArgs e)
		{
			BusinessManager mgr = SingletonFactory.BusinessManager;
			Hashtable result = mgr.getSecretInformationForShopper(emailAddress_txt.Text);
			// Stored even when null, so submit_btn can tell that no lookup succeeded and repeat
			// it.
			SessionManager.add(ECommConstant.TEMPHASHTABLE, result,false);
			
			if(result != null)
			{
				secretQ_lbl.Text = (string)result[Shopper.SECRET_QUESTION];
				string strResult = UIRuntimeJS.changeClassOfElement;
				strResult = strResult.Replace("@0", "secret");
				strResult = strResult.Replace("@1", "show");
			
				Page.RegisterStartupScript("js",strResult);
			}
			else
			{
				message_lbl.Text = "UserName does not exist. Try again.";
				string strResult = UIRuntimeJS.changeClassOfElement;
				strResult = strResult.Replace("@0", "forgotPassTbl");
				strResult = strResult.Replace("@1", "show");
			
				Page.RegisterStartupScript("js",strResult);
			}
		}

		private void submit_btn_Click(object sender, System.EventArgs e)
		{
			// Relies on the table saved by find_btn; if it is missing, the lookup is rerun with
			// the current email text instead of checking the answer.
			Hashtable result = (Hashtable) SessionManager.get(ECommConstant.TEMPHASHTABLE);
			if(result == null)
			{
				find_btn_Click(sender, e);
				return;
			}
			string secretResponse = secretA.Text;
			string password =  (string)result[Shopper.SECRET_ANSWER];
			// The comparison ignores case and surrounding spaces: " Blue " and "blue" both become
			// "BLUE". A wrong answer changes nothing on the page.
			if(secretResponse.ToUpper().Trim().Equals(password.ToUpper().Trim()))
			{
				password_lbl.Text = "This password is: "+ (string)result[Shopper.SECRET_PASSWORD];
				string strResult = UIRuntimeJS.changeClassOfElement;
				strResult = strResult.Replace("@0", "secret");
				strResult = strResult.Replace("@1", "show");
			
				Page.RegisterStartupScript("js",strResult);
			}
			
		}
		#endregion
	}
}
