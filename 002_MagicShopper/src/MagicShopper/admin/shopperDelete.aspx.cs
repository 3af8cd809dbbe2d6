/*
 * Admin page that lists every shopper except internal ones in a paged grid with a checkbox on each
 * row, and deletes the checked ones. The list is fetched from the business manager and filtered
 * through FilterUtils.removeInternalShopper on first load, on each page change and after a delete.
 * Delete collects the ids from the current page's rows and makes one service call with all of
 * them. It then rebinds, moving back a page when the last page has been emptied.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceWebApi.Util;
using EeekSoft.Web;



using com.dravirio.ui.error;

namespace MagicShopper.admin
{
	/// <summary>
	/// Summary description for shopperDelete.
	/// </summary>
	public class shopperDelete : AdminErrorHandler
	{
		protected PopupWin popup;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Button delete_btn;
		/// <summary>
		/// Ids from the latest delete click. refreshControls compares its length with the row
		/// count, so it must be filled before refreshControls runs.
		/// </summary>
		private int [] checkedIds;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The page size is set on every request before any binding, so page counts stay the
			// same across postbacks.
			grid.PageSize = ECommConstant.ROWSDELETEPAGE;
			utility.AdminContext.checkIfValidUser( AbstractPrimaryObject.ADMIN_INT , Response, Session , "shopperDelete");
			if(!IsPostBack){

				MagicShopper.utility.SessionManager.sessionGarbageCollect();
				bindData();
			}
		}
		void bindData(){
			
			BusinessManager bizMgr = SingletonFactory.BusinessManager;
			// get all shoppers
			DataSet UISource =  bizMgr.shopperAllGet();

			// filter out any internal shoppers
			UISource = MagicShopper.utility.FilterUtils.removeInternalShopper(UISource);

			grid.DataSource = UISource;
			grid.DataBind();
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
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.delete_btn.Click += new System.EventHandler(this.delete_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void delete_btn_Click(object sender, System.EventArgs e)
		{
			DataGridItemCollection  items = grid.Items;
	
			ArrayList ckedIds = new ArrayList(); 

			foreach (DataGridItem itm in items) {
				// Column 0 must hold the checkbox as its second control, and column 1 must hold
				// the shopper id as text; Convert.ToInt32 throws if that text is not a number.
				CheckBox chkBox = (CheckBox)itm.Cells[0].Controls[1];
				if ( chkBox.Checked ) {
					ckedIds.Add(Convert.ToInt32(itm.Cells[1].Text));
				}
			}
			checkedIds = new int[ckedIds.Count];
			checkedIds = (int[])ckedIds.ToArray(typeof(int));
		
			// When no box is checked, nothing is deleted and the grid is not rebound.
			if(checkedIds.Length > 0){
				com.dravirio.ECommerceApi.ServiceManager svcMgr = SingletonFactory.ServiceManager;
				svcMgr.shopperDelete(checkedIds);
	
				refreshControls();
				popupUtil.displayPopup( popup, "Deletion Performed");
				delete_btn.Attributes.Add("onclick" , "return confirmAction(\"Confirm Delete\");");
			}
		}
		private void refreshControls(){
			
			BusinessManager bizMgr = SingletonFactory.BusinessManager;
			// get all shoppers
			DataSet UISource =  bizMgr.shopperAllGet();

			// filter out any internal shoppers
			UISource = MagicShopper.utility.FilterUtils.removeInternalShopper(UISource);

			grid.DataSource = UISource;
			// Example: on the last page, index 3 with 2 rows, deleting both makes Items.Count
			// equal 2, so the index drops to 2 before binding. The index > 0 test keeps the first
			// page from going below zero. Items still holds the rows from before the delete,
			// because the rebind comes afterwards.
			if( grid.CurrentPageIndex == grid.PageCount - 1 && (grid.Items.Count == checkedIds.Length ) && grid.CurrentPageIndex > 0 ){
				grid.CurrentPageIndex -= 1;
			}
			grid.DataBind();
		}
		/// <summary>
		/// The filtered list is fetched again for the new page instead of being kept between
		/// requests.
		/// </summary>
		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Set CurrentPageIndex to the page the user clicked.
			grid.CurrentPageIndex = e.NewPageIndex;
			// Rebind the data.
			bindData();
		}
	}
}
