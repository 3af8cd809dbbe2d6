/*
 * NUnit tests that create categories through the ServiceManager and then update, delete, look up
 * or find them by id. Each test creates its own rows, and SetUp fetches the ServiceManager from
 * SingletonFactory before every test. testGeneral only prints the category image directory from
 * the config reader, and testCategoryFind is marked Ignore.
 */
using System;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Db;
using NUnit.Framework;
using System.Collections;
using com.dravirio.ECommerceApi.Constants;

namespace com.dravirio.ECommerceApi.Test
{
	/// <summary>
	/// Summary description for CategoryTest.
	/// </summary>
    [TestFixture]
	public class CategoryTest
	{

        private ServiceManager sm;
        [SetUp]
        public void Init()
        {
            sm = SingletonFactory.ServiceManager;
        }
		[Test]
        public void testCategoryCreate()
        {
            // ECommConstant.DBNULL is passed as the second constructor argument in place of a
            // literal value.
            Category category = new Category("Jamie check", ECommConstant.DBNULL, "hello");
            category = sm.categoryCreate(category);
            Assert.IsNotNull(category);
            // A created category is expected to come back with an id of 0 or more.
            Assert.IsTrue(category.id > -1);
        }


        [Test]
        public void testCategoryUpdate()
        {
            Category category = sm.categoryCreate(new Category("hello", "hello", "hello"));

            Assert.IsNotNull(category);
            Assert.IsTrue(category.id != 0);

            //Update variables
            category.DateSuspended = new DateTime(2000, 12, 1);
            // The suspension date and description are changed on the same object, which is then
            // sent to categoryUpdate.
            category.desc = "abc";
            Category updatedCategory = sm.categoryUpdate(category);
            Assert.IsNotNull(category);
            Assert.IsTrue(category.id != 0);
            // The update must keep the category's id.
            Assert.AreEqual(category.id, updatedCategory.id);
           
        }
        [Test]
       public void testCategoryDelete()
       {
            Category category = sm.categoryCreate(new Category("Lato", "Zima", "Wiosna"));
            Assert.IsNotNull(category);
            Assert.IsTrue(category.id > -1);
          
            // categoryDelete takes an array, so the single id is wrapped in a one-element array.
            sm.categoryDelete(new int[] {category.id}); 
            Assert.IsNotNull(category.id);

            
       }
        [Test]
        public void testCategoryLookup()
        {
            Category category = sm.categoryCreate(new Category("Lato","Zima","Wiosna"));
            Assert.IsNotNull(category);
            Assert.IsTrue(category.id > -1);
        
            Category category2 = sm.categoryCreate(new Category("Alex", "Zima", "Wiosna"));
            Assert.IsNotNull(category2);
            Assert.IsTrue(category2.id > -1);

            // Lookup by an array of ids; the asserts expect the results in the same order as the
            // ids passed in.
            Category[] categories = sm.categoryLookup(new int[] {category.id,category2.id});
            Assert.IsNotNull(categories);
            Assert.IsTrue(category.id == categories[0].id);
            Assert.IsTrue(category2.id == categories[1].id);
        }

        [Test]
        [Ignore("It finds by one category's id and expects two categories back.")]
        public void testCategoryFind()
        {
            Category category = sm.categoryCreate(new Category("Alex1","Zima","Wiosna"));
            Assert.IsNotNull(category);
            Assert.IsTrue(category.id > -1);
            
            Category category2 = sm.categoryCreate(new Category("Alex","Zima","Wiosna"));
            
            Assert.IsNotNull(category2);
            Assert.IsTrue(category2.id > -1);
           
           
            // categoryFind takes the search text and a flag, here false, and returns ids plus data
            // rows. The first data entry is cast to a string array.
            FindResultBuilder searchResult = sm.categoryFind(category2.id.ToString(), false);
            int[] id = searchResult.Ids;
            ArrayList dataFound = searchResult.Data;
            string[] datafd = (string[]) dataFound[0];
          
            // The found ids are fed back into categoryLookup, and two categories are expected.
            Category[] searchCategories = sm.categoryLookup(id);
            Assert.IsNotNull(searchCategories[0]);
            Assert.IsNotNull(searchCategories[1]);
        
        }

        [Test]
        public void testGeneral()
        {
           // Only writes to the console, with no assertion, so the test passes unless the call
           // throws.
           Console.Out.WriteLine(SingletonFactory.ConfigReader.categoryImageDirGet());
   
        }
      
	}
}
