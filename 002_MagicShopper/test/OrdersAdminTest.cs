/*
 * Places storefront orders through Shop helpers, then drives the admin pages for orders, order
 * statuses, shoppers, carts, cart items, find and the recycle bin. order() builds a fresh
 * category, subcategory and product for each last name, registers a shopper and checks out two
 * units. It gathers the resulting ids in a Placed record, which the tests use to build URLs and
 * find grid rows. row and checkbox pull delete-grid check-box names by id, and link builds the
 * find-forward URL that the find and restore pages list. Most tests place one order to keep and
 * one to delete, so each removal can be checked against what remains.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Util;
using NUnit.Framework;

namespace MagicShopper.Tests
{
	/// <summary>
	/// Jobs A14-A18: orders and their statuses, shoppers, carts, find and the recycle bin, on orders
	/// that shoppers check out on the storefront.
	/// </summary>
	[TestFixture]
	public class OrdersAdminTest
	{
		/// <summary>
		/// One order checked out on the storefront by a new shopper (Ann, of that last name, billed in New York)
		/// of two lamps of a product of its own, which is made with the catalogue admin's write queries.
		/// </summary>
		private static Placed order(string lastName)
		{
			Placed p = new Placed();
			// Shop.Create returns the new id, which later calls pass as text.
			p.Category = Shop.Create("CATEGORY_CREATE", "Cat " + lastName, "", "", "", "");
			p.SubCategory = Shop.Create("SUBCATEGORY_CREATE", p.Category.ToString(), "Sub " + lastName, "", "", "", "");
			// The price is 12.5; with two units bought, the cart total checked later is 25.
			p.Product = Shop.Create("PRODUCT_CREATE", p.Category.ToString(), p.SubCategory.ToString(), "SKU-" + lastName,
				"Lamp " + lastName, "Acme", "", "", "12.5", "", "", "1", "", "0", "0", "0", "0", "", "");
			// The evening phone, which registration leaves optional, is one the admin's shopper page requires.
			Shop.Order o = Shop.Purchase(Shop.Register(lastName.ToLower() + "@shop.example", "fn_txt", "Ann", "ln_txt", lastName,
				"eveningPhone_txt", "802-555-0101"), "NY", "2", p.Product, 2);
			p.Order = o.Id;
			p.Shopper = o.Shopper;
			p.Cart = o.Cart;
			p.Status = o.Status;
			// Takes the first cart item of the order; the order holds a single product line.
			p.Item = (int) Shop.Read("SHOPCARTITEM_GET_BY_ORDER", o.Id.ToString()).Rows[0]["shopCartItemId"];
			return p;
		}

		private class Placed
		{
			/// <summary>
			/// Ids of everything one order involves, kept together so a test can reach each admin
			/// page for it.
			/// </summary>
			public int Category, SubCategory, Product, Shopper, Cart, Item, Status, Order;
		}

		[Test]
		public void ordersAndOrderStatusesAreEditedAndDeleted()
		{
			Placed kept = order("Keller"), gone = order("Gorman");
			SiteBrowser admin = Shop.Admin();

			string html = admin.Get("admin/orderUpdate.aspx?id=" + kept.Order);
			StringAssert.Contains("Lamp Keller", html);
			StringAssert.Contains("shopperUpdate.aspx?id=" + kept.Shopper, html);
			StringAssert.Contains("shoppingCartUpdate.aspx?id=" + kept.Cart, html);
			StringAssert.Contains("orderStatusUpdate.aspx?id=" + kept.Status, html);
			StringAssert.Contains("value=\"cheque\"", html);
			// The ship-to state is selected in its list, which keeps its own first entry.
			StringAssert.IsMatch("name=\"stateShip_ddl\"[^>]*>\\s*<option value=\"\">State</option>", html);
			// An empty billing first name is refused before any update is done.
			StringAssert.Contains("Billing first name required", admin.Post("update_btn", "fnBill_txt", ""));
			StringAssert.Contains("Update performed", admin.Post("update_btn", "fnBill_txt", "Anna", "cityShip_txt", "Troy"));
			html = admin.Get("admin/orderUpdate.aspx?id=" + kept.Order);
			StringAssert.Contains("value=\"Anna\"", html);
			StringAssert.Contains("value=\"Troy\"", html);

			admin.Get("admin/orderStatusUpdate.aspx?id=" + kept.Status);
			admin.Post("updateShipped_btn");
			// Takes the postback argument of the first calendar day link on the page.
			Match day = Regex.Match(admin.Html, "__doPostBack\\('calendar_cal','(\\d+)'\\)");
			admin.PostEvent("calendar_cal", day.Groups[1].Value);
			string shipped = Regex.Match(admin.Html, "value=\"[^\"]+\"[^>]*name=\"dateShipped_txt\"").Value;
			// The picked date fills dateShipped_txt with a midnight time.
			StringAssert.Contains(" 00:00:00", shipped);
			// Stage 3 is posted, and the shopper's status page is then expected to read "Order
			// Shipped".
			StringAssert.Contains("Order status was updated.", admin.Post("update_btn", "statusStage_rb", "3",
				"shippingNumber_txt", "1Z999", "carrierType_txt", "0", "notes_txt", "On its way"));
			html = admin.Get("admin/orderStatusUpdate.aspx?id=" + kept.Status);
			// Either attribute order is accepted for the checked radio button.
			StringAssert.IsMatch("checked=\"checked\" value=\"3\"|value=\"3\" checked=\"checked\"", html);
			StringAssert.Contains("1Z999", html);
			StringAssert.Contains(shipped, html);
			// The shopper's order status page shows the stage.
			SiteBrowser shopper = Shop.SignIn("keller@shop.example");
			shopper.Get("orderStatus.aspx");
			StringAssert.Contains("Status: <span id=\"orderStatusStage_lbl\">Order Shipped", shopper.Post("Button1", "orderNumber_txt", kept.Order.ToString()));
			// Another status updated with no date picked keeps its own (none), while a second admin opens the dated one.
			admin.Get("admin/orderStatusUpdate.aspx?id=" + gone.Status);
			Shop.Admin().Get("admin/orderStatusUpdate.aspx?id=" + kept.Status);
			StringAssert.Contains("Order status was updated.", admin.Post("update_btn", "carrierType_txt", "1"));
			html = admin.Get("admin/orderStatusUpdate.aspx?id=" + gone.Status);
			StringAssert.DoesNotContain("value=", Regex.Match(html, "<input[^>]*name=\"dateShipped_txt\"[^>]*>").Value);

			admin.Get("admin/orderDelete.aspx");
			// The order is deleted first and its status afterwards; the order page then reports
			// that the order doesn't exist.
			StringAssert.Contains("Deletion Performed", admin.Post("delete_btn", checkbox(admin.Html, gone.Order), "on"));
			Assert.IsNull(row(admin.Html, gone.Order));
			admin.Get("admin/orderStatusDelete.aspx");
			StringAssert.Contains("Deletion Performed", admin.Post("delete_btn", checkbox(admin.Html, gone.Status), "on"));
			StringAssert.Contains("The order doesn't exist.", admin.Get("admin/orderUpdate.aspx?id=" + gone.Order));

			admin.Get("admin/orderStatusUpdate.aspx");
			// A non-numeric id is refused, while the id of the deleted status is reported as
			// missing.
			StringAssert.Contains("Order Status Number required.", admin.Post("search_btn", "insertID_txt", "abc"));
			StringAssert.Contains("The order status doesn't exist.", admin.Post("search_btn", "insertID_txt", gone.Status.ToString()));
		}

		[Test]
		public void shoppersAreEditedDeletedAndExported()
		{
			Placed kept = order("Sutton"), gone = order("Dorsey");
			SiteBrowser admin = Shop.Admin();

			admin.Get("admin/shopperUpdate.aspx?id=" + kept.Shopper);
			StringAssert.Contains("value=\"sutton@shop.example\"", admin.Html);
			StringAssert.Contains("First name required", admin.Post("update_btn", "fn_txt", ""));
			StringAssert.Contains("Update performed!", admin.Post("update_btn", "fn_txt", "Anne", "city_txt", "Utica"));
			// Another country takes a province.
			admin.PostEvent("country_ddl", "", "country_ddl", "Others");
			StringAssert.DoesNotContain("disabled", Regex.Match(admin.Html, "<input[^>]*name=\"province_txt\"[^>]*>").Value);
			admin.Get("admin/shopperUpdate.aspx");
			// "x1" is not a number, so it is refused before any lookup.
			StringAssert.Contains("Shopper Number required", admin.Post("search_btn", "insertID_txt", "x1"));
			StringAssert.Contains("Shopper does not exists!", admin.Post("search_btn", "insertID_txt", "1"));

			admin.Get("admin/shopperDelete.aspx");
			StringAssert.Contains("Deletion Performed", admin.Post("delete_btn", checkbox(admin.Html, gone.Shopper), "on"));
			Assert.IsNull(row(admin.Html, gone.Shopper));

			string list = admin.Get("admin/customerList.aspx");
			StringAssert.Contains("<td>Anne</td><td>Sutton</td>", list);
			StringAssert.DoesNotContain("Dorsey", list);
			// The export must hold the same rows without the page's form markup, and the deleted
			// shopper must be absent.
			string xls = admin.Post("export_btn");
			StringAssert.Contains("<td>Anne</td><td>Sutton</td>", xls);
			StringAssert.DoesNotContain("<form", xls);
			StringAssert.DoesNotContain("Dorsey", xls);
		}

		[Test]
		public void cartsAndCartItemsAreSuspendedAndDeleted()
		{
			Placed kept = order("Carter"), gone = order("Dunn");
			SiteBrowser admin = Shop.Admin();

			admin.Get("admin/orderUpdate.aspx?id=" + kept.Order);
			// Follows the cart link found on the order page instead of building the URL.
			admin.Get("admin/" + Regex.Match(admin.Html, "href=\"(shoppingCartUpdate.aspx\\?id=\\d+)\"").Groups[1].Value);
			// The cart total is 2 × 12.5 = 25.
			StringAssert.Contains("value=\"25\"", admin.Html);
			StringAssert.Contains("shopperUpdate.aspx?id=" + kept.Shopper, admin.Html);
			StringAssert.Contains("Update performed.", admin.Post("update_btn", "suspended_chb", "on"));
			StringAssert.Contains("checked=\"checked\"", admin.Get("admin/shoppingCartUpdate.aspx?id=" + kept.Cart));
			admin.Get("admin/shoppingCartUpdate.aspx");
			// "#3" is not a plain number and is refused.
			StringAssert.Contains("Shopping cart number required.", admin.Post("search_btn", "insertID_txt", "#3"));

			admin.Get("admin/shoppingCartItemUpdate.aspx?id=" + kept.Item);
			StringAssert.Contains("value=\"Lamp Carter\"", admin.Html);
			StringAssert.Contains("shoppingCartUpdate.aspx?id=" + kept.Cart, admin.Html);
			StringAssert.Contains("Update Performed", admin.Post("update_btn", "suspended_chb", "on"));
			StringAssert.Contains("checked=\"checked\"", admin.Get("admin/shoppingCartItemUpdate.aspx?id=" + kept.Item));
			// Or typed into the empty page with its number, without a search first.
			admin.Get("admin/shoppingCartItemUpdate.aspx");
			StringAssert.Contains("Update Performed", admin.Post("update_btn", "insertID_txt", kept.Item.ToString(), "shopCartId_txt", kept.Cart.ToString(),
				"prodId_txt", kept.Product.ToString(), "shopCartItemPrice_txt", "12.5", "prodName_txt", "Lamp Carter", "sku_txt", "SKU-Carter", "quantity_txt", "3"));
			admin.Get("admin/shoppingCartItemUpdate.aspx?id=" + kept.Item);
			// The update from the empty page must have saved quantity 3 for that item.
			StringAssert.Contains("value=\"3\"", Regex.Match(admin.Html, "<input[^>]*name=\"quantity_txt\"[^>]*>").Value);

			admin.Get("admin/deleteShoppingCartItems.aspx");
			// An empty cart number is refused.
			StringAssert.Contains("Shopping cart number required.", admin.Post("search_btn", "insertID_txt", ""));
			admin.Post("search_btn", "insertID_txt", gone.Cart.ToString());
			StringAssert.Contains("Deletion Performed", admin.Post("delete_btn", checkbox(admin.Html, gone.Item), "on"));
			Assert.IsNull(row(admin.Html, gone.Item));
			admin.Get("admin/deleteShoppingCart.aspx");
			StringAssert.Contains("Deletion Performed", admin.Post("delete_btn", checkbox(admin.Html, gone.Cart), "on"));
			Assert.IsNull(row(admin.Html, gone.Cart));
			StringAssert.Contains("Shopping Cart does not exist!", admin.Get("admin/shoppingCartUpdate.aspx?id=" + gone.Cart));
		}

		[Test]
		public void deleteListsOfManyPagesKeepWorking()
		{
			Placed p = order("Pager");
			SiteBrowser admin = Shop.Admin();
			// Order statuses enough for a last page of one; deleting it shows the page before.
			int statuses = Shop.Read("ORDERSTATUS_ALL_GET").Rows.Count, more = (21 - statuses % 10) % 10;
			List<string> made = new List<string>();
			// Ten extra are added when the total would stay under 11, so a second page always
			// exists; with 1 status, 0 + 10 more gives 11.
			for (int i = 0; i < more + (statuses + more < 11 ? 10 : 0); i++)
				made.Add(Shop.Create("ORDERSTATUS_CREATE", "1", "", "", "0", "", "", "", "", "").ToString());
			try
			{
				admin.Get("admin/orderStatusDelete.aspx");
				// Pages forward until NextPage reports there is no next page, which leaves the
				// browser on the last page.
				while (admin.NextPage("orderStatus_dg"))
				{
				}
				// Deletes the first, and only, check box on that last page; the page shown next
				// must be the full page before it.
				StringAssert.Contains("Deletion Performed", admin.Post("delete_btn", Regex.Match(admin.Html, "name=\"([^\"]*delete_chb)\"").Groups[1].Value, "on"));
				Assert.AreEqual(10, Regex.Matches(admin.Html, "name=\"[^\"]*delete_chb\"").Count);
			}
			finally
			{
				// The statuses made here go again (as the page deletes them), so the other tests find theirs on the first page.
				DbAccess db = Shop.SiteDb();
				// Builds one delete command with an IN list of made.Count parameters from the
				// ORDERSTATUS_DELETE write query, binding the made ids; the finally block runs it
				// even when an assertion fails.
				db.setParams(new SqlCommand(SqlProcessor.INSqlGenerate(SingletonFactory.DbXmlSqlAccess.queryWriteGet("ORDERSTATUS_DELETE"), made.Count, true)), made.ToArray());
				db.executeNonQuery();
			}

			// A cart of eleven items seen on its second page, then a cart of one searched.
			SiteBrowser shopper = new SiteBrowser();
			for (int i = 0; i < 11; i++)
			{
				shopper.Get("product1.aspx?id=" + Shop.Create("PRODUCT_CREATE", p.Category.ToString(), p.SubCategory.ToString(), "PG-" + i, "Page lamp " + i,
					"Acme", "", "", "1", "", "", "1", "", "0", "0", "0", "0", "", ""));
				shopper.Click("add_btn", "qty_txt", "1");
			}
			DataRowCollection carts = Shop.Read("SHOPCART_ALL_GET").Rows;
			admin.Get("admin/deleteShoppingCartItems.aspx");
			// Takes the last cart row that the all-carts query returns as the cart just filled.
			admin.Post("search_btn", "insertID_txt", carts[carts.Count - 1]["shopCartId"].ToString());
			admin.NextPage("grid");
			// A search from the second page of the grid must show the other cart's item, not an
			// empty page.
			StringAssert.Contains("Lamp Pager", admin.Post("search_btn", "insertID_txt", p.Cart.ToString()));
		}

		[Test]
		public void findOpensTheEditPageOfWhatItFinds()
		{
			Placed p = order("Finch");
			// Makes a property and a hot seller, so that every type the find page supports has
			// something to find.
			int property = Shop.Create("PROPERTYNAME_CREATE", "Colour Finch", "", "");
			int hot = Shop.Create("HOTSELLER_CREATE", p.Product.ToString(), "", "");
			SiteBrowser admin = Shop.Admin();
			// type, id, a name it is found by (null where the page asks for a number only), the edit page
			object[][] cases = {
				new object[] {"category", p.Category, "Cat Finch", "categoryUpdate.aspx"},
				new object[] {"subCategory", p.SubCategory, "Sub Finch", "subCategoryUpdate.aspx"},
				new object[] {"product", p.Product, "Lamp Finch", "productUpdate.aspx"},
				new object[] {"propertyName", property, "Colour Finch", "propertyCreate.aspx"},
				new object[] {"hotSellers", hot, null, "hotsellerCreate.aspx"},
				new object[] {"order", p.Order, "Ann", "orderUpdate.aspx"},
				new object[] {"orderStatus", p.Status, null, "orderStatusUpdate.aspx"},
				new object[] {"shopper", p.Shopper, "Finch", "shopperUpdate.aspx"},
				new object[] {"shoppingCart", p.Cart, null, "shoppingCartUpdate.aspx"},
				new object[] {"shoppingCartItem", p.Item, "Lamp Finch", "shoppingCartItemUpdate.aspx"},
			};
			foreach (object[] c in cases)
			{
				// For each type, an empty search is refused. Where the type has a searchable name,
				// the name search must list the find-forward link. Otherwise a name gives "Not
				// Found". The number search must list the link, and following it must land on that
				// type's edit page with the id.
				admin.Get("admin/find.aspx?type=" + c[0]);
				StringAssert.Contains("Name or number required", admin.Post("find_Btn", "find_txt", ""));
				if (c[2] != null)
					StringAssert.Contains(link(c[0], (int) c[1]), admin.Post("find_Btn", "find_txt", (string) c[2]), c[0] + " by name");
				else
					StringAssert.Contains("Not Found", admin.Post("find_Btn", "find_txt", "Finch"), c[0] + " by name");
				StringAssert.Contains(link(c[0], (int) c[1]), admin.Post("find_Btn", "find_txt", c[1].ToString()), c[0] + " by number");
				admin.Get("admin/" + link(c[0], (int) c[1]));
				StringAssert.EndsWith("admin/" + c[3] + "?id=" + c[1], admin.Url);
			}
			// A number too long for an id, such as a phone number, is looked for as a name.
			admin.Get("admin/find.aspx?type=shopper");
			StringAssert.Contains("Not Found", admin.Post("find_Btn", "find_txt", "8025550101"));
		}

		[Test]
		public void recycleBinDeletesForGood()
		{
			Placed first = order("Rourke"), second = order("Royce");
			int hot = Shop.Create("HOTSELLER_CREATE", first.Product.ToString(), "", "");
			SiteBrowser admin = Shop.Admin();

			// Each deleted thing is listed in its bin, and goes for good; the deleted shopper goes with what is theirs,
			// while the cart of the deleted order stays until it is deleted itself.
			object[][] cases = {
				new object[] {"order", first.Order, "orderDelete"},
				new object[] {"shopper", second.Shopper, "shopperDelete"},
				new object[] {"orderStatus", first.Status, "orderStatusDelete"},
				new object[] {"shoppingCart", first.Cart, "deleteShoppingCart"},
				new object[] {"hotSellers", hot, "hotsellerDelete"},
			};
			foreach (object[] c in cases)
			{
				admin.Get("admin/" + c[2] + ".aspx");
				// The delete pages move items to the bin rather than removing them at once.
				admin.Post("delete_btn", checkbox(admin.Html, (int) c[1]), "on");
				string bin = "admin/restore.aspx?type=" + c[0];
				StringAssert.Contains(link(c[0], (int) c[1]), admin.Get(bin));
				// The bin's check box is found by the label that shows the item's id.
				admin.Post("permDelete_btn", Regex.Match(admin.Html, "name=\"([^\"]+)\" /><label for=\"[^\"]+\">" + c[1] + "<").Groups[1].Value, "on");
				StringAssert.DoesNotContain(link(c[0], (int) c[1]), admin.Get(bin));
			}
			// The second order's cart went with its deleted shopper, so the cart delete list no
			// longer shows it.
			Assert.IsNull(row(admin.Get("admin/deleteShoppingCart.aspx"), second.Cart));
		}

		private static string link(object type, int id)
		{
			// The ampersand is HTML-encoded because the link is matched in page source.
			return "findForward.aspx?type=" + type + "&amp;id=" + id;
		}

		/// <summary>The name of the check box in the delete grid's row for id, or null when no row has it.</summary>
		private static string row(string html, int id)
		{
			// Allows other attributes, an optional self-closing slash and whitespace before the
			// cell that holds the id.
			Match m = Regex.Match(html, "name=\"([^\"]+)\"[^>]*/?>\\s*</td><td>" + id + "</td>");
			return m.Success ? m.Groups[1].Value : null;
		}

		private static string checkbox(string html, int id)
		{
			string name = row(html, id);
			// Fails with the missing id in the message rather than posting an empty field name.
			Assert.IsNotNull(name, "no row " + id);
			return name;
		}
	}
}
