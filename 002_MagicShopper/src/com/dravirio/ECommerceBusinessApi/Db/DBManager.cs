/*
 * Looks up named SQL text through DbXmlSqlAccess and runs it on one shared DbAccess, pairing each
 * set call with exactly one execute call as DbAccess requires.
 */
using System.Data;
using System.Data.SqlClient;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Xml;
using com.dravirio.ECommerceApi.Basic;

namespace com.dravirio.ECommerceBusinessApi.Db
{
	public class DBManager
	{
		private DbXmlSqlAccess _xmlSqlAccess;		
		private DbAccess _dbAccess;

		public DBManager()
		{
			this._xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
		}

		public DataSet dataSetGetNoParams(string queryName)
		{
			string _sql = _xmlSqlAccess.queryReadGet(queryName);
			_dbAccess.setSqlCommand(_sql);
			// The query name doubles as the table name inside the returned DataSet, which is named
			// resultDataSet.
			DataSet _ds = _dbAccess.executeQueryDataset("resultDataSet",queryName);

			return _ds;
		}

		public DataSet dataSetGet(string queryName, string[] qparam)
		{
			string _sql = _xmlSqlAccess.queryReadGet(queryName);
			_dbAccess.setParams(new SqlCommand(_sql), qparam);
			DataSet _ds = _dbAccess.executeQueryDataset("resultDataSet", queryName);
			
			return _ds;
		}

		public void executeNonQuery(string sqlStr)
		{
			_dbAccess.setSqlCommand(sqlStr);
			// The Hashtable of affected rows and identity is discarded.
			_dbAccess.executeNonQuery();
		}
	}
}
