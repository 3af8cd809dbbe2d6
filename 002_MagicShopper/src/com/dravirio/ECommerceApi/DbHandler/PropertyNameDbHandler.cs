/*
 * Persists property names through named SQL texts from the shared XML query store, binding values
 * positionally on a per-handler DbAccess. create stores a name and records the identity returned
 * by the insert. update rewrites the name and suspension date of each object in turn. delete and
 * lookup both take an id array that shapes the query and also supplies its parameters. find passes
 * an id column and a name column to FindEvaluator, and lookup rebuilds PropertyName objects from
 * the rows.
 */
using System;
//db
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using com.dravirio.ECommerceApi.Util;
//builder
using com.dravirio.ECommerceApi.Builder;
//exception
//constant
using com.dravirio.ECommerceApi.Constants;
//logger
//DbAccess
using com.dravirio.ECommerceApi.Db;
//basic
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Xml;

namespace com.dravirio.ECommerceApi.DbHandler
{
	/// <summary>
	/// Summary description for PropertyNameDbHandler.
	/// </summary>
	public class PropertyNameDbHandler : AbstractDbHandler
	{
		private DbXmlSqlAccess _xmlSqlAccess ;
		private DbAccess _dbAccess;
		private string _path = ECommConstant.XMLDB_PATH;

		public PropertyNameDbHandler()
		{
			// The query source is shared through SingletonFactory, while the database access
			// object belongs to this instance alone.
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess = new DbAccess(
				SingletonFactory.ConfigReader.dbStrGet());
		}

		public AbstractPrimaryObject create(
			AbstractPrimaryObject obj)
		{
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"PROPERTYNAME_CREATE");
			// The parameter order is the name text, then DateDeleted, then DateSuspended. The
			// dates are formatted with the current culture.
			PropertyName propertyNameObj = (PropertyName) obj;
			_dbAccess.setParams(new
				System.Data.SqlClient.SqlCommand(queryStr),
				new string[]{ propertyNameObj.propertyName, 
								 propertyNameObj.DateDeleted.ToString(),     
								 propertyNameObj.DateSuspended.ToString()});
			Hashtable outputValue = _dbAccess.executeNonQuery();
			// If the identity entry were missing, unboxing the null would throw before the object
			// is returned.
			propertyNameObj.id = (int) outputValue[ECommConstant.IDENTITY];

			return propertyNameObj;
		}

		public void delete(int[] id)
		{
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"PROPERTYNAME_DELETE");
			// The count passed here must match the array converted on the next call; both are
			// taken from id.
			queryStr  = SqlProcessor.INSqlGenerate(
				queryStr,id.Length,true);
			
			_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(queryStr),
				ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		public AbstractPrimaryObject[] update(
			AbstractPrimaryObject[] obj)
		{
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"PROPERTYNAME_UPDATE");
			PropertyName[] resultObj = new PropertyName[obj.Length];
			
			for(int i=0;i<resultObj.Length;i++)
			{
				PropertyName propertyNameObj = (PropertyName) obj[i];
					// No DateDeleted is sent, and the id is the last value, following the name and
					// DateSuspended.
					_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(
						queryStr),
						new string[]{propertyNameObj.propertyName,       
										propertyNameObj.DateSuspended.ToString(),  
										propertyNameObj.id.ToString()});
					_dbAccess.executeNonQuery();
					
				// The same references come back, updated in place only by the id-less write.
				resultObj[i] = propertyNameObj;
			}

			return resultObj;
		}

		public FindResultBuilder find(string name, bool findDeleted)
		{
			Hashtable hash = new Hashtable();
			// The hash maps a type constant to a column, so the id column is marked as an integer
			// and the name column as a string.
			hash.Add(ECommConstant.INT_TYPE, 
				"propertyNameId");
			hash.Add(ECommConstant.STRING_TYPE, 
				"propertyName");

			FindEvaluator findEvaluator = new FindEvaluator(
				new string[]{"propertyNameId","propertyName"},"propertyName",hash,name, findDeleted);
			return findEvaluator.find();
		}

		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string queryStr = _xmlSqlAccess.queryReadGet("PROPERTYNAME_LOOKUP");
			queryStr  = SqlProcessor.INSqlGenerate(queryStr,ids.Length,true);
			
			_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(queryStr),
				ArrayUtils.convertToStringArray(ids));

			DataSet lookupDataset = _dbAccess.executeQueryDataset("PropertyName", "propertyName");

			PropertyName[] propertyName = new PropertyName[
				lookupDataset.Tables["PropertyName"].Rows.Count];
			int j=0;

			foreach(DataRow rw in lookupDataset.Tables["propertyName"].Rows)
			{
				int propertyNameIdDb = DBUtil.intConvert(
					rw,"propertyNameId");
				string propertyNameDb = DBUtil.stringConvert(
					rw,"propertyName");
				DateTime dateCreatedDb = DBUtil.dateTimeConvert(
					rw,"dateCreated");
				DateTime dateSuspendedDb = DBUtil.dateTimeConvert(
					rw,"dateSuspended");
				DateTime dateDeletedDb = DBUtil.dateTimeConvert(
					rw,"dateDeleted");
				// The dates are passed as created, suspended, deleted, which is the argument order
				// this constructor takes.
				PropertyName propertyNameTemp = new PropertyName(
					propertyNameIdDb, 
					propertyNameDb, 
					dateCreatedDb, 
					dateSuspendedDb, 
					dateDeletedDb);

				// j advances once per row, so the array fills exactly up to the row count.
				propertyName[j++] = propertyNameTemp;
			}
			return propertyName;
		}
	}
}
