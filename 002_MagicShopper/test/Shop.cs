using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Db;
using NUnit.Framework;

namespace MagicShopper.Tests
{
	/// <summary>
	/// The running site as the job tests find it: installed once per run the way a new admin installs
	/// it (agreement, trial licence, setup), then signed in to.
	/// </summary>
	public static class Shop
	{
		public const string AdminEmail = "admin@shop.example";
		public const string AdminPassword = "first-secret";
		public const string SecretQuestion = "First pet?";
		public const string SecretAnswer = "Rex";
		private static bool installed;
		private static string standInPort = Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "14330";
		private static string database = Environment.GetEnvironmentVariable("DB") ?? "magicshopper";
		private static string siteDbStr = "Data Source=127.0.0.1," + standInPort + ";database=" + database + ";uid=shop;pwd=shop";

		/// <summary>A new install, from the agreement to the admin's sign-in page; each step is checked.</summary>
		public static void Install()
		{
			if (installed)
				return;
			SiteBrowser browser = new SiteBrowser();
			StringAssert.Contains("Licence agreement", browser.Get("admin/setup1.aspx"));
			browser.Post("agree_btn");
			StringAssert.EndsWith("admin/enterlicense.aspx", browser.Url);
			browser.Post("try_btn", "domain_txt", "127.0.0.1");
			StringAssert.EndsWith("admin/setup.aspx", browser.Url);
			string[] setup = {"dbserverAddress_txt", "127.0.0.1," + standInPort, "databaseName_txt", database,
				"user_txt", "shop", "password_txt", "shop", "adminEmail_txt", AdminEmail, "adminPass_txt", AdminPassword,
				"adminSecret_txt", SecretQuestion, "adminAnswer_txt", SecretAnswer};
			// A database that already holds one of the shop's tables fails the setup, which says so and
			// undoes itself; the setup then runs again.
			DbAccess leftover = new DbAccess(siteDbStr);
			leftover.setSqlCommand("create table tax (taxId int)");
			leftover.executeNonQuery();
			StringAssert.Contains("tax", browser.Post("submit_btn", setup));
			StringAssert.EndsWith("admin/setup.aspx", browser.Url);
			browser.Post("submit_btn", setup);
			// The first sign-in page of a trial shows the days left, then the sign-in form.
			StringAssert.EndsWith("admin/trial.aspx", browser.Url);
			StringAssert.Contains("Days Remaining = 30", browser.Html);
			browser.Post("ok_btn");
			StringAssert.Contains("admin/login.aspx?trial=read&redirect=", browser.Url);
			installed = true;
		}

		/// <summary>
		/// Adds a row to the site's database with one of the shop's named write queries (the SQL its pages
		/// run), for a test that needs rows another job makes; returns the new id.
		/// </summary>
		public static int Create(string queryName, params string[] values)
		{
			DbAccess db = SiteDb();
			db.setParams(new SqlCommand(SingletonFactory.DbXmlSqlAccess.queryWriteGet(queryName)), values);
			return (int) db.executeNonQuery()[ECommConstant.IDENTITY];
		}

		/// <summary>Rows of the site's database, by one of the shop's named read queries.</summary>
		public static DataTable Read(string queryName, params string[] values)
		{
			DbAccess db = SiteDb();
			db.setParams(new SqlCommand(SingletonFactory.DbXmlSqlAccess.queryReadGet(queryName)), values);
			return db.executeQueryDataset(queryName, queryName).Tables[queryName];
		}

		/// <summary>The site's own database (not the tests' one).</summary>
		public static DbAccess SiteDb()
		{
			Install();
			return new DbAccess(siteDbStr);
		}

		/// <summary>A browser signed in as the shop's admin, on the admin home page.</summary>
		public static SiteBrowser Admin()
		{
			Install();
			SiteBrowser browser = new SiteBrowser();
			browser.Get("admin/login.aspx?trial=read&redirect=");
			browser.Post("login_btn", "email_txt", AdminEmail, "pwd_txt", AdminPassword);
			StringAssert.EndsWith("admin/begin.aspx", browser.Url);
			return browser;
		}

		/// <summary>
		/// A new browser on which a shopper in the USA (Vermont) registers on the storefront, and is then
		/// signed in; fields override the form.
		/// </summary>
		public static SiteBrowser Register(string email, params string[] fields)
		{
			SiteBrowser shopper = new SiteBrowser();
			shopper.Get("registration.aspx");
			shopper.PostEvent("country_ddl", "", "country_ddl", "USA");
			string[] form = {"fn_txt", "Dee", "ln_txt", "Shopper", "address1_txt", "1 Main St", "city_txt", "Burlington",
				"state_ddl", "VT", "zip_txt", "05401", "dayPhone_txt", "802-555-0100", "email_txt", email, "password_txt", "pass-1",
				"confimPassword_txt", "pass-1", "secretQuestion_txt", "First pet?", "secretAnswer_txt", "Rex"};
			Array.Resize(ref form, form.Length + fields.Length);
			fields.CopyTo(form, form.Length - fields.Length);
			shopper.Post("register_btn", form);
			return shopper;
		}

		/// <summary>A new browser signed in on the storefront as the registered shopper.</summary>
		public static SiteBrowser SignIn(string email)
		{
			SiteBrowser shopper = new SiteBrowser();
			shopper.Get("login.aspx");
			shopper.Post("login_btn", "email_txt", email, "pwd_txt", "pass-1");
			StringAssert.EndsWith("shopcart.aspx", shopper.Url);
			return shopper;
		}

		/// <summary>What a checkout made: the order and its shopper, cart and status.</summary>
		public class Order
		{
			public int Id, Shopper, Cart, Status;
		}

		/// <summary>
		/// A signed-in shopper puts the products in the cart, each with the quantity that follows it, and checks
		/// out with the profile's address billed in the state given and the payment type; the browser is left on
		/// the page the payment type leads to.
		/// </summary>
		public static Order Purchase(SiteBrowser shopper, string state, string paymentType, params int[] productsAndQuantities)
		{
			for (int i = 0; i < productsAndQuantities.Length; i += 2)
			{
				shopper.Get("product1.aspx?id=" + productsAndQuantities[i]);
				shopper.Click("add_btn", "qty_txt", productsAndQuantities[i + 1].ToString());
			}
			shopper.Click("checkout_btn");
			StringAssert.EndsWith("checkout.aspx", shopper.Url);
			shopper.PostEvent("load_chb", "", "load_chb", "on");
			shopper.Click("checkout1_btn", "stateBill_ddl", state, "paymentType_ddl", paymentType);
			Order order = new Order();
			order.Id = int.Parse(Regex.Match(shopper.Url, "orderId=(\\d+)").Groups[1].Value);
			DataRow row = Read("ORDER_ALL_GET").Select("orderId = " + order.Id)[0];
			order.Shopper = (int) row["shopperId"];
			order.Cart = (int) row["shopCartId"];
			order.Status = (int) row["orderStatusId"];
			return order;
		}
	}
}
