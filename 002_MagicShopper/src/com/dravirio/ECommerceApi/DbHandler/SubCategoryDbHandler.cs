/*
 * Stores and reads subcategory records through named SQL texts from the shared DbXmlSqlAccess.
 * Ordinary writes and reads run on a DbAccess, while transactionalCreate runs the same insert on a
 * separate TransactionalDbAccess under a transaction id the caller supplies. Both accessors are
 * built from the same configured connection string but are distinct objects, so values bound on
 * one are not seen by the other.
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
using com.dravirio.ECommerceApi.Transaction;
using com.dravirio.ECommerceApi.Xml;

namespace com.dravirio.ECommerceApi.DbHandler 
{
	/// <summary>
	/// Summary description for SubCategoryDbHandler.
	/// </summary>
	public class SubCategoryDbHandler : AbstractDbHandler
	{
		private DbXmlSqlAccess _xmlSqlAccess;
		private com.dravirio.ECommerceApi.Db.DbAccess _dbAccess;
		private TransactionalDbAccess _tdbAccess;
		private string _path = ECommConstant.XMLDB_PATH;

		public SubCategoryDbHandler()
		{
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess =new com.dravirio.ECommerceApi.Db.DbAccess(SingletonFactory.ConfigReader.dbStrGet());
			// This second accessor is used only by transactionalCreate.
			_tdbAccess = new TransactionalDbAccess(SingletonFactory.ConfigReader.dbStrGet());
		}

		/// <summary>
		/// Create a record in database 
		/// </summary>
		/// <returns>returns the object. The return object is necessary to include the new object id.</returns>
		public AbstractPrimaryObject create(AbstractPrimaryObject obj)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("SUBCATEGORY_CREATE");
			SubCategory subCatObj = (SubCategory) obj;
			SqlCommand sqlCmd = new SqlCommand(xmlQuery);
			// Six values are bound by position: category id, name, description and image, then the
			// deleted and suspended dates as ToString text.
			_dbAccess.setParams(sqlCmd, new string[] {subCatObj.catId.ToString(), subCatObj.name, subCatObj.desc, subCatObj.img,
														subCatObj.DateDeleted.ToString(), subCatObj.DateSuspended.ToString()});
			Hashtable ht = _dbAccess.executeNonQuery();
			// The IDENTITY entry supplies the new key; if it is absent, unboxing null throws
			// NullReferenceException.
			subCatObj.id = (int) ht[ECommConstant.IDENTITY];
			return subCatObj;
		}

		public void delete(int[] id)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("SUBCATEGORY_DELETE");
			// The query is rewritten for id.Length values; ids {1, 6} are bound as "1" and "6".
			xmlQuery = SqlProcessor.INSqlGenerate(xmlQuery, id.Length, true);
			_dbAccess.setParams(new SqlCommand(xmlQuery), ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		public AbstractPrimaryObject[] update(AbstractPrimaryObject[] obj)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("SUBCATEGORY_UPDATE");
			SubCategory[] subCats = new SubCategory[obj.Length];
			// Runs one statement per subcategory, in array order, with no transaction in this
			// method; an empty array executes nothing.
			for(int i = 0; i < subCats.Length; i++)
			{
				SubCategory subCatObj = (SubCategory) obj[i];

				// DateDeleted is left out and the id goes last, so this order fits
				// SUBCATEGORY_UPDATE, not the create text.
				_dbAccess.setParams(new SqlCommand(xmlQuery), new string[] {subCatObj.catId.ToString(), subCatObj.name, 
					subCatObj.desc, subCatObj.img, subCatObj.DateSuspended.ToString(), subCatObj.id.ToString()});
				_dbAccess.executeNonQuery();
				subCats[i] = (SubCategory) obj[i];
			}
			return subCats;
		}

		public FindResultBuilder find(string name, bool findDeleted)
		{
			Hashtable param = new Hashtable();
			// Keys are type constants, so each type can name only one column; a repeated key in
			// Add throws ArgumentException.
			param.Add(ECommConstant.INT_TYPE, "subCatId");
			param.Add(ECommConstant.STRING_TYPE, "subCatName");
			FindEvaluator findEval = new FindEvaluator(new string[] {"subCatId", "subCatName"}, "subCategory", param, name, findDeleted);
			return findEval.find();
		}

		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string xmlQuery = _xmlSqlAccess.queryReadGet("SUBCATEGORY_LOOKUP");
			xmlQuery = SqlProcessor.INSqlGenerate(xmlQuery, ids.Length, true);
			_dbAccess.setParams(new SqlCommand(xmlQuery), ArrayUtils.convertToStringArray(ids));
			DataSet dSet = _dbAccess.executeQueryDataset("SubCategory", "subCategory");
			// The array is sized by the rows returned, so ids without a row shorten the result.
			SubCategory[] subCat = new SubCategory[dSet.Tables["subCategory"].Rows.Count];
			int i = 0;
			foreach (DataRow row in dSet.Tables["subCategory"].Rows)
			{
				int subCatId = DBUtil.intConvert(row, "subCatId");
				int catId = DBUtil.intConvert(row, "catId");
				string subCatName = DBUtil.stringConvert(row, "subCatName");
				string subCatDesc = DBUtil.stringConvert(row, "subcatDesc");
				string subCatImg = DBUtil.stringConvert(row, "subcatImg");
				DateTime dateCreated = DBUtil.dateTimeConvert(row, "dateCreated");
				DateTime dateSuspended = DBUtil.dateTimeConvert(row, "dateSuspended");
				DateTime dateDeleted = DBUtil.dateTimeConvert(row, "dateDeleted");
				// The dates go to the constructor in the order created, suspended, deleted.
				SubCategory s = new SubCategory(subCatId, catId, subCatName, subCatDesc, subCatImg, dateCreated, dateSuspended, dateDeleted);
				subCat[i++] = s;
			}
			return subCat;
		}

		/// <summary>
		/// Create a record in database with transaction
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="transactionId"></param>
		/// <returns>returns the object. The return object is necessary to include the new object id</returns>
		public AbstractPrimaryObject transactionalCreate(AbstractPrimaryObject obj, int transactionId)
		{
			// Uses the same SUBCATEGORY_CREATE text and the same six values as create; only the
			// accessor and the transactionId passed to executeNonQuery differ.
			string xmlQuery = _xmlSqlAccess.queryWriteGet("SUBCATEGORY_CREATE");
			SubCategory subCatObj = (SubCategory) obj;
			SqlCommand sqlCmd = new SqlCommand(xmlQuery);
			_tdbAccess.setParams(sqlCmd, new string[] {subCatObj.catId.ToString(), subCatObj.name, subCatObj.desc, subCatObj.img,
														subCatObj.DateDeleted.ToString(), subCatObj.DateSuspended.ToString()});
			Hashtable ht = _tdbAccess.executeNonQuery(transactionId);
			subCatObj.id = (int) ht[ECommConstant.IDENTITY];
			return subCatObj;
		}
	}
}
