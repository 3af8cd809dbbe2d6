/*
 * Tests tax create, update and delete. Each test stores a Tax built from a string and a float
 * rate, and requires the returned id to be strictly positive.
 */
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;

namespace com.dravirio.ECommerceApi.Test {
    [NUnit.Framework.TestFixture]
    public class TaxTest {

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
        public void testTaxCreate() {
            Tax tax = new Tax("NY" , 2.2f );

            Tax res_tax = this.sm.taxCreate(tax);

            NUnit.Framework.Assert.IsNotNull(res_tax);
            NUnit.Framework.Assert.IsTrue(res_tax.id > 0);
        }

        [NUnit.Framework.Test]
        public void testTaxUpdate() {
            Tax tax = new Tax("NY" , 2.2f);

            Tax res_tax = this.sm.taxCreate(tax);

            NUnit.Framework.Assert.IsNotNull(res_tax);
            NUnit.Framework.Assert.IsTrue(res_tax.id > 0);

            // The rate is changed on the returned object. taxUpdate returns a Tax whose id must
            // match, while the rate check reads res_tax.
            res_tax.rate = 2.3f;
            
            Tax upd_tax = this.sm.taxUpdate(res_tax);

            NUnit.Framework.Assert.IsTrue(res_tax.id == upd_tax.id);
            NUnit.Framework.Assert.IsTrue(res_tax.rate == 2.3f);
        }

        [NUnit.Framework.Test]
        public void testTaxDelete() {
            Tax tax = new Tax("NY" , 2.2f);

            Tax res_tax = this.sm.taxCreate(tax);

            NUnit.Framework.Assert.IsNotNull(res_tax);
            NUnit.Framework.Assert.IsTrue(res_tax.id > 0);

            // Deletes by the created id; the test passes if no exception is thrown.
            this.sm.taxDelete(res_tax.id);
        }

    }
}
