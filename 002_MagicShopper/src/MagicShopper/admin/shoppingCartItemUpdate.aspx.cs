/*
 * Admin page that looks up a single shopping cart item and saves it back with a changed suspended
 * state. The item id comes from the id query string on first load, which also locks the search
 * controls, or from the search button. The id is kept in view state under ID_SHOPPINGRCARTITEM for
 * the update. Loading fills read-only fields and links to the item's cart and product pages.
 * Updating validates all fields, rebuilds the item from them, sends it to the service manager and
 * clears the form.
 */
namespace MagicShopper.admin
{
    using System;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using com.dravirio.ECommerceApi.Basic;
    using com.dravirio.ECommerceApi.Builder;
    using com.dravirio.ECommerceWebApi.Util;
    using com.dravirio.ui.error;

    /// <summary>
    ///		Summary description for shoppingCartItemUpdate.
    /// </summary>
    public class shoppingCartItemUpdate : AdminErrorHandler
    {
        protected System.Web.UI.WebControls.TextBox insertID_txt;
        protected System.Web.UI.WebControls.Button search_btn;
        protected System.Web.UI.WebControls.Label dateCreated_lbl;
        protected System.Web.UI.WebControls.Label dateDeleted_lbl;
        protected System.Web.UI.WebControls.TextBox shopCartId_txt;
        protected System.Web.UI.WebControls.TextBox shopCartItemPrice_txt;
        protected System.Web.UI.WebControls.TextBox prodName_txt;
        protected System.Web.UI.WebControls.TextBox quantity_txt;
        protected System.Web.UI.WebControls.CheckBox suspended_chb;
        protected System.Web.UI.WebControls.Button update_btn;

