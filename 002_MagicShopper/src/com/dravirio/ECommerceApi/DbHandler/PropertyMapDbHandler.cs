/*
 * Persists links between a product and a property name through named SQL texts kept in the shared
 * XML query store. Each method fetches its query by key, binds the values as a positional string
 * array on this handler's own DbAccess, and then runs it. create reads back the new identity,
 * update writes one row per object, and lookup turns dataset rows into PropertyMap objects. find
 * only describes the searchable column and hands the search to FindEvaluator. Every method builds
 * a fresh SqlCommand and calls setParams before executing, so no command state is carried between
 * calls.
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
	/// Summary description for PropertyMapDbHandler.
	/// </summary>
	public class PropertyMapDbHandler : AbstractDbHandler
	{
		private DbXmlSqlAccess _xmlSqlAccess ;
		private DbAccess _dbAccess;

		/// <summary>
		/// The query store is the shared SingletonFactory instance, while the DbAccess is created
		/// per handler from the configured connection string.
		/// </summary>
		public PropertyMapDbHandler()
		{
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess = new DbAccess(
				SingletonFactory.ConfigReader.dbStrGet());
		}

		public AbstractPrimaryObject create(
			AbstractPrimaryObject obj)
		{
			// The values are positional: product id, property name id, DateDeleted, DateSuspended.
			// DateTime.ToString formats with the current culture.
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"PROPERTYMAP_CREATE");
			PropertyMap propertyMapObj = (PropertyMap) obj;
			_dbAccess.setParams(new
				System.Data.SqlClient.SqlCommand(queryStr),
				new string[]{ propertyMapObj.ProductId.ToString(), 
								 propertyMapObj.PropertyNameId.ToString(), 
								 propertyMapObj.DateDeleted.ToString(),     
								 propertyMapObj.DateSuspended.ToString()});
			Hashtable outputValue = _dbAccess.executeNonQuery();
			// Unboxing the identity the insert returned throws if the key is absent, so the object
			// is returned only once its id is set.
			propertyMapObj.id = (int) outputValue[ECommConstant.IDENTITY];

			return propertyMapObj;
		}

		public void delete(int[] id)
		{
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"PROPERTYMAP_DELETE");
			// The query text and the parameter array both come from the same id array, so the
			// placeholder count and the value count agree.
			queryStr  = SqlProcessor.INSqlGenerate(
				queryStr,id.Length,true);
			
			_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(queryStr),
				ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		/// <summary>
		/// Removes the mappings for one property name id and one product id, passed in that order.
		/// </summary>
		public void delete(int propertyNameId, int prodId)
		{
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"PROPERTYMAP_DELETE_WITH_PROPERTYNAMEID");

			_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(queryStr),
				new string[]{propertyNameId.ToString(), 
								prodId.ToString()});
			_dbAccess.executeNonQuery();
		}

		public AbstractPrimaryObject[] update(
			AbstractPrimaryObject[] obj)
		{
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"PROPERTYMAP_UPDATE");
			PropertyMap[] resultObj = new PropertyMap[obj.Length];
			
			for(int i=0;i<resultObj.Length;i++)
			{
				PropertyMap propertyMapObj = (PropertyMap) obj[i];
					// Unlike create, no DateDeleted is sent, and the row id comes last after the
					// fields being written.
					_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(
						queryStr),
						new string[]{propertyMapObj.ProductId.ToString(),       
										propertyMapObj.PropertyNameId.ToString(), 
										propertyMapObj.DateSuspended.ToString(),  
										propertyMapObj.id.ToString()});
					_dbAccess.executeNonQuery();
					
				// The input objects themselves are returned, not copies.
				resultObj[i] = propertyMapObj;
			}

			return resultObj;
		}

		public FindResultBuilder find(string name, bool findDeleted)
		{
			Hashtable hash = new Hashtable();
			hash.Add(ECommConstant.INT_TYPE, 
				"propertyMapId");

			// Only propertyMapId is declared searchable, typed as an integer through the hash.
			FindEvaluator findEvaluator = new FindEvaluator(
				new string[]{"propertyMapId"},"propertyMapId",hash,name, findDeleted);
			return findEvaluator.find();
		}

		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string queryStr = _xmlSqlAccess.queryReadGet("PROPERTYMAP_LOOKUP");
			queryStr  = SqlProcessor.INSqlGenerate(queryStr,ids.Length,true);
			
			_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(queryStr),
				ArrayUtils.convertToStringArray(ids));

			DataSet lookupDataset = _dbAccess.executeQueryDataset("PropertyMap", "propertyMap");

			// The array is sized from the row count and filled in row order, so it can be shorter
			// than ids and need not follow their order.
			PropertyMap[] propertyMap = new PropertyMap[
				lookupDataset.Tables["propertyMap"].Rows.Count];
			int j=0;

			foreach(DataRow rw in lookupDataset.Tables["propertyMap"].Rows)
			{
				int propertyMapIdDb = DBUtil.intConvert(
					rw,"propertyMapId");
				int prodIdDb = DBUtil.intConvert(
					rw,"prodId");
				int propertyNameIdDb = DBUtil.intConvert(
					rw,"propertyNameId");
				DateTime dateCreatedDb = DBUtil.dateTimeConvert(
					rw,"dateCreated");
				DateTime dateDeletedDb = DBUtil.dateTimeConvert(
					rw,"dateDeleted");
				DateTime dateSuspendedDb = DBUtil.dateTimeConvert(
					rw,"dateSuspended");
				PropertyMap propertyMapTemp = new PropertyMap(
					propertyMapIdDb, 
					prodIdDb, 
					propertyNameIdDb,
					dateCreatedDb, 
					dateDeletedDb, 
					dateSuspendedDb);

				propertyMap[j++] = propertyMapTemp;
			}
			return propertyMap;
		}
	}
}
