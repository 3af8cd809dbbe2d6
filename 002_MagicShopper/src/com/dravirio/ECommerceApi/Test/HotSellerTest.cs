/*
 * NUnit tests that drive the ServiceManager through the hot-seller create, delete and update
 * calls. Each test builds the chain a hot seller depends on: a category, then a subcategory made
 * from the category id, then a product made from both ids, and only then a HotSeller made from the
 * product id. Every step uses the id returned by the create before it, and an id above -1 is taken
 * to mean the create succeeded.
 */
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
	public class HotSellerTest
	{
		/// <summary>
		/// Set from SingletonFactory.ServiceManager by Init before every test.
		/// </summary>
		private ServiceManager sm;
		[SetUp]
		public void Init()
		{
			sm = SingletonFactory.ServiceManager;		
		}
		[Test]
		public void testHotSellerCreate()
		{
			Category c1 = new Category("identity chcek", "hello", "hello");
			// The returned object replaces the local one, and its id is the one the subcategory
			// and product below refer to.
			c1 = sm.categoryCreate(c1);
			Assert.IsNotNull(c1);
			Assert.IsTrue(c1.id>-1);
			
			SubCategory sub1 = new SubCategory(c1.id, "tools", "everything", "tools.jpg");
			sub1 = sm.subCategoryCreate(sub1);
			Assert.IsNotNull(sub1);
			Assert.IsTrue(sub1.id>-1);
			
			Product p1 = new Product(c1.id, sub1.id, "sku", "Dolce Gabana", "anu", "desc", 23.56f);
			p1 = sm.productCreate(p1);
			Assert.IsNotNull(p1.id);
			Assert.IsTrue(p1.id>-1);
			
			HotSeller h1 = new HotSeller(p1.id);		
			// The hot seller is stored against p1.id, so the product create must come first.
			h1 = sm.hotSellerCreate(h1);
			
			Assert.IsNotNull(h1);
			Assert.IsTrue(h1.id>-1);
		}
		[Test]
		public void testHotSellerDelete()
		{
			Category c1 = new Category("identity chcek", "hello", "hello");
			c1 = sm.categoryCreate(c1);
			Assert.IsNotNull(c1);
			Assert.IsTrue(c1.id>-1);
			
			SubCategory sub1 = new SubCategory(c1.id, "tools", "everything", "tools.jpg");
			sub1 = sm.subCategoryCreate(sub1);
			Assert.IsNotNull(sub1);
			Assert.IsTrue(sub1.id>-1);
			
			Product p1 = new Product(c1.id, sub1.id, "sju", "Dolce Gabana", "manu", "desc", 23.56f);
			p1 = sm.productCreate(p1);
			Assert.IsNotNull(p1.id);
			Assert.IsTrue(p1.id>-1);
			
			HotSeller h1 = new HotSeller(p1.id);		
			h1 = sm.hotSellerCreate(h1);
			
			Assert.IsNotNull(h1);
			Assert.IsTrue(h1.id>-1);
			// The asserts after this call check the local h1, which the delete does not reassign.
			sm.hotSellerDelete(h1.id);
			Assert.IsNotNull(h1);
			Assert.IsTrue(h1.id>-1);
		}
		[Test]
		public void testHotSellerUpdate()
		{
			Category c1 = new Category("Hotsel1", "hello2", "hello2");
			c1 = sm.categoryCreate(c1);
			Assert.IsNotNull(c1);
			Assert.IsTrue(c1.id>-1);
			
			SubCategory sub1 = new SubCategory(c1.id, "tools", "everything", "tools.jpg");
			sub1 = sm.subCategoryCreate(sub1);
			Assert.IsNotNull(sub1);
			Assert.IsTrue(sub1.id>-1);
			
			Product p1 = new Product(c1.id, sub1.id, "sku", "manu", "Dolce Gabana", "desc", 23.56f);
			p1 = sm.productCreate(p1);
			Assert.IsNotNull(p1.id);
			Assert.IsTrue(p1.id>-1);
			
			HotSeller h1 = new HotSeller(p1.id);		
			h1 = sm.hotSellerCreate(h1);
			Assert.IsNotNull(h1);
			Assert.IsTrue(h1.id>-1);
			
			// The return value is discarded, so this test checks only that the update call
			// completes and that h1 still holds a non-zero id.
			sm.hotSellerUpdate(h1);
			Assert.IsNotNull(h1);
			Assert.IsTrue(h1.id!=0);
		}
	}
}
