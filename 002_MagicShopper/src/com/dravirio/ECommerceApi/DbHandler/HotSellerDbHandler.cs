/*
 * Maps HotSeller records to the database for create, update, delete, search and lookup. Each
 * method fetches keyed SQL from DbXmlSqlAccess, binds string values on a fresh SqlCommand through
 * one shared DbAccess, then executes it. A hot seller holds a product id plus the created,
 * suspended and deleted dates. Lookup builds each object from its two ids and then sets the three
 * dates.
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

namespace com.dravirio.ECommerceApi.DbHandler
{
	public class HotSellerDbHandler : AbstractDbHandler
	{
		private DbXmlSqlAccess _xmlSqlAccess;
		private DbAccess _dbAccess;
		public HotSellerDbHandler()
		{
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
		
		}

		#region IDbHandler Members

		public AbstractPrimaryObject create(AbstractPrimaryObject obj)
		{
			string sqlStr = _xmlSqlAccess.queryWriteGet("HOTSELLER_CREATE");
			HotSeller hotSeller = (HotSeller) obj;			
			// Create binds prodId, DateDeleted and DateSuspended in that order, and reads the new
			// identity back into hotSeller.id.
			_dbAccess.setParams(new SqlCommand(sqlStr),new String[]{
				hotSeller.prodId.ToString()
				,hotSeller.DateDeleted.ToString()
				,hotSeller.DateSuspended.ToString()
																  });
			Hashtable table = _dbAccess.executeNonQuery();
			hotSeller.id =  (int) table[ECommConstant.IDENTITY];
			return hotSeller;
		}


		public void delete(int[] id)
		{
			
			string sqlStr = _xmlSqlAccess.queryWriteGet("HOTSELLER_DELETE");
			// The query text is adjusted for id.Length values, which are bound as strings.
			sqlStr = SqlProcessor.INSqlGenerate(sqlStr,id.Length,true);
			_dbAccess.setParams(new SqlCommand(sqlStr),ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
			
		}

		public AbstractPrimaryObject[] update(AbstractPrimaryObject[] obj)
		{
			string sqlStr = _xmlSqlAccess.queryWriteGet("HOTSELLER_UPDATE");

			HotSeller[] retObj = new HotSeller[obj.Length];
			for(int i=0;i < retObj.Length; i++)
			{
				HotSeller hotSeller = (HotSeller) obj[i];
				// The update binds prodId, id and DateSuspended in that order, so id sits between
				// the other two values rather than last.
				_dbAccess.setParams(new SqlCommand(sqlStr),new String[]{
																		   hotSeller.prodId.ToString()
																		 
																		   ,hotSeller.id.ToString()
																		   ,hotSeller.DateSuspended.ToString()
																	   });
				_dbAccess.executeNonQuery();
				// The input instances are returned unchanged and in the same order.
				retObj[i] = (HotSeller) obj[i];
			}
			return retObj;		
	
		}

		public FindResultBuilder find(string name,bool findDeleted)
		{
			Hashtable t = new Hashtable();
			// Only INT_TYPE is mapped, to hotId, while the column list passed below names both
			// hotId and prodId.
			t.Add(ECommConstant.INT_TYPE,"hotId");
			 FindEvaluator fe = new FindEvaluator(new string[]{"hotId","prodId"},"hotseller",t,name,findDeleted);
			return fe.find();
		}

		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string sqlStr = _xmlSqlAccess.queryReadGet("HOTSELLER_LOOKUP");
			sqlStr = SqlProcessor.INSqlGenerate(sqlStr,ids.Length,true);
			_dbAccess.setParams(new SqlCommand(sqlStr),ArrayUtils.convertToStringArray(ids));
			DataSet ds = _dbAccess.executeQueryDataset("HotSeller","hotseller");

			HotSeller[] hotSellers = new HotSeller[ds.Tables["hotseller"].Rows.Count];
			int i=0;
			foreach (DataRow row in ds.Tables["hotseller"].Rows)
			{
				// The constructor takes only the two ids; the dates are assigned afterwards
				// through properties.
				HotSeller hotSeller = new HotSeller(DBUtil.intConvert(row,"hotId"),DBUtil.intConvert(row,"prodId"));
				hotSeller.DateCreated = DBUtil.dateTimeConvert(row,"dateCreated");
				hotSeller.DateSuspended = DBUtil.dateTimeConvert(row,"dateSuspended");
				hotSeller.DateDeleted = DBUtil.dateTimeConvert(row,"dateDeleted");
				hotSellers[i++] = hotSeller;
			}
			// Holds one HotSeller per row of the "hotseller" table, in row order, and is empty
			// when nothing matched.
			return hotSellers;
		}

		#endregion
	}
}
