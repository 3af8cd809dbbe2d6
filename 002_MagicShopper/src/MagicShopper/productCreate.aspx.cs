/*
 * Admin page that creates a product. On the first request it checks the admin login and the lite
 * license, fills the category list and shows the shipping-cost boxes the configured zone shipping
 * uses. Picking a category fills the subcategory list. On submit, validation rules are registered
 * on dynaValidator and checked, and the optional image is uploaded and thumbnailed. A Product is
 * then built from the form, passed to ServiceManager.productCreate, and the form is reset through
 * clearControls.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EeekSoft.Web;

using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Util;

using com.dravirio.ECommerceWebApi.Util;
using MagicShopper.utility;
using MagicShopper.objects;

namespace MagicShopper
{
	/// <summary>
	/// Summary description for productCreate.
	/// </summary>
	public class productCreate : com.dravirio.ui.error.AdminErrorHandler
	{
		#region Web Control Declarations

		protected System.Web.UI.WebControls.CheckBox active_chb;
		protected System.Web.UI.WebControls.TextBox price_txt;
		protected System.Web.UI.WebControls.Label prodId_lbl;
		protected System.Web.UI.WebControls.TextBox manu_txt;
		protected System.Web.UI.WebControls.DropDownList subCatList_ddl;
		protected System.Web.UI.WebControls.DropDownList catList_ddl;
		/// <summary>
		/// Image picker: create_btn_Click uploads its posted file only when a file name was sent,
		/// and verifyFields reads its Value, treating a null control as empty.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputFile   fileUpload;
		protected System.Web.UI.HtmlControls.HtmlGenericControl assign_lbl;
		protected EeekSoft.Web.PopupWin popup;
		protected System.Web.UI.HtmlControls.HtmlGenericControl product_fs;

		/// <summary>
		/// Built in create_btn_Click, then replaced by the object ServiceManager.productCreate
		/// returns.
		/// </summary>
		Product prod;

		protected System.Web.UI.WebControls.DataGrid property_dg;
		bool active;
		protected System.Web.UI.WebControls.TextBox sku_txt;
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.WebControls.TextBox prodName_txt;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		protected FreeTextBoxControls.FreeTextBox editor_ctrl;
		protected System.Web.UI.WebControls.Label ship0_lbl;
		protected System.Web.UI.WebControls.TextBox ship0_txt;
		protected System.Web.UI.WebControls.Label ship1_lbl;
		protected System.Web.UI.WebControls.TextBox ship1_txt;
		protected System.Web.UI.WebControls.Label ship2_lbl;
		protected System.Web.UI.WebControls.TextBox ship2_txt;
		protected System.Web.UI.WebControls.Label ship3_lbl;
		protected System.Web.UI.WebControls.TextBox ship3_txt;
		protected string callerControl;
		/// <summary>
		/// Stored name returned by FileUtil.upload for the current submit, or empty when no file
		/// was posted; copied into prod.image.
		/// </summary>
		private string fileUploaded = "";
		#endregion
		
		#region Page_Load	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The admin check runs on every request, postbacks included, before any other work.
			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT, Response, Session, "productCreate");
			if(!Page.IsPostBack)
			{
				// A redirect with false does not end the response, so the setup below still runs
				// on this request.
				if(!com.dravirio.ECommerceApi.Basic.SingletonFactory.LicenseManager.checkValidLiteLicense())
				{
					this.Response.Redirect("errornomenu.aspx", false);
				}

				SessionManager.sessionGarbageCollect();

				Hashtable ht = new Hashtable();
				ViewState.Add("HT_PROPERTYNAME",ht);

				// Categories are loaded only on first view; the dropdown keeps its items across
				// postbacks through view state.
				DataSet ds = SingletonFactory.BusinessManager.categoryAllGet();
				UIUtil.populate_ddl(catList_ddl,ds,"CATEGORY_ALL_GET",1,"Please Select Category");

				// The Visible and Enabled settings made here persist through view state, and
				// verifyFields depends on them on the submit postback.
				populateShippingList();
			}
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
			this.btnSubmit.Click += new System.EventHandler(this.create_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region Page Events
		private void catList_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A rejected selection resets the whole form instead of loading subcategories.
			if(!UIUtil.checkDDL(catList_ddl.SelectedIndex))
			{
				clearControls();
				return;
			}
			subCategoryLoad(Convert.ToInt32(catList_ddl.SelectedItem.Value));
		}

		private void subCategoryLoad(int catId)
		{
			
			DataSet subCategoryDataSet;

			subCategoryDataSet = SingletonFactory.BusinessManager.subCategoryGet(catId);
			
			UIUtil.populate_ddl(subCatList_ddl,subCategoryDataSet,"SUBCATEGORY_GET",2,"Please Select SubCategory");

			
		}
		
		private void create_btn_Click(object sender, System.EventArgs e)
		{
			if(!verifyFields())
				return;

			if(!UIUtil.checkDDL(catList_ddl.SelectedIndex) || !UIUtil.checkDDL(subCatList_ddl.SelectedIndex))
			{
				clearControls();
				return;
			}  

			// Upload and thumbnail happen only when a file name was posted; the thumbnail is made
			// from the stored name that FileUtil.upload returns, in the same product image
			// directory, at the configured height and width.
			if(fileUpload.PostedFile.FileName != "")
			{
				FileUtil fileUtil = new FileUtil(Server);
				fileUploaded = fileUtil.upload(fileUpload.PostedFile,com.dravirio.ECommerceApi.Basic.SingletonFactory.ConfigReader.productImageDirGet());
				ImageManipulation.thumbnailCreate(Server,SingletonFactory.ConfigReader.productImageDirGet(),fileUploaded,SingletonFactory.ConfigReader.thumbNailHeightGet(),SingletonFactory.ConfigReader.thumbNailWidthGet());

			}
			else
			{
				fileUploaded = "";
			}

			// Ids come from the dropdown values, the description is the editor's XHTML, and the
			// price is read by Single.Parse with the current culture; the sku given here is
			// overwritten from sku_txt below.
			prod = new Product(Convert.ToInt32(catList_ddl.SelectedItem.Value),Convert.ToInt32(subCatList_ddl.SelectedItem.Value),"sku",prodName_txt.Text,manu_txt.Text,editor_ctrl.Xhtml,Single.Parse(price_txt.Text));
			active = active_chb.Checked?true:false;
			
			prod.image = fileUploaded;
			prod.active = active;
			prod.sku = sku_txt.Text;
			//Fill with an optional data


			if(ship0_txt.Text.Length > 0)
				prod.ship0 = Single.Parse(ship0_txt.Text);


			// Each ship box is parsed only when it holds text; a disabled box posts no text, so
			// its ship value stays as the Product left it.
			if(ship1_txt.Text.Length > 0)
				prod.ship1 = Single.Parse(ship1_txt.Text);


			if(ship2_txt.Text.Length > 0)
				prod.ship2 = Single.Parse(ship2_txt.Text);


			if(ship3_txt.Text.Length > 0)
				prod.ship3 = Single.Parse(ship3_txt.Text);


			

			// The returned Product replaces prod, so prod.name and prod.id below come from the
			// created record.
			prod = SingletonFactory.ServiceManager.productCreate(prod);

			popupUtil.displayPopup(popup,"Product: " + prod.name + " was just created.");
			
			this.ViewState.Add("ID_PRODUCT",prod.id);

			clearControls();
			
			popupUtil.displayPopup(this.popup,"Creation Performed");
		}
		
		/// <summary>
		/// Returns the inputs to empty and the category list to index 0; the subcategory list is
		/// refilled only by choosing a category again.
		/// </summary>
		private void clearControls()
		{
			catList_ddl.SelectedIndex = 0;
			subCatList_ddl.Items.Clear();
			this.editor_ctrl.Text = "";
			this.active_chb.Checked = false;
			this.prodName_txt.Text = "";
			sku_txt.Text = "";
			this.manu_txt.Text = "";
			this.price_txt.Text = "";
			this.fileUpload = null;
			
			this.sku_txt.Text = null;
			ship0_txt.Text = "";
			ship1_txt.Text = "";
			ship2_txt.Text = "";
			ship3_txt.Text = "";

		}

		private void subCatList_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!UIUtil.checkDDL(subCatList_ddl.SelectedIndex))
			{
				clearControls();
			}
		}
		#endregion

		#region VerifyFields

		/// <summary>
		/// Each UIValidation call registers a rule and its message on dynaValidator; Page.Validate
		/// then evaluates them together, and the result is Page.IsValid.
		/// </summary>
		private bool verifyFields()
		{
			UIValidation.dropDownListNoZeroSelectedItem(dynaValidator,catList_ddl.SelectedIndex,true,"Category name required.");
			UIValidation.dropDownListNoZeroSelectedItem(dynaValidator,subCatList_ddl.SelectedIndex,true,"Subcategory name required.");

			UIValidation.isRequired(dynaValidator,prodName_txt.Text,true,"Product name required.");
			UIValidation.isRequired(dynaValidator,sku_txt.Text,true,"SKU required.");
			UIValidation.isRequired(dynaValidator,manu_txt.Text,true,"Manufacturer name required");
			UIValidation.isRequired(dynaValidator,editor_ctrl.Text,true,"Description required.");
			UIValidation.isRequired(dynaValidator,fileUpload == null ? "" : fileUpload.Value,true,"Image required.");
			UIValidation.isRequired(dynaValidator,price_txt.Text,true,"Price required.");
			UIValidation.isFloat(dynaValidator,price_txt.Text,false,"Product price wrong format.");

			// Ship boxes are checked only when shown and enabled, as populateShippingList decided;
			// the messages number boxes from 1, so ship0_txt reports as Ship1.
			if((ship0_txt.Visible == true) && (ship0_txt.Enabled == true))
			{
				UIValidation.isRequired(dynaValidator,ship0_txt.Text,true,"Value for Ship1 required");
				UIValidation.isFloat(dynaValidator,ship0_txt.Text,false,"Ship1 format wrong.");
			}
			if((ship1_txt.Visible == true) && (ship1_txt.Enabled == true))
			{
				UIValidation.isRequired(dynaValidator,ship1_txt.Text,true,"Value for Ship2 required");
				UIValidation.isFloat(dynaValidator,ship1_txt.Text,false,"Ship2 format wrong.");
			}
			if((ship2_txt.Visible == true) && (ship2_txt.Enabled == true))
			{
				UIValidation.isRequired(dynaValidator,ship2_txt.Text,true,"Value for Ship3 required");
				UIValidation.isFloat(dynaValidator,ship2_txt.Text,false,"Ship3 format wrong.");
			}
			if((ship3_txt.Visible == true) && (ship3_txt.Enabled == true))
			{
				UIValidation.isRequired(dynaValidator,ship3_txt.Text,true,"Value for Ship4 required");
				UIValidation.isFloat(dynaValidator,ship3_txt.Text,false,"Ship4 format wrong.");
			}
			Page.Validate();
			
			if(Page.IsValid)
				return true;
			return false;
		}
		#endregion

		/// <summary>
		/// Only the zone method (0) shows boxes. For each shipping name keyed 0 to 3, it labels and
		/// shows the matching box, and disables the box when its key is missing from the checked
		/// names. Other keys are ignored, and other methods leave the boxes as the markup set them.
		/// </summary>
		private void populateShippingList()
		{
			ShippingTypes shipData = SingletonFactory.ConfigReader.shippingData();
			int shipMethod = shipData.getShippingMethod();
			if(shipMethod==0)//By Zone
			{
				Hashtable shipNames = shipData.getShippingNames();
				Hashtable checkedShipNames = shipData.getCheckedShipNames();

				IDictionaryEnumerator sEnum= shipNames.GetEnumerator();

				while(sEnum.MoveNext())
				{

					// The cast needs the keys to be boxed ints; any other key type throws
					// InvalidCastException.
					int whatShip = (int)sEnum.Key;
					String shipName = sEnum.Value.ToString();

					if(whatShip==0)
					{
						ship0_lbl.Text = shipName;
						ship0_lbl.Visible = true;
						ship0_txt.Visible = true;
						// Example: names {0,1} with checked names {1} show both boxes but disable
						// ship0_txt, so verifyFields skips it and prod.ship0 is never assigned.
						if(!checkedShipNames.ContainsKey(0))
						{
							ship0_txt.Enabled=false;
						}
					}
					if(whatShip==1)
					{
						ship1_lbl.Text = shipName;
						ship1_lbl.Visible = true;
						ship1_txt.Visible = true;
						if(!checkedShipNames.ContainsKey(1))
						{
							ship1_txt.Enabled=false;
						}
					}
					if(whatShip==2)
					{
						ship2_lbl.Text = shipName;
						ship2_lbl.Visible = true;
						ship2_txt.Visible = true;
						if(!checkedShipNames.ContainsKey(2))
						{
							ship2_txt.Enabled=false;
						}
					}
					if(whatShip==3)
					{
						ship3_lbl.Text = shipName;
						ship3_lbl.Visible = true;
						ship3_txt.Visible = true;
						if(!checkedShipNames.ContainsKey(3))
						{
							ship3_txt.Enabled=false;
						}
					}
				}
			
			}
		}
	}
}
