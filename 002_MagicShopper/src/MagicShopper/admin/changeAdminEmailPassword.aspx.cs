using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceWebApi.Util;


using EeekSoft.Web;
using com.dravirio.ui.error;

namespace MagicShopper.admin
{
	/// <summary>
	/// Summary description for changeAdminEmailPassword.
	/// </summary>
	public class changeAdminEmailPassword : AdminErrorHandler
	{
		protected System.Web.UI.WebControls.Button change_btn;
		protected System.Web.UI.WebControls.TextBox email_txt;
		protected System.Web.UI.WebControls.TextBox password_txt;
		protected PopupWin popup;
		protected Maverick.Crazy.Web.Controls.DynaValidator DynaValidator1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			MagicShopper.utility.AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT,Response,Session,"changeAdminEmailPassword");
			MagicShopper.utility.SessionManager.sessionGarbageCollect();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			this.InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.change_btn.Click += new System.EventHandler(this.change_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void change_btn_Click(object sender, System.EventArgs e)
		{
			// Validation runs before the lookup, so nothing is read or written when the email is
			// invalid.
			if(!verifyFields())		
				return;

			int adminId = MagicShopper.utility.AdminContext.loggedInAdminId();

			ServiceManager sm = SingletonFactory.ServiceManager;

			Admin admin = sm.adminLookup(adminId);
			// Every field except email and password is copied from the stored record, so the login
			// name and the secret question and answer stay unchanged.
			Admin editAdmin = new Admin(admin.id,admin.adminLn,email_txt.Text,password_txt.Text,admin.adminSecretQuestion,admin.adminSecretAnswer);
			editAdmin = sm.adminUpdate(editAdmin);
			// The fields are emptied only after adminUpdate returns.
			clearControl();
			popupUtil.displayPopup(popup,"Info update performed.");
		}

		/*method to verify data is correct before it is placed in db*/
		public bool verifyFields()
		{			
			// The email rule is applied before Page.Validate so that its result counts toward
			// Page.IsValid.
			UIValidation.isEmail(this.DynaValidator1,email_txt.Text,false,"Valid email required.");
			this.Page.Validate();			
			if (Page.IsValid)
				return true;
			return false;			
		}

		private void clearControl()
		{			
			email_txt.Text = "";
			password_txt.Text = "";
		}
	}
}
