/*
 * Persists values that belong to a property name, using named SQL texts from the shared XML query
 * store bound as positional strings. create inserts a value and copies the returned identity onto
 * the object. update writes each object with its own statement. lookup expands its query for the
 * given ids and converts each row back into a PropertyValue. find declares an integer id column
 * and a string value column for FindEvaluator.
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
	/// Summary description for PropertyValueDbHandler.
	/// </summary>
	public class PropertyValueDbHandler : AbstractDbHandler
	{
		private DbXmlSqlAccess _xmlSqlAccess ;
		private DbAccess _dbAccess;

		public PropertyValueDbHandler()
		{
			// The XML query store is shared, while each handler opens its DbAccess from the
			// configured connection string.
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess = new DbAccess(
				SingletonFactory.ConfigReader.dbStrGet());
		}

		public AbstractPrimaryObject create(
			AbstractPrimaryObject obj)
		{
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"PROPERTYVALUE_CREATE");
			PropertyValue propertyValueObj = (PropertyValue) obj;
			// The parameter order is the property name id, the value text, DateDeleted and
			// DateSuspended, with dates in current-culture format.
			_dbAccess.setParams(new
				System.Data.SqlClient.SqlCommand(queryStr),
				new string[]{ propertyValueObj.propertyNameId.ToString(),        
								 propertyValueObj.propertyValue, 	
								 propertyValueObj.DateDeleted.ToString(),     
								 propertyValueObj.DateSuspended.ToString()});
			Hashtable outputValue = _dbAccess.executeNonQuery();
			// The identity is unboxed from the output table; a missing key throws instead of
			// leaving id unset.
			propertyValueObj.id = (int) outputValue[ECommConstant.IDENTITY];

			return propertyValueObj;
		}

		public void delete(int[] id)
		{
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"PROPERTYVALUE_DELETE");

			_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(queryStr),
				new string[0]);
		}

		public AbstractPrimaryObject[] update(
			AbstractPrimaryObject[] obj)
		{
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"PROPERTYVALUE_UPDATE");
			PropertyValue[] resultObj = new PropertyValue[obj.Length];
			
			for(int i=0;i<resultObj.Length;i++)
			{
				PropertyValue propertyValueObj = (PropertyValue) obj[i];
					// The id goes last, after the property name id, the value and DateSuspended;
					// DateDeleted is not part of this write.
					_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(
						queryStr),
						new string[]{propertyValueObj.propertyNameId.ToString(),       
										propertyValueObj.propertyValue,  
										propertyValueObj.DateSuspended.ToString(),  
										propertyValueObj.id.ToString()});
					_dbAccess.executeNonQuery();
					
				// The input objects are returned as they are, not as copies.
				resultObj[i] = propertyValueObj;
			}

			return resultObj;
		}

		public FindResultBuilder find(string name, bool findDeleted)
		{
			Hashtable hash = new Hashtable();
			hash.Add(ECommConstant.INT_TYPE, 
				"propertyValueId");
			hash.Add(ECommConstant.STRING_TYPE, 
				"propertyValue");

			// Both columns are searchable, and propertyValue is also passed as the second
			// argument.
			FindEvaluator findEvaluator = new FindEvaluator(
				new string[]{"propertyValueId","propertyValue"},"propertyValue",hash,name, findDeleted);
			return findEvaluator.find();
		}

		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string queryStr = _xmlSqlAccess.queryReadGet("PROPERTYVALUE_LOOKUP");
			// The placeholder count is ids.Length, which matches the string array built from the
			// same ids.
			queryStr  = SqlProcessor.INSqlGenerate(queryStr,ids.Length,true);
			
			_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(queryStr),
				ArrayUtils.convertToStringArray(ids));

			DataSet lookupDataset = _dbAccess.executeQueryDataset("PropertyValue", "propertyValue");

			// The array is sized by the returned rows, so ids with no row simply give fewer
			// elements.
			PropertyValue[] propertyValue = new PropertyValue[
				lookupDataset.Tables["propertyValue"].Rows.Count];
			int j=0;

			foreach(DataRow rw in lookupDataset.Tables["propertyValue"].Rows)
			{
				int propertyValueIdDb = DBUtil.intConvert(
					rw,"propertyValueId");
				int propertyNameIdDb = DBUtil.intConvert(
					rw,"propertyNameId");
				string propertyValueDb = DBUtil.stringConvert(
					rw,"propertyValue");
				DateTime dateCreatedDb = DBUtil.dateTimeConvert(
					rw,"dateCreated");
				DateTime dateSuspendedDb = DBUtil.dateTimeConvert(
					rw,"dateSuspended");
				DateTime dateDeletedDb = DBUtil.dateTimeConvert(
					rw,"dateDeleted");
				// The dates go in the order created, suspended, deleted, as this constructor
				// expects.
				PropertyValue propertyValueTemp = new PropertyValue(
					propertyValueIdDb, 
					propertyNameIdDb, 
					propertyValueDb,
					dateCreatedDb, 
					dateSuspendedDb, 
					dateDeletedDb);

				propertyValue[j++] = propertyValueTemp;
			}
			return propertyValue;
		}
	}
}
