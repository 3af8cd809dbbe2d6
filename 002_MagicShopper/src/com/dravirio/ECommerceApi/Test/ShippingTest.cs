/*
 * Declares an NUnit fixture for shipping that contains no test methods, so NUnit runs nothing from
 * it.
 */
using com.dravirio.ECommerceApi.Builder;
using NUnit.Framework;
using com.dravirio.ECommerceApi.Basic;

namespace com.dravirio.ECommerceApi.Test {
    [TestFixture]
    public class ShippingTest {

    }

}
