/*
 * NUnit tests for the notice create, delete and lookup calls on the ServiceManager; delete and
 * lookup each create their own notice first and reuse the id that create returned.
 */
using NUnit.Framework;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Basic;
using MagicShopper.objects;

namespace com.dravirio.ECommerceApi.Test
{	
	[TestFixture]
	public class NoticesTest
	{	
		ServiceManager sm;
		[SetUp]
		public void Init()
		{
			sm = SingletonFactory.ServiceManager;		
		}
		
		[Test]
		public void noticesCreate()
		{
			Notice n = new Notice("name","desc");
			Notice r = sm.noticeCreate(n);
			Assert.IsNotNull(r);
		}
		
		[Test]
		public void noticesDelete()
		{
			Notice n = new Notice("name","desc");
			n = sm.noticeCreate(n);
			Assert.IsNotNull(n);
			sm.noticeDelete(n.id);
		}
		
		[Test]
		public void noticesLookup()
		{
			Notice n = new Notice("name","desc");
			n = sm.noticeCreate(n);
			Assert.IsNotNull(n);
			// The lookup result overwrites n, so the final assert checks the looked-up object.
			n = sm.noticeLookup(n.id);
			Assert.IsNotNull(n);
			
		}
	}
}
