/*
 * Lists order statuses in a paged grid and deletes the checked rows. Page_Load fixes the page
 * size, enforces admin access and binds on the first GET. The delete handler collects the ids of
 * checked rows on the current page, passes them to ServiceManager.orderStatusDelete, adjusts the
 * page index when the last page would vanish, and rebinds from fresh data. Paging also rebinds
 * from the business layer each time.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EeekSoft.Web;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceWebApi.Util;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ui.error;
using MagicShopper.objects;
using MagicShopper.utility;


namespace MagicShopper.admin{
	public class orderStatusDelete : AdminErrorHandler{

		protected System.Web.UI.WebControls.DataGrid orderStatus_dg;
		protected PopupWin popup;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
		protected System.Web.UI.WebControls.Button delete_btn;
		
		#region EVENTS
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The page size is set on every request, before any binding or paging event uses
			// PageCount.
			orderStatus_dg.PageSize = ECommConstant.ROWSDELETEPAGE;

			AdminContext.checkIfValidUser((int)AbstractPrimaryObject.ADMIN_INT, Response, Session, "orderStatusDelete");
			if(!Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
				bindData();
			}
		}
		
		#endregion
		#region BIND_DATA
		private void bindData()
		{

			DataSet ds = SingletonFactory.BusinessManager.orderStatusAllGet();
			orderStatus_dg.DataSource = ds;
			orderStatus_dg.DataBind();

		}
		#endregion
		#region WebFormDesignerCode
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
			this.orderStatus_dg.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.orderStatus_dg_PageIndexChanged);
			this.delete_btn.Click += new System.EventHandler(this.delete_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Each row must hold its checkbox as the second control of the first cell and the numeric
		/// id as the text of the second cell; Convert.ToInt32 throws on anything else.
		/// </summary>
		private void delete_btn_Click(object sender, System.EventArgs e)
		{
			DataGridItemCollection rows = orderStatus_dg.Items;
			ArrayList al = new ArrayList();
			foreach (DataGridItem r in rows)
			{
				CheckBox cb = (CheckBox)r.Cells[0].Controls[1];
				if (cb.Checked)
				{
					al.Add(Convert.ToInt32(r.Cells[1].Text));
				}
			}
	
			
			int[] checkedIds = new int[al.Count];
			checkedIds = (int[])al.ToArray(typeof(int));

			// With nothing checked, no call is made and the grid stays as it is.
			if (checkedIds.Length > 0)
			{
				ServiceManager sm = SingletonFactory.ServiceManager;
				sm.orderStatusDelete(checkedIds);
				// Items.Count still reflects the rows bound before deletion. For example, with
				// PageCount 3, on index 2 with both of its 2 rows deleted, the index drops to 1,
				// because index 2 would no longer exist after rebinding.
				if(orderStatus_dg.CurrentPageIndex == orderStatus_dg.PageCount - 1 &&
					orderStatus_dg.Items.Count == checkedIds.Length && orderStatus_dg.CurrentPageIndex > 0)
					orderStatus_dg.CurrentPageIndex -= 1;
				bindData();
				popupUtil.displayPopup(popup, "Deletion Performed");
				// After a deletion, the button's onclick gets a client-side confirmAction prompt
				// in the page sent back.
				delete_btn.Attributes.Add("onclick", "return confirmAction(\"Confirm Delete\");");
			}
		}

		/// <summary>
		/// Paging rebinds from a fresh query, since the grid's data source is not kept between
		/// requests.
		/// </summary>
		private void orderStatus_dg_PageIndexChanged(object source, 
			System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			orderStatus_dg.CurrentPageIndex = e.NewPageIndex;
			bindData();
		}
	}
}
