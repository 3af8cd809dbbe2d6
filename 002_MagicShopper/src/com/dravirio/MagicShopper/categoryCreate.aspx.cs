/*
 * Creates a category from a name entered by an admin. Each request checks the admin through
 * AdminContext, and session garbage collection runs only on first load. On submit, verifyFields
 * requires a name. A Category is then built with desc and imgPath set to a single space and sent
 * to ServiceManager.categoryCreate. The popup names the category that comes back, and the name box
 * is cleared.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceWebApi.Util;
using FreeTextBoxControls;
using EeekSoft.Web;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ui.error;

namespace com.dravirio.MagicShopper
{
	/// <summary>
	/// Summary description for WebForm1.
	/// </summary>
	public class WebForm1 : AdminErrorHandler
	{
		protected System.Web.UI.WebControls.TextBox catName_txt;
		protected System.Web.UI.WebControls.Button create_btn;
		protected System.Web.UI.WebControls.Label footer_lbl;
		protected System.Web.UI.WebControls.Button clear_btn;
		protected System.Web.UI.WebControls.CheckBox catSuspended_chb;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		protected HtmlGenericControl FIELDSET1;
		protected PopupWin popup;
		protected string callerControl;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			global::MagicShopper.utility.AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT,Response,Session,"categoryCreate");
			if(!Page.IsPostBack)
			{
			global::MagicShopper.utility.SessionManager.sessionGarbageCollect();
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
			this.create_btn.Click += new System.EventHandler(this.submit_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		
		private void submit_btn_Click(object sender, System.EventArgs e)
		{
			// Stops the submit if the name is empty, so no category is created without one.
			if(!verifyFields())
				return;
			Category theCat = new Category(this.catName_txt.Text);
			theCat.desc = " ";
			theCat.imgPath = " ";
			// The name in the popup comes from the returned category, not from the text box.
			Category recCat = SingletonFactory.ServiceManager.categoryCreate(theCat);
			popupUtil.displayPopup(popup,"Category \"" +recCat.name + "\" Created");			
			// The field is cleared only after a successful create. A failed validation keeps the
			// typed text.
			clearControls();
		}

		private bool verifyFields()
		{
			// The name must not be blank; this is the only check before creation.
			UIValidation.isRequired(dynaValidator,catName_txt.Text,true,"Category name required.");			
			this.Page.Validate();			
			if (Page.IsValid)
				return true;
			return false;			
		}

		private void clearControls()
		{
			catName_txt.Text = "";
		}
	}
}
