/*
 * Lets an admin attach property names to one product. The first load stores the product id from
 * the query string and an empty Hashtable in ViewState, then fills the property dropdown. Picking
 * a property shows its values in value_lb. Add and Delete keep selected_lb and the Hashtable in
 * step, keyed by property-name id. Finish writes one PropertyMap row per listed property, shows a
 * popup and clears the controls.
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
using com.dravirio.ECommerceApi.ECommException;
using com.dravirio.ECommerceApi.Constants;

using Maverick.Crazy.Web.Controls;

using com.dravirio.ECommerceWebApi.Util;
using MagicShopper.utility;
using MagicShopper.libraryUtil;

namespace MagicShopper.admin
{
	public class assignProperty : System.Web.UI.Page
	{	
		
		protected System.Web.UI.WebControls.DropDownList propertyList_ddl;
		protected System.Web.UI.WebControls.ListBox value_lb;
		protected System.Web.UI.WebControls.Button PropertyAdd_btn;
		protected System.Web.UI.WebControls.ListBox selected_lb;
		protected System.Web.UI.WebControls.Button delete_btn;
		protected System.Web.UI.WebControls.Button finish_btn;

		protected System.Web.UI.HtmlControls.HtmlGenericControl property_fs;
		protected EeekSoft.Web.PopupWin popup;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;

		/// <summary>
		/// Page fields are rebuilt on every request, so this is set only during the first load;
		/// later postbacks read the id back from ViewState under ID_PRODUCT.
		/// </summary>
		string id = null;
		
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			AdminContext.checkIfValidUser( AbstractPrimaryObject.ADMIN_INT, Response, Session, "assignProperty" );
			if(!this.Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();

                if (Request.QueryString.Get("id") != null)
                {
                    this.id = Request.QueryString.Get("id");
                    this.ViewState.Add("ID_PRODUCT", id);
                }

                // Starts the table of chosen property-name ids. Add and Delete read it back from
                // ViewState on later postbacks, so it is created only on the first load.
                System.Collections.Hashtable ht = new System.Collections.Hashtable();
                this.ViewState.Add("HT_PROPERTYNAME", ht);
                
                loadPropertyNames(this.propertyList_ddl);

			}
		}

        private void loadPropertyNames(System.Web.UI.WebControls.DropDownList dropDownList)
        {
            // Fills the dropdown with every property name and a prompt entry; clearControls
            // returns the selection to index 0.
            System.Data.DataSet ds = SingletonFactory.BusinessManager.propertyNameAllGet();
            com.dravirio.ECommerceWebApi.Util.UIUtil.populate_ddl(dropDownList, ds, "PROPERTYNAME_ALL_GET", 1, "Please Select Property");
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.propertyList_ddl.SelectedIndexChanged += new System.EventHandler(this.propertyList_ddl_SelectedIndexChanged);
			this.PropertyAdd_btn.Click += new System.EventHandler(this.PropertyAdd_btn_Click);
			this.delete_btn.Click += new System.EventHandler(this.delete_btn_Click);
			this.finish_btn.Click += new System.EventHandler(this.finish_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void PropertyAdd_btn_Click(object sender, System.EventArgs e)
		{
			// When validation fails, nothing is added; the messages appear through the validation
			// summary.
			if(!this.verifyAddProperty())
            {
				return;
			}

            System.Collections.Hashtable ht = (System.Collections.Hashtable)this.ViewState["HT_PROPERTYNAME"];
            int index = System.Convert.ToInt32(this.propertyList_ddl.SelectedItem.Value);
            // Example: if property id 7 is already in the table, a second Add of 7 returns here,
            // so selected_lb never lists a property twice.
            if (ht.ContainsKey(index))
                return;
            ht.Add(index, this.propertyList_ddl.SelectedItem.Text);
            this.selected_lb.Items.Add(new ListItem (this.propertyList_ddl.SelectedItem.Text, index.ToString()));
            this.ViewState.Add("HT_PROPERTYVALUE", ht);
        }

        private void delete_btn_Click(object sender, System.EventArgs e)
        {
			if(!this.verifyDeleteProperty())
			{
				return;
			}
			System.Collections.Hashtable ht = (System.Collections.Hashtable)this.ViewState["HT_PROPERTYNAME"];
			// Hashtable.Remove does nothing for an absent key, so the list-box item below is still
			// removed.
			int index = System.Convert.ToInt32(this.selected_lb.SelectedItem.Value);
			ht.Remove(index);
			this.selected_lb.Items.Remove(selected_lb.SelectedItem);
			this.ViewState.Add("HT_PROPERTYVALUE", ht);

		}

		private void finish_btn_Click(object sender, System.EventArgs e)
		{
            // This is the id that Page_Load stored in ViewState on the first request.
            int product_id = int.Parse(this.ViewState["ID_PRODUCT"].ToString());

            com.dravirio.ECommerceApi.ServiceManager serviceManager = SingletonFactory.ServiceManager;

            // The items in selected_lb are what gets saved. Each row pairs the product id with a
            // property-name id; the values shown in value_lb are not stored.
            foreach (System.Web.UI.WebControls.ListItem item in this.selected_lb.Items)
            {
                serviceManager.propertyMapCreate(new com.dravirio.ECommerceApi.Builder.PropertyMap(product_id, System.Convert.ToInt32(item.Value)));
            }

            popupUtil.displayPopup(this.popup, "Property Added to Product");
			this.clearControls();
			
		}

		/// <summary>
		/// Resets the dropdown to its first entry and empties both list boxes; the ViewState table
		/// is left as it is.
		/// </summary>
		private void clearControls()
		{
			this.propertyList_ddl.SelectedIndex = 0;
			this.value_lb.Items.Clear();
			this.selected_lb.Items.Clear();
		}

		private void propertyList_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // When checkDDL rejects the current selection, the lists are cleared and no values are
            // loaded.
            if (!com.dravirio.ECommerceWebApi.Util.UIUtil.checkDDL(this.propertyList_ddl.SelectedIndex))
            {
                clearControls();
                return;
            }

            // The values are loaded only for display; Add relies on their presence through the
            // hasItems check in verifyAddProperty.
            System.Data.DataSet ds = SingletonFactory.BusinessManager.propertyValueGet(System.Convert.ToInt32(this.propertyList_ddl.SelectedItem.Value));
            com.dravirio.ECommerceWebApi.Util.UIUtil.populate_lb(this.value_lb, ds, "PROPERTYVALUE_GET", 1);

		}
		
		private bool verifyAddProperty()
		{
            // Each UIValidation call registers a check with dynaValidator. Page.Validate then runs
            // them, and IsValid is true only when every check passes.
            com.dravirio.ECommerceWebApi.Util.UIValidation.dropDownListNoZeroSelectedItem(dynaValidator, this.propertyList_ddl.SelectedIndex, true, "Please select an item from the dropdown lists.");
            com.dravirio.ECommerceWebApi.Util.UIValidation.hasItems(dynaValidator, this.value_lb, true, "Property list cannot be empty.");

            this.Page.Validate();
            if (this.Page.IsValid)
            {
                return true;
            }

			return false;
		}

		private bool verifyDeleteProperty()
        {
            com.dravirio.ECommerceWebApi.Util.UIValidation.isRequired(dynaValidator, this.selected_lb.SelectedValue, true, "Property value required.");
            
            this.Page.Validate();
            if (this.Page.IsValid)
            {
                return true;
            }

            return false;
		}

		private bool verifyFinish()
		{
			com.dravirio.ECommerceWebApi.Util.UIValidation.hasItems(dynaValidator, this.selected_lb, true, "Property value required.");

			this.Page.Validate();
			if(this.Page.IsValid)
			{
				return true;
			}

			return false;
		}
		

	}
}
