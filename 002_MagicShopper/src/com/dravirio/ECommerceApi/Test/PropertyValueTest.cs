/*
 * Exercises the service manager's property-value operations through NUnit: create, delete, update
 * and lookup of a PropertyValue, plus one larger scenario. Each test first creates a PropertyName
 * and passes the id it returns into the PropertyValue constructor, so name creation must succeed
 * before any value can be made. The complete test builds a category, then a subcategory, then a
 * product. It links two property names to that product through PropertyMap records and attaches
 * two values to each name.
 */
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;

namespace com.dravirio.ECommerceApi.Test 
{    
    /// <summary>
    /// Summary description for PropertyValueTest.
    /// </summary>
    [NUnit.Framework.TestFixture]
    public class PropertyValueTest
    {
        /// <summary>
        /// Service manager used by every test; it is assigned in Init rather than at declaration,
        /// so each test reads it from SingletonFactory again.
        /// </summary>
        ServiceManager sm;

        /// <summary>
        /// NUnit runs this before each test method, so sm is set before any test body uses it.
        /// </summary>
        [NUnit.Framework.SetUp]
        public void Init()
        {
            this.sm = SingletonFactory.ServiceManager;
        }

        [NUnit.Framework.Test]
        public void testPropertyValueCreate()
        {
            PropertyName name = new PropertyName("Fruit");
            // The id comes from the returned PropertyName, not the local one; the check below
            // accepts any id of zero or above.
            PropertyName resName = this.sm.propertyNameCreate(name);

            NUnit.Framework.Assert.IsNotNull(resName);
            NUnit.Framework.Assert.IsTrue(resName.id > -1);

            // The value is tied to its name by the name's id. For example, if resName.id is 7,
            // this value belongs to name 7 with the text Red.
            PropertyValue val = new PropertyValue(
                resName.id,
                "Red");

            PropertyValue resVal = this.sm.propertyValueCreate(val);

            NUnit.Framework.Assert.IsNotNull(resVal.id);
            // Accepts any nonzero id, negative ones included, which differs from the zero-or-above
            // check on the name.
            NUnit.Framework.Assert.IsTrue(resVal.id != 0);
        }

        [NUnit.Framework.Test]
        public void testPropertyValueDelete()
        {

            PropertyName name = new PropertyName("Fruit");
            PropertyName resName = this.sm.propertyNameCreate(name);

            NUnit.Framework.Assert.IsNotNull(resName);
            NUnit.Framework.Assert.IsTrue(resName.id > -1);

            PropertyValue val = new PropertyValue(
                resName.id,
                "Red");

            PropertyValue resVal = this.sm.propertyValueCreate(val);

            NUnit.Framework.Assert.IsNotNull(resVal.id);
            NUnit.Framework.Assert.IsTrue(resVal.id != 0);

            // Deletion is addressed by the id returned from create; the test passes if the call
            // does not throw.
            this.sm.propertyValueDelete(resVal.id);
        }

        [NUnit.Framework.Test]
        public void testPropertyValueUpdate()
        {
            PropertyName name = new PropertyName("Fruit");
            PropertyName resName = this.sm.propertyNameCreate(name);

            NUnit.Framework.Assert.IsNotNull(resName);
            NUnit.Framework.Assert.IsTrue(resName.id > -1);

            PropertyValue val = new PropertyValue(
                resName.id,
                "Red");

            PropertyValue resVal = this.sm.propertyValueCreate(val);

            NUnit.Framework.Assert.IsNotNull(resVal.id);
            NUnit.Framework.Assert.IsTrue(resVal.id != 0);

            // The change is made on the object create returned, so the update is sent with that
            // object's id.
            resVal.propertyValue = "Hello";

            this.sm.propertyValueUpdate(resVal);

            NUnit.Framework.Assert.IsNotNull(resVal);
            // These checks read resVal, the object the test changed itself; the return value of
            // propertyValueUpdate is not used.
            NUnit.Framework.Assert.IsTrue(resVal.propertyValue == "Hello");
        }

