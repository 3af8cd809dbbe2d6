/*
 * Lets an admin pick products through cascading category, subcategory and product lists, gather
 * them in a pending list and then save each one as a hotseller. Page_Load checks the admin user.
 * On the first request only, it fills the category list and the list of saved hotsellers; later
 * postbacks rely on the lists keeping their items between requests. Choosing a category loads its
 * subcategories, and choosing a subcategory loads its in-stock products. add_btn moves the chosen
 * product to hotsellerList_lb, and finish_btn creates a HotSeller for each pending entry through
 * ServiceManager.
 */
namespace MagicShopper
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using com.dravirio.ECommerceWebApi.Util;
	using com.dravirio.ECommerceApi.Util;
	using com.dravirio.ECommerceApi.Builder;
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi;
	using Maverick.Crazy.Web.Controls;

	using MagicShopper.utility;

	/// <summary>
	///		Web Page.
	/// </summary>
	public class hotsellerCreate : com.dravirio.ui.error.AdminErrorHandler
	{
		protected System.Web.UI.WebControls.DropDownList catList_ddl;
		protected System.Web.UI.WebControls.DropDownList subCatList_ddl;
		protected System.Web.UI.WebControls.Button add_btn;
		protected System.Web.UI.WebControls.Button finish_btn;
		/// <summary>
		/// Pending products not yet saved: the text is the product name and the value is the
		/// product id as a string.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox hotsellerList_lb;
		/// <summary>
		/// Saved hotsellers, filled from the database on first load and extended by
		/// finish_btn_Click.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox hotsellerOfficialList_lb;
		protected EeekSoft.Web.PopupWin popup;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		protected System.Web.UI.WebControls.DropDownList productList_ddl;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT,Response,Session,"hotsellercreate");
			// Loading only on the first request keeps the user's selections; reloading here would
			// reset the lists before the change and click handlers run.
			if(!IsPostBack){
				SessionManager.sessionGarbageCollect();
				this.categoryLoad();
				this.loadOfficialHotsellers();
			}
		}

		#region LOAD
		/// <summary>
		/// LOADS
		/// </summary>

		private void categoryLoad()
		{
			DataSet catalogAll = SingletonFactory.BusinessManager.categoryAllGet();
			UIUtil.populate_ddl(this.catList_ddl, catalogAll,"CATEGORY_ALL_GET",1,"Please Select Category");
		}

		private void subCategoryLoad(int catId)
		{
			DataSet subCats = SingletonFactory.BusinessManager.subCategoryGet(catId);
			UIUtil.populate_ddl(this.subCatList_ddl,subCats ,"SUBCATEGORY_GET",2,"Please Select SubCategory");
		}

		private void productLoad(int catId, int subCatId)
		{
			DataSet productInStockAll = SingletonFactory.BusinessManager.productInStockGet(catId,subCatId);
			UIUtil.populate_ddl(this.productList_ddl, productInStockAll,"PRODUCT_GET_IN_STOCK",1,"Please Select Product");
		}
		#endregion
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.catList_ddl.SelectedIndexChanged += new System.EventHandler(this.catList_ddl_SelectedIndexChanged);
			this.subCatList_ddl.SelectedIndexChanged += new System.EventHandler(this.subCatList_ddl_SelectedIndexChanged);
			this.productList_ddl.SelectedIndexChanged += new System.EventHandler(this.productList_ddl_SelectedIndexChanged);
			this.add_btn.Click += new System.EventHandler(this.add_btn_Click);
			this.finish_btn.Click += new System.EventHandler(this.finish_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region EVENTS
		/// <summary>
		/// EVENTS
		/// </summary>
		private void catList_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// If UIUtil.checkDDL rejects the selected category, clearControls reloads the
			// categories and empties both lower lists.
			if(!UIUtil.checkDDL(this.catList_ddl.SelectedIndex))
			{
				this.clearControls();
				return;
			}

			//else load the subCategories
			subCategoryLoad(Convert.ToInt32(this.catList_ddl.SelectedItem.Value));

		}
      
		private void subCatList_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A rejected subcategory resets the lists; otherwise products are loaded using both
			// the selected category id and the subcategory id.
			if(!UIUtil.checkDDL(this.subCatList_ddl.SelectedIndex))
			{
				this.clearControls();
				return;
			}

			//else load the products
			productLoad(Convert.ToInt32(this.catList_ddl.SelectedItem.Value),
				Convert.ToInt32(this.subCatList_ddl.SelectedItem.Value));
		}

		private void add_btn_Click(object sender, System.EventArgs e)
		{     
			if(!this.verifyDropDownListControls())
			{  
				return;
			}                     			

			// The selected product's value is parsed to an int and stored back as a string on the
			// pending item.
			int productId = Convert.ToInt32(this.productList_ddl.SelectedItem.Value);
			// Nothing checks whether the product is already pending, so adding it twice gives two
			// entries and two hotSellerCreate calls on finish.
			this.hotsellerList_lb.Items.Add(new ListItem(this.productList_ddl.SelectedItem.Text,productId.ToString()));
			this.clearControls();
		}

		private void finish_btn_Click(object sender, System.EventArgs e)
		{	
			if(!this.verifyHotsellerList())
			{
				return;
			}                     

			ServiceManager serviceMgr = SingletonFactory.ServiceManager;
			foreach(ListItem i in this.hotsellerList_lb.Items)
			{
				// One hotSellerCreate call per pending entry, in list order; the name is copied to
				// the saved list with text and value both set to it.
				serviceMgr.hotSellerCreate(new HotSeller(Convert.ToInt32(i.Value)));
				this.hotsellerOfficialList_lb.Items.Add(i.Text);
			}

			popupUtil.displayPopup(popup,"Hotseller was added.");	
			this.clearControls();
			// Cleared last, so the loop above has already read every pending item.
			this.hotsellerList_lb.Items.Clear();
		}
		#endregion

		#region MISC
		/// <summary>
		/// MISC
		/// </summary>

		private void clearControls()
		{
			// The subcategory and product lists are emptied because they depend on a chosen
			// category; the category list is rebuilt from the database.
			this.categoryLoad();
			this.subCatList_ddl.Items.Clear();
			this.productList_ddl.Items.Clear();
		}

		private void loadOfficialHotsellers()
		{
			DataSet hotsellerAll = SingletonFactory.BusinessManager.hotsellerAllGet();
			UIUtil.populate_lb(this.hotsellerOfficialList_lb, hotsellerAll,"HOTSELLER_GET_ALL_2",2);
		}

		private void productList_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			// A product selection that UIUtil.checkDDL rejects resets all three lists; a valid one
			// needs no action until add_btn is pressed.
			if(!UIUtil.checkDDL(this.productList_ddl.SelectedIndex))
			{
				this.clearControls();
				return;
			}  
		}
		#endregion

		#region VERIFICATIONS
		/// <summary>
		/// VERIFICATIONS
		/// </summary>

		private bool verifyDropDownListControls()
		{
			//for DropDownLists
			UIValidation.dropDownListNoZeroSelectedItem(this.dynaValidator,
				this.catList_ddl.SelectedIndex,
				true,"Category name required.");

			// All three checks go to dynaValidator before Page.Validate, so one postback can
			// report every missing selection in the validation summary.
			UIValidation.dropDownListNoZeroSelectedItem(this.dynaValidator,
				this.subCatList_ddl.SelectedIndex,
				true,"Subcategory name required.");

			UIValidation.dropDownListNoZeroSelectedItem(this.dynaValidator,
				this.productList_ddl.SelectedIndex,
				true,"Product name required.");

			this.Page.Validate();
			//make sure that all controls pass verification
			if(this.Page.IsValid)
			{
				//yeah passed all verification
				return true;
			}

			//it is required
			return false;
		}

		private bool verifyHotsellerList()
		{
			// The pending list must hold at least one item before any hotseller is created.
			UIValidation.hasItems(this.dynaValidator,this.hotsellerList_lb,true,
				"Hotseller list cannot be empty.");

			this.Page.Validate();
			//make sure that all controls pass verification
			if(this.Page.IsValid)
			{
				//yeah passed all verification
				return true;
			}

			//it is required
			return false;
		}
		#endregion
	}
}
