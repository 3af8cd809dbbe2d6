/*
 * NUnit tests for property-name create, update, delete and lookup on the ServiceManager; each test
 * creates a "Color" name and works with the id that create returns.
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
	public class PropertyNameTest
	{
		private ServiceManager sm;
		[SetUp]
		public void Init()
		{
			sm = SingletonFactory.ServiceManager;		
		}
		[Test]
		public void testPropertyNameCreate()
		{
			PropertyName p = new PropertyName("Color");
			p = sm.propertyNameCreate(p);
			Assert.IsNotNull(p);
			Assert.IsTrue(p.id>-1);
		}
		[Test]
		public void testPropertyNameUpdate()
		{
			PropertyName p = new PropertyName("Color");
			p = sm.propertyNameCreate(p);
			Assert.IsNotNull(p);
			Assert.IsTrue(p.id>-1);
			
			
			PropertyName pUpdated = null;
			// The update gets a new PropertyName built from the existing id and a new text, not
			// the object create returned; the asserts check only that the same non-zero id comes
			// back, not the text.
			pUpdated = sm.propertyNameUpdate(new PropertyName(p.id, "manufacturer"));
			Assert.IsNotNull(pUpdated);
			Assert.IsTrue(pUpdated.id!=0);
			Assert.IsTrue(p.id == pUpdated.id);
			
		}
		
		[Test]
		public void testPropertyNameDelete()
		{
			PropertyName p = new PropertyName("Color");
			p = sm.propertyNameCreate(p);
			Assert.IsNotNull(p);
			Assert.IsTrue(p.id>-1);
			sm.propertyNameDelete(p.id);
		}
		
		[Test]
		public void testPropertyNameLookup()
		{
			PropertyName p = new PropertyName("Color");
			p = sm.propertyNameCreate(p);
			Assert.IsNotNull(p);
			Assert.IsTrue(p.id>-1);
			
			PropertyName p1 = sm.propertyNameLookup(p.id);
			Assert.IsNotNull(p1);
			// Compares ids only; the name text is not checked.
			Assert.IsTrue(p1.id == p.id);
	        
		}
		
		
	}
}
