using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Util;
using MagicShopper.admin;
using NUnit.Framework;

namespace MagicShopper.Tests
{
	/// <summary>
	/// Job A20: the admin backs the shop's database up into files and restores it from them.
	/// </summary>
	[TestFixture]
	public class BackupTest
	{
		[Test]
		public void restoreBringsBackTheShopAsItWasAtTheBackup()
		{
			SiteBrowser admin = Shop.Admin();
			int kitchen = seedShop();
			string backedUp = snapshot();
			admin.Get("admin/backupDatabase.aspx");
			admin.Post("backup_btn");

			// After the backup a category is deleted (the shop's own delete) and a product is added.
			DbAccess db = Shop.SiteDb();
			db.setParams(new SqlCommand(SqlProcessor.INSqlGenerate(SingletonFactory.DbXmlSqlAccess.queryWriteGet("CATEGORY_DELETE"), 1, true)), kitchen.ToString());
			db.executeNonQuery();
			int added = product(kitchen, "Bread knife");
			Assert.AreNotEqual(backedUp, snapshot());

			StringAssert.Contains("Restore finished", admin.Post("restore_btn"));
			Assert.AreEqual(backedUp, snapshot());
			// Identity values go on past the restored ids.
			Assert.AreEqual(added, product(kitchen, "Paring knife"));
		}

		/// <summary>Two categories and a product as the catalogue admin makes them, and a shopper's order of it from the storefront.</summary>
		private static int seedShop()
		{
			int kitchen = Shop.Create("CATEGORY_CREATE", "Kitchen", "Pots and pans", "kitchen.jpg", "", "");
			Shop.Create("CATEGORY_CREATE", "Garden", "Spades and rakes\r\nTrue to the last", "garden.jpg", "", "");
			int knife = product(kitchen, "Chef's knife");
			Shop.Purchase(Shop.Register("ann@shop.example", "fn_txt", "Ann", "ln_txt", "Lee"), "IL", "2", knife, 2);
			return kitchen;
		}

		private static int product(int category, string name)
		{
			return Shop.Create("PRODUCT_CREATE", category.ToString(), "", "K-1", name, "Acme", "Forged", "knife.jpg", "49.5",
				"12/24/2026 10:30:00", "1/6/2027 18:00:00", "1", "39.99", "5.25", "0", "0", "0", "", "");
		}

		/// <summary>Every row of the shop's tables, as text.</summary>
		private static string snapshot()
		{
			StringBuilder text = new StringBuilder();
			foreach (string table in backupDatabase._tableNames)
			{
				DbAccess db = Shop.SiteDb();
				db.setSqlCommand("select * from " + table + " order by 1");
				foreach (DataRow row in db.executeQueryDataset(table, table).Tables[0].Rows)
					text.Append(table).Append(": ").Append(string.Join(" | ", row.ItemArray)).Append('\n');
			}
			return text.ToString();
		}
	}
}
