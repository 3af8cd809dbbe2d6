/*
 * Lets an administrator choose an existing product and then edit and save its fields. The product
 * can be chosen through the category, subcategory and product drop-downs, by typing its number, or
 * from an "id" query string. Each way stores the number in view state under ID_PRODUCT and calls
 * updateControlsFromId, which looks the product up and has populateFields fill and lock the form.
 * The update button validates the form, builds a Product from the locked labels and the edited
 * controls, uploads a new image if one was posted, saves it through the service manager and clears
 * the form. Sale dates and the image name are carried between postbacks in view state, and one
 * calendar serves both sale dates by remembering which button opened it.
 */
namespace MagicShopper {
	using System;
	using System.Drawing;
	using System.Web;
	using System.Collections;
	using System.Data;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using EeekSoft.Web;
	using MagicShopper.utility;
	using MagicShopper.objects;
	using com.dravirio.ECommerceWebApi.Util;
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi.Builder;
	using com.dravirio.ECommerceApi.Constants;
	using Maverick.Crazy.Web.Controls;
	using com.dravirio.ui.error;


	public class productUpdate : AdminErrorHandler {  
		protected System.Web.UI.WebControls.DropDownList catList_ddl;
		protected System.Web.UI.WebControls.DropDownList subCatList_ddl;
		protected System.Web.UI.WebControls.TextBox prodName_txt;
		protected System.Web.UI.WebControls.TextBox manu_txt;
		protected System.Web.UI.WebControls.CheckBox active_chb;
		protected System.Web.UI.HtmlControls.HtmlInputFile fileUpload;
		protected System.Web.UI.WebControls.Image image_img;
		protected System.Web.UI.WebControls.Calendar calendar_cal;
		protected System.Web.UI.WebControls.TextBox saleStart_txt;
		protected System.Web.UI.WebControls.TextBox saleEnd_txt;
		protected System.Web.UI.WebControls.Button saleStart_btn;
		protected System.Web.UI.WebControls.Button endSale_btn;
		protected System.Web.UI.WebControls.Label productId_lbl;
		protected System.Web.UI.WebControls.Label catId_lbl;
		protected System.Web.UI.WebControls.Label subCatId_lbl;

		/// <summary>
		/// Holds the query-string product number only during the first request; later requests read
		/// the number from view state.
		/// </summary>
		private string id;
		protected System.Web.UI.WebControls.DropDownList productList_ddl;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		// The sale dates to save are kept per page in its view state, not shared between requests.
		private System.DateTime saleStartDate { get { return ViewState["saleStartDate"] == null ? ECommConstant.UNDEFINED_DATETIME : (System.DateTime)ViewState["saleStartDate"]; } set { ViewState["saleStartDate"] = value; } }
		/// <summary>
		/// Both dates fall back to UNDEFINED_DATETIME when nothing was stored, so a product keeps
		/// that value unless populateFields or the calendar set a date.
		/// </summary>
		private System.DateTime saleEndDate { get { return ViewState["saleEndDate"] == null ? ECommConstant.UNDEFINED_DATETIME : (System.DateTime)ViewState["saleEndDate"]; } set { ViewState["saleEndDate"] = value; } }

		//works in conjuction with posted file to mount the image path
		private string imagePath ="";
		/// <summary>
		/// Set only in update_btn_Click, to the name returned by the upload or to an empty string;
		/// the saved image name is read from view state, not from this field.
		/// </summary>
		private string fileUploaded;
		protected System.Web.UI.WebControls.CheckBox suspended_chb;
		protected System.Web.UI.WebControls.Label hidden_lbl;
		protected System.Web.UI.WebControls.TextBox sku_txt;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
		protected EeekSoft.Web.PopupWin popup;
		protected System.Web.UI.WebControls.TextBox price_txt;
		protected System.Web.UI.WebControls.TextBox salePrice_txt;
		protected System.Web.UI.WebControls.Button update_btn;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		protected FreeTextBoxControls.FreeTextBox editor_ctrl;
		protected System.Web.UI.WebControls.TextBox ship0_txt;
		protected System.Web.UI.WebControls.TextBox ship1_txt;
		protected System.Web.UI.WebControls.Label ship0_lbl;
		protected System.Web.UI.WebControls.Label ship1_lbl;
		protected System.Web.UI.WebControls.Label ship2_lbl;
		protected System.Web.UI.WebControls.Label ship3_lbl;
		protected System.Web.UI.WebControls.TextBox ship2_txt;
		protected System.Web.UI.WebControls.TextBox ship3_txt;
		protected System.Web.UI.WebControls.Button reset_btn;
		protected System.Web.UI.WebControls.TextBox prodId_txt;
		protected System.Web.UI.WebControls.Button load_btn;
		protected System.Web.UI.WebControls.Label message_lbl;
		protected string callerControl;


