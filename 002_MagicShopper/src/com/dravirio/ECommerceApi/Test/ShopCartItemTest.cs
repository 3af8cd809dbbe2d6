/*
 * Tests shopping cart item create, delete and update through the service manager. Every test
 * builds the same chain in order: a shopper with an address, a cart owned by that shopper, a
 * category, a subcategory under it, and a product that references both. Only then can a cart item
 * be made, since its constructor takes the cart id and the product id. Delete and update take
 * arrays, so several items can go in one call, though these tests pass a single item.
 */
using System;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;

namespace com.dravirio.ECommerceApi.Test {
    [NUnit.Framework.TestFixture]
    public class ShopCartItemTest {
        /// <summary>
        /// Assigned by Init from SingletonFactory before each test.
        /// </summary>
        ServiceManager sm;
        
        [NUnit.Framework.SetUp]
		public void Init()
		{
			this.sm = SingletonFactory.ServiceManager;
		}

        [NUnit.Framework.Test]
        public void testShopCartItemCreate() {
            Address address = new Address("Skillma" , "Hehe" , "hhehe" , "NY" , "jjsdj" , "ksjdjs" , "jsjds");
            Shopper shopper = new Shopper("jajs" , address , "Morgan" , "morgu" , "lala" , "My mom name?");
            // Create hands back a Shopper whose id is the one the cart needs; the input object is
            // not used after this.
            Shopper res_shopper = this.sm.shopperCreate(shopper);

            NUnit.Framework.Assert.IsNotNull(res_shopper.id);
            NUnit.Framework.Assert.IsTrue(res_shopper.id > -1);
                        
            // A cart is made from the shopper id alone. For example, shopper id 12 gives a cart
            // owned by shopper 12.
            ShopCart shopCart = new ShopCart(res_shopper.id);
            ShopCart res_shopCart = this.sm.shopCartCreate(shopCart);

            NUnit.Framework.Assert.IsNotNull(res_shopCart);
            NUnit.Framework.Assert.IsTrue(res_shopCart.id > -1);

            Category category = new Category("identity chcek" , "hello" , "hello");  
 
            Category res_cat = this.sm.categoryCreate(category);

            NUnit.Framework.Assert.IsNotNull(res_cat);
            NUnit.Framework.Assert.IsTrue(res_cat.id > -1);

            // The subcategory takes the category id from create, so category creation must come
            // first.
            SubCategory sub_cat = new SubCategory(res_cat.id ,"tools" , "everything" , "tools.jpg");
            
            SubCategory res_subcat = this.sm.subCategoryCreate(sub_cat);
            
            NUnit.Framework.Assert.IsNotNull(res_subcat);
            NUnit.Framework.Assert.IsTrue(res_subcat.id > -1);

            // The product references both ids created above, so it cannot be built before them.
            Product prod = new Product(res_cat.id , res_subcat.id , "sku" , "Dolce Gabana" , "manu" , "desc" , 234.67f);

            Product res_prod = this.sm.productCreate(prod);

            NUnit.Framework.Assert.IsNotNull(res_prod.id);
            NUnit.Framework.Assert.IsTrue(res_prod.id > -1);
                        
            // The item links the cart id and the product id and carries its own strings, float and
            // int, here 12.2f and 2. These are passed separately from the product's values above,
            // and nothing here ties them together.
            ShoppingCartItem cartItem = new ShoppingCartItem(res_shopCart.id , res_prod.id , "SKU" , "ROWER" , 12.2f , 2);
            ShoppingCartItem res_cartItem = this.sm.shoppingCartItemCreate(cartItem);

            NUnit.Framework.Assert.IsNotNull(res_cartItem);
            // Accepts any id of zero or more.
            NUnit.Framework.Assert.IsTrue(res_cartItem.id > -1);
    
        }

