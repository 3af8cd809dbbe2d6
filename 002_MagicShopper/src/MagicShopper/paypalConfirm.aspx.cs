/*
 * Shows a shopper the order they are about to pay for and, on request, hands the cart to a PayPal
 * payment button. Page_Load takes the order id from the query string, and populateFields loads the
 * order and its cart through sm and bm, rejects orders not owned by the logged-in shopper, then
 * fills the item grid, totals, shipping name and billing and shipping labels. Load runs before
 * postback events, so o is already set when a button handler runs. ppCart_Click reloads the order
 * and copies the billing data, each cart line, shipping and tax into ppCart. It then sets the
 * return URL and custom value, clears the session and emails an order notice.
 */
namespace MagicShopper
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using com.dravirio.ECommerceApi.Constants;
	using com.dravirio.ECommerceWebApi.Util;
	using com.dravirio.ECommerceApi.Builder;
	using com.dravirio.ECommerceApi.Basic;
	using System.Web.Mail;
	using MagicShopper.exceptions;
	using System.Text;
	using PayPal.Web.Controls;
	using log4net;

	/// <summary>
	///		Summary description for orderConfirm.
	/// </summary>
	public class paypalConfirm : com.dravirio.ui.error.ErrorHandler
	{

		#region variables
		/// <summary>
		/// Holds the raw query-string id text, and only ppCart_Click sets it.
		/// </summary>
		protected string orderId;
		protected UploadCompleteCartButton ppCart;
		/// <summary>
		/// The order being shown, set by populateFields on every request and again in ppCart_Click;
		/// the update-info handlers read its shopperId.
		/// </summary>
		protected com.dravirio.ECommerceApi.Builder.Order o;
		protected System.Web.UI.WebControls.DataGrid itemList_dg;
		protected System.Web.UI.WebControls.Label subTotalPrice_lbl;
		protected System.Web.UI.WebControls.Label tax_lbl;
		protected System.Web.UI.WebControls.Label shippingType_lbl;
		protected System.Web.UI.WebControls.Label nameBill_lbl;
		protected System.Web.UI.WebControls.Label addressBill_lbl;
		protected System.Web.UI.WebControls.Label stateProvinceZipBill_lbl;
		protected System.Web.UI.WebControls.Label countryBill_lbl;
		protected System.Web.UI.WebControls.Label phoneBill_lbl;
		protected System.Web.UI.WebControls.Label nameShip_lbl;
		protected System.Web.UI.WebControls.Label addressShip_lbl;
		protected System.Web.UI.WebControls.Label stateProvinceZipShip_lbl;
		protected System.Web.UI.WebControls.Label countryShip_lbl;
		protected System.Web.UI.WebControls.Label phoneShip_lbl;
		protected System.Web.UI.WebControls.Label address2Bill_lbl;
		protected System.Web.UI.WebControls.Label address2Ship_lbl;
		protected System.Web.UI.WebControls.Label shippingPrice_lbl;
		protected System.Web.UI.WebControls.Label total_lbl;
		protected System.Web.UI.WebControls.Label qty_lbl;
		protected System.Web.UI.WebControls.ImageButton updateBillInfo_btn;
		protected System.Web.UI.WebControls.ImageButton updateShipInfo_lbl;
		protected System.Web.UI.WebControls.Label orderId_lbl;
		/// <summary>
		/// Both managers are fetched from SingletonFactory when the page object is constructed, so
		/// each request's page gets them before any handler runs.
		/// </summary>
		com.dravirio.ECommerceApi.ServiceManager sm = SingletonFactory.ServiceManager;
		com.dravirio.ECommerceBusinessApi.BusinessManager bm = SingletonFactory.BusinessManager;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Verify that the order was created.
			if (Request.QueryString.Get(UIConstants.ORDERID) == null)
			{
				// A missing id stops the page here; a present but non-numeric id instead makes
				// Int32.Parse below throw FormatException.
				throw new OrderNotFoundException("Order Id was not created, please call customer service for further instructions.");
			}


			populateFields(Int32.Parse(Request.QueryString.Get(UIConstants.ORDERID)));
		}

		private void populateFields(int orderId)
		{
			o = sm.orderLookup(orderId);
			// The order is rejected both when no shopper is logged in and when the order belongs
			// to another shopper id, with the same exception type used for a missing id.
			if(!MagicShopper.utility.AdminContext.isShopperLoggedIn() || o.shopperId != MagicShopper.utility.AdminContext.loggedInShopperId())
			{
				throw new OrderNotFoundException("Order doesn't exist in your account.");
			}
			orderId_lbl.Text = o.id.ToString();
			ppCart.BusinessEmail = SingletonFactory.ConfigReader.payPalBusinessEmail();
			// Each bound row is reformatted by itemList_dg_ItemDataBound, which expects the grid's
			// quantity and price columns to hold plain numbers.
			com.dravirio.ECommerceApi.Builder.ShoppingCartItem[] itempCartItem_arr = bm.shoppingCartGetAllItems(o.shopCartId);
			itemList_dg.DataSource = itempCartItem_arr;
			itemList_dg.DataBind();
			com.dravirio.ECommerceApi.Builder.ShopCart shopCart = sm.shopCartLookup(o.shopCartId);
			tax_lbl.Text = MagicShopper.utility.CultureInfoUtil.toCurrencyFormat(shopCart.Tax);
			subTotalPrice_lbl.Text = MagicShopper.utility.CultureInfoUtil.toCurrencyFormat (shopCart.Subtotal);
			shippingPrice_lbl.Text = MagicShopper.utility.CultureInfoUtil.toCurrencyFormat(shopCart.Shipping);
			total_lbl.Text = MagicShopper.utility.CultureInfoUtil.toCurrencyFormat(shopCart.Total);
			qty_lbl.Text = shopCart.Qty.ToString();

			MagicShopper.objects.ShippingTypes shippingTypes;
			shippingTypes = SingletonFactory.ConfigReader.shippingData();
			// The shipping name comes from configured shipping data, keyed by the cart's shipType.
			shippingType_lbl.Text = shippingTypes.getShippingName(shopCart.shipType);

			// Bill info.
			nameBill_lbl.Text = o.orderBillFName + " " + o.orderBillLName;
			addressBill_lbl.Text = o.billInfo.address1;
			address2Bill_lbl.Text = o.billInfo.address2;
			stateProvinceZipBill_lbl.Text = o.billInfo.city + ", " + o.billInfo.state + " " + o.billInfo.zip;
			countryBill_lbl.Text = o.billInfo.country;
			phoneBill_lbl.Text = o.orderBillPhone;

			// Ship info.
			nameShip_lbl.Text = o.orderShipFName + " " + o.orderShipLName;
			addressShip_lbl.Text = o.shipInfo.address1;
			address2Ship_lbl.Text = o.shipInfo.address2;
			stateProvinceZipShip_lbl.Text = o.shipInfo.city + ", " + o.shipInfo.state + " " + o.shipInfo.zip;
			countryShip_lbl.Text = o.shipInfo.country;
			phoneShip_lbl.Text = o.orderShipPhone;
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
			this.itemList_dg.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.itemList_dg_ItemDataBound);
			this.updateBillInfo_btn.Click += new System.Web.UI.ImageClickEventHandler(this.updateBillInfo_btn_Click);
			this.updateShipInfo_lbl.Click += new System.Web.UI.ImageClickEventHandler(this.updateShipInfo_lbl_Click);
			this.ppCart.Click += new System.EventHandler(this.ppCart_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ppCart_Click(object sender, System.EventArgs e)
		{
			// Without an order id in the query string the click does nothing at all, including no
			// email and no session clear.
			if (Request.QueryString.Get(UIConstants.ORDERID) != null) 
			{
				orderId = Request.QueryString.Get(UIConstants.ORDERID);
				o = sm.orderLookup(Int32.Parse(orderId));
				ppCart.BusinessEmail = SingletonFactory.ConfigReader.payPalBusinessEmail();
				com.dravirio.ECommerceApi.Builder.ShoppingCartItem[] itempCartItem_arr = bm.shoppingCartGetAllItems(o.shopCartId);
				PayPal.Web.Controls.CustomerInfo custInfo;
				custInfo = new PayPal.Web.Controls.CustomerInfo();
				custInfo.FirstName = o.orderBillFName;
				custInfo.LastName = o.orderBillLName;
				custInfo.Address1 = o.billInfo.address1;
				custInfo.Address2 = o.billInfo.address2;
				custInfo.City = o.billInfo.city;
				custInfo.State = o.billInfo.state;
				custInfo.Zip = o.billInfo.zip;
				// The phone is cut at fixed positions 0-2, 4-6 and 8-11, so "555-123-4567" gives
				// "555", "123" and "4567"; a number shorter than 12 characters makes Substring
				// throw ArgumentOutOfRangeException.
				custInfo.DayPhoneA = o.orderBillPhone.Substring(0,3);
				custInfo.DayPhoneB = o.orderBillPhone.Substring(4,3);
				custInfo.DayPhoneC = o.orderBillPhone.Substring(8,4);

				ppCart.CustomerInfo = custInfo;

				//import the shopping cart
				com.dravirio.ECommerceApi.Builder.ShopCart shopCart = sm.shopCartLookup(o.shopCartId);
				PayPal.Web.Controls.CartItem[] item = new PayPal.Web.Controls.CartItem[ itempCartItem_arr.Length ];
				for ( int i = 0; i < item.Length; i++) 
				{
					// Each price is rounded to two decimals through Decimal before the cast to
					// float, so 19.999 becomes 20.00.
					item[i] = new CartItem(itempCartItem_arr[i].ProductName, (float)(Decimal.Round((Decimal)itempCartItem_arr[i].Price, 2)));
					item[i].ItemNumber = itempCartItem_arr[i].prodSku.ToString();
					item[i].Quantity = itempCartItem_arr[i].Qty;
					// The product id and order id travel with each PayPal line as option fields.
					item[i].Option1FieldName = "Product Id";
					item[i].Option1Values = itempCartItem_arr[i].prodId.ToString();
					item[i].Option2FieldName = "Order Id";
					item[i].Option2Values = o.id.ToString();
				}
				
				for ( int i = 0; i < item.Length; i++) 
				{
					// Cart lines are added in the same order as the items returned by bm, before
					// any shipping or tax line.
					ppCart.CartItems.Add(item[i]);
				}
				// Add entry for shipping
				if(shopCart.Shipping != 0.0f)
				{
					// Shipping is sent as its own line of quantity 1, and only when it is nonzero;
					// tax below follows the same rule.
					CartItem shippingCart = new CartItem("Shipping", (float)(Decimal.Round((Decimal)shopCart.Shipping, 2)));
					shippingCart.Quantity = 1;
					ppCart.CartItems.Add(shippingCart);
				}
				
				// Add entry for tax.
				if (shopCart.Tax != 0.0f)
				{
					CartItem taxItem = new CartItem("Tax",(float)(Decimal.Round((Decimal)(shopCart.Tax), 2))) ;
					taxItem.Quantity = 1;
					ppCart.CartItems.Add(taxItem);
				}
				// Set URL for header image.
				ppCart.BusinessImageUrl = SingletonFactory.ConfigReader.domainUrlGet() + "/storeImg/header.jpg";
				
				// Order note.
				ppCart.NoteLabel = o.orderNote;
				// Custom carries the shop cart id, not the order id, which goes only in each
				// line's option fields and the return URL.
				ppCart.Custom = o.shopCartId.ToString();

				// Send shopper back to the thank-you notice, with the order number it shows.
				ppCart.ReturnUrl = SingletonFactory.ConfigReader.domainUrlGet() + "/notice.aspx?id=" + libraryUtil.WarrantyUtil.WARRANTY_ID + "&" + UIConstants.ORDERID + "=" + o.id;
				
				// Clear the session so that we can start a new shoppig cart.
				MagicShopper.utility.SessionManager.clear();

				// Create an email message to send to the B/M letting her know of an order on the way.
				StringBuilder emailMsg = new StringBuilder();
				// The notice names the order id and billing name; the "\n" starts a new line in
				// the plain-text body.
				emailMsg.Append("You have received an order, order id[");
				emailMsg.Append(o.id);
				emailMsg.Append("], from Customer [");
				emailMsg.Append(o.orderBillFName);
				emailMsg.Append(" ");
				emailMsg.Append(o.orderBillLName);
				emailMsg.Append("] \n Please verify the receipt of the funds in your merchant account before processing this order.");

				MailMessage paypalMail = new MailMessage();
				paypalMail.To = SingletonFactory.ConfigReader.confirmEmail();
				paypalMail.From = SingletonFactory.ConfigReader.payPalBusinessEmail();
				paypalMail.Body = emailMsg.ToString();
				paypalMail.Priority = MailPriority.High;
				// Sent from the configured PayPal business email to the configured confirmation
				// address, using the configured mail username and password.
				SingletonFactory.MailServer.sendMail(paypalMail, true, SingletonFactory.ConfigReader.username(), SingletonFactory.ConfigReader.password());
			}
		}

		private void itemList_dg_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and other rows are skipped; only data rows carry the quantity and
			// price cells.
			if( e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) {
				
				// The handler depends on the grid layout: cell 2 holds the quantity, cell 3 the
				// unit price and cell 4 a label at Controls[1].
				Label totalPrice_lbl = (Label)e.Item.Cells[4].Controls[1];
				int qty = Int32.Parse(e.Item.Cells[2].Text);
				float totalPrice = float.Parse(e.Item.Cells[3].Text);
				// Despite its name, unitPrice holds the line total: quantity 3 at 4.50 gives
				// 13.50, shown in the cell 4 label, while cell 3 is rewritten as currency.
				float unitPrice = qty * totalPrice;
				e.Item.Cells[3].Text = MagicShopper.utility.CultureInfoUtil.toCurrencyFormat(totalPrice);
				totalPrice_lbl.Text = MagicShopper.utility.CultureInfoUtil.toCurrencyFormat(unitPrice);
			}	
		}

		private void updateBillInfo_btn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Passing false lets the response finish normally instead of aborting the thread; the
			// shopper id comes from the o loaded during Page_Load.
			Response.Redirect("checkout.aspx?shopperId="+o.shopperId, false);
		}
		private void updateShipInfo_lbl_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("checkout.aspx?shopperId="+o.shopperId, false);
		}
	}
}
