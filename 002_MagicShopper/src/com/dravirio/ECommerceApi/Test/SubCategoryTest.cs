/*
 * Tests subcategory create, update and delete. Each test first creates a category, since every
 * subcategory is built with the id of the category that create returned. Create uses a
 * two-argument constructor, while update and delete use the four-argument one.
 */
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;

namespace com.dravirio.ECommerceApi.Test {
	/// <summary>
	/// Summary description for SubCategoryTest.
	/// </summary>
	[NUnit.Framework.TestFixture]
	public class SubCategoryTest
    {
		/// <summary>
		/// Set by Init before each test.
		/// </summary>
		ServiceManager sm;
		
		[NUnit.Framework.SetUp]
		public void Init()
		{
			this.sm = SingletonFactory.ServiceManager;
		}
				
		[NUnit.Framework.Test]
		public void testSubCategoryCreate()
		{
            Category cat = new Category("identity chcek" , "hello" , "hello");  
    
            Category res_cat = this.sm.categoryCreate(cat);

            NUnit.Framework.Assert.IsNotNull(res_cat);
            NUnit.Framework.Assert.IsTrue(res_cat.id > -1);

			// Short constructor, taking the category id and one string.
			SubCategory subCat = new SubCategory(res_cat.id , "tools.jpg");

            SubCategory res_subCat = this.sm.subCategoryCreate(subCat);

            NUnit.Framework.Assert.IsNotNull(res_subCat);
            NUnit.Framework.Assert.IsTrue(res_subCat.id > -1);
 
		}

        [NUnit.Framework.Test]
		public void testSubCategoryUpdate()
		{
			Category cat = new Category("One" , "Two" , "Three");
          
            Category res_cat = this.sm.categoryCreate(cat);

            NUnit.Framework.Assert.IsNotNull(res_cat);
            NUnit.Framework.Assert.IsTrue(res_cat.id > -1);

     
            SubCategory subCat = new SubCategory(res_cat.id ,"bools" , "nothing" , "nothing.jpg");
            
            SubCategory res_subcat = this.sm.subCategoryCreate(subCat);

            NUnit.Framework.Assert.IsNotNull(res_subcat);
            NUnit.Framework.Assert.IsTrue(res_subcat.id > -1);


			// The update is sent as a new object built from the created id, the new string Rosa,
			// and the returned desc and img. Its return value is not read; the checks below read
			// res_subcat.
			this.sm.subCategoryUpdate(new SubCategory(res_subcat.id , "Rosa" , res_subcat.desc , res_subcat.img));

            NUnit.Framework.Assert.IsNotNull(res_subcat);
			NUnit.Framework.Assert.IsTrue(res_subcat.id != 0);      
		}

		[NUnit.Framework.Test]
		public void testSubCategoryDelete()
		{
            Category cat = new Category("Lato" , "Zima" , "Wiosna");
         
            Category res_cat = this.sm.categoryCreate(cat);

            NUnit.Framework.Assert.IsNotNull(res_cat);
            NUnit.Framework.Assert.IsTrue(res_cat.id > -1);

  
            SubCategory subCat = new SubCategory(res_cat.id ,"marzec" , "kwiecien" , "nothing.jpg");
            SubCategory res_subcat = this.sm.subCategoryCreate(subCat);

            NUnit.Framework.Assert.IsNotNull(res_subcat);
            NUnit.Framework.Assert.IsTrue(res_subcat.id > -1);

            // Delete takes the parent category id together with an array of subcategory ids, so
            // several children of one category can be removed in one call.
            this.sm.subCategoryDelete(res_cat.id , new int[] { res_subcat.id });

            NUnit.Framework.Assert.IsNotNull(res_subcat.id);

		}

	}
}