        /// <summary>
        /// Lives only for the current request; the update relies on the view state copy instead.
        /// </summary>
        private string id;
        protected System.Web.UI.WebControls.TextBox prodId_txt;
        protected EeekSoft.Web.PopupWin popup;
        protected System.Web.UI.WebControls.Label message_lbl;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
        protected System.Web.UI.WebControls.HyperLink ShopCart_link;
        protected System.Web.UI.WebControls.HyperLink product_link;
        protected System.Web.UI.WebControls.TextBox sku_txt;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
        protected System.Web.UI.WebControls.Label hidden_lbl;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
            utility.AdminContext.checkIfValidUser( (int)AbstractPrimaryObject.ADMIN_INT, Response, Session, "shoppingCartItemUpdate" );
            if( !this.Page.IsPostBack )
            {	
                
                utility.SessionManager.sessionGarbageCollect();

				if( Request.QueryString.Get( "id" ) != null )
				{
					id = Request.QueryString.Get( "id" );
					// The id is also stored in session under the same key as an int.
					// Convert.ToInt32 throws a FormatException on non-numeric text before the view
					// state copy is made.
					utility.SessionManager.add( "ID_SHOPPINGRCARTITEM", Convert.ToInt32( id ), true );
					this.ViewState.Add( "ID_SHOPPINGRCARTITEM", id );
					updateControlsFromId(int.Parse(id));
                    // Opening the page for a specific item disables searching, so the item shown
                    // stays the one from the query string.
                    this.insertID_txt.Enabled = false;
                    this.search_btn.Enabled = false;
                }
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
            this.search_btn.Click += new System.EventHandler(this.search_btn_Click);
            this.update_btn.Click += new System.EventHandler(this.update_btn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        private void search_btn_Click(object sender, System.EventArgs e)
        {	
            if( !verifySearchModule() )
            {
                return;
            }

            // The typed number replaces any earlier view state id before the item is loaded, so a
            // later update targets this item. It is stored as text and converted back on the next
            // line.
            this.ViewState.Add( "ID_SHOPPINGRCARTITEM", insertID_txt.Text );
            message_lbl.Text = "";

            updateControlsFromId(Convert.ToInt32( this.ViewState[ "ID_SHOPPINGRCARTITEM" ].ToString() ) );
  
        }

        /// <summary>
        /// A null lookup shows a message and empties the fields, but the view state id still holds
        /// the number that was searched.
        /// </summary>
        private void updateControlsFromId( int id )
        {
            ShoppingCartItem sci = SingletonFactory.ServiceManager.shoppingCartItemLookup( id );

            if( sci == null )
            {
                message_lbl.Text = "Shopping Cart Item does not exist!";
                clearControls();
                return;
            }

            populateFields( sci.id, 
                sci.shopCartId, 
                sci.prodId, 
                sci.Price, 
                sci.ProductName, 
                sci.prodSku, 
                sci.Qty, 
                sci.DateSuspended,
                sci.DateCreated,
                sci.DateDeleted );
        }

        /// <summary>
        /// Besides copying values, builds links to the admin pages of the parent cart and the
        /// product; for example, cart 7 gives shoppingCartUpdate.aspx?id=7.
        /// </summary>
        private void populateFields( int id, int shopCartId, int prodId, float price, string prodName, string sku, int qty, DateTime suspendedDate, DateTime dateCreated, DateTime dateDeleted )
        {
            this.insertID_txt.Text = id.ToString();
            this.shopCartId_txt.Text = shopCartId.ToString();
            this.ShopCart_link.NavigateUrl = "shoppingCartUpdate.aspx?id=" + shopCartId.ToString();
            this.prodId_txt.Text = prodId.ToString();
            this.product_link.NavigateUrl = "productUpdate.aspx?id=" + prodId.ToString();
            this.shopCartItemPrice_txt.Text = price.ToString();
            this.prodName_txt.Text = prodName;
            this.sku_txt.Text = sku;
            this.quantity_txt.Text = qty.ToString();
            
            com.dravirio.ECommerceWebApi.Util.UIUtil.readDateSuspendedCheckBox( this.suspended_chb, suspendedDate );

            // Runs after the values are written and locks them for display. Only the checkbox and
            // insertID_txt stay editable.
            disableControls();
            this.dateCreated_lbl.Text = com.dravirio.ECommerceWebApi.Util.UIUtil.checkDate( dateCreated );
            this.dateDeleted_lbl.Text = com.dravirio.ECommerceWebApi.Util.UIUtil.checkDate( dateDeleted );
        }
        /// <summary>
        /// Makes the six item value boxes read-only. The search box and the suspended checkbox are
        /// not touched.
        /// </summary>
        private void disableControls()
        {
            this.prodId_txt.ReadOnly = true;
            this.shopCartId_txt.ReadOnly = true;
            this.shopCartItemPrice_txt.ReadOnly = true;
            this.prodName_txt.ReadOnly = true;
            this.quantity_txt.ReadOnly = true;
            this.sku_txt.ReadOnly = true;


        }
        /// <summary>
        /// Resets the item fields but not insertID_txt; update_btn_Click empties that box
        /// separately after clearing.
        /// </summary>
        private void clearControls()
        {
            this.shopCartId_txt.Text = "";
            this.prodId_txt.Text = "";
            this.shopCartItemPrice_txt.Text = "";
            this.prodName_txt.Text = "";
            this.quantity_txt.Text = "";
            suspended_chb.Checked = false;
            this.dateCreated_lbl.Text = "";
            this.dateDeleted_lbl.Text = "";
            this.sku_txt.Text = "";
        }
        /// <summary>
        /// Rebuilds the item from the view state id and the displayed values, saves it, shows a
        /// popup and clears the form.
        /// </summary>
        private void update_btn_Click(object sender, System.EventArgs e)
        {
            if( !verifyFields() )
            {
                return;
            }

            // The ?? falls back to the typed number only when no id has been put in view state.
            // The constructor takes sku before price and name before quantity, which is a
            // different order from populateFields.
            ShoppingCartItem newSCI = new ShoppingCartItem(Convert.ToInt32(((string)this.ViewState["ID_SHOPPINGRCARTITEM"] ?? insertID_txt.Text)),
                                                Convert.ToInt32( shopCartId_txt.Text ),
                                                Convert.ToInt32( prodId_txt.Text ),
                                                sku_txt.Text,
                                                float.Parse( shopCartItemPrice_txt.Text ),
                                                prodName_txt.Text,
                                                Convert.ToInt32( quantity_txt.Text ) );
            // The suspended date is taken from the checkbox, not from the loaded item.
            newSCI.DateSuspended = com.dravirio.ECommerceWebApi.Util.UIUtil.writeDateSuspendedCheckBox( suspended_chb );

            // The returned item is not shown; the form is cleared right after the popup.
            newSCI = SingletonFactory.ServiceManager.shoppingCartItemUpdate(newSCI);
            com.dravirio.ECommerceWebApi.Util.popupUtil.displayPopup( popup, "Update Performed" );
          
            
            clearControls();	
            
            this.insertID_txt.Text = "";
        }
        /// <summary>
        /// Every check is handed to dynaValidator before Page.Validate. While IsValid is false,
        /// none of the Convert or Parse calls in update_btn_Click run.
        /// </summary>
        private bool verifyFields()
        {
            UIValidation.isRequired( dynaValidator, insertID_txt.Text, true, "Shopping cart item id required" );
            UIValidation.IsPositiveInteger( dynaValidator, shopCartId_txt.Text, true, "Shopping cart number required." );
            UIValidation.IsPositiveInteger( dynaValidator, prodId_txt.Text, true, "Product number required." );
            UIValidation.isRequired( dynaValidator, shopCartItemPrice_txt.Text, true, "Shopping cart item price required." );
            UIValidation.isFloat( dynaValidator, shopCartItemPrice_txt.Text, false, "Product price wrong format." );
            UIValidation.isRequired( dynaValidator, prodName_txt.Text, true, "Product name required." );
            UIValidation.isRequired( dynaValidator, sku_txt.Text, true, "SKU required." );
            UIValidation.IsPositiveInteger( dynaValidator, quantity_txt.Text, true, "Quantity required" );

            this.Page.Validate();

            if( !this.Page.IsValid  )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the typed id is checked for a search.
        /// </summary>
        private bool verifySearchModule()
        {
            UIValidation.IsPositiveInteger( dynaValidator, insertID_txt.Text, true, "Shopping cart number required." );
            this.Page.Validate();

            if( !this.Page.IsValid  )
            {
                return false;
            }
            return true;
        }
    }
}
