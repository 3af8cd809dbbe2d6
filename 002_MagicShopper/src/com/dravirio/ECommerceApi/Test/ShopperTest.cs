/*
 * Tests shopper create, update, delete and lookup through the service manager. Each test builds an
 * Address, wraps it in a Shopper with five strings and stores it with shopperCreate. The id on the
 * returned Shopper drives every later call. The update test sends a Shopper built with the full
 * constructor, including the existing id and a fixed entry timestamp, and checks that both come
 * back.
 */
using System;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;

namespace com.dravirio.ECommerceApi.Test {
	[NUnit.Framework.TestFixture]
	public class ShopperTest
    {
		/// <summary>
		/// Filled by Init before each test.
		/// </summary>
		ServiceManager sm;

		[NUnit.Framework.SetUp]
		public void Init()
		{
			this.sm = SingletonFactory.ServiceManager;
		}

		[NUnit.Framework.Test]
		public void testShopperCreate()
		{
         Address address = new Address("Street" , "Address2" , "city" , "NY" , "zip" , "province" , "country");
            
      Shopper shopper = new Shopper("Morgan" , address , "morgu" , "pwd" , "My mom name?" , "None");	
			Shopper res_shopper = this.sm.shopperCreate(shopper );

            NUnit.Framework.Assert.IsNotNull(res_shopper);
            // Writes the new id to standard output, where the test runner can show it.
            System.Console.Out.WriteLine(res_shopper.id);
			NUnit.Framework.Assert.IsTrue(res_shopper.id > -1);
		}

        [NUnit.Framework.Test]
		public void testShopperUpdate()
		{
			Address address = new Address("Skillma" , "Hehe" , "hhehe" , "NY" , "jjsdj" , "ksjdjs" , "jsjds");


            Shopper shopper = new Shopper("hello" , address  , "hello" , "hello" , "hello" , "mello");
			 Shopper res_shopper = this.sm.shopperCreate(shopper );
			


			NUnit.Framework.Assert.IsNotNull(res_shopper.id);
			NUnit.Framework.Assert.IsTrue(res_shopper.id != 0);
        // A fixed timestamp lets the assertion below compare the returned entry date exactly.
        System.DateTime dt = new System.DateTime(2005 , 1 , 1 , 0 , 0 , 0 , 0);
            
		// The long constructor takes the existing id first, then strings, the same address and the
		// timestamp. shopperUpdate returns a Shopper, which the checks below inspect.
		Shopper res_shopper_1 = this.sm.shopperUpdate(
            new Shopper(
            res_shopper.id ,
			"kasi" ,
			"jsjd" ,
			address ,
			"11111" ,
			"22222" ,
			"2222" ,
			"jj@mail.example" ,
			"hshd" ,
			"hhh" ,
			"kkk" ,
			"kskkd" , 
			dt));

			NUnit.Framework.Assert.IsNotNull(res_shopper.id);
			NUnit.Framework.Assert.IsTrue(res_shopper.id != -1);

			NUnit.Framework.Assert.IsNotNull(res_shopper_1.id);
			NUnit.Framework.Assert.AreEqual(res_shopper.id , res_shopper_1.id);
			// Equality shows that the entry date supplied in the update is the one returned.
			NUnit.Framework.Assert.IsTrue(dt == res_shopper_1.shopperDateEnter);
		}

        [NUnit.Framework.Test]
		public void testShopperDelete()
		{
			Address address = new Address("Skillma" , "Hehe" , "hhehe" , "NY" , "jjsdj" , "ksjdjs" , "jsjds");


			Shopper shopper = new Shopper("hello" , address , "hello" , "hello" , "hello" , "mello");
			Shopper res_shopper = this.sm.shopperCreate(shopper );
	    	
			NUnit.Framework.Assert.IsNotNull(res_shopper);
			NUnit.Framework.Assert.IsTrue(res_shopper.id != 0);
        
			
			// Deletes by id. The check after it reads the local id, so the test passes when the
			// call does not throw.
			this.sm.shopperDelete(res_shopper.id);
			
			NUnit.Framework.Assert.IsNotNull(res_shopper.id);
		
		}

        [NUnit.Framework.Test]
		public void testShopperLookup()
		{
			Address address = new Address("Skillma" , "Hehe" , "hhehe" , "Ny" , "jjsdj" , "ksjdjs" , "jsjds");
			Shopper shopper = new Shopper("Morgan" , address , "morgu" , "lala" , "My mom name?" , "None");
			Shopper res_shopper = this.sm.shopperCreate(shopper);

			NUnit.Framework.Assert.IsNotNull(res_shopper);
            NUnit.Framework.Assert.IsTrue(res_shopper.id > -1);
            System.Console.Out.WriteLine(res_shopper.id);
			// A lookup with the created id must return a shopper with that same id.
			Shopper found_shopper = this.sm.shopperLookup(res_shopper.id);

			NUnit.Framework.Assert.IsNotNull(found_shopper);
			NUnit.Framework.Assert.IsTrue(res_shopper.id == found_shopper.id);
		}


	}
}
