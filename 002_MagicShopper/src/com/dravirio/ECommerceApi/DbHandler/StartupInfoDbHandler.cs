/*
 * Stores and reads startup info records, each holding an id and a start page number. It uses named
 * SQL texts from the shared DbXmlSqlAccess and runs them on this handler's own DbAccess. Writes
 * bind values with setParams and then call executeNonQuery, and lookup maps rows back to
 * StartupInfo objects.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Xml;

namespace com.dravirio.ECommerceApi.DbHandler 
{
	/// <summary>
	/// Summary description for StartupInfoDbHandler.
	/// </summary>
	public class StartupInfoDbHandler : AbstractDbHandler
	{
		private DbXmlSqlAccess _xmlSqlAccess;
		private com.dravirio.ECommerceApi.Db.DbAccess _dbAccess;
		private string _path = ECommConstant.XMLDB_PATH;

		public StartupInfoDbHandler()
		{
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess =new com.dravirio.ECommerceApi.Db.DbAccess(SingletonFactory.ConfigReader.dbStrGet());
		}

		/// <summary>
		/// Create a record in database 
		/// </summary>
		/// <returns>returns the object. The return object is necessary to include the new object id.</returns>
		public AbstractPrimaryObject create(AbstractPrimaryObject obj)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("STARTUPINFO_CREATE");
			StartupInfo startupObj = (StartupInfo) obj;
			SqlCommand sqlCmd = new SqlCommand(xmlQuery);
			// The page number is the only value bound; the id is taken from the IDENTITY entry in
			// the result table afterwards.
			_dbAccess.setParams(sqlCmd, new string[] {startupObj.startupPageNumber.ToString()});
			Hashtable ht = _dbAccess.executeNonQuery();
			startupObj.id = (int) ht[ECommConstant.IDENTITY];
			return startupObj;
		}

		public void delete(int[] id)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("STARTUPINFO_DELETE");
			// The query is rewritten for id.Length values so every id is bound: {2, 5} becomes the
			// strings "2" and "5".
			xmlQuery = SqlProcessor.INSqlGenerate(xmlQuery, id.Length, true);
			_dbAccess.setParams(new SqlCommand(xmlQuery), ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		public AbstractPrimaryObject[] update(AbstractPrimaryObject[] obj)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("STARTUPINFO_UPDATE");
			StartupInfo[] retObj = new StartupInfo[obj.Length];
			for(int i=0;i < retObj.Length; i++)
			{
				StartupInfo startupObj = (StartupInfo) obj[i];
				// Two values are bound by position: the page number first, then the id.
				_dbAccess.setParams(new SqlCommand(xmlQuery), new string[] {startupObj.startupPageNumber.ToString(), startupObj.id.ToString()});
				_dbAccess.executeNonQuery();
				retObj[i] = startupObj;
			}
			return retObj;
		}

		public FindResultBuilder find(string text, bool findDeleted)
		{
			Hashtable types = new Hashtable();
			// Only id is given a type here; startPageNumber is listed as a column but has no entry
			// in this table.
			types.Add(ECommConstant.INT_TYPE,"id");
			FindEvaluator fe = new FindEvaluator(new string[] {"id","startPageNumber"},"startupInfo",types,text,findDeleted);
			return fe.find();
		}

		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string xmlQuery = _xmlSqlAccess.queryReadGet("STARTUPINFO_LOOKUP");
			xmlQuery = SqlProcessor.INSqlGenerate(xmlQuery, ids.Length, true);
			_dbAccess.setParams(new SqlCommand(xmlQuery), ArrayUtils.convertToStringArray(ids));
			DataSet ds = _dbAccess.executeQueryDataset("StartupInfo","startupInfo");
			// The length is the number of rows returned, not ids.Length.
			StartupInfo[] startupInfos = new StartupInfo[ds.Tables["startupInfo"].Rows.Count];
			int i=0;
			foreach (DataRow row in ds.Tables["startupInfo"].Rows)
			{
				StartupInfo startupObj = new StartupInfo(DBUtil.intConvert(row,"id"), DBUtil.intConvert(row,"startPageNumber"));
				// Only DateDeleted is copied from the row; the object's other dates are left as
				// the constructor sets them.
				startupObj.DateDeleted = DBUtil.dateTimeConvert(row,"dateDeleted");
				startupInfos[i++] = startupObj;
			}
			return startupInfos;
		}
	}
}
