/*
 * Drives the admin catalogue pages through a signed-in SiteBrowser and checks the HTML each step
 * returns. The steps create, rename, suspend and delete categories, subcategories, products,
 * properties and hot sellers. The helpers category, subCategory and product each create an item on
 * its create page and then read its numeric id back from an update page's drop-down through
 * option. checkBox and day pull grid check-box names and calendar postback arguments out of the
 * HTML so that later posts can target one row or one date. Drop-down choices are posted as events
 * before the button post, so the browser's page state carries from call to call and the order of
 * calls matters.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using com.dravirio.ECommerceWebApi.Util;
using NUnit.Framework;

namespace MagicShopper.Tests
{
	/// <summary>
	/// Jobs A5-A9: the admin builds the catalogue (categories, subcategories, products with images,
	/// properties, hot sellers) through its pages, and sees each change in the lists.
	/// </summary>
	[TestFixture]
	public class CatalogueAdminTest
	{
		[Test]
		public void categoriesAreCreatedRenamedSuspendedAndDeletedWithWhatLiesUnder()
		{
			// Three items are made here: one is renamed, one is deleted with its subcategory under
			// it, and the subcategory is then checked as gone.
			SiteBrowser admin = Shop.Admin();
			string lamps = category(admin, "Lamps");
			string garden = category(admin, "Garden");
			string hoses = subCategory(admin, garden, "Hoses");

			admin.Get("admin/categoryUpdate.aspx");
			// The category is chosen in the list first, so update_btn acts on that category and
			// not on an empty form.
			admin.PostEvent("list_ddl", "", "list_ddl", lamps);
			StringAssert.Contains("Update Performed", admin.Post("update_btn", "catName_txt", "Lights", "suspended_chb", "on"));
			// The page is loaded again by id, so the assertions check what was saved and not what
			// the postback echoed.
			admin.Get("admin/categoryUpdate.aspx?id=" + lamps);
			StringAssert.Contains("value=\"Lights\"", admin.Html);
			StringAssert.Contains("checked=\"checked\"", admin.Html);

			admin.Get("admin/categoryDelete.aspx");
			// checkBox gives the name of the garden row's check box, and posting it as "on" ticks
			// that row for deletion.
			StringAssert.Contains("Deletion Performed", admin.Post("delete_btn", checkBox(admin.Html, garden), "on"));
			Assert.IsEmpty(checkBox(admin.Html, garden));
			// The renamed row is looked for under its new name, which checks that the rename shows
			// in the delete list.
			Assert.IsNotEmpty(checkBox(admin.Html, lamps, "Lights"));
			// The hidden warranty category (6) stays hidden in the list shown after a delete.
			Assert.IsEmpty(checkBox(admin.Html, "6"));
			// Deleting the category also removed the subcategory made under it, so that
			// subcategory's update page no longer finds it.
			StringAssert.Contains("Subcategory " + hoses + " does not exists.", admin.Get("admin/subCategoryUpdate.aspx?id=" + hoses));
		}

		[Test]
		public void subcategoriesAreCreatedRenamedAndDeletedWithTheirProducts()
		{
			SiteBrowser admin = Shop.Admin();
			string kitchen = category(admin, "Kitchen");
			string knives = subCategory(admin, kitchen, "Knives");
			string pans = subCategory(admin, kitchen, "Pans");
			string knife = product(admin, kitchen, knives, "Chef knife");

			admin.Get("admin/subCategoryUpdate.aspx");
			// The subcategory list is filled from the chosen category, so the category is picked
			// before any subcategory.
			admin.PostEvent("list_ddl", "", "list_ddl", kitchen);
			// Update with no subcategory chosen changes nothing.
			admin.Post("update_btn", "newSubCatName_txt", "Pots");
			// The URL has no id appended, which shows the page stayed in its empty state.
			StringAssert.EndsWith("admin/subCategoryUpdate.aspx", admin.Url);
			// The category is chosen again before pans, because the subcategory list depends on
			// it.
			admin.PostEvent("list_ddl", "", "list_ddl", kitchen);
			admin.PostEvent("subCatList_ddl", "", "subCatList_ddl", pans);
			StringAssert.Contains("Update performed", admin.Post("update_btn", "newSubCatName_txt", "Pots"));

			admin.Get("admin/subCategoryDelete.aspx");
			admin.PostEvent("cat_ddl", "", "cat_ddl", kitchen);
			// The row for pans now shows its new name, Pots.
			Assert.IsNotEmpty(checkBox(admin.Html, pans, "Pots"));
			// Deleting knives must also delete the product created under it, which the last
			// assertion checks.
			StringAssert.Contains("Deletion performed", admin.Post("delete2_btn", checkBox(admin.Html, knives), "on"));
			Assert.IsEmpty(checkBox(admin.Html, knives));
			Assert.IsNotEmpty(checkBox(admin.Html, pans));
			StringAssert.Contains("Product does not exists.", admin.Get("admin/productUpdate.aspx?id=" + knife));
		}

		[Test]
		public void productIsCreatedWithItsImageThenPutOnSaleSuspendedAndDeleted()
		{
			SiteBrowser admin = Shop.Admin();
			string lighting = category(admin, "Lighting");
			string desk = subCategory(admin, lighting, "Desk lights");
			string lamp = product(admin, lighting, desk, "Desk lamp");

			// The image and its thumbnail are served from the product image folder, at the URL
			// the storefront builds for the thumbnail.
			admin.Get("admin/productUpdate.aspx?id=" + lamp);
			StringAssert.Contains("value=\"Desk lamp\"", admin.Html);
			// Takes the src of the image_img element, which is the thumbnail URL.
			string thumb = Regex.Match(admin.Html, "id=\"image_img\" src=\"([^\"]+)\"").Groups[1].Value;
			// Stripping "_thumb" from the file name gives the full image's name; for example
			// "x_thumb.jpg" becomes "x.jpg".
			string image = Path.GetFileName(thumb).Replace("_thumb", "");
			// PathUtil.fullImagePath of the full image's name must produce exactly the thumbnail
			// URL the page shows.
			Assert.AreEqual(PathUtil.fullImagePath(image), thumb);
			// jpeg() uploads a 300-pixel-wide picture, so the thumbnail is expected scaled to 100
			// wide and the full image kept at 300.
			Assert.AreEqual(100, picture(thumb).Width);
			Assert.AreEqual(300, picture(thumb.Replace("_thumb", "")).Width);

			// Each sale button opens the calendar, and day() finds the postback argument for the
			// wanted day of the month: 15 for the start and 20 for the end.
			admin.Post("saleStart_btn");
			admin.PostEvent("calendar_cal", day(admin.Html, 15));
			admin.Post("endSale_btn");
			admin.PostEvent("calendar_cal", day(admin.Html, 20));
			// A new image file is uploaded together with the sale price and the suspended flag, so
			// all of them are saved in one update.
			StringAssert.Contains("Product was updated.", admin.PostFile("update_btn", "fileUpload", "lamp-sale.jpg", jpeg(),
				"salePrice_txt", "14.5", "suspended_chb", "on"));
			admin.Get("admin/productUpdate.aspx?id=" + lamp);
			StringAssert.Contains("value=\"14.5\"", admin.Html);
			// The regular expression expects a month/day/year date with 15 in the middle and some
			// time text after it, in the read-only start field.
			Assert.IsTrue(Regex.IsMatch(admin.Html, "value=\"[0-9]+/15/[0-9]+ [^\"]*\" readonly=\"ReadOnly\" name=\"saleStart_txt\""));
			StringAssert.Contains("id=\"suspended_chb\" type=\"checkbox\" name=\"suspended_chb\" checked=\"checked\"", admin.Html);
			StringAssert.Contains("lamp-sale", admin.Html);

			// Another product's update, with no sale dates picked, keeps that product's own (none).
			string fan = product(admin, lighting, desk, "Desk fan");
			admin.Get("admin/productUpdate.aspx?id=" + fan);
			// A separate admin session loads the lamp between this session's load of the fan and
			// its update; the update must not pick up the lamp's sale dates.
			Shop.Admin().Get("admin/productUpdate.aspx?id=" + lamp);
			// An empty file name with no bytes uploads no new image.
			StringAssert.Contains("Product was updated.", admin.PostFile("update_btn", "fileUpload", "", new byte[0], "price_txt", "30"));
			admin.Get("admin/productUpdate.aspx?id=" + fan);
			StringAssert.Contains("<input type=\"text\" readonly=\"ReadOnly\" name=\"saleStart_txt\"", admin.Html);
			// A product that is not active and has no rates set, loaded over one that is, shows its own.
			string plain = Shop.Create("PRODUCT_CREATE", lighting, desk, "PL-1", "Plain lamp", "Acme", "<p>Plain.</p>", "", "9", "", "", "0", "",
				"-1", "-1", "-1", "-1", "", "").ToString();
			// load_btn brings up a product by the id typed into prodId_txt, replacing the one
			// already shown.
			admin.Post("load_btn", "prodId_txt", plain);
			StringAssert.Contains("value=\"Plain lamp\"", admin.Html);
			StringAssert.DoesNotContain("checked", Regex.Match(admin.Html, "<input[^>]*name=\"active_chb\"[^>]*>").Value);
			// The ship0_txt input must carry no value attribute at all, rather than a value left
			// over from the product shown before.
			StringAssert.DoesNotContain("value=", Regex.Match(admin.Html, "<input[^>]*name=\"ship0_txt\"[^>]*>").Value);

			admin.Get("admin/productDelete.aspx");
			// The delete grid fills only after both the category and the subcategory are chosen.
			admin.PostEvent("catList_ddl", "", "catList_ddl", lighting);
			admin.PostEvent("subCatList_ddl", "", "subCatList_ddl", desk);
			StringAssert.Contains("Deletion Performed", admin.Post("delete_btn", checkBox(admin.Html, lamp), "on"));
			// After the delete, both lists are chosen again to refresh the grid, and the HTML
			// returned by the last event is searched for the deleted row.
			admin.PostEvent("catList_ddl", "", "catList_ddl", lighting);
			Assert.IsEmpty(checkBox(admin.PostEvent("subCatList_ddl", "", "subCatList_ddl", desk), lamp));
		}

		[Test]
		public void propertyWithTwoValuesIsAssignedToAProductAndRemoved()
		{
			SiteBrowser admin = Shop.Admin();
			string toys = category(admin, "Toys");
			string kite = product(admin, toys, subCategory(admin, toys, "Kites"), "Box kite");

			admin.Get("admin/propertyCreate.aspx");
			// A property is built in steps: create_btn names it, each property_btn adds one value,
			// and finish saves them all.
			admin.Post("create_btn", "propertyName_txt", "Colour");
			admin.Post("property_btn", "propValue_txt", "Red");
			admin.Post("property_btn", "propValue_txt", "Blue");
			StringAssert.Contains("Property Colour was just created", admin.Post("finish"));
			// The id of the new property is read from the option list on the page returned by
			// finish.
			string colour = option(admin.Html, "Colour");

			admin.Get("admin/assignProperty.aspx?id=" + kite);
			admin.PostEvent("propertyList_ddl", "", "propertyList_ddl", colour);
			admin.Post("PropertyAdd_btn");
			// Added again, it is listed once; Delete with nothing chosen in that list asks for a choice.
			admin.Post("PropertyAdd_btn");
			// The lazy, single-line match takes only the selected_lb select element, up to its
			// first closing tag, and counts the options inside it.
			Assert.AreEqual(1, Regex.Matches(Regex.Match(admin.Html, "name=\"selected_lb\".*?</select>", RegexOptions.Singleline).Value, "<option").Count);
			// Posting selected_lb as empty means no value is chosen in that list.
			StringAssert.Contains("Property value required.", admin.Post("delete_btn", "selected_lb", ""));
			StringAssert.Contains("Property Added to Product", admin.Post("finish_btn"));

			admin.Get("admin/viewPropertyForProduct.aspx?id=" + kite);
			// Choosing the assigned property lists its values, so both values added earlier must
			// appear.
			admin.PostEvent("assignedProperties_ddl", "", "assignedProperties_ddl", colour);
			StringAssert.Contains(">Red</option>", admin.Html);
			StringAssert.Contains(">Blue</option>", admin.Html);
			// delete_btn removes the whole property from the product, so its name leaves the
			// assigned list.
			admin.Post("delete_btn");
			StringAssert.DoesNotContain(">Colour</option>", Regex.Match(admin.Html, "name=\"assignedProperties_ddl\".*?</select>", RegexOptions.Singleline).Value);

			admin.Get("admin/propertyDelete.aspx");
			StringAssert.Contains("Deletion Performed", admin.Post("delete_btn", checkBox(admin.Html, colour), "on"));
			Assert.IsEmpty(checkBox(admin.Html, colour));
		}

		[Test]
		public void hotSellerIsAddedAndRemoved()
		{
			SiteBrowser admin = Shop.Admin();
			string books = category(admin, "Books");
			string novels = subCategory(admin, books, "Novels");
			string novel = product(admin, books, novels, "Long novel");

			admin.Get("admin/hotsellerCreate.aspx");
			// Category, subcategory and product are chosen in turn, each list being filled from
			// the one before.
			admin.PostEvent("catList_ddl", "", "catList_ddl", books);
			admin.PostEvent("subCatList_ddl", "", "subCatList_ddl", novels);
			admin.PostEvent("productList_ddl", "", "productList_ddl", novel);
			admin.Post("add_btn");
			StringAssert.Contains("Hotseller was added.", admin.Post("finish_btn"));
			StringAssert.Contains(">Long novel</option>", admin.Html);

			admin.Get("admin/hotsellerDelete.aspx");
			// The hot-seller id is not known, so "[0-9]+" is passed as a pattern for the number
			// cell and the row is matched by the product name.
			StringAssert.Contains("Deletion Performed", admin.Post("delete_btn", checkBox(admin.Html, "[0-9]+", "Long novel"), "on"));
			Assert.IsEmpty(checkBox(admin.Html, "[0-9]+", "Long novel"));
		}

		[Test]
		public void formsRefuseAnEmptyNameAndAPriceThatIsNotANumber()
		{
			SiteBrowser admin = Shop.Admin();
			admin.Get("admin/categoryCreate.aspx");
			// Each create form is posted with its name left empty, or, for hot sellers, finish is
			// posted with nothing added.
			StringAssert.Contains("Category name required.", admin.Post("create_btn", "catName_txt", ""));
			admin.Get("admin/SubCategoryCreate.aspx");
			StringAssert.Contains("Category Name required", admin.Post("create_btn", "subCatName_txt", ""));
			admin.Get("admin/propertyCreate.aspx");
			StringAssert.Contains("Property name required.", admin.Post("create_btn", "propertyName_txt", ""));
			admin.Get("admin/hotsellerCreate.aspx");
			StringAssert.Contains("Hotseller list cannot be empty.", admin.Post("finish_btn"));

			string tools = category(admin, "Tools");
			string spades = subCategory(admin, tools, "Spades");
			admin.Get("admin/productCreate.aspx");
			admin.PostEvent("catList_ddl", "", "catList_ddl", tools);
			admin.PostEvent("subCatList_ddl", "", "subCatList_ddl", spades);
			// A price of "cheap" is refused, and the URL shows the browser stays on the create
			// page.
			StringAssert.Contains("Product price wrong format.", admin.PostFile("btnSubmit", "fileUpload", "spade.jpg", jpeg(),
				"prodName_txt", "Spade", "sku_txt", "SP-1", "manu_txt", "Acme", "editor_ctrl", "<p>Digs.</p>", "price_txt", "cheap", "ship0_txt", "1"));
			StringAssert.EndsWith("admin/productCreate.aspx", admin.Url);
			// Without script, the category set back and Create arrive in one post.
			StringAssert.Contains("Category name required.", admin.PostFile("btnSubmit", "fileUpload", "spade.jpg", jpeg(),
				"catList_ddl", "Please Select Category", "prodName_txt", "Spade"));
			StringAssert.EndsWith("admin/productCreate.aspx", admin.Url);
		}

		[Test]
		public void productListKeepsItsPagesWhenTheLastIsDeletedOrAnotherSubcategoryIsChosen()
		{
			SiteBrowser admin = Shop.Admin();
			string garage = category(admin, "Garage");
			// Bolts gets 21 products, which at ten rows a page fill pages of 10, 10 and 1; nuts
			// gets one product to switch to.
			string bolts = subCategory(admin, garage, "Bolts"), nuts = subCategory(admin, garage, "Nuts");
			Shop.Create("PRODUCT_CREATE", garage, nuts, "N-1", "Hex nut", "Acme", "", "", "1", "", "", "1", "", "0", "0", "0", "0", "", "");
			string last = "";
			for (int i = 1; i <= 21; i++)
				last = Shop.Create("PRODUCT_CREATE", garage, bolts, "B-" + i, "Bolt " + i, "Acme", "", "", "1", "", "", "1", "", "0", "0", "0", "0", "", "").ToString();
			admin.Get("admin/productDelete.aspx");
			admin.PostEvent("catList_ddl", "", "catList_ddl", garage);
			admin.PostEvent("subCatList_ddl", "", "subCatList_ddl", bolts);
			admin.NextPage("productList_dg");
			// Two NextPage calls reach the third page.
			admin.NextPage("productList_dg");
			// Switching subcategory from the third page must still show the one product in nuts,
			// not an empty page.
			StringAssert.Contains("Hex nut", admin.PostEvent("subCatList_ddl", "", "subCatList_ddl", nuts));
			admin.PostEvent("subCatList_ddl", "", "subCatList_ddl", bolts);
			admin.NextPage("productList_dg");
			admin.NextPage("productList_dg");
			// Deletes the one row assumed to be on the last page, leaving 20 bolts.
			StringAssert.Contains("Deletion Performed", admin.Post("delete_btn", checkBox(admin.Html, last), "on"));
			// Chosen again, the list is still in pages of ten.
			admin.PostEvent("catList_ddl", "", "catList_ddl", garage);
			// Twenty bolts remain, so a fresh choice shows a full first page of ten check boxes.
			Assert.AreEqual(10, Regex.Matches(admin.PostEvent("subCatList_ddl", "", "subCatList_ddl", bolts), "name=\"[^\"]*delete_chb\"").Count);
		}

		/// <summary>Creates a category on its page; gives its number.</summary>
		private static string category(SiteBrowser admin, string name)
		{
			admin.Get("admin/categoryCreate.aspx");
			// The page HTML-encodes the quotes around the name, so they are matched as &quot;.
			StringAssert.Contains("Category &quot;" + name + "&quot; Created", admin.Post("create_btn", "catName_txt", name));
			// option takes the last match, so when the name is listed more than once the newest
			// item's id is returned.
			return option(admin.Get("admin/categoryUpdate.aspx"), name);
		}

		/// <summary>
		/// Creates a subcategory under the given category id, then reads its id from the update
		/// page's subcategory list once that category is chosen.
		/// </summary>
		private static string subCategory(SiteBrowser admin, string category, string name)
		{
			admin.Get("admin/SubCategoryCreate.aspx");
			// The category is sent directly as the list_ddl form value, with no event post first.
			StringAssert.Contains("SubCategory &quot;" + name + "&quot; Created", admin.Post("create_btn", "list_ddl", category, "subCatName_txt", name));
			admin.Get("admin/subCategoryUpdate.aspx");
			return option(admin.PostEvent("list_ddl", "", "list_ddl", category), name);
		}

		/// <summary>
		/// Creates a product with a generated JPEG, a price, the active flag and four shipping
		/// values, then reads its id from the update page once both lists are chosen.
		/// </summary>
		private static string product(SiteBrowser admin, string category, string subCategory, string name)
		{
			admin.Get("admin/productCreate.aspx");
			admin.PostEvent("catList_ddl", "", "catList_ddl", category);
			admin.PostEvent("subCatList_ddl", "", "subCatList_ddl", subCategory);
			StringAssert.Contains("Creation Performed", admin.PostFile("btnSubmit", "fileUpload", "product.jpg", jpeg(),
				"prodName_txt", name, "sku_txt", "SKU-1", "manu_txt", "Acme", "editor_ctrl", "<p>The <b>best</b> one.</p>",
				"price_txt", "19.99", "active_chb", "on", "ship0_txt", "5", "ship1_txt", "6", "ship2_txt", "7", "ship3_txt", "8"));
			admin.Get("admin/productUpdate.aspx");
			admin.PostEvent("catList_ddl", "", "catList_ddl", category);
			return option(admin.PostEvent("subCatList_ddl", "", "subCatList_ddl", subCategory), name);
		}

		/// <summary>The value of the newest option that shows the text.</summary>
		private static string option(string html, string text)
		{
			// The text is escaped and only digit values are captured; with no match the index is
			// -1 and the indexer throws, which fails the test.
			MatchCollection options = Regex.Matches(html, "<option value=\"([0-9]+)\">" + Regex.Escape(text) + "</option>");
			return options[options.Count - 1].Groups[1].Value;
		}

		/// <summary>The name of the delete check box in the grid row whose first two cells match; empty if none.</summary>
		private static string checkBox(string html, string number, string name = "[^<]*")
		{
			// number and name go into the pattern unescaped, so callers can pass patterns; a
			// failed match gives an empty group value, hence the empty result.
			return Regex.Match(html, "name=\"([^\"]+)\" /></td><td>" + number + "</td><td>" + name + "</td>").Groups[1].Value;
		}

		/// <summary>The postback argument of a day of the month the calendar shows.</summary>
		private static string day(string html, int day)
		{
			// Matches the day link whose text is the given number and returns the digits of its
			// calendar_cal postback argument, or an empty string when that day is not shown.
			return Regex.Match(html, "'calendar_cal','([0-9]+)'\\)\"[^>]*>" + day + "</a>").Groups[1].Value;
		}

		private static byte[] jpeg()
		{
			// Builds a 300 by 200 bitmap filled with one colour and encodes it as JPEG bytes; this
			// width is the 300 the image test expects.
			using (Bitmap bitmap = new Bitmap(300, 200))
			using (MemoryStream stream = new MemoryStream())
			{
				// The Graphics object is disposed before Save, so the drawing is finished before
				// the bitmap is encoded.
				using (Graphics graphics = Graphics.FromImage(bitmap))
					graphics.Clear(Color.Orange);
				bitmap.Save(stream, ImageFormat.Jpeg);
				return stream.ToArray();
			}
		}

		private static Image picture(string url)
		{
			// The leading slash is trimmed so the page URL joins SiteBrowser.Site without a
			// doubled slash, and the downloaded bytes are decoded as an image for size checks.
			return Image.FromStream(new MemoryStream(new WebClient().DownloadData(SiteBrowser.Site + url.TrimStart('/'))));
		}
	}
}
