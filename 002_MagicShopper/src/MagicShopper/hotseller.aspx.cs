/*
 * Shows the hot-selling products in a DataList. On the first request only, Page_Load clears stale
 * session data, fetches the hot sellers from the shared BusinessManager, drops inactive and then
 * suspended products, and binds what remains. For each bound row, hotsellerDL_ItemDataBound then
 * decides whether that row's sale-price label is shown.
 */
namespace MagicShopper
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using com.dravirio.ECommerceApi.Builder;
	using com.dravirio.ECommerceApi.Util;
	using com.dravirio.ECommerceWebApi.Util;
	using com.dravirio.ECommerceApi;
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ui.error;
	using com.dravirio.ECommerceBusinessApi;
	using MagicShopper.utility;

	/// <summary>
	///		Summary description for hotseller.
	/// </summary>
	public class hotseller : ErrorHandler
	{
		protected System.Web.UI.WebControls.Label salePrice_lbl;
		protected System.Web.UI.WebControls.DataList hotsellerDL;

		private void Page_Load(object sender, System.EventArgs e)
		{		
			if(!Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
				BusinessManager mgr = SingletonFactory.BusinessManager;
				Product[] products = mgr.hotsellerGetAll();   

				// Each filter works on the previous result, and the check below accepts a null or
				// empty array by leaving the list unbound.
				products = FilterUtils.removeNonActiveProducts(products);
				products = FilterUtils.removeSuspendedProducts(products);

				if(products != null && products.Length>0)
				{
					hotsellerDL.DataSource = products;
					hotsellerDL.DataBind();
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
			this.hotsellerDL.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.hotsellerDL_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		public string getFullImagePath(string image)
		{
			return PathUtil.fullImagePath(image);
		}
		#region DATALIST EVENT
		private void hotsellerDL_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			// Header, footer and separator rows carry no Product, so only data rows are handled.
			if((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				Product product = ((Product)e.Item.DataItem);
				Label splprice1 = (Label) e.Item.FindControl("salePrice_lbl");			
				// Products not on sale get the label hidden, so each row's visibility is set
				// explicitly either way.
				if(product.isOnSale())
				{
					splprice1.Visible = true;
					splprice1.Text = CultureInfoUtil.toCurrencyFormat(product.price);
				}
				else
				{
					splprice1.Visible = false;
				}
			}
		}
		#endregion
	}
}
