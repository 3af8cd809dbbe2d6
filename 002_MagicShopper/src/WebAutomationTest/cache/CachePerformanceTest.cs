/*
 * NUnit tests that fill a cache manager past its configured size to check pruning, time repeated
 * lookups, and call an NUnit Assert method through reflection.
 */
using System;
using System.Collections;
using System.Reflection;
using NUnit.Framework;

using com.dravirio.cache;

namespace WebAutomationTest.cache
{
	/// <summary>
	/// Wrote it for verifying the density of the cache fill up
	/// </summary>
	[TestFixture]
	[Category("Test")]
	public class CachePerformanceTest
	{
		[Test]
		public void verifyCachePerformance()
		{
			AbstractCacheManager acm = CacheManagerFactory.createCacheManger();
			
			Hashtable h = new Hashtable();			
			h.Add(PropertyConfigurationKeys.CACHE_SIZE, 200);
			h.Add(PropertyConfigurationKeys.PRUNE, "50");
			
			acm.configureCache(h);
			
			// With a size of 200 and a prune value of 50, adding keys 0 to 209 is expected to
			// leave 150 entries; any other count fails the test.
			for(int i = 0; i < 210 ; i++)
			{
				CacheProperty cp = new CacheProperty(i, 900, null, null, null, Priority.NORMAL);
				acm.add(cp);
			}
			
			if(acm.getCollection().Count != 150)
				Assert.Fail("Failed to prune 50 objects");
			
			for ( int i = 0 ; i < 10 ; i++ )
			{
				this.measure (i, acm);
			}
		    
            
		}//verifyCachePerformance
		
		private void measure ( int number, AbstractCacheManager cacheManager )
        {
            Console.WriteLine (number.ToString ());
            CacheProperty digit = null;

            // For each of keys 0 to 149, sums the DateTime.Now difference around 10000 get calls
            // and prints the total ticks with the last key read.
            for ( int i = 0 ; i < 150 ; i ++ )
            {
                TimeSpan sumSpan = new TimeSpan (0);
	            for ( int j = 0 ; j < 10000 ; j ++ ){
                    DateTime before = DateTime.Now;
                    digit = (CacheProperty)cacheManager.get(i);
                    DateTime after = DateTime.Now;
                    TimeSpan span = after - before;
                    sumSpan += span;
                    }
                long sumTicks = sumSpan .Ticks;
                Console.WriteLine ("  Sum: " + sumTicks + "Key:" + digit.Key);
            }
		}//measure
		
		[Test]
		public void testLoadAssemblyClassAndMethod()
		{
			Assembly a = Assembly.Load("nunit.framework");
			
			Type t = a.GetType("NUnit.Framework.Assert");
			
			MethodInfo mi;
			
			// Looks up Equals(object, object) on NUnit's Assert type, invokes it statically with 4
			// and 5, and expects a boxed false; the later lookup of AssertionCount is expected to
			// find no public method.
			mi = t.GetMethod("Equals", new Type[]{typeof(object), typeof(object)});
			
			object val1 = 4;
			object val2 = 5;
			
			object ob = mi.Invoke(null, new object[]{val1, val2});
			
			Console.WriteLine(ob.GetType().Name);
			
			Assert.AreEqual(false, ob);
			
			mi = t.GetMethod("AssertionCount");
			
			Assert.AreEqual(null, mi);
			
		}
	}
}
