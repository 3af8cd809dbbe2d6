/*
 * Edits a category's name and suspended flag. The category can be chosen from the dropdown, given
 * as an "id" query-string value, or typed into catId_txt and loaded. Each path fills the form
 * through populateFields, which also stores the id in catId_lbl. The update reads the id from
 * catId_lbl and sends a Category built from the form to ServiceManager.categoryUpdate. It then
 * drops the product and subcategory-listing storages and resets the form through clearControls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceWebApi.Util;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using com.dravirio.ECommerceApi;
using EeekSoft.Web;
using MagicShopper.utility;
using com.dravirio.ui.error;

namespace MagicShopper
{
	/// <summary>
	/// Summary description for WebForm1.
	/// </summary>
	public class updateCategory : AdminErrorHandler
	{
		protected System.Web.UI.WebControls.DropDownList list_ddl;
		protected System.Web.UI.WebControls.TextBox catName_txt;
		protected System.Web.UI.WebControls.Table categoryEdit_tbl;
		protected PopupWin popup;
		protected System.Web.UI.WebControls.Button clear_btn;
		protected System.Web.UI.WebControls.Button update_btn;
		protected System.Web.UI.WebControls.CheckBox suspended_chb;
		protected System.Web.UI.WebControls.Label lb1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
		protected System.Web.UI.WebControls.Label hidden_lbl;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		/// <summary>
		/// Holds the raw query-string id, and only for the request that read it.
		/// </summary>
		private string id;
		protected System.Web.UI.WebControls.Label catId_lbl;
		protected System.Web.UI.WebControls.Button load_btn;
		protected System.Web.UI.WebControls.HyperLink previous_lnk;
		protected System.Web.UI.WebControls.HyperLink next_lnk;
		protected System.Web.UI.WebControls.Label message_lbl;
		protected System.Web.UI.WebControls.TextBox catId_txt;
		protected System.Web.UI.WebControls.Button refresh_btn;
		protected string callerControl;



		private void Page_Load(object sender, System.EventArgs e)
		{
			/*let first page to run*/
			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT,Response,Session,"categoryUpdate");
			if(!Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
				//check whether there is any id is requested
				if(Request.QueryString.Get("id") != null)
				{
					// A non-numeric id makes Convert.ToInt32 throw. The id text box is made
					// read-only so the loaded id can't be edited.
					id = Request.QueryString.Get("id");
					updateControlsFromId(Convert.ToInt32(id));				
					catId_txt.ReadOnly = true;
				}
				else
				{
					// With no id given, only the dropdown is filled and the fields stay empty.
					categoryLoad();				
				}
			}
		}
		

		/*populate the dropdownlisto*/
		private void categoryLoad()
		{
			DataSet ds = SingletonFactory.BusinessManager.categoryAllGet();
			// Items are cleared first so repeated loads don't append duplicates. The result of
			// removeWarranty replaces the list.
			list_ddl.Items.Clear();
			UIUtil.populate_ddl(list_ddl,ds,"CATEGORY_ALL_GET",1,"Please Select Category");
			list_ddl = libraryUtil.WarrantyUtil.removeWarranty(list_ddl);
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
			this.load_btn.Click += new System.EventHandler(this.load_btn_Click);
			this.refresh_btn.Click += new System.EventHandler(this.refresh_btn_Click);
			this.list_ddl.SelectedIndexChanged += new System.EventHandler(this.category_ddl_SelectedIndexChanged);
			this.update_btn.Click += new System.EventHandler(this.update_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
	
		}
		#endregion

		
		private void update_btn_Click(object sender, System.EventArgs e)
		{
			// The update needs a valid dropdown selection, which populateFields also sets when a
			// category is loaded by id. Without one, the form is reset.
			if(!UIUtil.checkDDL(list_ddl.SelectedIndex))
			{
				clearControls();
				return;
			}
			if(!verifyFields())				
				return;

				Category cat = null;				
				// The id comes from catId_lbl, set by populateFields, not from the editable text
				// box. The two trailing strings are passed as the literal "EMPTY".
				cat = new Category(Convert.ToInt32(catId_lbl.Text),catName_txt.Text,"EMPTY","EMPTY");				
				cat.DateSuspended = UIUtil.writeDateSuspendedCheckBox(this.suspended_chb);
				cat = SingletonFactory.ServiceManager.categoryUpdate(cat);
				// The listing storages are dropped after each update so later reads fetch fresh
				// data.
				SingletonFactory.ProductStorage.dropAll();
				SingletonFactory.SubCatListingStorage.dropAll();
				popupUtil.displayPopup(popup,"Update Performed");
				message_lbl.Text = "";
				clearControls();
				catId_txt.ReadOnly = false;
		}

		private void category_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//discard the category currently on the screen
			if(!UIUtil.checkDDL(list_ddl.SelectedIndex))
			{
				clearControls();
				return;
			}
			// The dropdown value is parsed as the category id.
			Category cat = SingletonFactory.ServiceManager.categoryLookup(Convert.ToInt32(list_ddl.SelectedItem.Value));
			this.ViewState.Add("PATH_CATEGORY_IMG",cat.imgPath);			            			
			
			catId_txt.ReadOnly = true;						
			message_lbl.Text = "";
			// The id is passed twice: once as the int for selection and catId_txt, and once as the
			// string that goes into catId_lbl.
			populateFields(cat.id,cat.name,cat.desc,this.ViewState["PATH_CATEGORY_IMG"].ToString(),cat.id.ToString(),cat.DateSuspended);
	}

		/*method to retrieve category information from its id*/
		private void updateControlsFromId(int id)
		{
			// The dropdown is disabled while a category loaded by id is shown. clearControls turns
			// it back on.
			list_ddl.Enabled = false;			
			Category cat = SingletonFactory.ServiceManager.categoryLookup(id);
			// An unknown id shows a message and resets the form instead of filling it.
			if(cat != null)
			{
			this.ViewState.Add("PATH_CATEGORY_IMG",cat.imgPath);
			populateFields(cat.id,cat.name,cat.desc,cat.imgPath,cat.id.ToString(),cat.DateSuspended);
			}
			else
			{
				message_lbl.Text = "Category " + id + " does not exist.";
			    clearControls();
				catId_txt.Enabled = true;
			}
		}

		private void populateFields(int catId, string name,string desc,string imgPath,string id,System.DateTime dateSuspended)
		{			
			// The dropdown is reloaded before setSelectedItem, so the item it selects is present.
			categoryLoad();
			UIUtil.setSelectedItem(list_ddl,catId.ToString());
			catName_txt.Text = name;			
			catId_txt.Text = catId.ToString();	
			// catId_lbl carries the id that update_btn_Click later reads.
			catId_lbl.Text = id.ToString();
			UIUtil.readDateSuspendedCheckBox(suspended_chb,dateSuspended);

	}

		//method to verify data is correct before it is placed in db
		private bool verifyFields()
		{
			// Both the name and the id text are required before an update.
			UIValidation.isRequired(dynaValidator,catName_txt.Text,true,"Category Name required");
			UIValidation.isRequired(dynaValidator,catId_txt.Text,true,"Number required.");			
			this.Page.Validate();			
			if (Page.IsValid)
				return true;
			return false;			
		}

		private bool loadModuleVerify()
		{
			// Only the typed id is checked here, so int.Parse in load_btn_Click runs only after
			// validation passes.
			UIValidation.IsPositiveInteger(dynaValidator,catId_txt.Text,true,"Number required.");			
			this.Page.Validate();			
			if (Page.IsValid)
				return true;
			return false;			
		}

		
		private void clearControls()
		{
			DataSet ds = SingletonFactory.BusinessManager.categoryAllGet();
			UIUtil.populate_ddl(list_ddl,ds,"CATEGORY_ALL_GET",1,"Please select Category");
			list_ddl = libraryUtil.WarrantyUtil.removeWarranty(list_ddl);
			list_ddl.Enabled = true;
			catName_txt.Text = "";
			suspended_chb.Checked = false;
			suspended_chb.Text = "";
			suspended_chb.Text = "";
			catId_lbl.Text = "";
			catId_txt.Text = "";
		}

		private void set_btn_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("categoryUpdate.aspx");
		}

		private void load_btn_Click(object sender, System.EventArgs e)
		{
			message_lbl.Text = "";	
			// The box is made editable again first, so the user can fix an id that fails
			// validation.
			catId_txt.ReadOnly = false;			
			if(!loadModuleVerify())									
				return;
			
			
			if(catId_txt.Text != "")
			{
				updateControlsFromId(int.Parse(catId_txt.Text));
			}
			
		}



		private void refresh_btn_Click(object sender, System.EventArgs e)
		{
			// Resets the form and unlocks the id box without reloading the page.
			clearControls();
			catId_txt.ReadOnly = false;
			message_lbl.Text = "";
		}
	}
}