        [NUnit.Framework.Test]
        public void testPropertyValueLookup()
        {
            PropertyName name = new PropertyName("Fruit");
            PropertyName resName = this.sm.propertyNameCreate(name);

            NUnit.Framework.Assert.IsNotNull(resName);
            NUnit.Framework.Assert.IsTrue(resName.id > -1);

            PropertyValue val = new PropertyValue(
                resName.id,
                "Red");

            PropertyValue resVal = this.sm.propertyValueCreate(val);

            NUnit.Framework.Assert.IsNotNull(resVal.id);
            NUnit.Framework.Assert.IsTrue(resVal.id != 0);

            // Looks up the value by the id from create; equal ids show that the same record came
            // back.
            PropertyValue found_val = this.sm.propertyValueLookup(resVal.id);

            NUnit.Framework.Assert.IsNotNull(found_val);
            NUnit.Framework.Assert.IsTrue(found_val.id == resVal.id);
        }

        [NUnit.Framework.Test]
        public void testPropertyValueComplete()
        {
            // A product needs both a category id and a subcategory id. The category must be
            // created first, because the subcategory takes the category's id.
            Category cat = new Category("Category For Property" , "hello" , "hello");            
            Category resCat = this.sm.categoryCreate(cat);

            NUnit.Framework.Assert.IsNotNull(resCat);
            NUnit.Framework.Assert.IsTrue(resCat.id > -1);

            SubCategory sCateg = new SubCategory(resCat.id , "SubCategory for Pr" , "everything" , "tools.jpg");

            SubCategory resSCategory = this.sm.subCategoryCreate(sCateg);

            NUnit.Framework.Assert.IsNotNull(resSCategory);
            NUnit.Framework.Assert.IsTrue(resSCategory.id > -1);

            Product prod = new Product(
                resCat.id , 
                resSCategory.id , 
                "sku" , 
                "Dolce Gabana" , 
                "manu" , 
                "desc" , 
                23.56f);

            Product resProd = this.sm.productCreate(prod);

            NUnit.Framework.Assert.IsNotNull(resProd.id);
            NUnit.Framework.Assert.IsTrue(resProd.id > -1);

            Product searchProd = this.sm.productLookup(resProd.id);

            NUnit.Framework.Assert.IsNotNull(searchProd);
            NUnit.Framework.Assert.IsTrue(resProd.id == searchProd.id);

            PropertyName name1 = new PropertyName("Property Number 1");
            PropertyName resName1 = this.sm.propertyNameCreate(name1);

            NUnit.Framework.Assert.IsNotNull(resName1);
            NUnit.Framework.Assert.IsTrue(resName1.id > -1);


            // Links the product to the first property name by their two ids; the returned object
            // replaces pm1 so that its id can be checked.
            PropertyMap pm1 = new PropertyMap(resProd.id , resName1.id);

            pm1 = this.sm.propertyMapCreate(pm1);

            NUnit.Framework.Assert.IsNotNull(pm1);
            NUnit.Framework.Assert.IsTrue(pm1.id > -1);

            // Two values are created under the first name, showing that one name can carry several
            // values. val and resVal are reused, so only the latest result stays reachable.
            PropertyValue val = new PropertyValue(resName1.id , "Property Value 1");


            PropertyValue resVal = this.sm.propertyValueCreate(val);

            NUnit.Framework.Assert.IsNotNull(resVal.id);
            NUnit.Framework.Assert.IsTrue(resVal.id != 0); 


            val = new PropertyValue(resName1.id , "Property Value 2");


            resVal = this.sm.propertyValueCreate(val);

            NUnit.Framework.Assert.IsNotNull(resVal.id);
            NUnit.Framework.Assert.IsTrue(resVal.id != 0); 


            PropertyName name2 = new PropertyName("Property Number 2");
            PropertyName resName2 = this.sm.propertyNameCreate(name2);

            NUnit.Framework.Assert.IsNotNull(resName2);
            NUnit.Framework.Assert.IsTrue(resName2.id > -1);

            // pm1 is reused for a second map from the same product to the second name, so the
            // product ends with two names holding two values each.
            pm1 = new PropertyMap(resProd.id , resName2.id);

            pm1 = this.sm.propertyMapCreate(pm1);

            NUnit.Framework.Assert.IsNotNull(pm1);
            NUnit.Framework.Assert.IsTrue(pm1.id > -1);


            val = new PropertyValue(resName2.id , "Property Value 3");


            resVal = this.sm.propertyValueCreate(val);

            NUnit.Framework.Assert.IsNotNull(resVal.id);
            NUnit.Framework.Assert.IsTrue(resVal.id != 0); 


            val = new PropertyValue(resName2.id , "Property Value 4");


            resVal = this.sm.propertyValueCreate(val);

            NUnit.Framework.Assert.IsNotNull(resVal.id);
            NUnit.Framework.Assert.IsTrue(resVal.id != 0); 
        }
    }
}
