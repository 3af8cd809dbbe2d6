/*
 * NUnit tests for order-status create, update, delete and lookup through the ServiceManager; every
 * test creates a fresh OrderStatus and works with the id that create returns.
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
	public class OrderStatusTest
	{
		private ServiceManager sm;
		[SetUp]
		public void Init()
		{
			sm = SingletonFactory.ServiceManager;		
		}
		[Test]
		public void testOrderStatusCreate()
		{
			OrderStatus o = new OrderStatus();
			o = sm.orderStatusCreate(o);
			Assert.IsNotNull(o);
			Assert.IsTrue(o.id>-1);
		}
		[Test]
		public void testOrderStatusUpdate()
		{
			OrderStatus o = new OrderStatus();
			o.stage = 1;
			o = sm.orderStatusCreate(o);
			Assert.IsNotNull(o);
			Assert.IsTrue(o.id>-1);
			// The stage set here equals the one set before create, so the update asserts check
			// that id and stage survive a round trip, not that a value changed.
			o.stage = 1;
			
			OrderStatus oUpdated = null;
			oUpdated = sm.orderStatusUpdate(o);
			Assert.IsNotNull(oUpdated);
			Assert.IsTrue(oUpdated.id==o.id);
			Assert.IsTrue(oUpdated.stage == 1);
		}
		[Test]
		public void testOrderStatusDelete()
		{
			OrderStatus o = new OrderStatus();
			o = sm.orderStatusCreate(o);
			Assert.IsNotNull(o);
			Assert.IsTrue(o.id>-1);
			
			sm.orderStatusDelete(o.id);
		}
		[Test]
		public void testOrderStatusLookup()
		{
			OrderStatus o = new OrderStatus();
			o = sm.orderStatusCreate(o);
			Assert.IsNotNull(o);
			Assert.IsTrue(o.id>-1);
			
			OrderStatus oRead = null;
			oRead = sm.orderStatusLookup(o.id);
			Assert.IsNotNull(oRead);
			// Compares ids only; no other field of the looked-up status is checked.
			Assert.IsTrue(o.id == oRead.id);
		}
	}
}
