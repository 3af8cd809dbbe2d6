/*
 * NUnit tests for the BusinessManager. They use the ServiceManager to create the rows each check
 * needs, such as categories, sub categories, products, property names and values, shoppers, carts
 * and admins, and then call the business method under test. Both managers come from
 * SingletonFactory in SetUp, before every test. Several tests only run a call and print or read
 * the result with no assertion. Some use fixed ids such as 70, 73 and 12, so they depend on rows
 * already in the database. Two tests are marked Ignore.
 */
using com.dravirio.ECommerceApi;
using NUnit.Framework;
using com.dravirio.ECommerceBusinessApi;
using System.Collections;
using com.dravirio.ECommerceApi.Basic;
using System.Data;
using System;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Constants;

using log4net;

namespace com.dravirio.ECommerceBusinessApi.Test
{
	/// <summary>
	/// Summary description for BusinessManager.
	/// </summary>
	[TestFixture]
	public class BusinessManagerTest
	{
		private BusinessManager bm;
		private com.dravirio.ECommerceApi.ServiceManager sm;
		public BusinessManagerTest()
		{
		}
		[SetUp]
		public void Init()
		{
			bm = SingletonFactory.BusinessManager;
			sm = SingletonFactory.ServiceManager;
		}
        [Test]
        public void testSubCategoryGet()
        {
            Category category = new Category("Cat", "des", "imG");
            category = sm.categoryCreate(category);

            // The sub category is tied to the id the new category received.
            SubCategory subCat = new SubCategory(category.id, "hello");
            subCat = sm.subCategoryCreate(subCat);

            // The result is a DataSet whose table is expected to be named SUBCATEGORY_GET.
            DataSet data = bm.subCategoryGet(category.id);

            Assert.IsNotNull(data);
            Assert.IsNotNull(data.Tables["SUBCATEGORY_GET"]);
           
        }

        [Test]
        public void testPropertyMapIdProductGet()
        {
            
            Category category = sm.categoryCreate(new Category("identity chcek", "hello", "hello"));
            
            Assert.IsNotNull(category);
            Assert.IsTrue(category.id > -1);


            // Builds the chain a property needs: a category, then a sub category under it, then a
            // product under both.
            SubCategory subCategory = sm.subCategoryCreate(new SubCategory(category.id, "tools", "everything", "tools.jpg"));

            Assert.IsNotNull(subCategory);
            Assert.IsTrue(subCategory.id > -1);
            //TEst product create
            Product product = new Product(category.id, subCategory.id, "sku", "PRADA", "manu", "desc", 23.56f);
            product = sm.productCreate(product);

            Assert.IsNotNull(product.id);
            Assert.IsTrue(product.id > -1);

            PropertyName propName = sm.propertyNameCreate(new PropertyName("Color"));
            Assert.IsNotNull(propName);
            Assert.IsTrue(propName.id > -1);
            // The map links the product to the Color property name, and the values that follow are
            // created for that name only.
            PropertyMap propMap = new PropertyMap(product.id, propName.id);
            propMap = sm.propertyMapCreate(propMap);

            Assert.IsNotNull(propMap);
            Assert.IsTrue(propMap.id > -1);

            PropertyValue propVal = sm.propertyValueCreate(new PropertyValue(propName.id, "RED"));
           
            Assert.IsNotNull(propVal.id);
            Assert.IsTrue(propVal.id != 0);



            PropertyValue propVal2 = sm.propertyValueCreate(new PropertyValue(propName.id, "GREEN"));

            Assert.IsNotNull(propVal2.id);
            Assert.IsTrue(propVal2.id != 0);

            PropertyValue propVal3 = sm.propertyValueCreate(new PropertyValue(propName.id, "Blue"));

            Assert.IsNotNull(propVal3.id);
            Assert.IsTrue(propVal3.id != 0);

            // The ids returned for the product are printed, and no assertion checks them.
            int[] productIds = bm.propertyMapIdProductGet(product.id);
		
            foreach (int propMapID in productIds)
            {
                Console.Out.WriteLine(propMapID);

            }


        }
		[Test]
		[Ignore("TransactionManager keys its transactions by the web session, and a test runs outside any request.")]
		public void testTransactionSystem()
		{
			//TestTranasction
            Category category = bm.doAllSteps();
           
            // doAllSteps is expected to return a created category with an id of 0 or more.
            Assert.IsNotNull(category);
            Assert.IsTrue(category.id > -1);


		}
		[Test]
		public void testSalesReportByShopper()
		{
          
		}

		[Test]
		public void testHotsellerGetAll()
		{
            // The type is written out in full as the Builder namespace's Product, and the test
            // only checks that an array comes back.
            com.dravirio.ECommerceApi.Builder.Product[] entries =  bm.hotsellerGetAll();
            Assert.IsNotNull(entries);
		}
        
