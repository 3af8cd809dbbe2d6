using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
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
	/// <summary>
	/// Edits one notice, picked from the dropdown or given as ?id= in the query string.
	/// </summary>
	public class noticeUpdate : AdminErrorHandler{

		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected EeekSoft.Web.PopupWin popup;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		protected System.Web.UI.WebControls.TextBox noticeName_txt;
		protected FreeTextBoxControls.FreeTextBox editor_ctrl;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
		protected System.Web.UI.WebControls.DropDownList notice_ddl;
		protected string callerControl;
		protected System.Web.UI.WebControls.Button update_btn;
		protected System.Web.UI.WebControls.Label noticeId_lbl;
		private string id;

		private void Page_Load(object sender, System.EventArgs e)
		{
			AdminContext.checkIfValidUser((int)AbstractPrimaryObject.ADMIN_INT, Response, Session, "noticeUpdate");
			if(!Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();

				// This is a case the page is being called from another page -- we want to set the ddl
				// to the notice specified in the Querystring.
				if( Request.QueryString.Get("id") != null )
				{
					id = Request.QueryString.Get("id");
					// Int32.Parse throws on a non-numeric id. In this mode the dropdown is never
					// filled.
					updateControlsFromId(Int32.Parse(id));
				}
			
				// This is the first call from the user
				else
				{
					DataSet records = SingletonFactory.BusinessManager.noticesAllGet();
					notice_ddl.Items.Clear();
					// Filled only when no id is given. Entries come from the NOTICES_ALL_GET
					// records.
					UIUtil.populate_ddl(notice_ddl, records, "NOTICES_ALL_GET", 1, "Please Select Notices");
				}
			}
		}
		#region OTHERS
		/// <summary>
		/// Attempts to populate the notice controls using the Id passed by the querystring.
		/// There is a possibility the querystring could pass an id that does not exist in the
		/// system, which could cause an Exception to be thrown.
		/// </summary>
		/// <param name="id"></param>
		private void updateControlsFromId(int id)
		{
			// The list stays empty in this mode, so it is disabled to stop selection postbacks.
			notice_ddl.Enabled = false; 

			Notice notice = SingletonFactory.ServiceManager.noticeLookup( id );
			populateFields( id, notice.noticeName, notice.noticeDesc);

		}
		private void populateFields(int id, String noticeName, String noticeDesc)
		{
			// The id lives in ViewState so the update on a later postback knows which notice to
			// save. The label only displays it.
			ViewState["NOTICE_ID"] = id.ToString();
			noticeName_txt.Text = noticeName; 
			editor_ctrl.Text = noticeDesc;
			noticeId_lbl.Text = id.ToString();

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
			this.notice_ddl.SelectedIndexChanged += new System.EventHandler(this.notice_ddl_SelectedIndexChanged);
			this.update_btn.Click += new System.EventHandler(this.create_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		#region EVENTS

		private void create_btn_Click(object sender, System.EventArgs e)
		{
			// With ?id= the list is empty and SelectedIndex is -1, so checkDDL decides whether
			// that mode can be saved.
			if (!UIUtil.checkDDL(notice_ddl.SelectedIndex))
			{
				clearControls();
				return;
			}
			
			if(!verifyFields())
				return;

			
			// Get information for updating the notice. 
			Notice notice = new Notice( int.Parse( (string)ViewState["NOTICE_ID"] ), noticeName_txt.Text, editor_ctrl.Xhtml );

			// Call notice update.
			notice = SingletonFactory.ServiceManager.noticeUpdate( notice );
			
			// Display a popup to the user saying that
			// the update was performed successfully.

			popupUtil.displayPopup( popup, "Update Performed" );

			// Clear all the controls so that the user
			// knows that an update has occurred.
			clearControls();
			
		}

		private bool verifyFields()
		{
			UIValidation.isRequired( dynaValidator, noticeName_txt.Text, true, "Notice Name required" );
			UIValidation.isRequired( dynaValidator, editor_ctrl.Xhtml, true, "Description required." );
			
			Page.Validate();

			if (Page.IsValid)
				return true;
			else
				return false;
		}

		#endregion

		#region CLEARING
		private void clearControls()
		{
			noticeName_txt.Text = "";
			editor_ctrl.Text = "";

			// Opened with ?id= the list is left empty.
			if(notice_ddl.Items.Count > 0)
			{
				// Clearing the old selection first keeps the DropDownList from having two selected
				// items, which throws when it renders.
				notice_ddl.SelectedItem.Selected = false;
				notice_ddl.Items[0].Selected = true;
			}
			noticeId_lbl.Text = "";
		}
		#endregion

		private void notice_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// If user didn't choose anything, return.
			if (!UIUtil.checkDDL(notice_ddl.SelectedIndex))
			{
				clearControls();
				return;
			}

			// Each item value must be the numeric notice id.
			Notice notice = SingletonFactory.ServiceManager.noticeLookup( Convert.ToInt32(notice_ddl.SelectedItem.Value) );
			populateFields( notice.id, notice.noticeName, notice.noticeDesc);
		}


	}
}
