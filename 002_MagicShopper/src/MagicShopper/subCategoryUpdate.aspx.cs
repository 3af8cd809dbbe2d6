/*
 * Edits a subcategory's name and suspended state. A subcategory can be reached in three ways: an
 * id in the query string on first load, an id typed into subCatId_txt followed by the load button,
 * or a category and then a subcategory picked from two cascading dropdowns. Each path ends in
 * populateFields, which rebuilds both lists, selects the current entries, locks them and fills the
 * form. Update writes a SubCategory built from the dropdown ids, the name and the suspended
 * checkbox, clears the product and listing caches, and resets the form through clearControls.
 */
#region using directives


using System;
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
	/// Summary description for subCategoryUpdate.
	/// </summary>
	public class subCategoryUpdate : AdminErrorHandler
    {
        protected System.Web.UI.WebControls.DropDownList list_ddl;
        protected System.Web.UI.WebControls.DropDownList subCatList_ddl;
        protected System.Web.UI.WebControls.TextBox newSubCatName_txt;
        protected EeekSoft.Web.PopupWin popup;
        protected System.Web.UI.WebControls.Button update_btn;

        /// <summary>
        /// Holds the query-string id during the first load only.
        /// </summary>
        private string id;
        protected System.Web.UI.WebControls.CheckBox suspended_chb;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
        protected string callerControl;
        protected System.Web.UI.WebControls.TextBox subCatId_txt;
        protected System.Web.UI.WebControls.Button load_btn;
        protected System.Web.UI.WebControls.Label message_lbl;
        protected System.Web.UI.WebControls.Button reset_btn;
        /// <summary>
        /// Set to the image's thumbnail name in populateFields; the value is not kept between
        /// requests.
        /// </summary>
        private string imagePath = null;

		private void Page_Load(object sender, System.EventArgs e)
		{
			AdminContext.checkIfValidUser(com.dravirio.ECommerceApi.Basic.AbstractPrimaryObject.ADMIN_INT,Response,Session, "subCategoryUpdate");
			if(!this.IsPostBack)
			{				
				SessionManager.sessionGarbageCollect();
                // With an id in the query string, the form loads that subcategory directly and
                // locks the id box. Otherwise only categories are listed, and update stays off
                // until a subcategory is loaded.
                if (Request.QueryString.Get("id") != null)
                {
                    id = Request.QueryString.Get("id");
                    subCatId_txt.ReadOnly = true;
                    updateControlsFromId(Convert.ToInt32(id));
                }
                else
                {
                    categoryLoad();
                    update_btn.Enabled = false;
                }
            }
            else
            {
                // On postbacks the update button follows the subcategory list. SelectedIndex is -1
                // when the list is empty, as it is after clearControls, which keeps update
                // disabled.
                update_btn.Enabled = (subCatList_ddl.SelectedIndex == -1) ? false : true;
            }
		}

		private void categoryLoad()
		{
            message_lbl.Text = "";
            DataSet dsCat = com.dravirio.ECommerceApi.Basic.SingletonFactory.BusinessManager.categoryAllGet();
			UIUtil.populate_ddl(list_ddl,dsCat,"CATEGORY_ALL_GET",1,"Please Select Category"); 
		}

		private void subCatLoad(int catId)
		{
            // Reads the category from list_ddl's current selection, so the category must be
            // selected before this runs.
            DataSet subcategoryDS = com.dravirio.ECommerceApi.Basic.SingletonFactory.BusinessManager.subCategoryGet(Convert.ToInt32(list_ddl.SelectedItem.Value));
            UIUtil.populate_ddl(subCatList_ddl, subcategoryDS, "SUBCATEGORY_GET", 2, "Please Select Subcat"); 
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
            this.load_btn.Click += new System.EventHandler(this.load_btn_Click);
			this.reset_btn.Click += new System.EventHandler(this.reset_btn_Click);
			this.list_ddl.SelectedIndexChanged += new System.EventHandler(this.list_ddl_SelectedIndexChanged);
			this.subCatList_ddl.SelectedIndexChanged += new System.EventHandler(this.subCatList_ddl_SelectedIndexChanged);
            this.update_btn.Click += new System.EventHandler(this.update_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void list_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Picking the prompt entry, or another invalid entry, clears the whole form.
			if(!UIUtil.checkDDL(list_ddl.SelectedIndex))
			{
				clearControls();
				return;
            }

            subCatLoad(int.Parse(list_ddl.SelectedItem.Value));
            // The id box is locked while the user browses by dropdown.
            subCatId_txt.ReadOnly = true;
        }

		private void subCatList_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!UIUtil.checkDDL(subCatList_ddl.SelectedIndex))
			{
				clearControls();
				return;
            }	

            com.dravirio.ECommerceApi.Builder.SubCategory subCat = com.dravirio.ECommerceApi.Basic.SingletonFactory.ServiceManager.subCategoryLookup(Convert.ToInt32(subCatList_ddl.SelectedItem.Value));

			// The image path is stored in ViewState, then read back from there for populateFields.
			ViewState.Add("PATH_SUBCATEGORY_IMG", subCat.img);

            populateFields(subCat.catId, subCat.id, subCat.name, subCat.desc, ViewState["PATH_SUBCATEGORY_IMG"].ToString(), subCat.id.ToString(), subCat.DateSuspended);
		}

        private void updateControlsFromId(int id)
        {
            com.dravirio.ECommerceApi.Builder.SubCategory subCat = com.dravirio.ECommerceApi.Basic.SingletonFactory.ServiceManager.subCategoryLookup(id);

            // When the lookup returns null, only a message is shown and the form is left as it
            // was.
            if (subCat != null)
            {
                ViewState.Add("PATH_CATEGORY_IMG", subCat.img);

                populateFields(subCat.catId, subCat.id, subCat.name, subCat.desc, subCat.img, subCat.id.ToString(), subCat.DateSuspended);
            }
            else
            {
                message_lbl.Text = "Subcategory " + id + " does not exists.";
            }
        }

        private void populateFields(int catId, int subCatId, string name, string desc, string imgPath, string id, DateTime suspendedDate)
        {
            // The category list is reloaded and selected first because subCatLoad reads that
            // selection; only then can the subcategory entry be selected.
            categoryLoad();
            UIUtil.setSelectedItem(list_ddl, catId.ToString());
            subCatLoad(int.Parse(list_ddl.SelectedItem.Value));
            UIUtil.setSelectedItem(subCatList_ddl, subCatId.ToString());
            newSubCatName_txt.Text = name;
            subCatId_txt.Text = subCatId.ToString();
            // Both lists are locked so the ids that update_btn_Click sends stay those of the
            // loaded subcategory; clearControls unlocks them.
            list_ddl.Enabled = false;
            subCatList_ddl.Enabled = false;
            // The description goes to session under desc_txt rather than into a control on this
            // page; clearControls removes it.
            SessionManager.add("desc_txt", desc, true);
            // An empty image path leaves imagePath null.
            if (imgPath != "")
            {
                imagePath = ImageManipulation.getThumbName(imgPath);
            }
            UIUtil.readDateSuspendedCheckBox(suspended_chb, suspendedDate);	
		}

        private void update_btn_Click(object sender, System.EventArgs e)
        {
            if (!verifyFields())
            {
                return;
            }

            // Both dropdowns must still hold real selections; if either is on its prompt entry,
            // the form is cleared and nothing is written.
            if (!UIUtil.checkDDL(list_ddl.SelectedIndex) ||
                !UIUtil.checkDDL(subCatList_ddl.SelectedIndex))
            {
                clearControls();
                return;
            }	

            com.dravirio.ECommerceApi.Builder.SubCategory subCat = null;

            // The ids come from the two dropdowns, not from subCatId_txt.
            subCat = new com.dravirio.ECommerceApi.Builder.SubCategory(
                Convert.ToInt32(subCatList_ddl.SelectedItem.Value),
                Convert.ToInt32(list_ddl.SelectedItem.Value),
                this.newSubCatName_txt.Text,
                " ", /* Just to match the signature and set a default value*/
                " "); /* Just to match the signature and set a default value*/
		
            // The suspended date is derived from the checkbox state by UIUtil.
            subCat.DateSuspended = UIUtil.writeDateSuspendedCheckBox(suspended_chb);

            com.dravirio.ECommerceApi.Basic.SingletonFactory.ServiceManager.subCategoryUpdate(subCat);

            popupUtil.displayPopup(popup,"Update performed");

            // The caches are dropped after the write so that listings show the new values.
            com.dravirio.ECommerceApi.Basic.SingletonFactory.ProductStorage.dropAll();
            com.dravirio.ECommerceApi.Basic.SingletonFactory.SubCatListingStorage.dropAll();
            clearControls();
        }

		private void clearControls()
		{
			// Resetting the category to index 0 and emptying the subcategory list returns the form
			// to its browse state. The next postback then finds SelectedIndex -1 and disables
			// update.
			list_ddl.SelectedIndex = 0;
            list_ddl.Enabled = true;
            subCatList_ddl.Enabled = true;
            newSubCatName_txt.Text = "";
            subCatList_ddl.Items.Clear();
			suspended_chb.Checked = false;
			suspended_chb.Text = "";
			message_lbl.Text = "";
			subCatId_txt.Text = "";
			subCatId_txt.ReadOnly = false;
			SessionManager.remove("desc_txt");
		}

		private bool verifyFields()
		{
            UIValidation.isRequired(dynaValidator, newSubCatName_txt.Text, true, "Subcategory Name required");
            this.Validate();
			if(Page.IsValid)
			{
				return true;
			}
			return false;
        }

         private bool verifyLoadModule()
         {
             // Only the presence of text is checked here.
             UIValidation.isRequired(dynaValidator, subCatId_txt.Text, true, "Number required.");
             this.Validate();
             if (Page.IsValid)
             {
                 return true;
             }
             return false;
         }

        private void load_btn_Click(object sender, System.EventArgs e)
        {
            message_lbl.Text = "";
            // The id box is unlocked before validation, so a failed load leaves it editable.
            subCatId_txt.ReadOnly = false;
            if (!verifyLoadModule())
            {
                return;
            }
            updateControlsFromId(Int32.Parse(subCatId_txt.Text));
            // Update is enabled once a load has run.
            update_btn.Enabled = true;
        }

        private void reset_btn_Click(object sender, System.EventArgs e)
        {
            clearControls();
            subCatId_txt.ReadOnly = false;
            message_lbl.Text = "";
        }
    }
}
