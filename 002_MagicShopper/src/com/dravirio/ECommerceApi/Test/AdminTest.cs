/*
 * NUnit tests for admin create, update, lookup and delete through the ServiceManager from
 * SingletonFactory. Each test makes its own Admin record, so no test depends on another having run
 * first.
 */
using System;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Db;
using NUnit.Framework;

namespace com.dravirio.ECommerceApi.Test
{
	/// <summary>
	/// Summary description for AdminTest.
	/// </summary>
    [TestFixture]
	public class AdminTest
	{
        private ServiceManager sm;
        [SetUp]
        public void Init()
        {
            // SetUp runs before every test, so each test reads the ServiceManager from
            // SingletonFactory afresh.
            sm = SingletonFactory.ServiceManager;
        }
		public AdminTest()
		{
			
		}
        [Test]
        public void testAdminCreate()
        {
            Admin admin = new Admin("Jordan","email","pwd","secretQ","secretA");
            admin = sm.adminCreate(admin);
            Assert.IsNotNull(admin);
        }

        [Test]
        public void testAdminUpdate()
        {
            Admin admin = new Admin("Jordan", "email", "pwd", "secretQ", "secretA");
            admin = sm.adminCreate(admin);
            Assert.IsNotNull(admin);
            
            admin.adminLn = "Taylor";
            admin = sm.adminUpdate(admin);
            // Checks that the admin returned by adminUpdate carries the new last name.
            Assert.IsTrue(admin.adminLn.Equals("Taylor"));
        }
        [Test]
        public void testAdminLookup()
        {
            Admin admin = new Admin("Jordan", "email", "pwd", "secretQ", "secretA");
            admin = sm.adminCreate(admin);
            Assert.IsNotNull(admin);
           
            // Looks the admin back up by the id it was given at creation, and expects the same id
            // back.
            Admin newAdmin = sm.adminLookup(admin.id);
            Assert.IsNotNull(newAdmin);
            Assert.IsTrue(admin.id == newAdmin.id);
         
        }
        [Test]
        public void testAdminDelete()
        {
            Admin admin = new Admin("Jordan", "email", "pwd", "secretQ", "secretA");
            admin = sm.adminCreate(admin);
            Assert.IsNotNull(admin);
            sm.adminDelete(admin.id);
            // After adminDelete, a lookup by the same id is expected to give null.
            Admin deletedAdmin = sm.adminLookup(admin.id);
            Assert.IsNull(deletedAdmin);
        }

	}
}
