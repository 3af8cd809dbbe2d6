/*
 * Lists categories in a paged DataGrid with a checkbox on each row, and deletes the checked ones.
 * Every request first checks the admin through AdminContext. The grid is filled from
 * BusinessManager.categoryAllGet, passed through WarrantyUtil.removeWarranty, on first load, on
 * page change and after a deletion. A deletion sends the ids to ServiceManager.categoryDelete,
 * rebinds, and then calls dropAll on the product and subcategory-listing storages.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceWebApi.Util;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceApi;
using EeekSoft.Web;
using MagicShopper.utility;
using com.dravirio.ui.error;

namespace MagicShopper
{
	/// <summary>
	/// Summary description for WebForm1.
	/// </summary>
	public class deleteCategory : AdminErrorHandler
	{
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Button delete_btn;
		protected System.Web.UI.WebControls.DataGrid grdCategories;
		protected PopupWin popup;


		private BusinessManager bm;
		private DataSet ds;

		
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
		/// <summary>
		/// Set by delete_btn_Click before refreshControls, which reads its length.
		/// </summary>
		int[] checkedIds;

		private void Page_Load(object sender, System.EventArgs e)
		{			
			// Put user code to initialize the page here
			grid.PageSize = ECommConstant.ROWSDELETEPAGE;

			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT,Response,Session,"categoryDelete");
			if(!Page.IsPostBack)
			{
			SessionManager.sessionGarbageCollect();
			this.bindData();
			}
		}

		private void bindData()
		{
			bm =  SingletonFactory.BusinessManager;

			ds = bm.categoryAllGet();
			ds = libraryUtil.WarrantyUtil.removeWarranty(ds);
			grid.DataSource = ds;
		
			grid.DataBind();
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
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.delete_btn.Click += new System.EventHandler(this.delete_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void delete_btn_Click(object sender, System.EventArgs e)
		{					
			// The grid is not rebound on postback, so these are the rows recreated from view
			// state: the same rows the user saw and checked.
			DataGridItemCollection dgic = grid.Items;				
			ArrayList tmpIds = new ArrayList();
			CheckBox chkbox;
				
			foreach(DataGridItem dgi in dgic)
			{
					// Expects the checkbox to be the second control of the first cell and the
					// category id to be the text of the second cell. Text that is not a number
					// makes Convert.ToInt32 throw.
					chkbox = (CheckBox)dgi.Cells[0].Controls[1];
					if(chkbox.Checked)
					{
						tmpIds.Add(Convert.ToInt32(dgi.Cells[1].Text));
					}//end if
			}//end foreach

			this.checkedIds = new int[tmpIds.Count];
			this.checkedIds = (int[])tmpIds.ToArray(typeof(int));

			// With nothing checked, the method returns before any service call, so the storages
			// are left alone.
			if(checkedIds.Length > 0)
			{
				ServiceManager sm = SingletonFactory.ServiceManager;
				sm.categoryDelete(checkedIds);
				refreshControls();
				popupUtil.displayPopup(popup,"Deletion Performed");
				delete_btn.Attributes.Add("onclick","return confirmAction(\"Confirm Delete\");");
			}
			else
			{
				return;
			}
			SingletonFactory.ProductStorage.dropAll();
			SingletonFactory.SubCatListingStorage.dropAll();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index must be set before bindData, or the bind would show the old page.
			grid.CurrentPageIndex = e.NewPageIndex;
			this.bindData();
		}

		private void refreshControls()
		{			
			bm =  SingletonFactory.BusinessManager;

			ds = bm.categoryAllGet();
			ds = libraryUtil.WarrantyUtil.removeWarranty(ds);
			grid.DataSource = ds;
			
			// This is checked before DataBind, while PageCount and Items still describe the page
			// just shown. For example, with pages of 10, 3 pages and 4 rows on index 2, all of
			// them checked, the index moves back to 1, so it does not point past the new last
			// page.
			if(grid.CurrentPageIndex == grid.PageCount - 1 && grid.Items.Count == this.checkedIds.Length && grid.CurrentPageIndex > 0)
			{
				grid.CurrentPageIndex -= 1;
			}

			grid.DataBind();


		}
	}
}
