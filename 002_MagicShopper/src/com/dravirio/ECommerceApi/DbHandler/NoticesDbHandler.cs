/*
 * Maps Notice objects to the database for create, update, delete, search and lookup by id. Each
 * method takes its SQL text by key from DbXmlSqlAccess and binds string values on a new SqlCommand
 * through the single DbAccess before executing it. Searches run against the "notices" table
 * through FindEvaluator. Lookup reads rows from the DataSet table named "notice".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Transaction;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Xml;
using MagicShopper.objects;

namespace com.dravirio.ECommerceApi.DbHandler
{
	public class NoticesDbHandler : AbstractDbHandler
	{

		private DbXmlSqlAccess _xmlSqlAccess;
		private DbAccess _dbAccess;
		private string _path = ECommConstant.XMLDB_PATH;
		public NoticesDbHandler()
		{
			
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
		}
		#region IDbHandler Members

		public AbstractPrimaryObject create(AbstractPrimaryObject obj)
		{
			string sqlStr = _xmlSqlAccess.queryWriteGet("NOTICE_CREATE");
			Notice notice = (Notice) obj;	
			// Binding order is name, description, DateDeleted, DateSuspended; the created identity
			// is then read from the IDENTITY entry of the result.
			_dbAccess.setParams(new SqlCommand(sqlStr),new String[]{
				notice.noticeName
					,notice.noticeDesc
					,notice.DateDeleted.ToString()
					,notice.DateSuspended.ToString()
																  });
			Hashtable table = _dbAccess.executeNonQuery();
			notice.id =  (int) table[ECommConstant.IDENTITY];
			return notice;
		}


		public void delete(int[] id)
		{
			string sqlStr = _xmlSqlAccess.queryWriteGet("NOTICE_DELETE");
			// The query text is adjusted for id.Length values before the ids are bound as strings.
			sqlStr = SqlProcessor.INSqlGenerate(sqlStr,id.Length,true);
			_dbAccess.setParams(new SqlCommand(sqlStr),ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		public AbstractPrimaryObject[] update(AbstractPrimaryObject[] obj)
		{
			string sqlStr = _xmlSqlAccess.queryWriteGet("NOTICE_UPDATE");

			Notice[] retObj = new Notice[obj.Length];
			for(int i=0;i < retObj.Length; i++)
			{
				Notice notice = (Notice) obj[i];
				// One command per notice, run in array order; DateDeleted is not sent, and id is
				// bound last.
				_dbAccess.setParams(new SqlCommand(sqlStr),new String[]{
					notice.noticeName
						,notice.noticeDesc
						,notice.DateSuspended.ToString()
						,notice.id.ToString()
																	   });
				_dbAccess.executeNonQuery();
				// The caller's objects are returned as given, in the same positions.
				retObj[i] = (Notice) obj[i];
			}
			return retObj;		
	
		}

		public FindResultBuilder find(string text, bool findDeleted)
		{
			Hashtable types = new Hashtable();
			types.Add(ECommConstant.INT_TYPE,"noticeId");
			types.Add(ECommConstant.STRING_TYPE,"noticeName");
			// The table name passed here is "notices", while lookup reads its rows from a DataSet
			// table named "notice".
			FindEvaluator fe = new FindEvaluator(new string[] {"noticeId","noticeName"},"notices",types,text,findDeleted);
			return fe.find();
		}

		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			
			string sqlStr = _xmlSqlAccess.queryReadGet("NOTICE_LOOKUP");
			sqlStr = SqlProcessor.INSqlGenerate(sqlStr,ids.Length,true);
			_dbAccess.setParams(new SqlCommand(sqlStr),ArrayUtils.convertToStringArray(ids));
			DataSet ds = _dbAccess.executeQueryDataset("Notice","notice");
			
			// The array is sized to the row count and filled through the counter i, so an empty
			// result gives an empty array.
			Notice[] notices = new Notice[ds.Tables["notice"].Rows.Count];
			int i=0;
			foreach (DataRow row in ds.Tables["notice"].Rows)
			{
				
				
				int id = DBUtil.intConvert(row,"noticeId");
				string noticeName = DBUtil.stringConvert(row,"noticeName");
				string noticeDesc = DBUtil.stringConvert(row,"noticeDesc");
				
			
				DateTime dateCreated = DBUtil.dateTimeConvert(row,"dateCreated");
				DateTime dateSuspended = DBUtil.dateTimeConvert(row,"dateSuspended");
				DateTime  dateDeleted = DBUtil.dateTimeConvert(row,"dateDeleted");
				// The constructor takes only id, name and description; the three dates read above
				// are assigned afterwards.
				Notice notice = new Notice(id,noticeName,noticeDesc);
				notice.DateCreated = dateCreated;
				notice.DateSuspended = dateSuspended;
				notice.DateDeleted = dateDeleted;
				notices[i++] = notice;
				
			}
			return notices;
		}

		#endregion
	}
}
