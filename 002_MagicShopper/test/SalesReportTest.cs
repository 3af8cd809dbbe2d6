using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Web;
using com.dravirio.ECommerceApi.Db;
using NUnit.Framework;

namespace MagicShopper.Tests
{
	/// <summary>
	/// Job A19: the sales reports, their dates picked with the page's calendar, and their Excel export, on two
	/// orders one shopper of this fixture's own checks out on the storefront: one three days ago (a knife, 2 x 10)
	/// and one today (a knife, 1 x 10, and a board, 3 x 5); and the calendar popup and template pages.
	/// </summary>
	[TestFixture]
	public class SalesReportTest
	{
		private static readonly string tag = DateTime.Now.Ticks.ToString();
		private static readonly DateTime today = DateTime.Today;
		private static readonly DateTime earlier = today.AddDays(-3);
		private int oldOrder, newOrder;

		[OneTimeSetUp]
		public void orders()
		{
			int cat = Shop.Create("CATEGORY_CREATE", "Kitchen " + tag, "", "", "", "");
			int knives = Shop.Create("SUBCATEGORY_CREATE", cat.ToString(), "Knives " + tag, "", "", "", "");
			int boards = Shop.Create("SUBCATEGORY_CREATE", cat.ToString(), "Boards " + tag, "", "", "", "");
			int knife = product(cat, knives, "Knife " + tag, "10");
			int board = product(cat, boards, "Board " + tag, "5");
			// Both orders billed to North Dakota, where no other fixture's orders go.
			string email = "ann" + tag + "@shop.example";
			oldOrder = Shop.Purchase(Shop.Register(email, "fn_txt", "Ann", "ln_txt", "Buyer " + tag), "ND", "2", knife, 2).Id;
			newOrder = Shop.Purchase(Shop.SignIn(email), "ND", "2", knife, 1, board, 3).Id;
			// An order is always dated now; only this plain update moves the first one three days back.
			DbAccess db = Shop.SiteDb();
			db.setParams(new SqlCommand("update ordered set dateCreated = @0 where orderId = @1"), earlier.AddHours(12).ToString("s"), oldOrder.ToString());
			db.executeNonQuery();
		}

		private static int product(int cat, int sub, string name, string price)
		{
			return Shop.Create("PRODUCT_CREATE", cat.ToString(), sub.ToString(), "SKU-" + name, name, "Acme", "", "", price, "", "", "1", "",
				"0", "0", "0", "0", "", "");
		}

		/// <summary>Opens a report, picks both dates with its calendar and runs it.</summary>
		private static SiteBrowser report(string page, DateTime from, DateTime to)
		{
			SiteBrowser admin = Shop.Admin();
			admin.Get("admin/" + page);
			admin.Post("from_btn");
			pick(admin, from);
			admin.Post("to_btn");
			pick(admin, to);
			Assert.AreEqual(from.Month + "/" + from.Day + "/" + from.Year, admin.Form()["from_txt"]);
			admin.Post("report_btn");
			return admin;
		}

		/// <summary>Clicks the day in the calendar, first turning its months (the links to the 1st of the month
		/// before and after the one shown) until the day is shown.</summary>
		private static void pick(SiteBrowser browser, DateTime day)
		{
			int days = (day - new DateTime(2000, 1, 1)).Days;
			while (browser.Html.IndexOf("'date_cal','" + days + "'") < 0)
			{
				MatchCollection months = Regex.Matches(browser.Html, @"'date_cal','V(\d+)'");
				browser.PostEvent("date_cal", "V" + months[int.Parse(months[1].Groups[1].Value) <= days ? 1 : 0].Groups[1].Value);
			}
			browser.PostEvent("date_cal", days.ToString());
		}

