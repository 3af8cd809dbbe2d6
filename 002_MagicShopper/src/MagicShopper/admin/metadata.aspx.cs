/*
 * Lets an admin edit the metadata file as plain text. Page_Load checks admin access on every
 * request and fills the text box from ECommConstant.METADATA_FILE only on the first GET. The
 * update button writes the box back through FileUtil, which keeps a ".bak" copy, and then confirms
 * with a popup.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EeekSoft.Web;
using com.dravirio.ECommerceWebApi.Util;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using MagicShopper.utility;
using com.dravirio.ui.error;
using MagicShopper.objects;

namespace MagicShopper.admin{
	#region CLASS_METADATA
	public class metadata : AdminErrorHandler{

		protected System.Web.UI.WebControls.TextBox metadata_tb;
		protected System.Web.UI.WebControls.Button update_btn;
		protected PopupWin popup;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The admin check runs on postbacks too, before any file access.
			AdminContext.checkIfValidUser((int)AbstractPrimaryObject.ADMIN_INT, Response, Session, "metadata");
			if(!Page.IsPostBack)
			{

				// The file is read only on the first load, because re-reading on postback would
				// overwrite the edited text before update_btn_Click sees it.
				StreamReader sr = File.OpenText(ECommConstant.METADATA_FILE);
				metadata_tb.Text = sr.ReadToEnd();
				sr.Close();
			}
		}
		#region EVENT_METADATA
		private void update_btn_Click(object sender, System.EventArgs e)
		{
			FileUtil fu = new FileUtil(Server);

			// The write path comes from METADATA_FILE_NAME and METADATA_DIRECTORY, resolved with
			// Server, rather than from the METADATA_FILE constant used for reading.
			fu.overwriteTextFileAndBackup( ECommConstant.METADATA_FILE_NAME, ECommConstant.METADATA_DIRECTORY, metadata_tb.Text, ".bak" );

			popupUtil.displayPopup(popup, "Metadata updated");
		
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
			this.update_btn.Click += new System.EventHandler(this.update_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
	#endregion
}
