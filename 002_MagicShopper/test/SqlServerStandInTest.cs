/*
 * Runs the shop's data layer straight against the database named by the tests' own config. It
 * covers DbAccess inserts, scalars and datasets, a failed statement that leaves no row,
 * FindEvaluator's search by name and by id, and the SQL of the backup page, whose private readers
 * are reached by reflection through call. Each statement gets a new DbAccess from db(), and the
 * rows the tests create are left in place.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Db;
using MagicShopper.objects;
using MagicShopper.admin;
using NUnit.Framework;

namespace MagicShopper.Tests
{
	/// <summary>
	/// The shop's own data layer against the SQL Server stand-in.
	/// </summary>
	[TestFixture]
	public class SqlServerStandInTest
	{
		/// <summary>
		/// Connects with the connection string of the config this test process reads, not the
		/// site's config.xml that asTheSite switches to in StoreSettingsTest.
		/// </summary>
		private DbAccess db()
		{
			return new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
		}

		[Test]
		public void insertScalarAndDataSetThroughDbAccess()
		{
			DbAccess access = db();
			// DBNULL stores a database null in catDesc; the result of executeNonQuery, indexed by
			// IDENTITY, holds the new row's id.
			access.setParams(new SqlCommand("insert into category (catName, catDesc) values (@0, @1)"), "Garden Tools", ECommConstant.DBNULL);
			int id = (int) access.executeNonQuery()[ECommConstant.IDENTITY];
			Assert.IsTrue(id > 0);

			// Names compare as under SQL Server's case-insensitive collation; count(*) is an int.
			access = db();
			access.setParams(new SqlCommand("select count(*) count from category where catName = @0 and catId = @1"), "garden tools", id.ToString());
			Assert.AreEqual(1, (int) access.executeScalar());

			access = db();
			access.setParams(new SqlCommand("select catId, catName, catDesc, dateCreated from category where catId = @0"), id.ToString());
			DataRow row = access.executeQueryDataset("Category", "category").Tables["category"].Rows[0];
			Assert.AreEqual(id, row["catId"]);
			Assert.AreEqual("Garden Tools", row["catName"]);
			// The null catDesc comes back through DBUtil.stringConvert as UNDEFINED_STRING.
			Assert.AreEqual(ECommConstant.UNDEFINED_STRING, DBUtil.stringConvert(row, "catDesc"));
			Assert.IsInstanceOf<System.DateTime>(row["dateCreated"]);
		}

		[Test]
		public void aFailedStatementRollsItsTransactionBack()
		{
			DbAccess access = db();
			// catId is filled by the database, so giving it a value without IDENTITY_INSERT fails;
			// the count after it shows the insert left no row behind.
			access.setSqlCommand("insert into category (catId, catName) values (1, 'explicit id without IDENTITY_INSERT')");
			Assert.Throws<com.dravirio.ECommerceApi.ECommException.ECommDbException>(delegate { access.executeNonQuery(); });
			access = db();
			access.setSqlCommand("select count(*) from category where catName = 'explicit id without IDENTITY_INSERT'");
			Assert.AreEqual(0, (int) access.executeScalar());
		}

		[Test]
		public void findByNameAndById()
		{
			Category category = SingletonFactory.ServiceManager.categoryCreate(new Category("Zebra Crossing", "d", "i"));
			Hashtable types = new Hashtable();
			types.Add(ECommConstant.INT_TYPE, "catId");
			types.Add(ECommConstant.STRING_TYPE, "catName");

			// The text "zebra" matches catName in lower case and as only part of the name, while
			// the id's digits match catId; both asserts expect exactly one hit, so no other
			// category may contain "zebra".
			FindResultBuilder byName = new FindEvaluator(new string[] {"catId", "catName"}, "category", types, "zebra", false).find();
			Assert.AreEqual(new int[] {category.id}, byName.Ids);
			Assert.AreEqual("Zebra Crossing", ((string[]) byName.Data[0])[0]);

			FindResultBuilder byId = new FindEvaluator(new string[] {"catId", "catName"}, "category", types, category.id.ToString(), false).find();
			Assert.AreEqual(new int[] {category.id}, byId.Ids);
		}

		[Test]
		public void theBackupPagesSqlRuns()
		{
			backupDatabase page = new backupDatabase();
			// The page keeps these readers private, so call reaches them; the database holds 20
			// tables, with shipping listed first.
			ArrayList tables = (ArrayList) call(page, "readTableNamesFromDB");
			Assert.AreEqual(20, tables.Count);
			Assert.AreEqual("shipping", tables[0]);

			for (int i = 0; i < 3; i++)
				SingletonFactory.ServiceManager.categoryCreate(new Category("Backup " + i, "d", "i"));
			// readTable is called with 0 and then 1. When the first result is full at
			// DB_BACKUP_FILE_LENGTH rows, the second must start past its last catId; otherwise
			// there is nothing to compare.
			DataTable all = ((DataSet) call(page, "readTable", 0, "catId", "category")).Tables["category"];
			DataTable next = ((DataSet) call(page, "readTable", 1, "catId", "category")).Tables["category"];
			Assert.IsTrue(all.Rows.Count > 0);
			if (all.Rows.Count == ECommConstant.DB_BACKUP_FILE_LENGTH)
				Assert.IsTrue((int) next.Rows[0]["catId"] > (int) all.Rows[all.Rows.Count - 1]["catId"]);

			// An explicit id under IDENTITY_INSERT, as the backup files and the seed rows write it; new ids
			// then count on past it.
			DbAccess access = db();
			// The three statements go as one batch, so the ON setting still holds when the insert
			// runs.
			access.setSqlCommand("SET IDENTITY_INSERT notices ON\ninsert into notices (noticeId, noticeName) values ('5000', 'restored')\nSET IDENTITY_INSERT notices OFF");
			access.executeNonQuery();
			Notice created = SingletonFactory.ServiceManager.noticeCreate(new Notice("new", "desc"));
			Assert.IsTrue(created.id > 5000);
		}

		private static object call(object target, string method, params object[] args)
		{
			// GetMethod returns null for a missing method, which fails here with a
			// NullReferenceException; an exception thrown inside the method reaches the test
			// wrapped in TargetInvocationException.
			return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
		}
	}
}