        [Test]
        public void testPropertiesGet()
        {
            // Product id 70 is fixed, so the result depends on what that row holds.
            // PropertyNameEntry maps an int name tag to a property name, and getPropertyValues
            // takes such a tag and returns value tags mapped to value strings.
            ProductProperties List = bm.propertiesGet(70);
            Hashtable HashMappedPropertyValuePropertyName = List.PropertyNameEntry;
            int propertyNameTag;
            string propertyName;
            Hashtable HashMappedPropertyValue;
        
            foreach (DictionaryEntry propertyNameEntry in HashMappedPropertyValuePropertyName)
            {
                propertyNameTag = (int) propertyNameEntry.Key;
                 propertyName = (string) propertyNameEntry.Value;
                HashMappedPropertyValue = List.getPropertyValues(propertyNameTag);
                // The values are only cast and read, so the test fails only if a cast or a call
                // throws.
                foreach(DictionaryEntry PropertyValueEntry in HashMappedPropertyValue)
                {
                     int propertyValueTag = (int) PropertyValueEntry.Key;
                    string propertyValue = (string) PropertyValueEntry.Value;
                
                }
         
            }
        }
        [Test]
        public void testShoppingCartItemsAllGet()
        {
            //SHOWS SHOPPING CART ITEM ENTRIES/

        //    create a shopper
            Address address = new Address("Skillma", "Hehe", "hhehe", "NY", "jjsdj", "ksjdjs", "jsjds");
         
            // A shopper is created first, then a cart owned by that shopper, before any items can
            // be added.
            Shopper shopper = sm.shopperCreate(new Shopper("jajs",address,"Alex","shopuser","lala","My mom name?"));
            Assert.IsNotNull(shopper.id);
            Assert.IsTrue(shopper.id > -1);

//            create a ShoppingCart
            ShopCart cart = sm.shopCartCreate(new ShopCart(shopper.id));
            Assert.IsNotNull(cart);
            Assert.IsTrue(cart.id > -1);
            
             //Create a product
            Category category = sm.categoryCreate(new Category("identity chcek", "hello", "hello"));
            Assert.IsNotNull(category);
            Assert.IsTrue(category.id > -1);


            SubCategory subCategory = sm.subCategoryCreate(new SubCategory(category.id, "tools", "everything", "tools.jpg"));
            Assert.IsNotNull(subCategory);
            Assert.IsTrue(subCategory.id > -1);

            //Test product create
            Product product = sm.productCreate(new Product(category.id,subCategory.id, "sku", "Dolce Gabana", "manu", "desc", 234.67f));
            Assert.IsNotNull(product.id);
            Assert.IsTrue(product.id > -1);

           // store a shoppingCartItem into the database
            ShoppingCartItem addedItem = bm.shopCartAddItem(new ShoppingCartItem(cart.id,product.id,"SKU","ROWER", 12.2f,2));
            Assert.IsNotNull(addedItem);
            Assert.IsTrue(addedItem.id > -1);

            addedItem = bm.shopCartAddItem(new ShoppingCartItem(cart.id,product.id,"SKU","ROWER", 12.3f,8));
            Assert.IsNotNull(addedItem);
            Assert.IsTrue(addedItem.id > -1);

            // Product id 12 is a fixed value, not the product created above.
            ShoppingCartItem toBeAddedItem = new ShoppingCartItem(cart.id,12,"SKU","ROWER", 12.3f,2);
            ShoppingCartItem addedSameItem = bm.shopCartAddItem(toBeAddedItem);
            Assert.IsNotNull(addedSameItem);
            Assert.IsTrue(addedSameItem.id > -1);

            // The table maps a cart item id to its new quantity, here 22 and 0. Hashtable.Add
            // throws if a key repeats, so the two item ids must differ for this step to run.
            Hashtable shoppingCartItem = new Hashtable();
           
            shoppingCartItem.Add(addedSameItem.id,22);
            shoppingCartItem.Add(addedItem.id,0);
            // No assertion follows, so the test passes if the update does not throw.
            bm.shoppingCartItemsUpdate(shoppingCartItem);
        }

        [Test]
        public void shoppingCartGetAllItems()
        {
            // This local hides the field of the same name but reads the same
            // SingletonFactory.BusinessManager.
            BusinessManager bm = SingletonFactory.BusinessManager;
           
            // Cart id 73 is fixed, and the result is not checked.
            bm.shoppingCartGetAllItems(73);
        }

        [Test]
        public void shopperIdGetByEmail()
        {
            Address address = new Address("Street","Address2","city","st","zip","province","country");
            // The long Shopper constructor carries the e-mail address that the lookup below
            // searches by.
            Shopper newShopper = sm.shopperCreate(new Shopper("Alex","ln",address,"12#","232","323","alex@mail.example","shopuser","pwd","My mom name?","None",DateTime.Today));

            int shoppId = bm.shopperIdGetByEmail("alex@mail.example");
        
            // Passes only if the e-mail lookup returns the id of the shopper just created.
            Assert.IsTrue(newShopper.id == shoppId);
        }

