using System;
using System.Data.SqlClient;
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
			browser.Post("submit_btn", "dbserverAddress_txt", "127.0.0.1," + standInPort, "databaseName_txt", database,
				"user_txt", "shop", "password_txt", "shop", "adminEmail_txt", AdminEmail, "adminPass_txt", AdminPassword,
				"adminSecret_txt", SecretQuestion, "adminAnswer_txt", SecretAnswer);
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
			Install();
			DbAccess db = new DbAccess("Data Source=127.0.0.1," + standInPort + ";database=" + database + ";uid=shop;pwd=shop");
			db.setParams(new SqlCommand(SingletonFactory.DbXmlSqlAccess.queryWriteGet(queryName)), values);
			return (int) db.executeNonQuery()[ECommConstant.IDENTITY];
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
	}
}
