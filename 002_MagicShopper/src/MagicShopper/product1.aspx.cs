namespace MagicShopper
{
    using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi.Builder;
	using com.dravirio.ECommerceApi.Constants;
	using com.dravirio.ECommerceWebApi.Util;
	using Maverick.Crazy.Web.Controls;
	using com.dravirio.ECommerceApi.ECommException;
	using System.Diagnostics;
	using log4net;

	/// <summary>
	///		Summary description for product1.
	/// </summary>
	public class product1 : com.dravirio.ui.error.ErrorHandler
	{
		#region variables
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Product prod;
		protected System.Web.UI.WebControls.Label name_lbl;
		protected System.Web.UI.WebControls.Image prodImg;
		protected System.Web.UI.WebControls.ImageButton enlarge_btn;
		protected System.Web.UI.WebControls.TextBox qty_txt;
		protected System.Web.UI.WebControls.ImageButton add_btn;
		protected System.Web.UI.WebControls.Label manu_lbl;
		protected System.Web.UI.WebControls.Label desc_lbl;
		protected DynaValidator dynaValidator;
		protected System.Web.UI.WebControls.Label salePrice_lbl;
		protected System.Web.UI.WebControls.Label price_lbl;
		protected System.Web.UI.WebControls.Label outStock_lbl;
		private String id;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Setup runs on the first request only. Postbacks read the product id and image back
			// from ViewState, because prod is not kept between requests.
			if (!Page.IsPostBack)
			{
				// Clean up session.
				MagicShopper.utility.SessionManager.sessionGarbageCollect();

				if (Request.QueryString.Get("id") != null)
				{
					id = Request.QueryString.Get("id");
					// Save product Id on the ViewState.
					ViewState.Add("ID_PRODUCT", id);
					prod = SingletonFactory.ServiceManager.productLookup(Int32.Parse(id));
					if (prod == null)
					{
						throw new ProductNotFoundException("Product not found");
					}

					// Save image on the viewstate.
					ViewState.Add("PRODUCT_IMAGE", prod.image);
					populateFields(prod);

					// Auto add product to the shopcart.
					String autoAdd = Request.QueryString.Get("autoAdd");
					// Any autoAdd value, even an empty one, adds one unit at once.
					if (autoAdd != null)
					{
						qty_txt.Text = "1";
						// The handler is called directly with null arguments, which it does not
						// read; it still validates the quantity and redirects to the cart.
						this.add_btn_Click(null, null);
					}
				}
			}
		}

		private void populateFields(Product prod)
		{
			prodImg.ImageUrl = prod.getThumbNailFullPath();
			name_lbl.Text = prod.name;
			price_lbl.Text = MagicShopper.utility.CultureInfoUtil.toCurrencyFormat(prod.price);
			// The sale starts on saleStart inclusive and ends before saleEnds. For example, a sale
			// ending on the 10th shows no sale price on the 10th.
			if((prod.saleStart <= DateTime.Today) && (prod.saleEnds > DateTime.Today))
			{
				salePrice_lbl.Text = MagicShopper.utility.CultureInfoUtil.toCurrencyFormat(prod.salePrice);
				price_lbl.CssClass = "productSaleOldPrice";
			}
			manu_lbl.Text = prod.manufacturer;
			desc_lbl.Text = prod.description;
			// Verify if the product is available.
			if(!prod.active)
			{
				add_btn.Enabled = false;
				outStock_lbl.Visible = true;
				qty_txt.Enabled = false;
			}
			else
			{
				add_btn.Enabled = true;
				outStock_lbl.Visible = false;
				qty_txt.Enabled = true;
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
			this.enlarge_btn.Click += new System.Web.UI.ImageClickEventHandler(this.enlarge_btn_Click);
			this.add_btn.Click += new System.Web.UI.ImageClickEventHandler(this.add_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void add_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Verify the quantity field.
			if(!verifyFields())
			{
				return;
			}

			// Add selected product to the shoppping cart.
			com.dravirio.ECommerceApi.ServiceManager sm = SingletonFactory.ServiceManager;
			com.dravirio.ECommerceBusinessApi.BusinessManager bm = SingletonFactory.BusinessManager;
			object currentSC_id = MagicShopper.utility.SessionManager.get(ECommConstant.CURRENTSHOPCART);
			object shopper_id = MagicShopper.utility.SessionManager.get(ECommConstant.CURRENTSHOPPER);
			// Make an unknown shopper if return null.
			int shopperId = UIConstants.UNLOGGED_SHOPPER;
			if(shopper_id != null)
			{
				shopperId = Convert.ToInt32(shopper_id);
			}
			ShopCart shopCart = null;
			int shopCartId = com.dravirio.ECommerceApi.Constants.ECommConstant.UNDEFINED_INT;
			// The first add creates a cart and stores its id in the session; later adds reuse that
			// cart.
			if (currentSC_id == null) 
			{
				// Create shopping cart id.
				shopCart = new ShopCart(shopperId);
				shopCart = sm.shopCartCreate(shopCart);
				// Save the shopping cart id.
				MagicShopper.utility.SessionManager.add (ECommConstant.CURRENTSHOPCART, shopCart.id, false);
				shopCartId = shopCart.id;
			}
			else
			{
				shopCartId = Int32.Parse(currentSC_id.ToString());
				shopCart = SingletonFactory.ServiceManager.shopCartLookup(shopCartId);
			}

			// Prepare the shopping cart.
			int prodId = Int32.Parse(ViewState["ID_PRODUCT"].ToString());
			prod = sm.productLookup(prodId);
			// qty_txt has passed the numeric check in verifyFields at this point.
			ShoppingCartItem scItem = new ShoppingCartItem(shopCart.id, prodId, prod.sku, name_lbl.Text, prod.finalPrice, Int32.Parse(qty_txt.Text));
			scItem = bm.shopCartAddItem(scItem);
			// Passing false ends the request without a ThreadAbortException; the rest of the page
			// lifecycle still runs.
			Response.Redirect("shopcart.aspx", false);
		}

		private bool verifyFields()
		{
			UIValidation.IsRequiredNumeric(dynaValidator, qty_txt.Text, true, qty_txt, "Quantity required", "Quantity must be numeric.");
			// Page.IsValid is only meaningful after Page.Validate has run.
			Page.Validate();
			if(Page.IsValid)
			{
				return true;
			}
			return false;
		}


		/// <summary>
		/// Event handler for the enlarge_btn button. It will open a popup window with the
		/// image passed in the Imagepath string.
		/// </summary>
		private void enlarge_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Verify that we are not passing an empty string as the path to the image.
			String img = null;
			// Making sure we are pulling out the img from the viewstate only if it is not null.
			if(ViewState["PRODUCT_IMAGE"] != null)
			{
				img = (String)ViewState["PRODUCT_IMAGE"];
			}
			// An empty or missing image opens no popup.
			if ( img == null || img.Length == 0 ) return;

			// Get product image directory from the config file and fire the JS Popup window function.
			String productImageDir = SingletonFactory.ConfigReader.productImageDirGet();
			String popJS = MagicShopper.utility.UIRuntimeJS.popupPage;
			// @0 and @1 in the popup script are replaced by the target page and its query.
			popJS = popJS.Replace("@0", "image.aspx");
			popJS = popJS.Replace("@1", "page=" + productImageDir + "/" + img);
			// A second script registered under the same key "js" in one request is ignored.
			Page.RegisterStartupScript("js", popJS);

			SingletonFactory.Logger.Debug("Popup Created.");
		}
	}
}