        [Test]
        public void loginShopper()
        {
            Address address = new Address("Street","Address2","city","st","zip","province","country");
            Shopper newShopper = sm.shopperCreate(new Shopper("Alex","ln",address,"12#","232","323","login1@mail.example","shopuser","pwd","My mom name?","None",DateTime.Today));       

            Assert.IsNotNull(newShopper);

            // loginShopper returns a Hashtable whose MESSAGE entry reports the outcome. It is
            // SUCCESS for the right password, PASSWORD_FAILED for a wrong one and USER_NOT_FOUND
            // for an unknown e-mail.
            Hashtable hash = bm.loginShopper("login1@mail.example", "pwd");
            Assert.IsTrue(hash[ECommConstant.MESSAGE].Equals(ECommConstant.SUCCESS));

            hash = bm.loginShopper("login1@mail.example", "fhf");
            Assert.IsTrue(hash[ECommConstant.MESSAGE].Equals(ECommConstant.PASSWORD_FAILED));

            hash = bm.loginShopper("jkjkh@mail.example", "pwd");
            Assert.IsTrue(hash[ECommConstant.MESSAGE].Equals(ECommConstant.USER_NOT_FOUND));



        }
        [Test]
        public void loginAdmin()
        {
            // The same three outcomes are checked against admins, using the same e-mail address as
            // the shopper login test.
            Admin newAdmin = sm.adminCreate(new Admin("ln", "login1@mail.example", "pwd", "My mom name?", "None"));
            Assert.IsNotNull(newAdmin);
            Hashtable hash = bm.loginAdmin("login1@mail.example", "pwd");
            Assert.IsTrue(hash[ECommConstant.MESSAGE].Equals(ECommConstant.SUCCESS));

            hash = bm.loginAdmin("login1@mail.example", "fhf");
            Assert.IsTrue(hash[ECommConstant.MESSAGE].Equals(ECommConstant.PASSWORD_FAILED));

            hash = bm.loginAdmin("jkjkh@mail.example", "pwd");
            Assert.IsTrue(hash[ECommConstant.MESSAGE].Equals(ECommConstant.USER_NOT_FOUND));

        }

        [Test]
        public void shopperSecretInformation()
        {
            Address address = new Address("Street", "Address2", "city", "st", "zip", "province", "country");
            Shopper newShopper = new Shopper("Alex", "ln", address, "12#", "232", "323", "login1@mail.example", "shopuser", "pwd", "My mom name?", "None", DateTime.Today);
            // The question, answer and password set here replace the constructor's values before
            // the shopper is saved, and they are what the lookup must return.
            newShopper.shopperSecretQuestion = "What is your name";
            newShopper.shopperSecretAnswer = "alex";
            newShopper.password = "abc";

            Shopper createdShopper = sm.shopperCreate(newShopper);
            
            Assert.IsNotNull(createdShopper);
            // The returned Hashtable is keyed by the AbstractPrimaryObject SECRET_QUESTION,
            // SECRET_ANSWER and SECRET_PASSWORD constants.
            Hashtable hash = bm.getSecretInformationForShopper(newShopper.shopperEmail);
            Assert.IsNotNull(hash);
            Assert.IsTrue(hash[AbstractPrimaryObject.SECRET_QUESTION].Equals("What is your name"));
            Assert.IsTrue(hash[AbstractPrimaryObject.SECRET_ANSWER].Equals("alex"));
            Assert.IsTrue(hash[AbstractPrimaryObject.SECRET_PASSWORD].Equals("abc"));


        }
        [Test]
        [Ignore("The test asks getSecretInformationForShopper for the admin's e-mail, so it finds no admin.")]
        public void adminSecretInformation()
        {
            Admin newAdmin = sm.adminCreate(new Admin("ln", "login1@mail.example", "pwd", "My mom name?", "None"));
            Assert.IsNotNull(newAdmin);
            
            newAdmin.adminSecretQuestion = "What is your name";
            newAdmin.adminSecretAnswer = "alex";
            newAdmin.password = "abc";

            // The admin is created a second time after its secret fields are changed.
            newAdmin = sm.adminCreate(newAdmin);
            
            Assert.IsNotNull(newAdmin);
            Hashtable hash = bm.getSecretInformationForShopper(newAdmin.adminEmail);
            Assert.IsNotNull(hash);
            Assert.IsTrue(hash[AbstractPrimaryObject.SECRET_QUESTION].Equals("What is your name"));
            Assert.IsTrue(hash[AbstractPrimaryObject.SECRET_ANSWER].Equals("alex"));
            Assert.IsTrue(hash[AbstractPrimaryObject.SECRET_PASSWORD].Equals("abc"));


        }
        [Test]
        public void testPermanentDelete()
        {

            Category category = new Category("whats is this", "desc", "img");
            Category newCategory = sm.categoryCreate(category);
            Assert.IsTrue(category.name == newCategory.name);
           
            // categoryDelete runs first, and the single-id categoryLookup is then expected to
            // return null for that category.
            sm.categoryDelete(new int[] {newCategory.id});

            Category catCheck = sm.categoryLookup(newCategory.id);
            Assert.IsNull(catCheck);
          
            // permanentDelete is then given the table name and an array of ids, and no assertion
            // follows.
            bm.permanentDelete("category",new int[] {newCategory.id});

            
        }
	}
}
