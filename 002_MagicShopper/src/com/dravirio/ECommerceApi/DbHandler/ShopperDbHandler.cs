/*
 * Stores and reads shopper records in SQL Server, using named SQL texts held by the shared
 * DbXmlSqlAccess. Each write fetches its query text, binds the shopper's fields as strings with
 * setParams on this handler's own DbAccess, then calls executeNonQuery. That call takes no
 * command, so the bound command stays on _dbAccess between the two calls, and they must stay
 * paired and in this order. lookup turns result rows back into Shopper objects, and find passes
 * the search to FindEvaluator.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Xml;

namespace com.dravirio.ECommerceApi.DbHandler 
{
	/// <summary>
	/// Summary description for ShopperDbHandler.
	/// </summary>
	public class ShopperDbHandler : AbstractDbHandler
	{
		private DbXmlSqlAccess _xmlSqlAccess;
		private com.dravirio.ECommerceApi.Db.DbAccess _dbAccess;
		private string _path = ECommConstant.XMLDB_PATH;
		public ShopperDbHandler()
		{
			// The query store comes from SingletonFactory and is shared, while each handler gets
			// its own DbAccess built from the configured connection string.
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess =new com.dravirio.ECommerceApi.Db.DbAccess(SingletonFactory.ConfigReader.dbStrGet());
		}

		/// <summary>
		/// Create a record in database 
		/// </summary>
		/// <returns>returns the object. The return object is necessary to include the new object id.</returns>
		public AbstractPrimaryObject create(AbstractPrimaryObject obj)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("SHOPPER_CREATE");
			// Throws InvalidCastException when obj is not a Shopper.
			Shopper sh = (Shopper) obj;
			SqlCommand sqlCmd = new SqlCommand(xmlQuery);
			// Twenty values are bound by position, so their order must match the placeholders in
			// the SHOPPER_CREATE text; dates go in as their ToString text.
			_dbAccess.setParams(sqlCmd, new string[] {sh.shopperFn, sh.shopperLn, sh.ShopAddress.address1,
														sh.ShopAddress.address2, sh.ShopAddress.city, 
														sh.ShopAddress.state, sh.ShopAddress.zip, 
														sh.ShopAddress.province, sh.ShopAddress.country, 
														sh.shopperPhoneM, sh.shopperPhoneE, sh.shopperFax, 
														sh.shopperEmail, sh.shopperDateEnter.ToString(), 
														sh.shopperUserName, sh.password, 
														sh.shopperSecretQuestion, sh.shopperSecretAnswer, 
														sh.DateDeleted.ToString(), sh.DateSuspended.ToString()});
			Hashtable ht = _dbAccess.executeNonQuery();
			// The new key comes back in the result table under ECommConstant.IDENTITY; if that
			// entry is missing, unboxing null to int throws NullReferenceException.
			sh.id = (int) ht[ECommConstant.IDENTITY];
			return sh;
		}

		public void delete(int[] id)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("SHOPPER_DELETE");
			// The query is rewritten for id.Length values so the parameter count matches the ids;
			// for example, {4, 9} is bound as the strings "4" and "9".
			xmlQuery = SqlProcessor.INSqlGenerate(xmlQuery, id.Length, true);
			_dbAccess.setParams(new SqlCommand(xmlQuery), ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		public AbstractPrimaryObject[] update(AbstractPrimaryObject[] obj)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("SHOPPER_UPDATE");
			Shopper[] sho = new Shopper[obj.Length];
			// Runs one statement per shopper, in array order, with no transaction in this method;
			// an empty array runs no SQL and returns an empty array.
			for(int i = 0; i < sho.Length; i++)
			{
				Shopper sh = (Shopper) obj[i];

				// Unlike create, this list leaves out DateDeleted and ends with the id, so its 20
				// values must match SHOPPER_UPDATE rather than the create text.
				_dbAccess.setParams(new SqlCommand(xmlQuery), new string[] {sh.shopperFn, sh.shopperLn, sh.ShopAddress.address1,
																			  sh.ShopAddress.address2, sh.ShopAddress.city, 
																			  sh.ShopAddress.state, sh.ShopAddress.zip, 
																			  sh.ShopAddress.province, sh.ShopAddress.country, 
																			  sh.shopperPhoneM, sh.shopperPhoneE, sh.shopperFax, 
																			  sh.shopperEmail, sh.shopperDateEnter.ToString(), 
																			  sh.shopperUserName, sh.password, 
																			  sh.shopperSecretQuestion, sh.shopperSecretAnswer, 
																			  sh.DateSuspended.ToString(), sh.id.ToString()});
				_dbAccess.executeNonQuery();
				sho[i] = (Shopper) obj[i];
			}
			return sho;
		}

		public FindResultBuilder find(string name, bool findDeleted)
		{
			// Keys are type constants, so each type can name only one column; a second Add with
			// the same type throws ArgumentException.
			Hashtable param = new Hashtable();
			param.Add(ECommConstant.INT_TYPE, "shopperId");
			param.Add(ECommConstant.STRING_TYPE, "shopperLN");
			FindEvaluator findEval = new FindEvaluator(new string[] {"shopperId", "shopperLN"}, "shopper", param, name, findDeleted);
			// Shoppers go through findShopper, whereas the other handlers here call find.
			return findEval.findShopper();
		}

		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string xmlQuery = _xmlSqlAccess.queryReadGet("SHOPPER_LOOKUP");
			xmlQuery = SqlProcessor.INSqlGenerate(xmlQuery, ids.Length, true);
			_dbAccess.setParams(new SqlCommand(xmlQuery), ArrayUtils.convertToStringArray(ids));
			DataSet dSet = _dbAccess.executeQueryDataset("Shopper", "shopper");
			// The array is sized by the rows returned, not by ids, so ids with no row shorten the
			// result: for {3, 7} with only 3 present, the length is 1.
			Shopper[] s = new Shopper[dSet.Tables["shopper"].Rows.Count];
			int i = 0;
			foreach (DataRow row in dSet.Tables["shopper"].Rows)
			{
				int shopperId = DBUtil.intConvert(row, "shopperId");
				string shopperFn = DBUtil.stringConvert(row, "shopperFN");
				string shopperLn = DBUtil.stringConvert(row, "shopperLN");
				string shopperAdd1 = DBUtil.stringConvert(row, "shopperAdd1");
				string shopperAdd2 = DBUtil.stringConvert(row, "shopperAdd2");
				string shopperCity = DBUtil.stringConvert(row, "shopperCity");
				string shopperState = DBUtil.stringConvert(row, "shopperState");
				string shopperZip = DBUtil.stringConvert(row, "shopperZip");
				string shopperProvince = DBUtil.stringConvert(row, "shopperProvince");
				string shopperCountry = DBUtil.stringConvert(row, "shopperCountry");
				string shopperPhoneM = DBUtil.stringConvert(row, "shopperPhoneM");
				string shopperPhoneE = DBUtil.stringConvert(row, "shopperPhoneE");
				string shopperFax = DBUtil.stringConvert(row, "shopperFax");
				string shopperEmail = DBUtil.stringConvert(row, "shopperEmail");
				DateTime shopperDateEnter = DBUtil.dateTimeConvert(row, "shopperDateEnter");
				string shopperUserName = DBUtil.stringConvert(row, "shopperUserName");
				string shopperPassword = DBUtil.stringConvert(row, "shopperPassword");
				string shopperSecretQuestion = DBUtil.stringConvert(row, "shopperSecretQuestion");
				string shopperSecretAnswer = DBUtil.stringConvert(row, "shopperSecretAnswer");
				DateTime dateCreated = DBUtil.dateTimeConvert(row, "dateCreated");
				DateTime dateDeleted = DBUtil.dateTimeConvert(row, "dateDeleted");
				DateTime dateSuspended = DBUtil.dateTimeConvert(row, "dateSuspended");
				Address sa = new Address(shopperAdd1, shopperAdd2, shopperCity, shopperState, shopperZip, shopperProvince, shopperCountry);
				// The constructor takes the dates in the order created, suspended, deleted, not
				// the order in which they were read above.
				Shopper sho = new Shopper(shopperId, shopperFn, shopperLn, sa, shopperPhoneM, shopperPhoneE, 
					shopperFax, shopperEmail, shopperUserName, shopperPassword, 
					shopperSecretQuestion, shopperSecretAnswer, shopperDateEnter, dateCreated, dateSuspended, dateDeleted);
				s[i++] = sho;
			}
			return s;
		}
	}
}
