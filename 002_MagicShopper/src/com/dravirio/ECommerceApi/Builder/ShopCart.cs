/*
 * Holds a shopper's cart quantity, money amounts and shipping type, with the id and dates
 * inherited from AbstractPrimaryObject. The one-argument constructor starts an empty cart and
 * picks its shipping type from the shipping settings in the configuration. The other constructors
 * restore stored values. Total is recomputed from its parts on every read.
 */
namespace com.dravirio.ECommerceApi.Builder
{
    using System;
    using com.dravirio.ECommerceApi.Basic;
    using com.dravirio.ECommerceApi.Constants;
    using com.dravirio.ECommerceApi.Builder;
    using global::MagicShopper.objects;

    /// <summary>
    /// Shopping cart of a shopper.
    /// </summary>
    public class ShopCart:AbstractPrimaryObject
    {
        //instance members
        private int _shopperId;
        private int _qty;
        private float _subtotal;
        private float _total;
        private float _shipping;
        private int _shipType;
        private float _tax;
       
        public ShopCart(int _shopperId)
        {
            this._shopperId = _shopperId;
            this._qty = 0;
            this._shipping = 0.0f;
            this._subtotal = 0.0f;
            this._tax = 0.0f;
            this._total = 0.0f;
            // Shipping settings are read from configuration each time a new cart is made; the cast
            // throws InvalidCastException if the object returned is some other type.
            ShippingTypes types = (ShippingTypes)SingletonFactory.ConfigReader.shippingData();
            System.Collections.Hashtable names = types.getCheckedShipNames();
            // ContainsKey tests only whether a type has an entry, not its bool value, so a type
            // stored as false still wins. For example, {1: true, 2: false} gives type 1. If none
            // of keys 0 to 3 are present, _shipType keeps its default of 0.
            if (names.ContainsKey(0))
            {
                this._shipType = 0;
            }
            else if (names.ContainsKey(1))
            {
                this._shipType = 1;
            }
            else if (names.ContainsKey(2))
            {
                this._shipType = 2;
            }
            else if (names.ContainsKey(3))
            {
                this._shipType = 3;
            }
        }
        /// <summary>
        /// Restores a stored cart including the inherited dates; the stored total goes into _total,
        /// but the Total getter does not read that field.
        /// </summary>
        public ShopCart(int _shopCartId,int _shopperId,int _shopCartQty,float _shopCartSubtotal,float _shopCartTotal,float _shopCartShipping,
                        int shipType, float _shopCartTax, DateTime dateCreated, DateTime dateDeleted, DateTime dateSuspended)
        {
            this.id = _shopCartId;
            this._shopperId = _shopperId;
            this._qty = _shopCartQty;
            this._subtotal = _shopCartSubtotal;
            this._total = _shopCartTotal;
            this._shipping = _shopCartShipping;
            this._shipType = shipType;
            this._tax = _shopCartTax;
            this.DateCreated = dateCreated;
            this.DateDeleted = dateDeleted;
            this.DateSuspended = dateSuspended;
        }
        public ShopCart(int _shopCartId,int _shopperId,int _shopCartQty,float _shopCartSubtotal,float _shopCartTotal,float _shopCartShipping, 
                        int shipType, float _shopCartTax)
        {
            this.id = _shopCartId;
            this._shopperId = _shopperId;
            this._qty = _shopCartQty;
            this._subtotal = _shopCartSubtotal;
            this._total = _shopCartTotal;
            this._shipping = _shopCartShipping;
            this._shipType = shipType;
            this._tax = _shopCartTax;
        }

       
        public int shopperId
        {
            get{return this._shopperId;}
            set{this._shopperId = value;}
        }
        public int Qty
        {
            get{return this._qty;}
            set{this._qty = value;}
        }
        public float Subtotal
        {
            get{return this._subtotal;}
            set{this._subtotal = value;}
        }
        public float Shipping
        {
            get{return this._shipping;}
            set{this._shipping = value;}
        }
        public int shipType
        {
            get{return this._shipType;}
            set{this._shipType = value;}
        }
        public float Tax
        {
            get{return this._tax;}
            set{this._tax = value;}
        }
        public float Total
        {
            // Computed from the parts, ignoring _total: subtotal 10, shipping 2.5 and tax 0.8 give
            // 13.3, even after Total has been set to something else.
            get{return this._subtotal + this._shipping + this._tax;}
            set{this._total = value;}
        }

    }
}
