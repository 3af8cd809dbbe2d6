/*
 * Admin page that deletes products chosen by category and subcategory. Picking a category fills
 * the subcategory list, and picking a subcategory binds a paged grid of its products from
 * BusinessManager.productGet. On delete, the ids of checked rows go to
 * ServiceManager.productDelete and the grid is rebound with a page correction. The form is then
 * reset, and the product and subcategory listing caches are dropped so that totals and the
 * storefront reload.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EeekSoft.Web;

using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Constants;

using com.dravirio.ECommerceWebApi.Util;
using MagicShopper.utility;


namespace MagicShopper
{
	/// <summary>
	/// Summary description for productDelete.
	/// </summary>
	public class productDelete : com.dravirio.ui.error.AdminErrorHandler
	{
		#region Web Control Declaration
		protected System.Web.UI.WebControls.DropDownList catList_ddl;
		protected System.Web.UI.WebControls.DropDownList subCatList_ddl;
		
		protected System.Web.UI.WebControls.Button delete_btn;
		protected EeekSoft.Web.PopupWin popup;

		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
		protected System.Web.UI.WebControls.DataGrid productList_dg;

		/// <summary>
		/// Ids deleted by the last click; refreshControls compares their count with the rows on the
		/// current page.
		/// </summary>
		int[] checkedIds;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		#endregion
		#region Page Events
		private void Page_Load(object sender, System.EventArgs e)
		{

			// Set on every request before any binding, so paging uses the same row count on
			// postbacks.
			productList_dg.PageSize = ECommConstant.ROWSDELETEPAGE;

			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT, Response, Session, "productDelete");
			if(!Page.IsPostBack)
			{


				SessionManager.sessionGarbageCollect();
				DataSet catDataSet; 
				catDataSet = SingletonFactory.BusinessManager.categoryAllGet();
				loadCategory(catDataSet);

			}
		}
		#endregion
		#region Load functions

		private void loadCategory(DataSet ds)
		{

			UIUtil.populate_ddl(catList_ddl,ds,"CATEGORY_ALL_GET",1,"Please Select Category");
		}


		#endregion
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
			this.catList_ddl.SelectedIndexChanged += new System.EventHandler(this.catList_ddl_SelectedIndexChanged);
			this.subCatList_ddl.SelectedIndexChanged += new System.EventHandler(this.subCatList_ddl_SelectedIndexChanged);
			this.productList_dg.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.productList_dg_PageIndexChanged);
			this.delete_btn.Click += new System.EventHandler(this.delete_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		#region Page Event Handling

		private void catList_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!UIUtil.checkDDL(catList_ddl.SelectedIndex))
			{
				clearControls();
				return;
			}
			subCategoryLoad(Convert.ToInt32(catList_ddl.SelectedItem.Value));

		}

		private void subCategoryLoad(int id)
		{
			
			DataSet subCategoryDataSet;
			subCategoryDataSet = SingletonFactory.BusinessManager.subCategoryGet(id);

			UIUtil.populate_ddl(subCatList_ddl,subCategoryDataSet,"SUBCATEGORY_GET",2,"Please select subCategory.");
			
		}

		private void subCatList_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!UIUtil.checkDDL(subCatList_ddl.SelectedIndex))
			{
				clearControls();
				return;
			}
			// A new subcategory starts at page 0, since the old index may exceed the new list's
			// page count.
			productList_dg.CurrentPageIndex = 0;
			productListLoad(Convert.ToInt32(subCatList_ddl.SelectedItem.Value));
		}

		private void productListLoad(int subCatId)
		{
			DataSet productsDataSet;
			
			productsDataSet = SingletonFactory.BusinessManager.productGet((Convert.ToInt32(catList_ddl.SelectedItem.Value)),subCatId);
			productList_dg.DataSource = productsDataSet;
			productList_dg.DataBind();
			 	
		}

		private void delete_btn_Click(object sender, System.EventArgs e)
		{
			if(!verifyFields())
				return;

			DataGridItemCollection dgItems = productList_dg.Items;
			ArrayList ids = new ArrayList();
			CheckBox chk;
			foreach(DataGridItem i in dgItems) 
			{

				// The checkbox is read as the second control of the first cell and the id as the
				// second cell's text; Convert.ToInt32 throws if that text is not a whole number.
				chk = (CheckBox)i.Cells[0].Controls[1];
				if (chk.Checked == true) 
				{
					ids.Add(Convert.ToInt32(i.Cells[1].Text));
				}
			}
			
			checkedIds = new Int32[ids.Count];
			checkedIds = (Int32[])ids.ToArray(typeof(System.Int32));
  
			// With nothing checked the method returns, leaving the form and caches unchanged.
			if(checkedIds.Length > 0)
			{	
				SingletonFactory.ServiceManager.productDelete(checkedIds);
				refreshControls();
				popupUtil.displayPopup(popup,"Deletion Performed");
				// From here on, the button runs the client-side confirmAction before posting.
				delete_btn.Attributes.Add("onclick","return confirmAction(\"Confirm Delete\");");
			}
			else
				return;
		  
			clearControls();

			// Used to update DataGrid's Total Field when Products has been Added or Removed
			com.dravirio.ECommerceApi.Basic.SingletonFactory.ProductStorage.dropAll();

			// Used to update Storefront Display
			com.dravirio.ECommerceApi.Basic.SingletonFactory.SubCatListingStorage.dropAll();
			}
		
		private void refreshControls()
		{
			// Product DataSet obtained as a fresh copy, from the Database
			DataSet productsDataSet;
			productsDataSet = SingletonFactory.BusinessManager.productGet(Convert.ToInt32(catList_ddl.SelectedItem.Value),Convert.ToInt32(subCatList_ddl.SelectedItem.Value));
			
			productList_dg.DataSource = productsDataSet;

			// PageCount and Items.Count still describe the grid before rebinding. Example: with 3
			// pages, viewing index 2 with 2 rows, both deleted, the index drops to 1; otherwise
			// DataBind would get a page index past the new page count, which DataGrid rejects with
			// an exception.
			if ((productList_dg.CurrentPageIndex == productList_dg.PageCount -1) &&
				(productList_dg.Items.Count == checkedIds.Length) && (productList_dg.CurrentPageIndex > 0))
			{
				productList_dg.CurrentPageIndex -= 1;
			}
			productList_dg.DataBind();

		}

		private void productList_dg_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid is rebound from the database on each page change, because its data source
			// is not kept across postbacks.
			productList_dg.CurrentPageIndex = e.NewPageIndex;
			productListLoad(Convert.ToInt32(this.subCatList_ddl.SelectedItem.Value));
		}


		private void clearControls()
		{
			catList_ddl.SelectedIndex = 0;
			subCatList_ddl.Items.Clear();
			// Removes the grid's child controls from this response without changing its data
			// source or page index.
			productList_dg.Controls.Clear();

		}
		#endregion
		#region VerifyFields

		/// <summary>
		/// Both dropdowns must hold an accepted selection; the rules are registered on
		/// dynaValidator and evaluated by Page.Validate.
		/// </summary>
		private bool verifyFields()
		{
			UIValidation.dropDownListNoZeroSelectedItem(dynaValidator,catList_ddl.SelectedIndex,true,"Category name required.");
			UIValidation.dropDownListNoZeroSelectedItem(dynaValidator,subCatList_ddl.SelectedIndex,true,"Subcategory name required.");
			
			Page.Validate();
			
			if(Page.IsValid)
				return true;
			return false;
		}
		#endregion

	}
}
