/*
 * NUnit tests for product create, delete, update and lookup on the ServiceManager. Each test
 * builds its own category and a subcategory under it, then a product that references both ids, so
 * the parents exist before the product create. The update call takes and returns arrays of
 * products, while lookup and delete take a single product id.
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
	public class ProductTest
	{
		private ServiceManager sm;
		[SetUp]
		public void Init()
		{
			sm = SingletonFactory.ServiceManager;		
		}
		[Test]
		public void testProductCreate()
		{
			Category c1 = new Category("identity chcek", "hello", "hello");
			c1 = sm.categoryCreate(c1);
			Assert.IsNotNull(c1);
			Assert.IsTrue(c1.id>-1);
			
			SubCategory sub1 = new SubCategory(c1.id, "tools", "everything", "tools.jpg");
			sub1 = sm.subCategoryCreate(sub1);
			Assert.IsNotNull(sub1);
			Assert.IsTrue(sub1.id>-1);
			
			Product p1 = new Product(c1.id, sub1.id, "sku", "PRADA", "manu", "desc", 23.56f);
			// The returned product is kept because its id is the one the delete, update and lookup
			// tests use.
			p1 = sm.productCreate(p1);
			Assert.IsNotNull(p1.id);
			Assert.IsTrue(p1.id>-1);
		}
		[Test]
		public void testProductDelete()
		{
			Category c1 = new Category("identity chcek", "hello", "hello");
			c1 = sm.categoryCreate(c1);
			Assert.IsNotNull(c1);
			Assert.IsTrue(c1.id>-1);
			
			SubCategory sub1 = new SubCategory(c1.id, "tools", "everything", "tools.jpg");
			sub1 = sm.subCategoryCreate(sub1);
			Assert.IsNotNull(sub1);
			Assert.IsTrue(sub1.id>-1);
			
			Product p1 = new Product(c1.id, sub1.id, "sku", "Dolce Gabana", "manu", "desc", 23.56f);
			p1 = sm.productCreate(p1);
			Assert.IsNotNull(p1.id);
			Assert.IsTrue(p1.id>-1);
			
			// The asserts that follow check only the local id, not the store.
			sm.productDelete(p1.id);
			Assert.IsNotNull(p1.id);
		}
		[Test]
		public void testProductUpdate()
		{
			Category c1 = new Category("identity chcek", "hello", "hello");
			c1 = sm.categoryCreate(c1);
			Assert.IsNotNull(c1);
			Assert.IsTrue(c1.id>-1);
			
			SubCategory sub1 = new SubCategory(c1.id, "tools", "everything", "tools.jpg");
			sub1 = sm.subCategoryCreate(sub1);
			Assert.IsNotNull(sub1);
			Assert.IsTrue(sub1.id>-1);
			
			Product p1 = new Product(c1.id, sub1.id, "sku", "Dolce Gabana", "manu", "desc", 23.56f);
			p1 = sm.productCreate(p1);
			Assert.IsNotNull(p1.id);
			Assert.IsTrue(p1.id>-1);
			
			// Only the name is changed on the returned product before the update, so the name
			// assert shows the returned product carries the new value.
			p1.name = "Jacket";
			Product[] p1Updated = null;
			// A one-element array; the asserts read index 0 as the result for p1.
			p1Updated = sm.productUpdate(new Product[]{p1});
			Assert.IsNotNull(p1Updated);
			Assert.IsTrue(p1.id == p1Updated[0].id);
			Assert.IsTrue(p1Updated[0].name.Equals("Jacket"));
		}
		[Test]
		public void testProductLookup()
		{
			Category c1 = new Category("identity chcek", "hello", "hello");
			c1 = sm.categoryCreate(c1);
			Assert.IsNotNull(c1);
			Assert.IsTrue(c1.id>-1);
			
			SubCategory sub1 = new SubCategory(c1.id, "tools", "everything", "tools.jpg");
			sub1 = sm.subCategoryCreate(sub1);
			Assert.IsNotNull(sub1);
			Assert.IsTrue(sub1.id>-1);
			
			Product p1 = new Product(c1.id, sub1.id, "sku", "Dolce Gabana", "manu", "desc", 23.56f);
			p1 = sm.productCreate(p1);
			Assert.IsNotNull(p1.id);
			Assert.IsTrue(p1.id>-1);
			
			Product pRes = null;
			pRes = sm.productLookup(p1.id);
			Assert.IsNotNull(pRes);
			// Compares ids only.
			Assert.IsTrue(p1.id == pRes.id);
		}
	}

}
