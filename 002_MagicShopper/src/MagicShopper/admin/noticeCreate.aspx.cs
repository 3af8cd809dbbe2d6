/*
 * Creates a notice from a name and rich-text body. Page_Load enforces admin access on every
 * request and clears stale session data on the first GET. The create button builds a Notice from
 * the text box and the editor's XHTML, passes it to ServiceManager.noticeCreate, reports the
 * stored name in a popup and resets the form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceWebApi.Util;
using MagicShopper.objects;
using com.dravirio.ui.error;
using MagicShopper.utility;
using EeekSoft.Web;
using log4net;
using log4net.Config;


namespace MagicShopper.admin{
	public class noticeCreate : AdminErrorHandler{

		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Button create_btn;
		protected PopupWin popup;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		protected System.Web.UI.WebControls.TextBox noticeName_txt;
		protected FreeTextBoxControls.FreeTextBox editor_ctrl;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
		protected PopupWin PopupWin1;
		protected System.String callerControl;

		private void Page_Load(object sender, System.EventArgs e)
		{
			AdminContext.checkIfValidUser((int)AbstractPrimaryObject.ADMIN_INT, Response, Session, "noticeCreate");
			if(!Page.IsPostBack)
			{
				// Session cleanup happens only on the first GET, so data kept across this page's
				// own postbacks is untouched.
				SessionManager.sessionGarbageCollect();
			}
		}
		#region EVENTS
		private void create_btn_Click(object sender, System.EventArgs e)
		{
			Notice notice = new Notice( noticeName_txt.Text, editor_ctrl.Xhtml );
			
			ServiceManager sm = SingletonFactory.ServiceManager;
			// The notice returned by the service replaces the local one, so the popup shows the
			// name as the service returned it.
			notice = sm.noticeCreate( notice );
			
			popupUtil.displayPopup( popup, "Notice \"" + notice.noticeName + "\" Created" );

			// Clearing after a successful create leaves the form empty and ready for the next
			// notice.
			clearControls();
		}


		#endregion
		#region OTHERS
		private void clearControls()
		{
			noticeName_txt.Text = "";
			editor_ctrl.Text = "";
		}
		#endregion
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
			this.create_btn.Click += new System.EventHandler(this.create_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