		/// <summary>
		/// Every request first checks the admin login; only the first, non-postback request decides
		/// how the form starts, and later requests rely on control and view state values from it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e) {

			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT, this.Response, this.Session, "productUpdate");
			if(!Page.IsPostBack) {

				SessionManager.sessionGarbageCollect();

				//start the control when the user click a on a hypelink to this page.  It may have a querystring
				//for the product number, referred by the search page				

				if(Request.QueryString.Get("id") != null) {
					id = Request.QueryString.Get("id");
					// StateBag.Add replaces an existing entry, so the repeated Add calls for
					// ID_PRODUCT across this page overwrite the stored number instead of failing.
					ViewState.Add("ID_PRODUCT", id);
					//update product using the id
					updateControlsFromId();
				}
				else {
					//start the page normally, through navigation bar
					categoryLoad();
				}

				ArrayList a = new ArrayList();
				ViewState.Add("AL_NEW_ASSIGNED_PROPERTIES", a);
			}
			
		}

		/// <summary>
		/// Reads the product number left in view state by Page_Load, the product drop-down or the
		/// load button, and either fills the form or shows a message when the lookup returns null.
		/// </summary>
		private void updateControlsFromId() {

			// Convert.ToInt32 accepts both the string stored from the query string or drop-down
			// and the int stored by the load button.
			Product prod = SingletonFactory.ServiceManager.productLookup(Convert.ToInt32(ViewState["ID_PRODUCT"]));			
			
			if(prod != null) {				
				// The image name stored here is what update_btn_Click saves when no new file is
				// uploaded.
				ViewState.Add("ID_PRODUCT", prod.id);
				ViewState.Add("PATH_PRODUCT_IMG", prod.image);
			
				populateFields(prod.id, prod.catId, prod.subCatId,  prod.name, prod.manufacturer, prod.sku, prod.description, prod.image, prod.price, prod.saleStart,
					prod.saleEnds, prod.active, prod.salePrice, prod.ship0, prod.ship1, prod.ship2, prod.ship3, prod.DateSuspended);
			}
			else {
				message_lbl.Text = "Product does not exists.";
			}

		}

		/// <summary>
		/// Rebuilds the three drop-downs for the product's category and subcategory, writes every
		/// field into its control, and locks the drop-downs so the product being edited stays fixed
		/// until clearControls unlocks them.
		/// </summary>
		private void populateFields(Int32 prodId, Int32 catId, Int32 SubCatId, string name, string manufac, string sku, string desc, string image, 
			float price, DateTime saleStart, DateTime saleEnds, bool active, float salePrice, float ship0, float ship1, float ship2, float ship3,
			DateTime suspendedDate) {
			//update ui from GUI

			//fill the categoryList and logic selection

			categoryLoad();			
			// The lists must be loaded before setSelectedItem runs further down, since a value can
			// only be selected once its item exists.
			subCategoryLoad(catId);
			productLoad(catId, SubCatId);

			// This has to follow productLoad, which empties prodId_txt and makes it read-only.
			prodId_txt.Text = prodId.ToString();
			catList_ddl.Enabled = false;
			subCatList_ddl.Enabled = false;
			productList_ddl.Enabled = false;
			// These labels, not the disabled drop-downs, supply the product, category and
			// subcategory ids that update_btn_Click saves.
			productId_lbl.Text = prodId.ToString();
			catId_lbl.Text = catId.ToString();
			subCatId_lbl.Text = SubCatId.ToString();

			prodName_txt.Text = name;
			manu_txt.Text = manufac;
			editor_ctrl.Text = desc;
			editor_ctrl.Text = desc;
			price_txt.Text = price.ToString();

			UIUtil.readDateSuspendedCheckBox(suspended_chb, suspendedDate);

			// UNDEFINED_FLOAT marks "no sale price" and is shown as an empty box; update_btn_Click
			// turns an empty box back into UNDEFINED_FLOAT, so the value survives a round trip.
			if(salePrice == ECommConstant.UNDEFINED_FLOAT) {
				salePrice_txt.Text="";						
			} else {
				salePrice_txt.Text = salePrice.ToString();
			}

			sku_txt.Text = sku;
			saleStart_txt.Text = UIUtil.checkDate(saleStart);
			saleEnd_txt.Text = UIUtil.checkDate(saleEnds);
			// The dates are also kept in view state, because update_btn_Click saves these
			// properties rather than parsing the text boxes.
			saleStartDate = saleStart;
			saleEndDate = saleEnds;

			// For an empty image name imagePath keeps its default "", so the URL below becomes the
			// image directory followed by "/".
			if(image != "") {
				imagePath = ImageManipulation.getThumbName(image);
			}

			// The preview shows the thumbnail name derived from the stored image, while view state
			// keeps the full image name.
			image_img.ImageUrl = SingletonFactory.ConfigReader.productImageDirGet() + "/" + imagePath;

			//work the check box
			active_chb.Checked = active;

			UIUtil.setSelectedItem(this.catList_ddl, catId.ToString());
			UIUtil.setSelectedItem(this.subCatList_ddl, SubCatId.ToString());
			UIUtil.setSelectedItem(this.productList_ddl, prodId.ToString());

			populateShippingList(ship0, ship1, ship2, ship3);

			ViewState.Add("ID_PRODUCT", prodId);
		}

		/// <summary>
		/// Clears any earlier message, since this is also the starting point of a page with no
		/// product chosen.
		/// </summary>
		private void categoryLoad() {
			DataSet dsCategory = SingletonFactory.BusinessManager.categoryAllGet();
			message_lbl.Text = "";
			UIUtil.populate_ddl(catList_ddl, dsCategory, "CATEGORY_ALL_GET", 1, "Please Select Category");
		}

		private void subCategoryLoad(Int32 catId) {
			DataSet dsSubCategory = SingletonFactory.BusinessManager.subCategoryGet(catId);
			UIUtil.populate_ddl(subCatList_ddl, dsSubCategory, "SUBCATEGORY_GET", 2, "Please Select SubCategory");
		}

		/// <summary>
		/// Each reload of the product list clears and locks the number box, so a typed number and a
		/// list selection are not both in play.
		/// </summary>
		private void productLoad(Int32 catId, Int32 subCatId) {
			//set readonly to be sure next request won't be wrong
			prodId_txt.ReadOnly = true;
			prodId_txt.Text = "";
			DataSet dsProduct = SingletonFactory.BusinessManager.productGet(catId, subCatId);
			UIUtil.populate_ddl(productList_ddl, dsProduct, "PRODUCT_GET", 1, "Please Select Product");
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {
			this.catList_ddl.SelectedIndexChanged += new System.EventHandler(this.catList_ddl_SelectedIndexChanged);
			this.subCatList_ddl.SelectedIndexChanged += new System.EventHandler(this.subCatList_ddl_SelectedIndexChanged);
			this.productList_ddl.SelectedIndexChanged += new System.EventHandler(this.productList_ddl_SelectedIndexChanged);
			this.reset_btn.Click += new System.EventHandler(this.reset_btn_Click);
			this.manu_txt.TextChanged += new System.EventHandler(this.manu_txt_TextChanged);
			this.saleStart_btn.Click += new System.EventHandler(this.startSale_btn_Click);
			this.endSale_btn.Click += new System.EventHandler(this.endSale_btn_Click);
			this.calendar_cal.SelectionChanged += new System.EventHandler(this.calendar_cal_SelectionChanged);
			this.update_btn.Click += new System.EventHandler(this.update_btn_Click);
			this.load_btn.Click += new System.EventHandler(this.load_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Passing false to Response.Redirect does not end the request, so the subcategory load
		/// below still runs in this request.
		/// </summary>
		private void catList_ddl_SelectedIndexChanged(object sender, System.EventArgs e) {

			if (!UIUtil.checkDDL(catList_ddl.SelectedIndex)) {
				//redirect to the same page so the querystring cleans up and pass the zero value
				Response.Redirect("productUpdate.aspx",false);
			}
									
			// Only the subcategory list is refilled here; the product list keeps its items until a
			// subcategory is chosen.
			subCategoryLoad(Convert.ToInt32(catList_ddl.SelectedItem.Value));
		}

		private void subCatList_ddl_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (!UIUtil.checkDDL(subCatList_ddl.SelectedIndex)) {
				//redirect to the same page so the querystring cleans up and pass the zero value
				Response.Redirect("productUpdate.aspx",false);
			}
			// Products are filtered by the pair of category and subcategory values read from both
			// drop-downs.
			productLoad(Convert.ToInt32(catList_ddl.SelectedItem.Value), Convert.ToInt32(subCatList_ddl.SelectedItem.Value));
		}	

		#region Navigatin buttons handlers
		/// <summary>
		/// Writes the picked date into whichever sale field the last sale button named in
		/// BUTTON_CLICKED, then hides the calendar; only those buttons make the calendar visible
		/// and store that key.
		/// </summary>
		private void calendar_cal_SelectionChanged(object sender, System.EventArgs e) {
			SetFocus(endSale_btn);

			if (ViewState["BUTTON_CLICKED"].ToString().Equals("startSale_btn")) {

				// Both the visible text and the view-state date are updated, but only the
				// view-state date is saved.
				saleStart_txt.Text = calendar_cal.SelectedDate.ToString();
				saleStartDate = calendar_cal.SelectedDate;
			}
			else if (ViewState["BUTTON_CLICKED"].ToString().Equals("endSale_btn")) {
				saleEnd_txt.Text = calendar_cal.SelectedDate.ToString();
				saleEndDate = calendar_cal.SelectedDate;
			}

			calendar_cal.Visible = false;
		}

		/// <summary>
		/// Opens the calendar and records that it should set the start date; endSale_btn_Click does
		/// the same for the end date.
		/// </summary>
		private void startSale_btn_Click(object sender, System.EventArgs e) {
			calendar_cal.Visible = true;
			SetFocus(calendar_cal);
			ViewState.Add("BUTTON_CLICKED", "startSale_btn"); //used to control handle to start and end dates
		}

		private void endSale_btn_Click(object sender, System.EventArgs e) {
			calendar_cal.Visible = true;
			SetFocus(calendar_cal);
			ViewState.Add("BUTTON_CLICKED", "endSale_btn");
		}

		#endregion

		private void update_btn_Click(object sender, System.EventArgs e) {
			if (!verifyFields()) {
				return;
			}

			if (!UIUtil.checkDDL(catList_ddl.SelectedIndex) || !UIUtil.checkDDL(subCatList_ddl.SelectedIndex)) {
				// As with the drop-down handlers, passing false does not end the request, so the
				// rest of this method still runs.
				Response.Redirect("productUpdate.aspx", false);
			}

			//mount object to be update, starting from the registered
			Product prod = new Product(Convert.ToInt32(productId_lbl.Text), Convert.ToInt32(catId_lbl.Text), Convert.ToInt32(subCatId_lbl.Text),
				"sku", prodName_txt.Text, manu_txt.Text, editor_ctrl.Xhtml, float.Parse(price_txt.Text));

								
			//verify if image was uploaded
			if(fileUpload.PostedFile.FileName != "") {
				// The upload is saved to the product image directory, a thumbnail is made at the
				// configured height and width, the preview switches to that thumbnail, and the
				// returned name replaces PATH_PRODUCT_IMG.
				FileUtil fu = new FileUtil(this.Server);
				fileUploaded = fu.upload(fileUpload.PostedFile, SingletonFactory.ConfigReader.productImageDirGet());							
				ImageManipulation.thumbnailCreate(this.Server, SingletonFactory.ConfigReader.productImageDirGet(), fileUploaded, SingletonFactory.ConfigReader.thumbNailHeightGet(), SingletonFactory.ConfigReader.thumbNailWidthGet());
				image_img.ImageUrl = SingletonFactory.ConfigReader.productImageDirGet() + "/" + ImageManipulation.getThumbName(fileUploaded);				
				ViewState.Add("PATH_PRODUCT_IMG", fileUploaded);
			}
			else {
				// Without an upload, PATH_PRODUCT_IMG still holds the image of the product loaded
				// earlier, so that image is kept.
				fileUploaded = "";
			}

			prod.DateSuspended = UIUtil.writeDateSuspendedCheckBox(suspended_chb);

			if(active_chb.Checked) {
				prod.active = true;
			}  else {
				prod.active = false;
			}
			
			// Reads the image name either from the upload just done or from the product loaded
			// earlier.
			prod.image = ViewState["PATH_PRODUCT_IMG"].ToString();
			
			//sales
			if(salePrice_txt.Text.Equals("")) {
				prod.salePrice = ECommConstant.UNDEFINED_FLOAT;
			}  else {
				prod.salePrice = float.Parse(salePrice_txt.Text);
			}

			// The literal "sku" given to the constructor is replaced here by the entered value.
			prod.sku = sku_txt.Text;
			// Dates come from view state, so an untouched product keeps the dates it was loaded
			// with.
			prod.saleStart = saleStartDate;
			prod.saleEnds = saleEndDate;	

			//shipping rates
			if (ship0_txt.Enabled) {
				// Only enabled boxes are parsed, the same boxes verifyFields checked, and a
				// disabled box saves 0; a product loaded with ship1 = -1 whose option 1 is not
				// checked shows an empty disabled box and is saved with ship1 = 0.
				prod.ship0 = float.Parse(ship0_txt.Text);
			} else {
				prod.ship0 = 0;			
			}

			if (ship1_txt.Enabled) {
				prod.ship1 = float.Parse(ship1_txt.Text);
			} else {
				prod.ship1 = 0;			
			}

			if (ship2_txt.Enabled) {
				prod.ship2 = float.Parse(ship2_txt.Text);
			} else {
				prod.ship2 = 0;			
			}

			if (ship3_txt.Enabled) {
				prod.ship3 = float.Parse(ship3_txt.Text);
			} else {
				prod.ship3 = 0;			
			}
						
			prod = SingletonFactory.ServiceManager.productUpdate(prod);

			popupUtil.displayPopup(popup, "Product was updated.");
			// clearControls unlocks the drop-downs that populateFields locked, so another product
			// can be picked.
			clearControls();
			SingletonFactory.ProductStorage.dropAll();
			SingletonFactory.SubCatListingStorage.dropAll();
			
		}		

			/// <summary>
			/// Choosing a product stores its value as the product number and reloads the whole form
			/// for it; a failed check on the subcategory list queues a redirect instead.
			/// </summary>
			private void productList_ddl_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (!UIUtil.checkDDL(subCatList_ddl.SelectedIndex)) {
				//redirect to the same page so the querystring cleans up and pass the zero value
				Response.Redirect("productUpdate.aspx",false);
			} else {
				ViewState.Add("ID_PRODUCT", productList_ddl.SelectedItem.Value);
				updateControlsFromId();							
			}
		}

		#region "UTILS"
		/// <summary>
		/// Emits a script under the key "focus" that focuses the control by its client id;
		/// RegisterStartupScript keeps the first script per key, so only the first call in a
		/// request takes effect.
		/// </summary>
		private void SetFocus(System.Web.UI.Control ctrl) {
			string str = "<SCRIPT language=\"javascript\">document.getElementById('" + ctrl.ClientID + "').focus() </SCRIPT>";
			RegisterStartupScript("focus",str);
		}

		/// <summary>
		/// Acts only when the configured shipping method is 0; otherwise the boxes keep their
		/// markup state. Each option code 0 to 3 gets its label and rate, with -1 shown as an empty
		/// box, and stays enabled only if its code is among the checked options.
		/// </summary>
		private void populateShippingList(float ship0, float ship1, float ship2, float ship3) {

			ShippingTypes st = SingletonFactory.ConfigReader.shippingData();
			int shippingMethod = st.getShippingMethod();

			if (shippingMethod == 0) { //Rate Per Method
				Hashtable allOptions = st.getShippingNames();
				Hashtable optionsEnabled = st.getCheckedShipNames();

				// Names with codes outside 0 to 3 are ignored.
				foreach(DictionaryEntry entry in allOptions) {
					int code = (int) entry.Key;
					string option = entry.Value.ToString();

					if (code == 0) {
						ship0_lbl.Text = option;						
						ship0_lbl.Visible = true;
						ship0_txt.Visible = true;
						ship0_txt.Enabled = true;

						// For example ship0 = 4.5 shows "4.5", while -1 shows an empty box.
						ship0_txt.Text = ship0 != -1 ? ship0.ToString() : "";

						//check if option is set
						if (!optionsEnabled.ContainsKey(0)) {
							ship0_txt.Enabled = false;
						}
					}
			
					if (code == 1) {
						ship1_lbl.Text = option;						
						ship1_lbl.Visible = true;
						ship1_txt.Visible = true;
						ship1_txt.Enabled = true;							

						ship1_txt.Text = ship1 != -1 ? ship1.ToString() : "";

						if (!optionsEnabled.ContainsKey(1)) {
							ship1_txt.Enabled = false;
						}
					}

					if (code == 2) {
						ship2_lbl.Text = option;						
						ship2_lbl.Visible = true;
						ship2_txt.Visible = true;
						ship2_txt.Enabled = true;

						ship2_txt.Text = ship2 != -1 ? ship2.ToString() : "";

						if (!optionsEnabled.ContainsKey(2)) {
							ship2_txt.Enabled = false;
						}
					}

					if (code == 3) {
						ship3_lbl.Text = option;						
						ship3_lbl.Visible = true;
						ship3_txt.Visible = true;
						ship3_txt.Enabled = true;

						ship3_txt.Text = ship3 != -1 ? ship3.ToString() : "";
						
						if (!optionsEnabled.ContainsKey(3)) {
							ship3_txt.Enabled = false;
						}
					}				
				} //end foreach			
			}//end if
		}
		#endregion

		/// <summary>
		/// Registers each rule with dynaValidator, then runs Page.Validate so all rules are checked
		/// together, and returns Page.IsValid.
		/// </summary>
		private bool verifyFields() {

			UIValidation.dropDownListNoZeroSelectedItem(this.dynaValidator, this.catList_ddl.SelectedIndex, true, "Category name required.");
			UIValidation.dropDownListNoZeroSelectedItem(this.dynaValidator, this.subCatList_ddl.SelectedIndex, true, "Subcategory name required.");
			UIValidation.dropDownListNoZeroSelectedItem(this.dynaValidator, this.productList_ddl.SelectedIndex, true, "Product name required.");

			UIValidation.isRequired(this.dynaValidator, this.prodName_txt.Text, true, "Product name required.");
			UIValidation.isRequired(this.dynaValidator, this.sku_txt.Text, true, "SKU required.");
			UIValidation.isRequired(this.dynaValidator, this.manu_txt.Text, true, "Manufacturer name required");
			UIValidation.isRequired(this.dynaValidator, this.editor_ctrl.Xhtml, true, "Description required.");
			UIValidation.isRequired(this.dynaValidator, this.price_txt.Text, true, "Price required.");
			UIValidation.isFloat(this.dynaValidator, this.price_txt.Text, false, "Product price wrong format.");

			// Shipping boxes are validated only when enabled, matching the boxes update_btn_Click
			// parses; the messages number them from one, so ship0_txt is reported as Ship1.
			if (ship0_txt.Enabled) {
				UIValidation.isRequired(this.dynaValidator, this.ship0_txt.Text, true, "Value for Ship1 required");		
				UIValidation.isFloat(this.dynaValidator, this.ship0_txt.Text, false, "Ship1 format wrong.");
			}

			if (ship1_txt.Enabled) {
				UIValidation.isRequired(this.dynaValidator, this.ship1_txt.Text, true, "Value for Ship2 required");		
				UIValidation.isFloat(this.dynaValidator, this.ship1_txt.Text, false, "Ship2 format wrong.");
			}

			if (ship2_txt.Enabled) {
				UIValidation.isRequired(this.dynaValidator, this.ship2_txt.Text, true, "Value for Ship3 required");		
				UIValidation.isFloat(this.dynaValidator, this.ship2_txt.Text, false, "Ship3 format wrong.");
			}

			if (ship3_txt.Enabled) {
				UIValidation.isRequired(this.dynaValidator, this.ship3_txt.Text, true, "Value for Ship4 required");		
				UIValidation.isFloat(this.dynaValidator, this.ship3_txt.Text, false, "Ship4 format wrong.");
			}

			// The sale price is optional, so it is checked as a number only when something was
			// typed.
			if (this.salePrice_txt.Text != "") {
				UIValidation.isFloat(this.dynaValidator, this.salePrice_txt.Text, false, "Product sale price wrong format.");			
			}
			
			Page.Validate();

			if (Page.IsValid) {
			   return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Returns the page to the choose-a-product state: first category item selected,
		/// subcategory and product lists emptied, all three lists and the number box unlocked, and
		/// the fields and preview blanked.
		/// </summary>
		private void clearControls() {
			//empty drop down lists
			catList_ddl.SelectedIndex = 0;
			catList_ddl.Enabled = true;

			subCatList_ddl.Items.Clear();
			subCatList_ddl.Enabled = true;
				
			productList_ddl.Items.Clear();
			productList_ddl.Enabled = true;

			//empty products
			prodId_txt.Text = "";
			editor_ctrl.Text = "";
			active_chb.Checked = false;
			prodName_txt.Text = "";
			sku_txt.Text = "";
			manu_txt.Text = "";
			price_txt.Text = "";
			fileUpload = null;
			sku_txt.Text = null;
			ship0_txt.Text = "";
			ship1_txt.Text = "";
			ship2_txt.Text = "";
			ship3_txt.Text = "";
			salePrice_txt.Text = "";
			saleStart_txt.Text = "";
			saleEnd_txt.Text = "";
			prodName_txt.Text = "";
			image_img.ImageUrl = "";
			
			prodId_txt.ReadOnly = false;
		}

		#region Buttons
		private void reset_btn_Click(object sender, System.EventArgs e) {
			clearControls();
		}

		private void manu_txt_TextChanged(object sender, System.EventArgs e) {
		
		}

		/// <summary>
		/// The number box is locked while loading and unlocked again if validation fails, so the
		/// user can correct it.
		/// </summary>
		private void load_btn_Click(object sender, System.EventArgs e) {

			message_lbl.Text = "";

			prodId_txt.ReadOnly = true;

			if (!verifyLoadModule()) {
				prodId_txt.ReadOnly = false;
				return;
			}

			// int.Parse runs only after verifyLoadModule accepted the text as a positive integer.
			int prodId = int.Parse(prodId_txt.Text);
			ViewState.Add("ID_PRODUCT", prodId);
			updateControlsFromId();
		}

		private bool verifyLoadModule() {
			UIValidation.IsPositiveInteger(this.dynaValidator, this.prodId_txt.Text, true, "Product number required.");

			Page.Validate();

			if (Page.IsValid) {
			   return true;
			} else {
				return false;
			}
		}
		private void set_btn_Click(object sender, System.EventArgs e) {
			clearControls();
		}
		#endregion
	}
}
