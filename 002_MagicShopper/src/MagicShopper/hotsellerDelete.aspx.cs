namespace MagicShopper
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections;

	using com.dravirio.ECommerceWebApi.Util;
	using com.dravirio.ECommerceApi.Constants;
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi;
	using MagicShopper.utility;
	/// <summary>
	///		Web Page.
	/// </summary>
	public class hotsellerDelete : com.dravirio.ui.error.AdminErrorHandler
	{
		protected EeekSoft.Web.PopupWin popup;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Button delete_btn;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
		private int[] checkedIds;
		/// <summary>
		/// PageSize is assigned on every request, before any binding or paging.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//page
			this.grid.PageSize = ECommConstant.ROWSDELETEPAGE;
			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT,Response,Session,"hotsellerDelete");
			if(!IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
				this.bindData();
			}
		}
		/// <summary>
		///     Bind the grid.
		/// </summary>
		private void bindData()
		{
			//load the library
			DataSet hotsellers = SingletonFactory.BusinessManager.hotseller_All_Get();
			this.grid.DataSource = hotsellers;
			this.grid.DataBind();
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged_1);
			this.delete_btn.Click += new System.EventHandler(this.delete_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region DELETE PRODUCTS

		private void delete_btn_Click(object sender, System.EventArgs e)
		{
			DataGridItemCollection dgic = this.grid.Items;
			ArrayList tempArray = new ArrayList();
			foreach(DataGridItem tr in dgic)
			{
				// Expects the checkbox at Controls[1] of the first cell and the id as the text of
				// the second cell. Grid template changes must keep these positions.
				CheckBox cb = (CheckBox) tr.Cells[0].Controls[1];
				if(cb.Checked)
				{
					//then up to delete this
					tempArray.Add(Convert.ToInt32(tr.Cells[1].Text));
				}
			}
			//now let's check you can delete the required if no conflicts
			checkedIds = new int[tempArray.Count];
			// ToArray(typeof(int)) yields a typed int[], replacing the array allocated above.
			checkedIds = (int[]) tempArray.ToArray(typeof(int));
			// With nothing checked, no deletion, refresh or popup happens.
			if(checkedIds.Length>0)//was just to be safe
			{
				ServiceManager sm = SingletonFactory.ServiceManager;
				sm.hotSellerDelete(checkedIds);
				this.refreshControls();
				popupUtil.displayPopup(this.popup,"Deletion Performed");
				// The confirm prompt is attached to the button only after a deletion has run.
				this.delete_btn.Attributes.Add("onclick","return confirmAction(\"Confirm Delete\");");
			}
		}

		private void refreshControls()
		{
			//clear the list
			//load a list from the database rather than
			//a recyceled notorous cache
			//load the library
			DataSet hotsellers = SingletonFactory.BusinessManager.hotsellerAllGet();
			this.grid.DataSource = hotsellers;
			// PageCount and Items still reflect the previous bind. If every row on the last page
			// was deleted, step back one page. Example: three pages, index 2 showing 4 rows, all 4
			// deleted, so the index becomes 1.
			if(this.grid.CurrentPageIndex == (this.grid.PageCount-1) &&
				this.grid.Items.Count == checkedIds.Length
				&& this.grid.CurrentPageIndex>0	
				)
			{
				this.grid.CurrentPageIndex-=1;
			}
			this.grid.DataBind();
		}

		#endregion

		#region PageQueue
		private void grid_PageIndexChanged_1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{

			// The new page index is set first, then the grid is rebound from the database.
			this.grid.CurrentPageIndex = e.NewPageIndex;
			this.bindData();
		}

		#endregion
	}
}
