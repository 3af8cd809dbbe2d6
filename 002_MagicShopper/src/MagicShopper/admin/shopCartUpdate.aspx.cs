/*
 * Admin page that looks up a shopping cart by number, shows its values read-only and saves the
 * cart back with its suspended state. The cart id comes either from the id query string on first
 * load, which also locks the search box and button, or from the search button. In both cases the
 * id is saved in view state under ID_SHOPPINGRCART, and update_btn_Click reads it from there
 * rather than from the text box. After an update the form is cleared and searching is enabled
 * again.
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
    ///		Summary description for shopCartUpdate.
    /// </summary>
    public class shopCartUpdate : AdminErrorHandler
    {

        protected System.Web.UI.WebControls.CheckBox suspended_chb;
        protected System.Web.UI.WebControls.Label dateCreated_lbl;
        protected System.Web.UI.WebControls.Label dateDeleted_lbl;
        protected System.Web.UI.WebControls.Button update_btn;
        protected System.Web.UI.WebControls.TextBox shopperId_txt;
        protected System.Web.UI.WebControls.TextBox qty_txt;
        protected System.Web.UI.WebControls.TextBox subtotal_txt;
        protected System.Web.UI.WebControls.TextBox total_txt;
        protected System.Web.UI.WebControls.TextBox shippingCosts_txt;
        protected System.Web.UI.WebControls.TextBox tax_txt;
        protected System.Web.UI.WebControls.TextBox insertID_txt;
        protected System.Web.UI.WebControls.Button search_btn;

        /// <summary>
        /// Holds the id only for the current request; the copy that survives postbacks is the one
        /// in view state.
        /// </summary>
        private string id;
        protected EeekSoft.Web.PopupWin popup;
        protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
        protected System.Web.UI.WebControls.HyperLink shopper_link;
        protected System.Web.UI.WebControls.Label message_lbl;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
        protected System.Web.UI.WebControls.TextBox shippingType_txt;
        protected System.Web.UI.WebControls.Label hidden_lbl;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
            utility.AdminContext.checkIfValidUser( (int)AbstractPrimaryObject.ADMIN_INT, Response, Session, "shoppingCartUpdate" );
            // The query string is read only on the first request. Postbacks keep control values
            // through view state.
            if( !this.Page.IsPostBack )
            {
                
                utility.SessionManager.sessionGarbageCollect();

				if( Request.QueryString.Get( "id" ) != null )
				{
					id = Request.QueryString.Get( "id" );
					// The raw string goes into view state before it is parsed, so a non-numeric id
					// is stored first and then int.Parse throws a FormatException.
					this.ViewState.Add( "ID_SHOPPINGRCART", id );
					updateControlsFromId(int.Parse(id));
                    // Opening the page for a specific cart disables searching, so the cart shown
                    // stays the one named in the query string.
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
            this.total_txt.TextChanged += new System.EventHandler(this.total_txt_TextChanged);
            this.update_btn.Click += new System.EventHandler(this.update_btn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
        /// <summary>
        /// Fetches the cart through the service manager. A null result shows a message and empties
        /// the fields; otherwise every shown field is filled from the cart.
        /// </summary>
        private void updateControlsFromId( int id )
        {   
            ShopCart shopCart = SingletonFactory.ServiceManager.shopCartLookup( id );
            if( shopCart == null )
            {
                message_lbl.Text = "Shopping Cart does not exist!";
				clearControls();
                return;
            }

            populateFields( shopCart.id, 
							shopCart.shopperId, 
                            shopCart.Qty,
                            shopCart.Subtotal,
                            shopCart.Total,
                            shopCart.Shipping,
                            shopCart.Tax,
                            shopCart.DateSuspended,
                            shopCart.DateCreated,
                            shopCart.DateDeleted );
        }

        /// <summary>
        /// Copies the cart's values into the controls and then makes the value boxes read-only.
        /// This leaves the suspended checkbox as the only cart value the user changes before an
        /// update.
        /// </summary>
        private void populateFields( int id, 
									 int shopperId, 
                                     int qty,
                                     float subtotal,
                                     float total,
                                     float shippingCosts,
                                     float tax,
									 DateTime suspendedDate,
                                     DateTime dateCreated,
                                     DateTime dateDeleted)
        {	
			UIUtil.readDateSuspendedCheckBox( suspended_chb, suspendedDate );
            this.insertID_txt.Text = id.ToString();
            this.shopperId_txt.Text = shopperId.ToString();
            // Links to the owning shopper's edit page; for example, shopper 42 gives
            // shopperUpdate.aspx?id=42.
            this.shopper_link.NavigateUrl = "shopperUpdate.aspx?id=" + shopperId.ToString();
            this.qty_txt.Text = qty.ToString();
            // Float values are formatted with the current culture, which is the same culture
            // float.Parse uses when update_btn_Click reads them back.
            this.subtotal_txt.Text = subtotal.ToString();
            this.total_txt.Text = total.ToString();
            this.shippingCosts_txt.Text = shippingCosts.ToString();
            this.tax_txt.Text = tax.ToString();
            this.dateCreated_lbl.Text = UIUtil.checkDate( dateCreated );
            this.dateDeleted_lbl.Text = UIUtil.checkDate( dateDeleted );
			
			disableControls();
        }


        /// <summary>
        /// Validates the typed cart number, records it in view state (StateBag.Add replaces any
        /// earlier id), clears the old message and loads the cart.
        /// </summary>
        private void search_btn_Click(object sender, System.EventArgs e)
        {	
            if( !verifySearchModule() )
            {
                return;
            }

			id = this.insertID_txt.Text;
			this.ViewState.Add( "ID_SHOPPINGRCART", id );
			message_lbl.Text = "";
		            
			updateControlsFromId(int.Parse(id.ToString()));
            
        }

        /// <summary>
        /// Rebuilds the cart from the view state id and the current text box values, sends it to
        /// shopCartUpdate, then resets the form and shows a popup.
        /// </summary>
        private void update_btn_Click(object sender, System.EventArgs e)
        {
            if( !verifyFields() )
            {
                return;
            }
                      
            // The id is that of the cart last loaded by search or by query string. If neither has
            // run, the cast yields null and Int32.Parse throws an ArgumentNullException. The
            // seventh argument is the literal 0, not a form value.
            ShopCart newShopCart = new ShopCart( Int32.Parse( ((string)this.ViewState[ "ID_SHOPPINGRCART" ]) ),
												int.Parse( this.shopperId_txt.Text ),
                                                Int32.Parse( qty_txt.Text ),
                                                float.Parse( subtotal_txt.Text ),
                                                float.Parse( total_txt.Text ),
                                                float.Parse( shippingCosts_txt.Text ),
                                                0,
                                                float.Parse( tax_txt.Text ) );

            // The suspended date is taken from the checkbox, not from the loaded cart.
            newShopCart.DateSuspended = UIUtil.writeDateSuspendedCheckBox( suspended_chb );

            // The returned cart is not displayed; the form is cleared instead.
            newShopCart = SingletonFactory.ServiceManager.shopCartUpdate( newShopCart );
                              
            this.insertID_txt.Text = "";
            // Enables search again, undoing the lock that was set when the page opened with an id.
            this.insertID_txt.Enabled = true;
            this.search_btn.Enabled = true;

             clearControls();

            popupUtil.displayPopup( popup, "Update performed."  );
        }   

        /// <summary>
        /// Locks every value box but leaves insertID_txt editable for the next search.
        /// </summary>
        private void disableControls()
        {
            this.shopperId_txt.ReadOnly = true;
            this.qty_txt.ReadOnly = true;
            this.subtotal_txt.ReadOnly = true;
            this.total_txt.ReadOnly = true;
            this.shippingCosts_txt.ReadOnly = true;
            this.tax_txt.ReadOnly = true;
            this.shippingType_txt.ReadOnly = true;

            
        }
        /// <summary>
        /// Empties the values and unticks the checkbox, but leaves insertID_txt and the view state
        /// id unchanged; update_btn_Click clears insertID_txt itself.
        /// </summary>
        private void clearControls()
        {
            this.shopperId_txt.Text = "";
            this.qty_txt.Text = "";
            this.subtotal_txt.Text = "";
            this.total_txt.Text = "";
            this.shippingCosts_txt.Text = "";
            this.shippingType_txt.Text = "";
            this.tax_txt.Text = "";
            this.dateCreated_lbl.Text = "";
            this.dateDeleted_lbl.Text = "";
            this.suspended_chb.Checked = false;
        }

        /// <summary>
        /// Each check is handed to dynaValidator before Page.Validate. A false result stops
        /// update_btn_Click before any Parse call runs.
        /// </summary>
        private bool verifyFields()
        {            
            UIValidation.IsPositiveInteger( dynaValidator, insertID_txt.Text, true, "Shopping cart number required." );
            UIValidation.IsPositiveInteger( dynaValidator, shopperId_txt.Text, true, "Shopper Number required" );
            UIValidation.IsPositiveInteger( dynaValidator, qty_txt.Text, true, "Quantity required" );
            UIValidation.isRequired( dynaValidator, subtotal_txt.Text, true, "Subtotal price required.");
            UIValidation.isFloat( dynaValidator, subtotal_txt.Text, false, "Subtotal format wrong." );
            UIValidation.isRequired( dynaValidator, total_txt.Text, true, "Total price required." );
            UIValidation.isFloat( dynaValidator, total_txt.Text, false, "Total format wrong." );
            UIValidation.isRequired( dynaValidator, shippingCosts_txt.Text, true, "Shipping costs required." );
            UIValidation.isRequired( dynaValidator, tax_txt.Text, true, "Tax required." );
            UIValidation.isFloat( dynaValidator, tax_txt.Text, false, "Tax format wrong" );
            this.Page.Validate();

            if( !this.Page.IsValid  )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the cart number is checked for a search.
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

        private void total_txt_TextChanged(object sender, System.EventArgs e)
        {
        
        }
    }
}
