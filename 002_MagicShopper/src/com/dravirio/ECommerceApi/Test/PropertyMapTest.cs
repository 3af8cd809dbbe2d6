/*
 * NUnit tests for property maps, which pair a product id with a property-name id. Init runs before
 * every test and creates a category, subcategory, product and a "Color" property name, so each
 * test starts with a new product and property name to map. Delete is exercised two ways: by the
 * map id, and by the property-name id together with the product id.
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
	public class PropertyMapTest
	{
		private ServiceManager sm;
		private Category cat;
		private SubCategory subcat;
		private Product prod;
		private PropertyName propertyName;
		
		[SetUp]
		public void Init()
		{
			sm = SingletonFactory.ServiceManager;		
			
			cat = new Category("identity chcek", "hello", "hello");
			cat = sm.categoryCreate(cat);
			Assert.IsNotNull(cat);
			Assert.IsTrue(cat.id>-1);
			
			subcat = new SubCategory(cat.id, "tools", "everything", "tools.jpg");
			subcat = sm.subCategoryCreate(subcat);
			Assert.IsNotNull(subcat);
			Assert.IsTrue(subcat.id>-1);
			
			prod = new Product(cat.id, subcat.id, "sku", "Dolce Gabana", "manu", "desc", 23.56f);
			prod = sm.productCreate(prod);
			Assert.IsNotNull(prod.id);
			Assert.IsTrue(prod.id>-1);
			
			propertyName = new PropertyName("Color");
			propertyName = sm.propertyNameCreate(propertyName);
			Assert.IsNotNull(propertyName);
			Assert.IsTrue(propertyName.id>-1);
		}
		
		[Test]
		public void testPropertyMapCreate()
		{
			// Argument order is product id, then property-name id.
			PropertyMap pm = new PropertyMap(prod.id, propertyName.id);
			pm = sm.propertyMapCreate(pm);
			Assert.IsNotNull(pm);
			Assert.IsTrue(pm.id>-1);
		}
		
		[Test]
		public void testPropertyMapDelete()
		{
			PropertyMap pm = new PropertyMap(prod.id, propertyName.id);
			pm = sm.propertyMapCreate(pm);
			Assert.IsNotNull(pm);
			Assert.IsTrue(pm.id>-1);
			
			sm.propertyMapDelete(pm.id);
			
			pm = new PropertyMap(prod.id, propertyName.id);
			pm = sm.propertyMapCreate(pm);
			Assert.IsNotNull(pm);
			Assert.IsTrue(pm.id>-1);
			
			// This delete overload takes the property-name id first and the product id second, the
			// reverse of the PropertyMap constructor order.
			sm.propertyMapDelete(propertyName.id, prod.id);			
		
		}
		
		[Test]
		public void testPropertyMapUpdate()
		{
			PropertyMap pm = new PropertyMap(prod.id, propertyName.id);
			pm = sm.propertyMapCreate(pm);
			Assert.IsNotNull(pm);
			Assert.IsTrue(pm.id>-1);
			
			PropertyName pn = new PropertyName("Hello");
			// The result is stored in the propertyName field, while the asserts and the remap
			// below read pn.
			propertyName = sm.propertyNameCreate(pn);
			Assert.IsNotNull(pn);
			Assert.IsTrue(pn.id>-1);
			
			pm.PropertyNameId = pn.id;
			
			// The update result is held separately, so the assert checks the PropertyNameId of the
			// returned map rather than the local one.
			PropertyMap pm1 = sm.propertyMapUpdate(pm);
			Assert.IsTrue(pm1.PropertyNameId == pn.id);
		}	
		
		[Test]
		public void testPropertyMapLookup()
		{
			PropertyMap pm = new PropertyMap(prod.id, propertyName.id);
			pm = sm.propertyMapCreate(pm);
			Assert.IsNotNull(pm);
			Assert.IsTrue(pm.id>-1);
			
			PropertyMap pmRes = null;
			pmRes = sm.propertyMapLookup(pm.id);
			Assert.IsNotNull(pmRes);
			Assert.IsTrue(pmRes.id == pm.id);			
		}	
	}
}
