using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using MagicShopper.objects;
using com.dravirio.ui.error;

namespace MagicShopper
{
	/// <summary>
	/// Summary description for shopcart.
	/// </summary>
	public class shopcart : ErrorHandler
	{
    #region UIComponents  
    protected System.Web.UI.WebControls.DataGrid itemList_dg;
    protected System.Web.UI.WebControls.ImageButton update_btn;
    protected System.Web.UI.WebControls.Label subTotal_lbl;
    protected System.Web.UI.WebControls.Label total_lbl;
    protected System.Web.UI.WebControls.ImageButton edit;
    protected System.Web.UI.WebControls.ImageButton checkout_btn;
    protected System.Web.UI.WebControls.DropDownList ship_ddl;
    protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
    protected System.Web.UI.WebControls.Label shipping_lbl;
    protected System.Web.UI.WebControls.Label emptyCart_lbl;
    protected System.Web.UI.WebControls.ImageButton continueShopping_btn;
    #endregion
    #region Page Events 
    /*
		 * Page load 
		 * 
		 *1. Checks whether the user has any shopping cart 
		 *		a. If the shopping cart exists, display all the items. 
		 **/
    private void Page_Load(object sender, System.EventArgs e)
		{
      //Get the shopping cart for the user

      if (!Page.IsPostBack)
      {
        //Used to clean the sesion objects
        utility.SessionManager.sessionGarbageCollect();
        BusinessManager manager = SingletonFactory.BusinessManager;

        // The session holds the cart id. It is parsed from its string form here and converted with
        // Convert.ToInt32 in updateShoppingCart.
        Object shoppingCartObj = utility.SessionManager.get(ECommConstant.CURRENTSHOPCART);
        ShopCart shopCart = null;
        ShoppingCartItem[] items = null;

        //Check if there is an items in the shopping cart or cookie, if not check in the DB
        if (shoppingCartObj != null)
        {
          int shopCartId = int.Parse(shoppingCartObj.ToString());
          items = manager.shoppingCartGetAllItems(shopCartId);

          // An empty cart shows the empty message with buttons disabled, and nothing is bound.
          if (items.Length == 0)
          {
            //Cart is empty
            this.disableButtons();
            return;
          }
          if( (items != null) &&(items.Length > 0) )
          {            
            itemList_dg.DataSource = items;
            itemList_dg.DataBind();
       
            //Update the shopping cart summary
            shopCart = manager.shopCartSummaryUpdate(shopCartId, items);
        
            populateFields(shopCart);
          }
        }
        else
        {
          this.disableButtons();
        }        
      }
		}
    #endregion Page Events
    #region web form designer code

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
      this.itemList_dg.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.itemList_dg_ItemCommand);
      this.itemList_dg.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.itemList_dg_ItemDataBound);
      this.update_btn.Click += new System.Web.UI.ImageClickEventHandler(this.update_btn_Click);
      this.continueShopping_btn.Click += new System.Web.UI.ImageClickEventHandler(this.continueShopping_btn_Click);
      this.checkout_btn.Click += new System.Web.UI.ImageClickEventHandler(this.checkout_btn_Click);
      this.Load += new System.EventHandler(this.Page_Load);

    }
		#endregion
    #region Event Handlers
    /*
		 * Event Handler (DataGrid -  item commander)
		 * 
		 * In a shopping cart view - performs the remove operation if the remove item button has been clicked.
		 * 
		 * */

    private void itemList_dg_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
									
      // Removal reuses the update path: this row's quantity is set to 0 and then every row is
      // submitted.
      if (e.CommandName == "delete")
      {
        if ( (e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.Item) )
        {
          // These cell and control indexes must match the grid template. Cell 0 holds the item id
          // label, 2 the quantity box, 3 the price and 4 the line total, each at control index 1.
          TextBox qty = (TextBox)e.Item.Cells[2].Controls[1];
          qty.Text = "0"; //Put to Zero which is nothing
                          //but remove the item from the shopping cart.
          updateShoppingCart(); 
        } 
      }
    }
 

   private void itemList_dg_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
      if ( (e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.Item) )
      {
        Label totalLbl = (Label)e.Item.Cells[4].Controls[1];
        // Quantity and price are parsed from the bound text and throw on non-numeric text.
        // Example: 3 × 4.50 gives a line total of 13.50.
        int quantity = int.Parse(((TextBox)e.Item.Cells[2].Controls[1]).Text);
        float price = float.Parse(((TextBox)e.Item.Cells[3].Controls[1]).Text);
        float subTotal = quantity * price;
        totalLbl.Text = utility.CultureInfoUtil.toCurrencyFormat(subTotal);
      }
    }
    #endregion Event Handlers
    #region Action

    /*
		 * updateShoppingCart (from Action)
		 * 
		 * 
		 * 1. Iterate through the each "Data grid item" - in this shopping cart 
		 *    view page and collect shoppingcart item id, quantity.
		 * 2. Call business manager's shoppingCartItemUpdate to update the shopping 
		 *    cart item which will also incorporate the changes of quantity in the 
		 *    shopping cart items table.
		 * 3. update of the shopping cart summary in the business manager will update
		 *    the price of the items from the latest price, if the update to price 
		 *    were to take place. 
		 * 4. Rebind the shopping cart items to get a new list of items.
		 * 
		 * @return void
		 * 
		 * @param  none
		 * */     
    private void updateShoppingCart()
    {
      // The table maps item id to quantity. Add throws if the same item id appears twice.
      Hashtable itemHashtable = new Hashtable();

      foreach(DataGridItem item in itemList_dg.Items)
      {
        String itemId = ((Label)item.Cells[0].Controls[1]).Text; 
        String quantity = ((TextBox)item.Cells[2].Controls[1]).Text; 
        itemHashtable.Add( int.Parse(itemId), int.Parse(quantity)); 
      }

      BusinessManager manager = SingletonFactory.BusinessManager;

      //Update shoppingcar items 
      manager.shoppingCartItemsUpdate(itemHashtable);

      ServiceManager sm = SingletonFactory.ServiceManager;
      Object shoppingCartObj = utility.SessionManager.get(ECommConstant.CURRENTSHOPCART);
      if (shoppingCartObj != null)
      {
        int shopCartId = Convert.ToInt32(shoppingCartObj); 
        ShopCart sc = sm.shopCartLookup(shopCartId);
        // The cart is written back only when the selected value differs from "ship" plus the
        // stored type. Only the values "0" to "3" change shipType.
        if (!("ship" + sc.shipType).Equals(ship_ddl.SelectedItem.Value))
        {
          if (ship_ddl.SelectedItem.Value.Equals("0"))
          {
            sc.shipType = 0;
          }

          if (ship_ddl.SelectedItem.Value.Equals("1"))
          {
            sc.shipType = 1;
          }

          if (ship_ddl.SelectedItem.Value.Equals("2"))
          {
            sc.shipType = 2;
          }

          if (ship_ddl.SelectedItem.Value.Equals("3"))
          {
            sc.shipType = 3;
          }

          sc = sm.shopCartUpdate(sc);

       }
      }

      // Redirecting to this same page makes it a fresh first request, so Page_Load rebinds the
      // items and recomputes the totals.
      Response.Redirect("shopcart.aspx", false );   
    }

    #endregion Action
    #region updateUISections

    private void update_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
					updateShoppingCart();
   }

    //populateFields
    //From the event handler - request comes with the shopping cart id to this function. The 
    //shopping cart fields are filled based of the values of the shopping cart object.
    private void populateFields(ShopCart sc)
    {
      emptyCart_lbl.Visible = false;
  
      //Populate the shipping options
      ShippingTypes sh = SingletonFactory.ConfigReader.shippingData();
      // Only the checked shipping types become options, labelled with their names.
      Hashtable checkedShipNames = sh.getCheckedShipNames();
      Hashtable shipmentNames = sh.getShippingNames();

      // Hashtable order is not defined, so the option order is not fixed.
      IDictionaryEnumerator enumer = checkedShipNames.GetEnumerator();
      while (enumer.MoveNext())
      {
        ship_ddl.Items.Add(new ListItem((string)shipmentNames[enumer.Key], enumer.Key.ToString()));

      }

      foreach (ListItem li in ship_ddl.Items)
      {
        // Selection matches on the value's last characters. For example, shipType 2 selects a
        // value ending in "2".
        if (li.Value.ToString().EndsWith(sc.shipType.ToString()))
        {
          li.Selected = true;
        }
      }

      shipping_lbl.Text = utility.CultureInfoUtil.toCurrencyFormat(sc.Shipping);
      subTotal_lbl.Text = utility.CultureInfoUtil.toCurrencyFormat(sc.Subtotal);
      total_lbl.Text = utility.CultureInfoUtil.toCurrencyFormat(sc.Total);

    }

    private void checkout_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      //Check whether the shopper is loggedin
      if (utility.AdminContext.isShopperLoggedIn())
      {
        Response.Redirect("checkout.aspx", false);
      }
      else
      { //Send to the login page and redirect back to the checkout page
        // The redirect value is a page name without ".aspx", so the target page must add the
        // extension.
        Response.Redirect("login.aspx?redirect=checkout", false );
      }
    }

    private void continueShopping_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      Response.Redirect("hotseller.aspx", false);
    }
    #endregion updateUISections
    #region Misc 
    /*
		 * disableButtons 
		 * 
		 * Disables all the buttons when the cart is empty
		 * */
    private void disableButtons()
    {
      update_btn.Enabled = false; 
      checkout_btn.Visible = false; 
      // Continue shopping stays enabled even when the cart is empty.
      continueShopping_btn.Enabled = true; 
      ship_ddl.Enabled = false;
      emptyCart_lbl.Visible = true;
    }
    #endregion Misc
  }
}
