using System.Collections;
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
			_dbAccess.setParams(sqlCmd, new string[] {startupObj.startupPageNumber.ToString()});
			Hashtable ht = _dbAccess.executeNonQuery();
			startupObj.id = (int) ht[ECommConstant.IDENTITY];
			return startupObj;
		}

		public void delete(int[] id)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("STARTUPINFO_DELETE");
			xmlQuery = SqlProcessor.INSqlGenerate(xmlQuery, id.Length, true);
			_dbAccess.setParams(new SqlCommand(xmlQuery), ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

	}
}
