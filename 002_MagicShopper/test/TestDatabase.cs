using System.Text.RegularExpressions;
using System.Xml;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Util;
using MagicShopper.libraryUtil;
using NUnit.Framework;

/// <summary>
/// The tests that call the shop's code directly run on their own database, made ready from the
/// shop's drop and setup scripts the way admin/setup.aspx runs them.
/// </summary>
[SetUpFixture]
public class TestDatabase
{
	[OneTimeSetUp]
	public void create()
	{
		string dbStr = Regex.Replace(SingletonFactory.ConfigReader.dbStrGet(), "database=([^;]*);", "database=$1_test;");
		XmlFileWriter config = new XmlFileWriter(ECommConstant.CONFIG_PATH, "config", false);
		config.modifyXmlElement("config", "dbStr", dbStr);
		config.writeToFile();
		SingletonFactory.ConfigReader.initializeConfiguration();

		run(ECommConstant.DROPSQL, dbStr);
		run(ECommConstant.SETUPSQL, dbStr);
	}

	private static void run(string script, string dbStr)
	{
		XmlDocument queries = new XmlDocument();
		queries.XmlResolver = null;
		queries.Load(script);
		DbAccess db = new DbAccess(dbStr);
		foreach (XmlNode query in XmlUtil.runXPathSelectMultipleNodes(queries, "/queries/query"))
		{
			db.setSqlCommand(query.InnerText);
			db.executeNonQuery();
		}
	}
}
