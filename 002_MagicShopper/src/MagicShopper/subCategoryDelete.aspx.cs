/*
 * Deletes subcategories of a chosen category from a paged grid of checkboxes. Choosing a category
 * binds its subcategories and shows the delete button. Delete collects the ids of checked rows on
 * the current page, asks the service manager to remove them, rebinds the grid and clears the
 * product and subcategory-listing caches. The checkedIds field passes the number of removed rows
 * from the delete handler to refreshControls, which uses it to keep the page index valid.
 */
#region using directives


using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using EeekSoft.Web;

using com.dravirio.ECommerceWebApi.Util;
using com.dravirio.ui.error;
using MagicShopper.utility;
using log4net;

#endregion

namespace MagicShopper
{
	/// <summary>
	/// Summary description for subCategoryDelete.
	/// </summary>
	public class subCategoryDelete : AdminErrorHandler
	{
		protected System.Web.UI.WebControls.DropDownList cat_ddl;
		protected System.Web.UI.WebControls.DataGrid subCat_dg;
		protected EeekSoft.Web.PopupWin popup;
		protected System.Web.UI.WebControls.Button delete2_btn;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;

		private int[] checkedIds;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // PageSize is set on every request before any binding, so paging stays the same across
            // postbacks.
            subCat_dg.PageSize = com.dravirio.ECommerceApi.Constants.ECommConstant.ROWSDELETEPAGE;
            AdminContext.checkIfValidUser(com.dravirio.ECommerceApi.Basic.AbstractPrimaryObject.ADMIN_INT,
                Response, Session, "subCategoryDelete");
			if(!this.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();

				DataSet dsCat = com.dravirio.ECommerceApi.Basic.SingletonFactory.BusinessManager.categoryAllGet();
				UIUtil.populate_ddl(cat_ddl, dsCat, "CATEGORY_ALL_GET",1,"Please Select Category");
				// The delete button stays hidden until a category has been chosen.
				delete2_btn.Visible = false;
			}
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
            this.cat_ddl.SelectedIndexChanged += new System.EventHandler(this.cat_ddl_SelectedIndexChanged);
            this.subCat_dg.PageIndexChanged +=new DataGridPageChangedEventHandler(subCat_dg_PageIndexChanged);
			this.delete2_btn.Click += new System.EventHandler(this.delete_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cat_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// An invalid choice, such as the prompt entry, reloads the page by redirect. Passing
			// false leaves the response running, so the return is what stops further work.
			if(!UIUtil.checkDDL(cat_ddl.SelectedIndex))
			{
				Response.Redirect("subCategoryDelete.aspx",false);
				return;
            }	
			
			bindData(Convert.ToInt32(cat_ddl.SelectedItem.Value));
			delete2_btn.Visible = true;
		}

        private void delete_btn_Click(object sender, System.EventArgs e)
        {
            if (!verifyFields())
            {
                return;
            }

            string oldValue = cat_ddl.SelectedItem.Value;
            DataGridItemCollection ditems = subCat_dg.Items;			
            ArrayList ids = new ArrayList();			
            CheckBox cb;
            foreach(DataGridItem dgi in ditems)
            {
                // The checkbox is read as the second control of the first cell, and the id as the
                // text of the second cell. Changing the grid's column markup can shift these
                // positions.
                cb = (CheckBox)dgi.Cells[0].Controls[1];
                if (cb.Checked == true)
                {
                    ids.Add(Convert.ToInt32(dgi.Cells[1].Text));
                }
            }

            checkedIds = new int[ids.Count];
            checkedIds = (int[])ids.ToArray(typeof(int));
            
            // With nothing checked, the handler returns here and leaves the grid and caches as
            // they were.
            if(checkedIds.Length > 0)
            {
                com.dravirio.ECommerceApi.Basic.SingletonFactory.ServiceManager.subCategoryDelete(int.Parse(cat_ddl.SelectedItem.Value),checkedIds);
                // refreshControls reads cat_ddl's selection, so it must run before the index is
                // reset. The category is restored at the end from oldValue.
                refreshControls();
                cat_ddl.SelectedIndex = 0;

                popupUtil.displayPopup(popup,"Deletion performed");
                delete2_btn.Attributes.Add("onclick","return confirmAction(\"Confirm Delete\");");
            }
            else
            {
                return;
            }

            // Cached product and subcategory-listing data are dropped so that pages built from
            // them reflect the deletion.
            com.dravirio.ECommerceApi.Basic.SingletonFactory.ProductStorage.dropAll();
            com.dravirio.ECommerceApi.Basic.SingletonFactory.SubCatListingStorage.dropAll();
            UIUtil.setSelectedItem(cat_ddl, oldValue);
        }

		private void bindData(int catId)
		{
            DataSet subcategoryDS = com.dravirio.ECommerceApi.Basic.SingletonFactory.BusinessManager.subCategoryGet(catId);
			subCat_dg.DataSource = subcategoryDS;
			subCat_dg.DataBind();
		}
				
		private void refreshControls()
		{
            DataSet pageDS = com.dravirio.ECommerceApi.Basic.SingletonFactory.BusinessManager.subCategoryGet(Convert.ToInt32(cat_ddl.SelectedItem.Value));
            subCat_dg.DataSource = pageDS;
            // Steps back one page if the last page was emptied. For example, with three pages,
            // viewing index 2 that holds four rows, and all four deleted, the index becomes 1.
            // Page 0 is never stepped back from.
            if ((subCat_dg.CurrentPageIndex == subCat_dg.PageCount - 1) &&
                (subCat_dg.Items.Count == checkedIds.Length) &&
                (subCat_dg.CurrentPageIndex > 0))
            {
                subCat_dg.CurrentPageIndex-=1;
            }
            subCat_dg.DataBind();
		}

		private bool verifyFields()
		{	
			UIValidation.dropDownListNoZeroSelectedItem(dynaValidator, cat_ddl.SelectedIndex, true, "Please select an item from the dropdown lists.");
			this.Validate();
			if(Page.IsValid)
			{
				return true;
			}
			return false;
		}

        void subCat_dg_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
        {
            // The grid needs the new index set and its data bound again before it shows the
            // requested page.
            subCat_dg.CurrentPageIndex = e.NewPageIndex;
            bindData(Convert.ToInt32(cat_ddl.SelectedItem.Value));
		}
	}
}
