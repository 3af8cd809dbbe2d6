/*
 * Lists property names in a paged grid with check boxes and deletes the checked ones through
 * ServiceManager. The grid is bound only on the first load and on page changes. A deletion rebinds
 * the grid through refreshControls and shows a popup. That rebind moves back one page if the rows
 * just deleted filled the whole last page.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EeekSoft.Web;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceWebApi.Util;
using Maverick.Crazy.Web.Controls;
using MagicShopper.utility;
using com.dravirio.ui.error;
using com.dravirio.ECommerceApi.Constants;

namespace MagicShopper
{
	/// <summary>
	/// Summary description for propertyDelete.
	/// </summary>
	public class propertyDelete : AdminErrorHandler
	{
		protected System.Web.UI.WebControls.Button delete_btn;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected EeekSoft.Web.PopupWin popup;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
		
		/// <summary>
		/// bm is fetched again before each use, and checkedIds is filled by delete_btn_Click and
		/// then read by refreshControls in the same request.
		/// </summary>
		BusinessManager bm;
		int[] checkedIds;
		//-----------------------------------------------------------------------------
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Page size is set on every request, before any binding, from a shared constant.
			grid.PageSize = ECommConstant.ROWSDELETEPAGE;

			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT, Response, Session, "propertyDelete");
			if(!Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
				// Bound only on first load; postbacks are not rebound here unless the page changes
				// or a delete happens.
				bindData();
			}
		}
		private void bindData()
		{
			bm = SingletonFactory.BusinessManager;
			DataSet ds = bm.propertyNameAllGet();
			grid.DataSource = ds;
			grid.DataBind();
		}
		//-----------------------------------------------------------------------------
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
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.delete_btn.Click += new System.EventHandler(this.delete_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void delete_btn_Click(object sender, System.EventArgs e)
		{
			DataGridItemCollection items = grid.Items;
			ArrayList checkedArray = new ArrayList();	
			foreach(DataGridItem item in items)
			{
				// The check box is read from index 1 of the first cell's controls, and the id from
				// the second cell's text.
				CheckBox checkBox = (CheckBox)item.Cells[0].Controls[1];
				if(checkBox.Checked)
				{
					// Convert.ToInt32 throws if that cell's text is not a number.
					checkedArray.Add(Convert.ToInt32(item.Cells[1].Text));
				}
			}	
			checkedIds = new int[checkedArray.Count];
			checkedIds = (int[])checkedArray.ToArray(typeof(int));

			// With nothing checked, nothing is deleted, the grid is left as it was, and no popup
			// is shown.
			if(checkedIds.Length > 0)
			{
				ServiceManager svc = SingletonFactory.ServiceManager;
				svc.propertyNameDelete(checkedIds);
				refreshControls();
				popupUtil.displayPopup(popup, "Deletion Performed");
				// Adds a client-side confirm on the delete button, but only after a deletion has
				// run.
				delete_btn.Attributes.Add("onclick", "return confirmAction(\"Confirm Delete\");");
			}
		}
		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			grid.CurrentPageIndex = e.NewPageIndex;
			// The page index is changed before rebinding so the grid shows the new page.
			bindData();
		}
		private void refreshControls()
		{
			bm = SingletonFactory.BusinessManager;
			DataSet ds = bm.propertyNameAllGet();
			grid.DataSource = ds;

			// Items and PageCount still describe the grid before this rebind: on the last page
			// (index 2 of 3) with all 4 shown rows deleted, the index steps back to 1; page 0
			// never steps back.
			if(grid.CurrentPageIndex == (grid.PageCount -1) &&
				grid.Items.Count == checkedIds.Length && grid.CurrentPageIndex > 0 )
			{
				grid.CurrentPageIndex = grid.CurrentPageIndex - 1;
			}

			grid.DataBind();
		}
	}
}