        [NUnit.Framework.Test]
        public void testShopCartItemDelete() {
            Address address = new Address("Skillma" , "Hehe" , "hhehe" , "LA" , "jjsdj" , "ksjdjs" , "jsjds");
            Shopper shopper = new Shopper("Morgan" , address , "morgu" , "lala" , "My mom name?" , "jjsdjjs");
            Shopper res_shopper = this.sm.shopperCreate(shopper);

            NUnit.Framework.Assert.IsNotNull(res_shopper.id);
            NUnit.Framework.Assert.IsTrue(res_shopper.id > -1);

            ShopCart shopCart = new ShopCart(res_shopper.id);
            ShopCart res_shopCart = this.sm.shopCartCreate(shopCart);

            NUnit.Framework.Assert.IsNotNull(res_shopCart);
            NUnit.Framework.Assert.IsTrue(res_shopCart.id > -1);

            Category category = new Category("identity chcek" , "hello" , "hello");  
    
            Category res_cat = this.sm.categoryCreate(category);

            NUnit.Framework.Assert.IsNotNull(res_cat);
            NUnit.Framework.Assert.IsTrue(res_cat.id > -1);

            SubCategory sub_cat = new SubCategory(res_cat.id ,"tools" , "everything" , "tools.jpg");
            
            SubCategory res_subcat = this.sm.subCategoryCreate(sub_cat);
            
            NUnit.Framework.Assert.IsNotNull(res_subcat);
            NUnit.Framework.Assert.IsTrue(res_subcat.id > -1);
           
            Product prod = new Product(res_cat.id , res_subcat.id , "sku" , "Dolce Gabana" , "manu" , "desc" , 234.67f);
            Product res_prod = this.sm.productCreate(prod);

            NUnit.Framework.Assert.IsNotNull(res_prod.id);
            NUnit.Framework.Assert.IsTrue(res_prod.id > -1);

            ShoppingCartItem cartItem = new ShoppingCartItem(res_shopCart.id , res_prod.id , "SKU" , "LYZWY" , 12.2f , 2);

            ShoppingCartItem res_cartItem = this.sm.shoppingCartItemCreate(cartItem);

            NUnit.Framework.Assert.IsNotNull(res_cartItem);
            NUnit.Framework.Assert.IsTrue(res_cartItem.id > -1);

            // The id is wrapped in a one-element array because shoppingCartItemDelete takes
            // several ids; the test succeeds if the call does not throw.
            this.sm.shoppingCartItemDelete( new int[] { res_cartItem.id } );
        }

        [NUnit.Framework.Test]
        public void testShopCartItemUpdate() {
            Address address = new Address("Skillma" , "Hehe" , "hhehe" , "CT" , "jjsdj" , "ksjdjs" , "jsjds");
            Shopper shopper = new Shopper("Morgan" , address , "morgu" , "lala" , "My mom name?" , "None");
            Shopper res_shopper = this.sm.shopperCreate(shopper);

            NUnit.Framework.Assert.IsNotNull(res_shopper.id);
            NUnit.Framework.Assert.IsTrue(res_shopper.id > -1);

            ShopCart shopCart = new ShopCart(res_shopper.id);
            ShopCart res_shopCart = this.sm.shopCartCreate(shopCart);

            NUnit.Framework.Assert.IsNotNull(res_shopCart);
            NUnit.Framework.Assert.IsTrue(res_shopCart.id > -1);

            Category category = new Category("identity chcek" , "hello" , "hello");  
    
            Category res_cat = this.sm.categoryCreate(category);

            NUnit.Framework.Assert.IsNotNull(res_cat);
            NUnit.Framework.Assert.IsTrue(res_cat.id > -1);

            SubCategory sub_cat = new SubCategory(res_cat.id ,"tools" , "everything" , "tools.jpg");
            
            SubCategory res_subcat = this.sm.subCategoryCreate(sub_cat);
            
            NUnit.Framework.Assert.IsNotNull(res_subcat);
            NUnit.Framework.Assert.IsTrue(res_subcat.id > -1);
           
            Product prod = new Product(res_cat.id , res_subcat.id , "sku" , "Dolce Gabana" , "manu" , "desc" , 234.67f);
            Product res_prod = this.sm.productCreate(prod);

            NUnit.Framework.Assert.IsNotNull(res_prod.id);
            NUnit.Framework.Assert.IsTrue(res_prod.id > -1);

            ShoppingCartItem cartItem = new ShoppingCartItem (res_shopCart.id , res_prod.id , "SKU" , "GOGLE" , 12.2f , 2);

            ShoppingCartItem res_cartItem = this.sm.shoppingCartItemCreate(cartItem);

            NUnit.Framework.Assert.IsNotNull(res_cartItem);
            NUnit.Framework.Assert.IsTrue(res_cartItem.id > -1);

            // Both fields are changed on the object create returned, so the update is sent with
            // the existing id.
            res_cartItem.ProductName = "Shoes";
            res_cartItem.prodSku = "new sku";

            // Update takes and returns arrays; the checks treat element 0 as the counterpart of
            // the single item sent.
            ShoppingCartItem[] cartItems = this.sm.shoppingCartItemUpdate(new ShoppingCartItem[] { res_cartItem } );

            // The returned item must keep the same id and carry both new field values.
            NUnit.Framework.Assert.IsTrue(res_cartItem.id == cartItems[0].id);
            NUnit.Framework.Assert.IsTrue(cartItems[0].ProductName.Equals("Shoes"));
            NUnit.Framework.Assert.IsTrue(cartItems[0].prodSku.Equals("new sku"));
        }

    }
}
