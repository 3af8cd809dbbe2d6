/*
 * Represents one line of a shopping cart. It links a cart id and a product id and keeps a copy of
 * the product's sku, name and unit price, plus a quantity. The item's own id comes from
 * AbstractPrimaryObject and is set by only one of the two constructors.
 */
using com.dravirio.ECommerceApi.Basic;


namespace com.dravirio.ECommerceApi.Builder
{
	public class ShoppingCartItem : AbstractPrimaryObject
	{

		#region ShoppingCartItem Properties
        
		private int _shopCartId ; 
		private int _prodId ;
		
		private string _prodSku;
		private float _price ;
		private string _productName;
		private int _qty ;
		
		#endregion
		
		#region ShoppingCartItem Constructor

		/// <summary>
		/// For an item without its own id yet. The name comes before the price here, while the
		/// other constructor takes the price before the name, so mixing up the two calls swaps the
		/// meaning of those arguments.
		/// </summary>
		public ShoppingCartItem
			(
			int _shopCartId
			,int _prodId
			,string prodSku
			,string prod_name
			,float _shopCartItemPrice
			,int _shopCartItemQty)
		{
			this._shopCartId = _shopCartId;
			this._prodId = _prodId;
			this._prodSku = prodSku;
			this._price = _shopCartItemPrice;
			this._productName = prod_name;
			this._qty = _shopCartItemQty;
		}

		

		/// <summary>
		/// The first argument becomes the inherited id, so an item read from storage keeps its
		/// identity.
		/// </summary>
		public ShoppingCartItem
			(
			int _shopCartitemId
			,int _shopCartId
			,int _prodId
			,string prodSku
			,float _shopCartItemPrice
			,string _shopCartItemProductName
			,int _shopCartItemQty)
		{
			this.id = _shopCartitemId;
			this._shopCartId = _shopCartId;
			this._prodId = _prodId;
			this._prodSku = prodSku;
			this._price = _shopCartItemPrice;
			this._productName = _shopCartItemProductName;
			this._qty = _shopCartItemQty;
		}

		#endregion
		
		#region ShoppingCartItem setter and getter

		public int shopCartId
		{
			get
			{
				return _shopCartId;
			}
			set
			{
				_shopCartId = value;
			}
		}

		public int prodId
		{
			get
			{
				return _prodId;
			}
			set
			{
				_prodId = value;
			}
		}

		/// <summary>
		/// The price is held as a float; this class never multiplies it by Qty.
		/// </summary>
		public float Price
		{
			get
			{
				return _price;
			}
			set
			{
				_price = value;
			}
		}

		public string ProductName
		{
			get
			{
				return _productName;
			}
			set
			{
				_productName = value;
			}
		}

		public int Qty
		{
			get
			{
				return _qty;
			}
			set
			{
				_qty = value;
			}
		}

		public string prodSku
		{
			get
			{
				return _prodSku;
			}
			set
			{
				_prodSku = value;
			}
		}
		#endregion

	}
}
