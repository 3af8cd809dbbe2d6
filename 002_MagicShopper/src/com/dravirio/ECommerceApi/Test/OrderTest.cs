/*
 * NUnit tests for order create, update, delete and lookup on the ServiceManager. Init runs before
 * every test and builds what an order needs: a shopper, a cart created for that shopper's id, a
 * category, a subcategory, two products, and one cart item per product in that cart. Each test
 * then builds orders from the cart and shopper ids set by Init, with two Address objects. Every
 * test run therefore adds a new shopper, cart, category, products and items before it creates any
 * order.
 */
using System;

using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using NUnit.Framework;

using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Basic;

namespace com.dravirio.ECommerceApi.Test
{	
	[TestFixture]
	public class OrderTest
	{
		private ServiceManager sm;
		/// <summary>
		/// Fields filled by Init and read by the tests; Init recreates them before every test, so
		/// no test sees another test's cart or shopper.
		/// </summary>
		ShopCart cart;
		Shopper shop;
		Address a;
		
		Category cat;
		SubCategory subcat;
		Product prod;
		
		/// <summary>
		/// Holds only the second cart item after Init, because the first create result is
		/// overwritten.
		/// </summary>
		ShoppingCartItem si;
		
		[SetUp]
		public void Init()
		{
			sm = SingletonFactory.ServiceManager;								
			a = new Address("AAAAAA", "Hehe", "hhehe", "NY", "jjsdj", "ksjdjs", "jsjds");
			
			// Built with the address from the line above, which uses the seven-argument Address
			// constructor, unlike the five-argument ones in the tests.
			shop = new Shopper("RobinXYZ", a, "Robin", "robn", "lala", "My mom name?");
			shop = sm.shopperCreate(shop);
			
			Assert.IsNotNull(shop.id);
			Assert.IsTrue(shop.id>-1);
			
			cart = new ShopCart(shop.id);
			cart = sm.shopCartCreate(cart);
			
			Assert.IsNotNull(cart);
			Assert.IsTrue(cart.id>-1);
			
			cat = new Category("ORder check", "hello", "hello");
			cat = sm.categoryCreate(cat);
			Assert.IsNotNull(cat);
			Assert.IsTrue(cat.id>-1);
			
			subcat = new SubCategory(cat.id, "PQRSTU", "everything", "tools.jpg");
			subcat = sm.subCategoryCreate(subcat);
			Assert.IsNotNull(subcat);
			Assert.IsTrue(subcat.id>-1);
			
			prod = new Product(cat.id, subcat.id, "sku", "Dolce Gabana", "manu", "desc", 234.67f);
			prod = sm.productCreate(prod);
			
			Product prod2 = new Product(cat.id, subcat.id, "sku", "Dolce Gabana", "manu", "desc", 234.67f);
			prod2 = sm.productCreate(prod2);
			// Only prod's id is asserted; prod2 is used without a check.
			Assert.IsNotNull(prod.id);
			Assert.IsTrue(prod.id>-1);
			
			// Two items are added to the same cart id, one for each product created above.
			si = new ShoppingCartItem(cart.id, prod.id, "SKU", prod.name, 12.2f, 2);
			si = sm.shoppingCartItemCreate(si);
			si = new ShoppingCartItem(cart.id, prod2.id, "SKU", prod2.name, 12.2f, 2);
			si = sm.shoppingCartItemCreate(si);
			Assert.IsNotNull(si);
			Assert.IsTrue(si.id>-1);
		}
		
		[Test]
		public void testOrderCreate()
		{
			// Reassigns the field a, which Init replaces again before the next test.
			a = new Address("street1", "NYC", "NY", "12322", "USA");
			Address a1 = new Address("street2", "NEW Rochelle", "NY", "10804", "USA");
			
			
			// The cart and shopper ids come from Init; a goes with the first name pair and a1 with
			// the second.
			Order o = new Order (cart.id, shop.id, 1, 1, "Dana", "Miller", 
			                     a, "Dana", "Miller", a1, "Note");
			
			Order createdOrder = null;
			createdOrder = sm.orderCreate(o);
			Assert.IsNotNull(createdOrder);
			Assert.IsTrue(createdOrder.id>-1);

		}
		
		[Test]
		public void testOrderUpdate()
		{
			a = new Address("street1", "NYC", "CT", "12322", "USA");
			Address a1 = new Address("street2", "NEW Rochelle", "NY", "10804", "USA");
			
			
			Order o1 = new Order (cart.id, shop.id, 1, 1, "FName", "LName", 
			                     a, "NewFName", "NewLName", a1, "Note");
			o1 = sm.orderCreate(o1);
			Assert.IsNotNull(o1);
			Assert.IsTrue(o1.id>-1);
			
			Order o2 = new Order (cart.id, shop.id, 1, 1, "Asia", "Smith", 
			                     a, "Asia", "Smith", a1, "I want this order in red color");
			o2 = sm.orderCreate(o2);
			Assert.IsNotNull(o2);
			Assert.IsTrue(o2.id>-1);
			
			o1.orderShipFName = "Robin";
			o2.orderShipFName = "Dana";
			Order[] res = null;
			// Both orders go to orderUpdate in one array, and the asserts rely on the results
			// coming back in the same order: res[0] for o1 and res[1] for o2.
			res = sm.orderUpdate(new Order[]{o1, o2});
			
			Assert.IsNotNull(res);
			Assert.IsTrue(o1.id == res[0].id);
			Assert.IsTrue(o2.id == res[1].id);
			
			Assert.IsTrue(res[1].orderShipFName.Equals("Dana"));
			Assert.IsTrue(res[0].orderShipFName.Equals("Robin"));
		}
		
		[Test]
		public void testOrderDelete()
		{
			Address a = new Address("street1", "NYC", "CT", "12322", "USA");
			Address a1 = new Address("street2", "NEW Rochelle", "NY", "10804", "USA");
			
			
			Order o1 = new Order (cart.id, shop.id, 1, 1, "Jola", "Fasola", 
			                     a, "Gary", "Brunette", a1, "Note");
			Order retOrder = null;
			retOrder = sm.orderCreate(o1);
			Assert.IsNotNull(retOrder);
			Assert.IsTrue(retOrder.id>-1);
			
			sm.orderDelete(retOrder.id);
		}
		
		[Test]
		public void testOrderLookup()
		{
			Address a = new Address("street1", "NYC", "CT", "12322", "USA");
			Address a1 = new Address("street2", "NEW Rochelle", "NY", "10804", "USA");
			
			
			Order o1 = new Order (cart.id, shop.id, 1, 1, "Jola", "Fasola", 
			                     a, "Gary", "Brunette", a1, "Note");
			Order retOrder = null;
			retOrder = sm.orderCreate(o1);
			Assert.IsNotNull(retOrder);
			Assert.IsTrue(retOrder.id>-1);
			
			Order ret = null;
			// Looks up by o1.id, the id on the object passed to create, rather than retOrder.id;
			// the assert below also compares against o1.id.
			ret = sm.orderLookup(o1.id);
			
			Assert.IsNotNull(ret);
			Assert.IsTrue(o1.id == ret.id);
		}
	}
}
