using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EeekSoft.Web;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceWebApi.Util;
using com.dravirio.ui.error;
using MagicShopper.utility;
using NUnit.Framework;

namespace MagicShopper.admin{
	/// <summary>
	/// Lists all notices in a pageable grid and deletes the rows whose checkboxes are ticked.
	/// </summary>
	[TestFixture]
	public class noticeDelete : System.Web.UI.Page{

		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Button delete_btn;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
		private BusinessManager bm;
		private DataSet ds;
		protected PopupWin popup;
		private int[] checkedIds;

		private void Page_Load(object sender, System.EventArgs e)
		{
			AdminContext.checkIfValidUser((int)AbstractPrimaryObject.ADMIN_INT, Response, Session, "noticeDelete");
			if(!Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
				bindData();
			}
		}

		private void bindData()
		{
			bm = SingletonFactory.BusinessManager;
			ds = bm.noticesAllGet();
			grid.DataSource = ds;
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
			// Here we loop through all rows in the grid, searching for
			// CBs that were checked. We then delete the rows of those
			// grids where CBs were checked.

			DataGridItemCollection rows = grid.Items;
			ArrayList al = new ArrayList();
			foreach (DataGridItem r in rows)
			{
				// Each row must hold the checkbox as the second control of the first cell and the
				// notice id as the text of the second cell. Any other layout throws here or in
				// Convert.ToInt32.
				CheckBox cb = (CheckBox)r.Cells[0].Controls[1];
				if (cb.Checked)
				{
					al.Add(Convert.ToInt32(r.Cells[1].Text));
				}
			}

			// Convert the arraylist containing the list ids that we need to delete.
			checkedIds = new int[al.Count];
			// Every element is a boxed int, so ToArray(typeof(int)) yields an int[].
			checkedIds = (int[])al.ToArray(typeof(int));

			// We now must delete these rows
			newDeleteProcess();
			
		}

		


		private void newDeleteProcess()
		{
			ServiceManager sm;

			// With nothing checked, no service call, refresh or popup happens.
			if (checkedIds.Length > 0)
			{
				sm = SingletonFactory.ServiceManager;
				sm.noticeDelete(checkedIds);
				
				refreshControls();
				popupUtil.displayPopup(popup, "Deletion Performed");
				// The confirm prompt is attached only after a deletion has run.
				delete_btn.Attributes.Add("onclick", "return confirmAction(\"Confirm Delete\");");
			}



		}

		private void refreshControls()
		{
			bm = SingletonFactory.BusinessManager;
			ds = bm.noticesAllGet();
			grid.DataSource = ds;
			
			// Items and PageCount still describe the grid before this delete, because DataBind
			// comes later. Example: page size 10, last page index 2 showing 4 rows, all 4 deleted,
			// so index 1 is shown instead of a page past the end.
			if (grid.CurrentPageIndex == grid.PageCount - 1 &&
				grid.Items.Count == checkedIds.Length &&
				grid.CurrentPageIndex > 0)
			{
				grid.CurrentPageIndex = grid.CurrentPageIndex - 1;
			}

			grid.DataBind();
		}

		/// <summary>
		/// Rebinds from the service on each page change, so boxes ticked on the previous page are
		/// lost.
		/// </summary>
		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			grid.CurrentPageIndex = e.NewPageIndex;
			bindData();
		}
	}
}