		/// <summary>
		/// Runs the report over both days, then over the last day only, checking the row that sums this fixture's
		/// orders each time; the export of the first run is the grid's table. Returns the browser on the second run.
		/// </summary>
		private static SiteBrowser check(string page, string bothDays, string lastDay)
		{
			SiteBrowser admin = report(page, earlier, today);
			StringAssert.Contains(bothDays, admin.Html);
			string grid = Regex.Match(admin.Html, @"<table.*</table>", RegexOptions.Singleline).Value;
			admin.Post("export_btn");
			Assert.AreEqual(HttpUtility.HtmlDecode(Regex.Replace(grid, @"(\s*<[^>]*>\s*)+", "|")),
				HttpUtility.HtmlDecode(Regex.Replace(admin.Html.Trim(), @"(\s*<[^>]*>\s*)+", "|")));
			admin = report(page, today.AddDays(-1), today);
			StringAssert.Contains(lastDay, admin.Html);
			return admin;
		}

		[Test]
		public void byCategory()
		{
			check("SaleReportByCategory.aspx", "<td>Kitchen " + tag + "</td><td>6</td><td>45</td>", "<td>Kitchen " + tag + "</td><td>4</td><td>25</td>");
		}

		[Test]
		public void bySubcategory()
		{
			check("saleReportBySubcategory.aspx", "<td>Knives " + tag + "</td><td>3</td><td>30</td>", "<td>Knives " + tag + "</td><td>1</td><td>10</td>");
		}

		[Test]
		public void byProduct()
		{
			check("saleReportByProduct.aspx", "<td>Knife " + tag + "</td><td>3</td><td>30</td>", "<td>Knife " + tag + "</td><td>1</td><td>10</td>");
		}

		[Test]
		public void byCustomer()
		{
			check("SaleReportByCustomer.aspx", "<td>ann" + tag + "@shop.example</td><td>2</td><td>6</td><td>45</td>",
				"<td>ann" + tag + "@shop.example</td><td>1</td><td>4</td><td>25</td>");
		}

		[Test]
		public void byRegion()
		{
			check("saleReportByRegion.aspx", "<td>USA</td><td>ND</td><td>2</td><td>6</td><td>45</td>",
				"<td>USA</td><td>ND</td><td>1</td><td>4</td><td>25</td>");
		}

		[Test]
		public void byOrderOpensTheOrder()
		{
			SiteBrowser admin = check("saleReportByOrder.aspx", "Open</a></td><td>" + oldOrder + "</td>",
				"Open</a></td><td>" + newOrder + "</td>");
			StringAssert.DoesNotContain("Open</a></td><td>" + oldOrder + "</td>", admin.Html);
			StringAssert.Contains("<td>Buyer " + tag + "</td><td>4</td><td>25</td>", admin.Html);
			admin.PostEvent(Regex.Match(admin.Html, @"__doPostBack\(&#39;([^&]+)&#39;,&#39;&#39;\)"">Open</a></td><td>" + newOrder + "</td>").Groups[1].Value, "");
			StringAssert.EndsWith("admin/orderUpdate.aspx?id=" + newOrder, admin.Url);
		}

		[Test]
		public void bestsellers()
		{
			check("bestsellersReport.aspx", "<td>Knife " + tag + "</td><td>3</td><td>30</td>", "<td>Knife " + tag + "</td><td>1</td><td>10</td>");
		}

		[Test]
		public void reportNeedsBothDates()
		{
			SiteBrowser admin = Shop.Admin();
			admin.Get("admin/saleReportByProduct.aspx");
			admin.Post("report_btn");
			StringAssert.Contains("Start date required.", admin.Html);
			StringAssert.Contains("End date required.", admin.Html);
			admin.Post("to_btn");
			pick(admin, today);
			StringAssert.DoesNotContain("End date required.", admin.Post("report_btn"));
			StringAssert.Contains("Start date required.", admin.Html);
		}

		[Test]
		public void calendarPopupAndTemplatePagesAreServed()
		{
			SiteBrowser browser = new SiteBrowser();
			browser.Get("CalendarPopup/clndr1.aspx");
			StringAssert.Contains("Event date must be a date.", browser.Post("btnSubmit", "txtEventName", "Sale", "txtEventDate", "soon"));
			StringAssert.Contains("Congratulations, you have entered valid data!", browser.Post("btnSubmit", "txtEventDate", "12/13/2026"));
			StringAssert.Contains("id=\"qty_txt\"", browser.Get("template.aspx"));
		}
	}
}
