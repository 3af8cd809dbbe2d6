/*
 * Drives the running storefront through SiteBrowser instances against a catalogue built once for
 * the fixture. The one-time setup keeps the shipped menu file's text and Vermont's tax rate. It
 * then creates a run-stamped Kitchen category with Knives and Pans, two priced knives, eleven pans
 * and a hot seller, sets Vermont to 5% and writes a menu that links to them; the one-time teardown
 * writes the menu and the rate back. Tests build URLs and expected hrefs from the ids kept in
 * fields, and their money assertions depend on the prices and rates chosen in setup. Shop.Register
 * and Shop.Purchase supply signed-in shoppers and placed orders.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Db;
using MagicShopper.utility;
using NUnit.Framework;

namespace MagicShopper.Tests
{
	/// <summary>
	/// Jobs S1-S11: the storefront as shoppers use it, from arriving and browsing to checkout,
	/// PayPal, order status and the error pages. The catalogue it shows is made in the site's
	/// database with the named queries the catalogue admin pages run.
	/// </summary>
	[TestFixture]
	public class StorefrontTest
	{
		/// <summary>
		/// Tick count at load, appended to names and e-mail addresses so each run gets rows of its
		/// own; registering an address that already exists is refused, as the registration test
		/// shows.
		/// </summary>
		private static readonly string run = DateTime.Now.Ticks.ToString();
		/// <summary>
		/// Resolved from the test output directory, four folders up, into the site's source tree;
		/// setup overwrites this file and teardown restores it.
		/// </summary>
		private static readonly string menuFile = Path.Combine(TestContext.CurrentContext.TestDirectory,
			"..", "..", "..", "..", "src", "MagicShopper", "menu", "storeMenu.xml");
		/// <summary>
		/// shippedMenu is the text to put back; vermontRate stays null until taxRate has changed
		/// the rate and returned the old one, and teardown restores the rate only then.
		/// </summary>
		private string shippedMenu, vermontRate;
		/// <summary>
		/// Ids returned by Shop.Create in setup; tests build subcategory and product URLs and
		/// expected links from them.
		/// </summary>
		private int knives, pans, chefKnife, paringKnife;

		[OneTimeSetUp]
		public void catalogue()
		{
			// Read before anything is written, so restore puts back the file as it was before this
			// fixture.
			shippedMenu = File.ReadAllText(menuFile);
			Shop.Install();
			// Each create returns the new row's id, which later creates use as a parent id.
			int kitchen = Shop.Create("CATEGORY_CREATE", "Kitchen " + run, "", "", "", "");
			knives = Shop.Create("SUBCATEGORY_CREATE", kitchen.ToString(), "Knives", "", "", "", "");
			pans = Shop.Create("SUBCATEGORY_CREATE", kitchen.ToString(), "Pans", "", "", "", "");
			// Chef knife at $40 with $2.50 ground shipping and paring knife at $10 with $1; the
			// cart, tax and PayPal totals asserted below are built from these four numbers.
			chefKnife = product(kitchen, knives, "Chef knife " + run, "40", "2.5");
			paringKnife = product(kitchen, knives, "Paring knife " + run, "10", "1");
			// Eleven pans priced $1 to $11 with no ground shipping, more than the ten a
			// subcategory page shows, so Pans needs a second page; their names carry no run stamp.
			for (int i = 1; i <= 11; i++)
				product(kitchen, pans, "Pan " + i, i.ToString(), "0");
			// Makes the chef knife the hot seller that the arrival test expects on hotseller.aspx.
			Shop.Create("HOTSELLER_CREATE", chefKnife.ToString(), "", "");
			// Vermont's rate becomes 0.05; the previous value comes back for teardown.
			vermontRate = Site.taxRate("VT", "0.05");

			// The menu file is replaced by one built here, holding the two subcategory links and
			// the Kitchen entry, so the site's menu points at this run's catalogue.
			MenuGenerator menu = new MenuGenerator();
			menu.addSubMenu(0, "subCatProducts.aspx?subCatId=" + knives, "Knives");
			menu.addSubMenu(0, "subCatProducts.aspx?subCatId=" + pans, "Pans");
			menu.addMenu(0, "category.aspx?id=" + kitchen, "Kitchen " + run);
			File.WriteAllText(menuFile, menu.getWholeMenu());
		}

		[OneTimeTearDown]
		public void restore()
		{
			File.WriteAllText(menuFile, shippedMenu);
			// Null means setup never changed the rate, so there is nothing to restore.
			if (vermontRate != null)
				Site.taxRate("VT", vermontRate);
		}

		/// <summary>An active product whose image is one of the store's images.</summary>
		private static int product(int catId, int subCatId, string name, string price, string groundShipping)
		{
			// The name also goes into the SKU and a later text field; header.jpg is the image the
			// enlarge test later finds in the pop-up.
			return Shop.Create("PRODUCT_CREATE", catId.ToString(), subCatId.ToString(), "SKU-" + name, name, "Acme", name,
				"header.jpg", price, "", "", "1", "", groundShipping, "0", "0", "0", "", "");
		}

		[Test]
		public void arrivalOpensTheHotSellersOrTheChosenNotice()
		{
			// The notice text holds the $$PAYPALBUSINESSEMAIL$$ placeholder, which the page must
			// show replaced by the configured PayPal business address.
			int notice = Shop.Create("NOTICE_CREATE", "Paying", "Pay by PayPal to $$PAYPALBUSINESSEMAIL$$.", "", "");
			SiteBrowser shopper = new SiteBrowser();
			// The start-up choice is stored in the database, so it affects the next arrival of any
			// browser; setting it to 0 below sends arrivals back to the hot sellers.
			Shop.Create("STARTUPINFO_CREATE", notice.ToString());
			shopper.Get("");
			StringAssert.EndsWith("notice.aspx?id=" + notice, shopper.Url);
			StringAssert.Contains("Pay by PayPal to shop@example.com.", shopper.Html);
			Shop.Create("STARTUPINFO_CREATE", "0");
			shopper.Get("");
			StringAssert.EndsWith("hotseller.aspx", shopper.Url);
			// Product lists write hrefs in single quotes while other links use double quotes, so
			// each expected string keeps the quoting of its page.
			StringAssert.Contains("href='product1.aspx?id=" + chefKnife + "'", shopper.Html);
			StringAssert.Contains("Chef knife " + run, shopper.Html);
			StringAssert.Contains("href=\"registration.aspx\"", shopper.Html);
			StringAssert.DoesNotContain("Warranty", shopper.Html);
		}

		[Test]
		public void menuLeadsToASubcategoryPageByPageThenToAProductAndItsImage()
		{
			SiteBrowser shopper = new SiteBrowser();
			string home = shopper.Get("hotseller.aspx");
			StringAssert.Contains("Kitchen " + run, home);
			StringAssert.Contains("href=\"subCatProducts.aspx?subCatId=" + pans + "\"", home);
			// The menu file holds a category.aspx entry, yet the rendered page must not contain a
			// link to it, only the category name and its subcategory links.
			StringAssert.DoesNotContain("category.aspx", home);

			// Ten to a page, by name first: Pan 1, Pan 10, Pan 11, Pan 2 ... Pan 8.
			shopper.Get("subCatProducts.aspx?subCatId=" + pans);
			// The trailing < in the expected names matches a whole name, so "Pan 1<" cannot match
			// Pan 10 or Pan 11.
			StringAssert.Contains("Kitchen " + run + " / Pans", shopper.Html);
			StringAssert.Contains("Pan 8<", shopper.Html);
			StringAssert.DoesNotContain("Pan 9<", shopper.Html);
			// Sorting by price descending puts Pan 11 down to Pan 2 on the first page, which
			// pushes Pan 1, at $1, alone onto the second page that next_lnk opens.
			shopper.Post("reorder_btn", "sortBy_ddl", "prodPrice", "sortOrder_ddl", "DESC");
			StringAssert.Contains("Pan 11", shopper.Html);
			StringAssert.DoesNotContain("Pan 1<", shopper.Html);
			shopper.PostEvent("next_lnk", "");
			StringAssert.Contains("Pan 1<", shopper.Html);
			StringAssert.DoesNotContain("Pan 11", shopper.Html);

			shopper.Get("subCatProducts.aspx?subCatId=" + knives);
			// The paring knife link is taken from the listing instead of being built, so the
			// listing itself is checked to write it.
			Match link = Regex.Match(shopper.Html, "href='(product1.aspx\\?id=" + paringKnife + ")'");
			Assert.IsTrue(link.Success);
			shopper.Get(link.Groups[1].Value);
			StringAssert.Contains("Paring knife " + run, shopper.Html);
			StringAssert.Contains("$10.00", shopper.Html);
			// The enlarge button answers with script that opens image.aspx in a window; group 1 is
			// that page's URL and group 2 the image path, which image.aspx must embed and pic.aspx
			// must size.
			Match popup = Regex.Match(shopper.Click("enlarge_btn"), "window.open\\('(image.aspx\\?page=([^']*/header.jpg))'");
			Assert.IsTrue(popup.Success);
			StringAssert.Contains("src=\"" + popup.Groups[2].Value + "\"", shopper.Get(popup.Groups[1].Value));
			StringAssert.Contains("window.resizeTo(42,42)", shopper.Get("pic.aspx?img=" + popup.Groups[2].Value));
		}

		[Test]
		public void searchBoxFindsProductsByName()
		{
			SiteBrowser shopper = new SiteBrowser();
			shopper.Get("hotseller.aspx");
			shopper.PostEvent("menu$search_lnk", "", "menu$search_txt", "Paring knife " + run);
			// The search box posts back and redirects to search.aspx with the text URL-encoded,
			// spaces as '+'.
			StringAssert.EndsWith("search.aspx?text=Paring+knife+" + run, shopper.Url);
			StringAssert.Contains("href='product1.aspx?id=" + paringKnife + "'", shopper.Html);
			StringAssert.DoesNotContain("Chef knife", shopper.Html);

			// After its last page, the list searched again starts at its first page, with a next page.
			string next = "id=\"next_lnk\" href=";
			// "Pan" matches at least the eleven pans, more than one page holds, so the first page
			// has a next link.
			StringAssert.Contains(next, shopper.Get("search.aspx?text=Pan"));
			// Follows next until it disappears, with at most five clicks so paging that never ends
			// cannot hang the test.
			for (int i = 0; i < 5 && shopper.Html.Contains(next); i++)
				shopper.PostEvent("next_lnk", "");
			// Reordering after the last page must start again at page one, which again shows a
			// next link.
			StringAssert.Contains(next, shopper.Post("reorder_btn"));
		}

		[Test]
		public void cartTakesTwoProductsThenAQuantityChangeAndARemovedLine()
		{
			SiteBrowser shopper = new SiteBrowser();
			shopper.Get("product1.aspx?id=" + chefKnife);
			// A non-numeric quantity is refused with a message on the product page; the numeric
			// retry then lands on the cart.
			StringAssert.Contains("Quantity must be numeric.", shopper.Click("add_btn", "qty_txt", "two"));
			shopper.Click("add_btn", "qty_txt", "2");
			StringAssert.EndsWith("shopcart.aspx", shopper.Url);
			shopper.Get("product1.aspx?id=" + paringKnife);
			shopper.Click("add_btn", "qty_txt", "1");
			// Fixed shipping: each product's Ground rate times its quantity.
			StringAssert.Contains("Subtotal: <span id=\"subTotal_lbl\">$90.00", shopper.Html);
			// Worked: subtotal 2 × $40 + 1 × $10 = $90; shipping 2 × $2.50 + 1 × $1 = $6.
			StringAssert.Contains("Shipping: <span id=\"shipping_lbl\">$6.00", shopper.Html);
			StringAssert.Contains(">Ground</option>", shopper.Html);

			// Quantity boxes and delete buttons repeat per cart line under generated names, so
			// they are read from the page; index 0 is the chef knife line and index 1 the paring
			// knife, in the order they were added.
			MatchCollection quantities = Regex.Matches(shopper.Html, "name=\"([^\"]*qty_txt)\"");
			shopper.Click("update_btn", quantities[0].Groups[1].Value, "3", "ship_ddl", "0");
			StringAssert.Contains("Subtotal: <span id=\"subTotal_lbl\">$130.00", shopper.Html);
			// With the chef knife at 3: subtotal 3 × 40 + 10 = $130, shipping 3 × 2.50 + 1 =
			// $8.50, total $138.50 with no tax added.
			StringAssert.Contains("Total: <span id=\"total_lbl\" class=\"productPrice\">$138.50", shopper.Html);
			shopper.Click(Regex.Matches(shopper.Html, "name=\"([^\"]*delete_btn)\"")[1].Groups[1].Value);
			StringAssert.DoesNotContain("Paring knife", shopper.Html);
			// Once the paring knife line is gone: 3 × $40 = $120 plus 3 × $2.50 = $7.50 shipping
			// gives $127.50.
			StringAssert.Contains("Total: <span id=\"total_lbl\" class=\"productPrice\">$127.50", shopper.Html);
		}

		[Test]
		public void registrationSignsInAndLeadsToTheCart()
		{
			// Shop.Register signs up through the registration page and returns the browser that
			// did it; extra name and value pairs override single fields of that form, as the later
			// calls show.
			SiteBrowser shopper = Shop.Register("ann" + run + "@shop.example");
			StringAssert.Contains("registerConfirmation.aspx?email=ann" + run, shopper.Url);
			shopper.Post("shoppingCart_btn");
			StringAssert.EndsWith("shopCart.aspx", shopper.Url);
			StringAssert.Contains("Your shopping cart is empty.", shopper.Html);
			shopper.Get("orderStatus.aspx");
			StringAssert.EndsWith("orderStatus.aspx", shopper.Url);

			// The same address again is refused; the calls that follow use a new address and spoil
			// one field each, then succeed with no field spoiled.
			SiteBrowser second = Shop.Register("ann" + run + "@shop.example");
			StringAssert.Contains("The email address ann" + run + "@shop.example already exists.", second.Html);
			second = Shop.Register("bob" + run + "@shop.example", "fn_txt", "");
			StringAssert.EndsWith("registration.aspx", second.Url);
			// An empty first name shows as the validator's red border on that input, found by its
			// name attribute.
			StringAssert.Contains("border-color:Red", Regex.Match(second.Html, "<input[^>]*name=\"fn_txt\"[^>]*>").Value);
			second = Shop.Register("bob" + run + "@shop.example", "confimPassword_txt", "other");
			StringAssert.Contains("Password and confirm password need to match.", second.Html);
			second = Shop.Register("bob" + run + "@shop.example");
			StringAssert.Contains("registerConfirmation.aspx?email=bob" + run, second.Url);
		}

		[Test]
		public void signInGoesWhereItWasAskedAndFindsAForgottenPassword()
		{
			string email = "cy" + run + "@shop.example";
			Shop.Register(email);
			SiteBrowser shopper = new SiteBrowser();
			shopper.Get("product1.aspx?id=" + paringKnife);
			shopper.Click("add_btn", "qty_txt", "1");
			shopper.Get("orderStatus.aspx");
			// Order status needs a signed-in shopper, so an anonymous visit is sent to login with
			// the page to come back to.
			StringAssert.EndsWith("login.aspx?redirect=orderStatus", shopper.Url);
			StringAssert.Contains("Wrong Password. Please try again.", shopper.Post("login_btn", "email_txt", email, "pwd_txt", "wrong"));
			StringAssert.Contains("Email Id not found", shopper.Post("login_btn", "email_txt", "nobody@shop.example", "pwd_txt", "x"));
			// The password pass-1, the question "First pet?" and the answer rex used here and
			// below come from Shop.Register's defaults.
			shopper.Post("login_btn", "email_txt", email, "pwd_txt", "pass-1");
			StringAssert.EndsWith("orderStatus.aspx", shopper.Url);
			// The cart filled before signing in is now the shopper's.
			DataRowCollection carts = Shop.Read("SHOPCART_ALL_GET").Rows;
			// The newest cart row is taken as the one filled above and must now carry the
			// signed-in shopper's id; this holds only while no other cart is created meanwhile.
			Assert.AreEqual(Shop.Read("SHOPPER_GET_BY_EMAIL", email).Rows[0]["shopperId"], carts[carts.Count - 1]["shopperId"]);

			SiteBrowser forgetful = new SiteBrowser();
			forgetful.Get("login.aspx");
			StringAssert.Contains("UserName does not exist.", forgetful.Post("find_btn", "emailAddress_txt", "nobody@shop.example"));
			StringAssert.Contains("First pet?", forgetful.Post("find_btn", "emailAddress_txt", email));
			StringAssert.Contains("This password is: pass-1", forgetful.Post("submit_btn", "secretA", "rex"));
			// An answer sent once the session has ended asks the question again for the e-mail typed.
			SiteBrowser late = new SiteBrowser();
			// A fresh browser has no session holding the e-mail given to find_btn, so the page
			// asks the question again for the e-mail posted with the answer instead of showing the
			// password.
			late.Get("login.aspx");
			StringAssert.Contains("First pet?", late.Post("submit_btn", "emailAddress_txt", email, "secretA", "rex"));
		}

		[Test]
		public void checkoutTaxesTheBillingStateAndGoesOnByPaymentType()
		{
			SiteBrowser shopper = Shop.Register("dee" + run + "@shop.example");
			// Shop.Purchase buys one chef knife with Vermont billing and returns the order; the
			// browser is left on its confirmation page.
			int order = Shop.Purchase(shopper, "VT", "1", chefKnife, 1).Id;
			StringAssert.Contains("paypalConfirm.aspx?orderId=" + order, shopper.Url);
			// 5% tax of Vermont on the $40.00 subtotal.
			StringAssert.Contains("Tax: <span id=\"tax_lbl\">$2.00", shopper.Html);
			// Worked: $40 + $2.00 tax + $2.50 ground shipping = $44.50.
			StringAssert.Contains("Total: <span id=\"total_lbl\" class=\"productPrice\">$44.50", shopper.Html);
			StringAssert.Contains("Burlington, VT 05401", shopper.Html);

			// A second visit to checkout is filled in from the shopper's saved details, and an
			// emptied billing city keeps the page from moving on.
			shopper.Get("checkout.aspx");
			StringAssert.Contains("value=\"Dee\"", shopper.Html);
			shopper.Click("checkout1_btn", "cityBill_txt", "");
			StringAssert.EndsWith("checkout.aspx", shopper.Url);
			// Payment type 2 leads to a notice page instead of paypalConfirm, with the order
			// number passed in the URL.
			shopper.Click("checkout1_btn", "cityBill_txt", "Montpelier", "paymentType_ddl", "2");
			StringAssert.EndsWith("notice.aspx?id=6&orderId=" + order, shopper.Url);
			StringAssert.Contains("Your order number is " + order + ".", shopper.Html);

			// A new order shipped to a different address keeps the ship-to name.
			SiteBrowser giver = Shop.Register("gil" + run + "@shop.example");
			giver.Get("product1.aspx?id=" + paringKnife);
			giver.Click("add_btn");
			giver.Click("checkout_btn");
			// load_chb and address_chb each need their own postback, with the box posted as on,
			// before the final click submits the separate ship-to address.
			giver.PostEvent("load_chb", "", "load_chb", "on");
			giver.PostEvent("address_chb", "", "address_chb", "on");
			giver.Click("checkout1_btn", "stateBill_ddl", "VT", "fnShip_txt", "Ines", "lnShip_txt", "Ortiz",
				"address1Ship_txt", "1 Elm St", "cityShip_txt", "Albany", "countryShip_ddl", "USA", "stateShip_ddl", "NY", "zipShip_txt", "12207", "phoneShip_txt", "518-555-0100");
			StringAssert.Contains("<span id=\"nameShip_lbl\">Ines Ortiz</span>", giver.Html);
		}

		[Test]
		public void payPalButtonSendsTheCartToPayPalAndItsAnswerIsHandled()
		{
			SiteBrowser shopper = Shop.Register("eve" + run + "@shop.example");
			int order = Shop.Purchase(shopper, "VT", "3", chefKnife, 1).Id;
			shopper.Post("ppCart");
			// The page hands the cart to PayPal in a form of its own that the browser submits.
			Match cart = Regex.Match(shopper.Html, "<form id=\"ppCart\".*?</form>", RegexOptions.Singleline);
			// The form's action is the PayPal address, used again below to mark the transaction
			// paid; Html is then replaced by that form alone so Post(null) has only it to submit.
			string payPal = Regex.Match(cart.Value, "action=\"([^\"]*)\"").Groups[1].Value;
			shopper.Html = cart.Value;
			shopper.Post(null);
			StringAssert.Contains("Payment to shop@example.com", shopper.Html);
			StringAssert.Contains("<td>Chef knife " + run + "</td><td>1</td><td>40.00</td>", shopper.Html);
			// Tax is its own line, $2.00 on the $40 knife, and the total of 44.50 also includes
			// the $2.50 shipping.
			StringAssert.Contains("<td>Tax</td><td>1</td><td>2.00</td>", shopper.Html);
			StringAssert.Contains("Total: 44.50", shopper.Html);
			// PayPal sends the shopper back to the thank-you notice with the order's number.
			string back = WebUtility.HtmlDecode(Regex.Match(shopper.Html, "href=\"([^\"]*notice.aspx[^\"]*)\"").Groups[1].Value);
			// Entities in the return href are decoded before it is followed, and a new browser
			// with no session still gets the thank-you notice for that order.
			StringAssert.Contains("Your order number is " + order + ".", new SiteBrowser().Get(back));
			string tx = Regex.Match(shopper.Html, "Transaction (TX\\d+): unpaid").Groups[1].Value;

			SiteBrowser payPalReturn = new SiteBrowser();
			payPalReturn.Get("PDTHandler.aspx?tx=" + tx);
			StringAssert.EndsWith("PDTHandler.aspx?tx=" + tx, payPalReturn.Url);
			// Marking the transaction paid is posted straight to the PayPal address with cmd
			// _test-paid; PDTHandler must keep its URL both before and after.
			new WebClient().UploadValues(payPal, new NameValueCollection {{"cmd", "_test-paid"}, {"tx", tx}});
			payPalReturn.Get("PDTHandler.aspx?tx=" + tx);
			StringAssert.EndsWith("PDTHandler.aspx?tx=" + tx, payPalReturn.Url);
		}

		[Test]
		public void orderStatusShowsTheShoppersOwnOrdersOnly()
		{
			SiteBrowser other = Shop.Register("fay" + run + "@shop.example");
			int othersOrder = Shop.Purchase(other, "VT", "1", chefKnife, 1).Id;
			SiteBrowser shopper = Shop.Register("gus" + run + "@shop.example");
			int order = Shop.Purchase(shopper, "VT", "1", chefKnife, 1).Id;

			shopper.Get("orderStatus.aspx");
			// A freshly placed order reports Payment Unverified.
			StringAssert.Contains("Status: <span id=\"orderStatusStage_lbl\">Payment Unverified", shopper.Post("Button1", "orderNumber_txt", order.ToString()));
			StringAssert.Contains("Order doesn't exist in your account.", shopper.Post("Button1", "orderNumber_txt", othersOrder.ToString()));
			StringAssert.Contains("Order Number required.", shopper.Post("Button1", "orderNumber_txt", ""));
			// The confirmation page of another shopper's order is not shown either.
			StringAssert.DoesNotContain("orderId_lbl\">" + othersOrder, shopper.Get("paypalConfirm.aspx?orderId=" + othersOrder));
			// Asking for another shopper's confirmation page ends on the error page.
			StringAssert.EndsWith("errornomenu.aspx", shopper.Url);
		}

		[Test]
		public void errorPagesShowTheMessage()
		{
			SiteBrowser shopper = new SiteBrowser();
			shopper.Get("product1.aspx?id=999999");
			// An unknown product id redirects to errornomenu.aspx with the message in the query
			// string, and the page also carries an HTML comment that begins <!-- ERROR [.
			StringAssert.Contains("errornomenu.aspx?message=Product", shopper.Url);
			StringAssert.Contains("Product Not Found", shopper.Html);
			StringAssert.Contains("<!-- ERROR [", shopper.Html);
			StringAssert.Contains("Try again later", shopper.Get("error.aspx?message=Try+again+later"));
		}

		/// <summary>
		/// The site's own database (not the tests' one), through the shop's named queries.
		/// </summary>
		private static class Site
		{
			/// <returns>the rate the state had</returns>
			public static string taxRate(string state, string rate)
			{
				// The state's current row gives its taxId and old rate; Rows[0] throws when the
				// state has no row.
				DataRow tax = Shop.Read("TAX_GET_BY_STATE", state).Rows[0];
				DbAccess db = Shop.SiteDb();
				// TAX_UPDATE takes the new rate, then the taxId, in that order, and runs on the
				// site's database connection from Shop.SiteDb.
				db.setParams(new SqlCommand(SingletonFactory.DbXmlSqlAccess.queryWriteGet("TAX_UPDATE")), rate, tax["taxId"].ToString());
				db.executeNonQuery();
				return tax["rate"].ToString();
			}
		}
	}
}
