/*
 * Admin page that adds a subcategory under an existing category. Every request first runs the
 * admin check. The first load fills list_ddl with all categories and a placeholder entry, and
 * later postbacks keep that list through view state. Creating a subcategory validates the name,
 * requires a real category choice, sends a new SubCategory to the service manager, reports the
 * returned name and resets the form.
 */
namespace MagicShopper
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using com.dravirio.ECommerceApi;
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi.Builder;
	using com.dravirio.ECommerceApi.Constants;
	using com.dravirio.ECommerceWebApi.Util;
	using MagicShopper.utility;
	using com.dravirio.ui.error;

	/// <summary>
	///		Summary description for SubCategoryCreate.
	/// </summary>
	public class SubCategoryCreate : AdminErrorHandler
	{
		protected System.Web.UI.WebControls.Button create_btn;
		protected EeekSoft.Web.PopupWin popup;
		protected System.Web.UI.WebControls.DropDownList list_dll;

		/// <summary>
		/// Assigned in create_btn_Click just before use, so it is only set during a create
		/// postback.
		/// </summary>
		private com.dravirio.ECommerceApi.ServiceManager sm;
		protected System.Web.UI.WebControls.TextBox subCatName_txt;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
		protected System.Web.UI.WebControls.DropDownList list_ddl;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		protected string callerControl;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			utility.AdminContext.checkIfValidUser( (int)AbstractPrimaryObject.ADMIN_INT, Response, Session, "subCategoryCreate" );
			if( !this.Page.IsPostBack )
			{

				utility.SessionManager.sessionGarbageCollect();

				DataSet ds = SingletonFactory.BusinessManager.categoryAllGet();

				UIUtil.populate_ddl( list_ddl, ds, "CATEGORY_ALL_GET", 1, "Please Select Category" );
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
			this.list_ddl.SelectedIndexChanged += new System.EventHandler(this.list_ddl_SelectedIndexChanged);
			this.create_btn.Click += new System.EventHandler(this.create_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void create_btn_Click(object sender, System.EventArgs e)
		{		
			if ( !verifyFields() )
			{
				return;
			}
			//Check for things
			sm = SingletonFactory.ServiceManager;
			// A category index that checkDDL rejects wipes the form instead of creating anything,
			// so no SubCategory is built from an unusable selection.
			if( !UIUtil.checkDDL( list_ddl.SelectedIndex ) )
			{
				clearControls();
				return;
			}

			// The selected item's value is used as the parent category id, and Convert.ToInt32
			// throws if it is not numeric. The last two arguments are single spaces, not user
			// input.
			SubCategory newSubCat = new SubCategory( Convert.ToInt32( list_ddl.SelectedItem.Value ),
												subCatName_txt.Text,
												" ",
												" " );
            
			SubCategory sc = sm.subCategoryCreate(newSubCat);
                                  
			// The popup shows the name from the object the service returned, not the text that was
			// typed in.
			popupUtil.displayPopup( popup, "SubCategory \"" + sc.name + "\" Created" );
					
			clearControls();			
		}
		private void clearControls()
		{
			subCatName_txt.Text = "";
			// Index 0 returns the category choice to the list's first entry.
			list_ddl.SelectedIndex = 0;				
			// Clearing the form also drops the desc_txt session entry.
			SessionManager.remove( "desc_txt" );
		}
		private bool verifyFields()
		{
			// The name check is handed to dynaValidator before Page.Validate runs, and IsValid
			// then decides whether the create goes ahead.
			UIValidation.isRequired( dynaValidator, subCatName_txt.Text, true, "Category Name required" );
			
			this.Page.Validate();
			if( !this.Page.IsValid  )
			{
				return false;
			}
			return true;			
		}
		private void list_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Choosing an entry that checkDDL rejects also resets the form.
			if( !UIUtil.checkDDL( list_ddl.SelectedIndex )  )
			{
				clearControls();
			}
		}
	}
}
