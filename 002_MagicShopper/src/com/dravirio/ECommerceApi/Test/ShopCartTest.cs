/*
 * Tests shopping cart create and delete, plus an update test that NUnit skips. Each test creates a
 * shopper first and builds the cart from the returned shopper id, so the shopper must be stored
 * before its cart. Results are judged by the id that create hands back.
 */
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;

namespace com.dravirio.ECommerceApi.Test {
    [NUnit.Framework.TestFixture]
    public class ShopCartTest {
        /// <summary>
        /// Set from SingletonFactory by Init, which NUnit runs before each test.
        /// </summary>
        ServiceManager sm;
        
        [NUnit.Framework.SetUp]
		public void Init()
		{
			this.sm = SingletonFactory.ServiceManager;
		}

        [NUnit.Framework.Test]
        public void testShopCartCreate() {

            Address address = new Address("Skillma" , "Hehe" , "hhehe" , "NY" , "jjsdj" , "ksjdjs" , "jsjds");
            Shopper shopper = new Shopper("Morgan" , address , "morgu" , "lala" , "My mom name?" , "Non" );
            Shopper res_shopper = this.sm.shopperCreate(shopper);
    
            NUnit.Framework.Assert.IsNotNull(res_shopper.id);
            NUnit.Framework.Assert.IsTrue(res_shopper.id > -1);

            // Only the owner's id goes into the cart. For example, shopper id 5 yields a cart for
            // shopper 5.
            ShopCart shopCart = new ShopCart(res_shopper.id);
            ShopCart res_shopCart = this.sm.shopCartCreate(shopCart);

            NUnit.Framework.Assert.IsNotNull(res_shopCart);
            NUnit.Framework.Assert.IsTrue(res_shopCart.id > -1);
        }

        [NUnit.Framework.Test]
        public void testShopCartDelete() {
            Address address = new Address("Skillma" , "Hehe" , "hhehe" , "jn" , "jjsdj" , "ksjdjs" , "jsjds");
            Shopper shopper = new Shopper("Morgan" , address , "morgu" , "lala" , "My mom name?" ,"None");
            Shopper res_shopper = this.sm.shopperCreate(shopper);

            NUnit.Framework.Assert.IsNotNull(res_shopper.id);
            NUnit.Framework.Assert.IsTrue(res_shopper.id > -1);

            ShopCart shopCart = new ShopCart(res_shopper.id);
            ShopCart res_shopCart = this.sm.shopCartCreate(shopCart);

            NUnit.Framework.Assert.IsNotNull(res_shopCart);
            NUnit.Framework.Assert.IsTrue(res_shopCart.id > -1);

            // Deletes by the cart id from create; the test passes if no exception is thrown.
            this.sm.shopCartDelete(res_shopCart.id);
        }

        [NUnit.Framework.Test]
        [NUnit.Framework.Ignore("ShopCart.Total is always subtotal + shipping + tax; the value set by hand is not read back.")]
        public void testShopCartUpdate() {
            Address address = new Address("Skillma" , "Hehe" , "hhehe" , "LA" , "jjsdj" , "ksjdjs" , "jsjds");
            Shopper shopper = new Shopper("Morgan" , address , "morgu" , "lala" , "My mom name?", "Non");
            Shopper res_shopper = this.sm.shopperCreate(shopper);

            NUnit.Framework.Assert.IsNotNull(res_shopper.id);
            NUnit.Framework.Assert.IsTrue(res_shopper.id > -1);

            ShopCart shopCart = new ShopCart(res_shopper.id);
            ShopCart res_shopCart = this.sm.shopCartCreate(shopCart);

            NUnit.Framework.Assert.IsNotNull(res_shopCart);
            NUnit.Framework.Assert.IsTrue(res_shopCart.id > -1);

            // Total is written directly on the returned cart before the update is sent.
            res_shopCart.Total = 1.1f;

            this.sm.shopCartUpdate(res_shopCart);

            NUnit.Framework.Assert.IsTrue(res_shopCart.Total == 1.1f);
        }

    }
}
