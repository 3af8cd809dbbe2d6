/*
 * Each test signs in as the admin and works an admin page through SiteBrowser. It then checks the
 * outcome in up to three places: the page's own messages, shop code run in this process under
 * asTheSite on the site's config and database, and the files under WebRoot that the pages write.
 * Tests that change shared files (config.xml, shopper.css, metadata.txt, the store images) save
 * the originals first and restore them in a finally block. option and position read select lists
 * out of the HTML, so a test can pick entries by their text and compare their order.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceBusinessApi;
using NUnit.Framework;

namespace MagicShopper.Tests
{
	/// <summary>
	/// Jobs A10-A13, A21, A22: the home page choice, notices, taxes, configuration, the look and feel and the
	/// storefront menu, each driven through its admin page; what the storefront then uses is checked through
	/// the shop code it runs (on the site's own config and database) and the files the pages write.
	/// </summary>
	[TestFixture]
	public class StoreSettingsTest
	{
		/// <summary>
		/// Four levels up from the test binaries, then into src/MagicShopper: the site's own
		/// folder, whose files the pages write and these tests read.
		/// </summary>
		private static readonly string WebRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src", "MagicShopper"));

		[Test]
		public void configurationIsWhatTheShopReadsAndChargesShippingBy()
		{
			SiteBrowser admin = Shop.Admin();
			// The file's text is kept so the finally block can write it back, whatever the test
			// did to it.
			string config = File.ReadAllText(Path.Combine(WebRoot, "conf", "config.xml"));
			try
			{
				admin.Get("admin/configuration.aspx");
				// The shipping method list shows that method's fields.
				admin.PostEvent("shipMethod_ddl", "", "shipMethod_ddl", "1");
				StringAssert.Contains("Percentage shipping", admin.Html);
				// The Money Order checkbox's generated name is read from the page, so posting that
				// name with its value ticks the payment type.
				string moneyOrder = Regex.Match(admin.Html, "name=\"([^\"]*)\" value=\"Money Order\"").Groups[1].Value;
				StringAssert.Contains("Update performed", admin.Post("submit_txt", "thumbnailWidth_txt", "120", "searchResultPerPage_txt", "12",
					"percentShip0_percent_txt", "10", "percentShip0_freeAfter_txt", "100", moneyOrder, "Money Order"));
				// The saved values are read back by the shop's own code from the rewritten
				// config.xml.
				asTheSite(delegate
				{
					Assert.AreEqual(120, SingletonFactory.ConfigReader.thumbNailWidthGet());
					Assert.AreEqual(12, SingletonFactory.ConfigReader.searchResultsPerPage());
					Assert.AreEqual("true", SingletonFactory.ConfigReader.getSelectedPaymentType()["money_order"]);
					// The cart summary that the cart and checkout show charges 10% until the order reaches 100.
					ServiceManager sm = SingletonFactory.ServiceManager;
					BusinessManager bm = SingletonFactory.BusinessManager;
					Category category = sm.categoryCreate(new Category("Shipping test", "", ""));
					SubCategory sub = sm.subCategoryCreate(new SubCategory(category.id, "Boxes", "", ""));
					Product product = sm.productCreate(new Product(category.id, sub.id, "B-1", "Box", "Acme", "a box", 40f));
					ShopCart cart = sm.shopCartCreate(new ShopCart(1));
					bm.shopCartAddItem(new ShoppingCartItem(cart.id, product.id, "B-1", "Box", 40f, 1));
					// One box at 40 costs 10% shipping, which is 4. Two more boxes bring the goods
					// to 120, past the free-shipping bound of 100, so shipping drops to 0.
					Assert.AreEqual(4f, bm.shopCartSummaryUpdate(cart.id, bm.shoppingCartGetAllItems(cart.id)).Shipping, 0.001f);
					bm.shopCartAddItem(new ShoppingCartItem(cart.id, product.id, "B-1", "Box", 40f, 2));
					Assert.AreEqual(0f, bm.shopCartSummaryUpdate(cart.id, bm.shoppingCartGetAllItems(cart.id)).Shipping, 0.001f);
				});
				admin.Get("admin/configuration.aspx");
				// Reopening the page shows the value it saved.
				Assert.AreEqual("120", admin.Form()["thumbnailWidth_txt"]);
				// A range bound that is not a number is refused, not written.
				StringAssert.Contains("Range shipping (To) ship0 line 1 wrong format", admin.Post("submit_txt", "toShip0_0_txt", "fifty"));
			}
			finally
			{
				// Back to the shipped settings, which the page reads in again when it opens.
				File.WriteAllText(Path.Combine(WebRoot, "conf", "config.xml"), config);
				admin.Get("admin/configuration.aspx");
			}
		}

		[Test]
		public void taxRatesOfTwoStatesReachCheckout()
		{
			SiteBrowser admin = Shop.Admin();
			admin.Get("admin/taxUpdate1.aspx");
			// option finds each state's value in the list by its visible text. Picking a state
			// posts back and fills tax_txt with that state's current rate, which must be 0 for
			// Vermont here.
			admin.PostEvent("state_ddl", "", "state_ddl", option(admin.Html, "VT"));
			Assert.AreEqual("0", admin.Form()["tax_txt"]);
			admin.Post("updat_btn", "tax_txt", "0.06");
			admin.PostEvent("state_ddl", "", "state_ddl", option(admin.Html, "WY"));
			admin.Post("updat_btn", "tax_txt", "0.04");
			// Both rates are read back through taxGet only after finish_btn has been pressed.
			StringAssert.Contains("Tax Updated", admin.Post("finish_btn"));
			asTheSite(delegate
			{
				Assert.AreEqual(0.06f, SingletonFactory.BusinessManager.taxGet("VT"), 0.0001f);
				Assert.AreEqual(0.04f, SingletonFactory.BusinessManager.taxGet("WY"), 0.0001f);
			});
		}

		[Test]
		public void noticesAreCreatedEditedAndDeleted()
		{
			SiteBrowser admin = Shop.Admin();
			admin.Get("admin/noticeCreate.aspx");
			// The editor's HTML goes in as posted, and the success message comes back with its
			// quotes HTML-escaped.
			StringAssert.Contains("Notice &quot;Spring sale&quot; Created", admin.Post("create_btn", "noticeName_txt", "Spring sale", "editor_ctrl", "<p>All <b>pots</b> half price</p>"));
			StringAssert.Contains("Notice &quot;Closed Monday&quot; Created", admin.Post("create_btn", "noticeName_txt", "Closed Monday", "editor_ctrl", "<p>Closed on Monday</p>"));

			// Picked from the list, or opened by its number.
			admin.Get("admin/noticeUpdate.aspx");
			// The option values are the notices' ids; they later open, read back and delete the
			// notices.
			string sale = option(admin.Html, "Spring sale"), closed = option(admin.Html, "Closed Monday");
			admin.PostEvent("notice_ddl", "", "notice_ddl", sale);
			// The stored HTML appears in the page escaped, as the editor's content.
			StringAssert.Contains("&lt;b&gt;pots&lt;/b&gt;", admin.Html);
			StringAssert.Contains("Update Performed", admin.Post("update_btn", "noticeName_txt", "Summer sale", "editor_ctrl", "<p>All <i>pans</i> half price</p>"));
			admin.Get("admin/noticeUpdate.aspx?id=" + closed);
			StringAssert.Contains("Update Performed", admin.Post("update_btn", "noticeName_txt", "Closed Tuesday", "editor_ctrl", "<p>Closed on Tuesday</p>"));
			asTheSite(delegate
			{
				// One notice was edited after picking it from the list and the other after opening
				// it by id; both edits are read back from the database.
				Assert.AreEqual("<p>All <i>pans</i> half price</p>", SingletonFactory.ServiceManager.noticeLookup(int.Parse(sale)).noticeDesc);
				Assert.AreEqual("Closed Tuesday", SingletonFactory.ServiceManager.noticeLookup(int.Parse(closed)).noticeName);
			});

			admin.Get("admin/noticeDelete.aspx");
			// Finds the checkbox in the grid row whose next cell holds the notice's id, so the
			// right row is ticked wherever it stands.
			Match row = Regex.Match(admin.Html, "name=\"([^\"]*delete_chb)\"[^<]*</td><td>" + closed + "</td>");
			Assert.IsTrue(row.Success);
			StringAssert.Contains("Deletion Performed", admin.Post("delete_btn", row.Groups[1].Value, "on"));
			StringAssert.Contains("Summer sale", admin.Html);
			// After the deletion the list still shows the edited Summer sale and no longer shows
			// Closed Tuesday.
			StringAssert.DoesNotContain("Closed Tuesday", admin.Html);

			// The rich-text popup keeps what was typed for the page that opened it.
			admin.Get("admin/editor.aspx?textBox=desc_txt");
			// Opening the popup again for the same textBox, in the same browser, shows the applied
			// text again, escaped.
			StringAssert.Contains("DESCRIPTION INCLUDED", admin.Post("apply_btn", "editor_ctrl", "<p>Long <b>text</b></p>"));
			StringAssert.Contains("&lt;b&gt;text&lt;/b&gt;", admin.Get("admin/editor.aspx?textBox=desc_txt"));
			StringAssert.Contains("Image gallery", admin.Get("admin/ftb_imagegallery.aspx"));
		}

		[Test]
		public void homePageIsTheChosenNoticeOrTheHotSellers()
		{
			SiteBrowser admin = Shop.Admin();
			admin.Get("admin/noticeCreate.aspx");
			admin.Post("create_btn", "noticeName_txt", "Welcome text", "editor_ctrl", "<p>Welcome</p>");
			// Hotseller is offered beside the notices; the chosen notice's option value is what
			// homePage must read back.
			admin.Get("admin/startupInfo.aspx");
			StringAssert.Contains("Hotseller", admin.Html);
			string notice = option(admin.Html, "Welcome text");
			StringAssert.Contains("Update performed.", admin.Post("submit_btn", "homePageCandidates_ddl", notice));
			StringAssert.Contains("currentHomePage_lbl\">Welcome text", admin.Html);
			Assert.AreEqual(notice, homePage());

			// Value 0 selects the hot sellers again, and homePage then reports "0".
			admin.Post("submit_btn", "homePageCandidates_ddl", "0");
			StringAssert.Contains("currentHomePage_lbl\">Hotseller", admin.Html);
			Assert.AreEqual("0", homePage());
		}

		[Test]
		public void storefrontMenuFollowsTheChosenOrder()
		{
			int first = 0, second = 0, sub1 = 0, sub2 = 0;
			// The ids are assigned inside the delegate and read after it, because asTheSite runs
			// the delegate at once.
			asTheSite(delegate
			{
				ServiceManager sm = SingletonFactory.ServiceManager;
				first = sm.categoryCreate(new Category("Menu first", "", "")).id;
				second = sm.categoryCreate(new Category("Menu second", "", "")).id;
				sub1 = sm.subCategoryCreate(new SubCategory(second, "Sub one", "", "")).id;
				sub2 = sm.subCategoryCreate(new SubCategory(second, "Pots & pans", "", "")).id;
			});
			SiteBrowser admin = Shop.Admin();
			admin.Get("admin/createMenu.aspx");
			// Each moved up until it stands above the other.
			for (int i = 0; i < 10 && position(admin.Html, "cat_lb", second) > position(admin.Html, "cat_lb", first); i++)
				admin.Post(null, "catUp_btn.x", "1", "catUp_btn.y", "1", "cat_lb", second.ToString());
			// saveCat_btn keeps the category order, and subCat_btn then loads second's
			// subcategories into subcat_lb.
			admin.Post(null, "saveCat_btn.x", "1", "saveCat_btn.y", "1");
			admin.Post(null, "subCat_btn.x", "1", "subCat_btn.y", "1", "cat_lb", second.ToString());
			for (int i = 0; i < 10 && position(admin.Html, "subcat_lb", sub2) > position(admin.Html, "subcat_lb", sub1); i++)
				admin.Post(null, "subCatUp_btn.x", "1", "subCatUp_btn.y", "1", "cat_lb", second.ToString(), "subcat_lb", sub2.ToString());
			// cat_lb stays on second in each post, so the subcategory buttons act on that
			// category's list.
			admin.Post(null, "saveSubCat_btn.x", "1", "saveSubCat_btn.y", "1", "cat_lb", second.ToString());
			// create_btn writes the storefront menu from the saved orders.
			StringAssert.Contains("Menu created", admin.Post("create_btn"));

			// The storefront's menu is bound to this file.
			XmlDocument menu = new XmlDocument();
			menu.Load(Path.Combine(WebRoot, "menu", "storeMenu.xml"));
			string items = "";
			foreach (XmlNode text in menu.SelectNodes("//text"))
				items += "|" + text.InnerText.Trim();
			// InnerText decodes the XML, so the ampersand reads as a plain &. Second's items must
			// come in the chosen order, Pots & pans before Sub one.
			StringAssert.Contains("|Menu second|Pots & pans|Sub one|", items + "|");
			Assert.Less(items.IndexOf("Menu second"), items.IndexOf("Menu first"));
			StringAssert.Contains("subCatProducts.aspx?subCatId=" + sub2, menu.OuterXml);
			// In the storefront's HTML the same name appears escaped as &amp;.
			StringAssert.Contains(">Pots &amp; pans</a>", new SiteBrowser().Get("search.aspx"));
			// The order is kept for the next visit.
			admin.Get("admin/createMenu.aspx");
			Assert.Less(position(admin.Html, "cat_lb", second), position(admin.Html, "cat_lb", first));
			// menupos.txt records the order as &category*sub*sub; here that is second, then sub2,
			// then sub1.
			StringAssert.Contains("&" + second + "*" + sub2 + "*" + sub1, File.ReadAllText(Path.Combine(WebRoot, "menu", "menupos.txt")));
			// A subcategory deleted since then is left out of the next menu.
			asTheSite(delegate { SingletonFactory.ServiceManager.subCategoryDelete(second, new int[] { sub1 }); });
			admin.Get("admin/createMenu.aspx");
			admin.Post("create_btn");
			// The < after the id keeps, for example, sub1 = 12 from matching a link to subcategory
			// 123.
			StringAssert.DoesNotContain("subCatId=" + sub1 + "<", File.ReadAllText(Path.Combine(WebRoot, "menu", "storeMenu.xml")));
		}

		[Test]
		public void stylesheetAndMetadataAreRewrittenWithBackups()
		{
			SiteBrowser admin = Shop.Admin();
			// Both files' text is kept so the finally block can post it back through the pages.
			string css = File.ReadAllText(Path.Combine(WebRoot, "styles", "shopper.css"));
			string metadata = File.ReadAllText(Path.Combine(WebRoot, "conf", "metadata.txt"));
			try
			{
				admin.Get("admin/styleSheetUpdate.aspx");
				StringAssert.Contains(".productPrice", admin.Html);
				StringAssert.Contains("Stylesheet updated", admin.Post("update_btn", "css_tb", css + "h1 { color: navy; }\n"));
				admin.Post("update_btn", "css_tb", css + "h1 { color: teal; }\n");
				// The storefront's pages link this file.
				StringAssert.EndsWith("h1 { color: teal; }\n", new SiteBrowser().Get("styles/shopper.css"));
				// After two updates in a row the live file holds the second and shopper.css.bak
				// holds the first, so each update backs up what it replaces.
				StringAssert.EndsWith("h1 { color: navy; }\n", File.ReadAllText(Path.Combine(WebRoot, "styles", "shopper.css.bak")));

				admin.Get("admin/metadata.aspx");
				StringAssert.Contains("Metadata updated", admin.Post("update_btn", "metadata_tb", "<meta name=\"description\" content=\"Pots and pans\" />"));
				admin.Post("update_btn", "metadata_tb", "<meta name=\"keywords\" content=\"pots, pans\" />");
				Assert.AreEqual("<meta name=\"keywords\" content=\"pots, pans\" />", File.ReadAllText(Path.Combine(WebRoot, "conf", "metadata.txt")));
				// Likewise, metadata.txt holds the latest tags and metadata.txt.bak holds the ones
				// before them.
				Assert.AreEqual("<meta name=\"description\" content=\"Pots and pans\" />", File.ReadAllText(Path.Combine(WebRoot, "conf", "metadata.txt.bak")));
				// The storefront prints the metadata just before </head>.
				StringAssert.Contains("<meta name=\"keywords\" content=\"pots, pans\" /></head>", new SiteBrowser().Get("search.aspx"));
			}
			finally
			{
				admin.Get("admin/styleSheetUpdate.aspx");
				admin.Post("update_btn", "css_tb", css);
				admin.Get("admin/metadata.aspx");
				admin.Post("update_btn", "metadata_tb", metadata);
			}
		}

		[Test]
		public void storeImagesAreReplacedAndOldCopiesKept()
		{
			SiteBrowser admin = Shop.Admin();
			string images = Path.Combine(WebRoot, "storeImg");
			byte[] header = File.ReadAllBytes(Path.Combine(images, "header.jpg"));
			byte[] headerMenu = File.ReadAllBytes(Path.Combine(images, "headerMenu.jpg"));
			byte[] menuBack = File.ReadAllBytes(Path.Combine(images, "menuBack.jpg"));
			// A copy of header.jpg with one zero byte added, so it starts the same but differs
			// from every stored picture.
			byte[] art = new byte[header.Length + 1];
			header.CopyTo(art, 0);
			try
			{
				admin.Get("admin/uploadManager.aspx");
				// The picture is saved under the input's fixed name (header.jpg for
				// fileUploadHeader, menuBack.jpg for menuback), whatever the uploaded file is
				// called.
				StringAssert.Contains("Pictures uploaded", admin.PostFile("submit_btn", "fileUploadHeader", "banner.jpg", art));
				admin.PostFile("submit_btn", "menuback", "back.jpg", art);
				// The storefront shows the new pictures; the old ones are kept beside them.
				Assert.AreEqual(art, new WebClient().DownloadData(SiteBrowser.Site + "storeImg/header.jpg"));
				Assert.AreEqual(art, File.ReadAllBytes(Path.Combine(images, "menuBack.jpg")));
				StringAssert.IsMatch("src=\"storeImg/header.jpg\"(.|\n)*url\\(storeImg/menuBack.jpg\\)", new SiteBrowser().Get("search.aspx"));
				// The replaced header is kept as header.jpg.bak, and headerMenu.jpg, which was not
				// uploaded, is unchanged.
				Assert.AreEqual(header, File.ReadAllBytes(Path.Combine(images, "header.jpg.bak")));
				Assert.AreEqual(headerMenu, File.ReadAllBytes(Path.Combine(images, "headerMenu.jpg")));
			}
			finally
			{
				admin.Get("admin/uploadManager.aspx");
				admin.PostFile("submit_btn", "fileUploadHeader", "header.jpg", header);
				admin.PostFile("submit_btn", "menuback", "menuBack.jpg", menuBack);
			}
		}

		[Test]
		public void pagesRefuseHarmlessMistakesWithTheirMessages()
		{
			SiteBrowser admin = Shop.Admin();
			admin.Get("admin/configuration.aspx");
			StringAssert.Contains("Thumbnail width must be numeric.", admin.Post("submit_txt", "thumbnailWidth_txt", "12x"));
			// The refused width leaves the shop reading 100 from config.xml.
			asTheSite(delegate { Assert.AreEqual(100, SingletonFactory.ConfigReader.thumbNailWidthGet()); });

			admin.Get("admin/taxUpdate1.aspx");
			admin.PostEvent("state_ddl", "", "state_ddl", option(admin.Html, "OR"));
			StringAssert.Contains("Tax format wrong", admin.Post("updat_btn", "tax_txt", "six"));

			admin.Get("admin/noticeUpdate.aspx");
			admin.PostEvent("notice_ddl", "", "notice_ddl", "6");
			// Blanking the name of the opened notice is refused with this message.
			StringAssert.Contains("Notice Name required", admin.Post("update_btn", "noticeName_txt", ""));

			admin.Get("admin/uploadManager.aspx");
			// The .png is refused, and no file of that name is written.
			StringAssert.Contains(".jpg picture format required", admin.PostFile("submit_btn", "fileUploadCheckout", "checkout.png", new byte[] {1, 2, 3}));
			Assert.IsFalse(File.Exists(Path.Combine(WebRoot, "storeImg", "checkout.png")));
		}

		/// <summary>Runs shop code in this process the way the site runs it: on the site's own config file, and so on its database.</summary>
		private static void asTheSite(Action action)
		{
			// CONFIG_PATH and the ConfigReader are shared static state; the tests' own path is
			// kept so it can be restored afterwards.
			string own = ECommConstant.CONFIG_PATH;
			ECommConstant.CONFIG_PATH = Path.Combine(WebRoot, "conf", "config.xml");
			SingletonFactory.ConfigReader.initializeConfiguration();
			// ProductStorage is emptied on the way in and on the way out, so nothing it holds from
			// one database carries over to the other.
			SingletonFactory.ProductStorage.dropAll();
			try
			{
				// An exception or failed assert in action still runs the restore before it reaches
				// the test.
				action();
			}
			finally
			{
				ECommConstant.CONFIG_PATH = own;
				SingletonFactory.ConfigReader.initializeConfiguration();
				SingletonFactory.ProductStorage.dropAll();
			}
		}

		/// <summary>What the storefront's entry page opens with: 0 for the hot sellers, else the notice's number.</summary>
		private static string homePage()
		{
			string page = null;
			// Column 1 of the first STARTUPINFO_CURRENT_GET row holds the home page's value.
			asTheSite(delegate { page = SingletonFactory.BusinessManager.startupInfoGet().Tables["STARTUPINFO_CURRENT_GET"].Rows[0][1].ToString(); });
			return page;
		}

		private static string option(string html, string text)
		{
			// The text must be the option's whole label, up to its closing tag; if no option
			// matches, the assert message names the missing text.
			Match option = Regex.Match(html, "<option[^>]*value=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "<");
			Assert.IsTrue(option.Success, text);
			return option.Groups[1].Value;
		}

		private static int position(string html, string list, int value)
		{
			// Returns the value's index inside the list's HTML, or -1 when it is absent. The
			// closing quote keeps value 1 from matching value 12.
			string options = Regex.Match(html, "<select name=\"" + list + "\".*?</select>", RegexOptions.Singleline).Value;
			return options.IndexOf("value=\"" + value + "\"");
		}
	}
}
