/*
 * Maps Category objects to database rows for create, update, delete, search and lookup by id,
 * using keyed SQL from DbXmlSqlAccess. A handler built with a transaction id also gets a
 * TransactionalDbAccess. In that case create runs inside that transaction through
 * executeNonQuery(_transactionId). Delete, update and lookup always go through the plain DbAccess,
 * whichever constructor was used. Lookup turns each returned row into a Category in row order.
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
	public class CategoryDbHandler : AbstractDbHandler
	{
		private DbXmlSqlAccess _xmlSqlAccess;
		private DbAccess _dbAccess;
		private TransactionalDbAccess _tdbAccess;
		private string _path = ECommConstant.XMLDB_PATH;
		/// <summary>
		/// UNDEFINED_INT marks "no transaction"; create checks this value to choose between the two
		/// access objects.
		/// </summary>
		private int _transactionId = ECommConstant.UNDEFINED_INT;
		public CategoryDbHandler()
		{
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
			_transactionId =ECommConstant.UNDEFINED_INT;
		
		}
		/// <summary>
		/// Only this constructor creates _tdbAccess, so the transactional branch in create relies
		/// on _transactionId having been set here.
		/// </summary>
		public CategoryDbHandler(int transactionId)
		{
		
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
			 _tdbAccess = new TransactionalDbAccess(SingletonFactory.ConfigReader.dbStrGet());
			_transactionId = transactionId;
		
		}
		#region IDbHandler Members

		public AbstractPrimaryObject create(AbstractPrimaryObject obj)
		{
			string sqlStr = _xmlSqlAccess.queryWriteGet("CATEGORY_CREATE");
			Category cat = (Category) obj;
			
		
			// This branch runs when the handler was built without a transaction id, and the
			// statement executes on its own.
			if ( _transactionId == ECommConstant.UNDEFINED_INT)
			{
				// Binding order is name, desc, imgPath, DateDeleted, DateSuspended; the
				// transactional branch below binds the same values in the same order.
				_dbAccess.setParams(new SqlCommand(sqlStr),new String[]{
																		   cat.name
																		   ,cat.desc
																		   ,cat.imgPath
																		   ,cat.DateDeleted.ToString()
																		   ,cat.DateSuspended.ToString()
																	   });
				Hashtable table = _dbAccess.executeNonQuery();
				cat.id = (int) table[ECommConstant.IDENTITY];
			}
			else
			{
				_tdbAccess.setParams(new SqlCommand(sqlStr),new String[]{
																			cat.name
																			,cat.desc
																			,cat.imgPath
																			,cat.DateDeleted.ToString()
																			,cat.DateSuspended.ToString()
																		});
				// The insert runs within the transaction identified by _transactionId, and the new
				// identity is read from the result the same way as in the plain branch.
				Hashtable table = _tdbAccess.executeNonQuery(_transactionId);
				cat.id = (int) table[ECommConstant.IDENTITY];
			}
			return cat;
		}


		public void delete(int[] id)
		{
			string sqlStr = _xmlSqlAccess.queryWriteGet("CATEGORY_DELETE");
			// The query text is adjusted for id.Length values before the ids are bound as strings.
			sqlStr = SqlProcessor.INSqlGenerate(sqlStr,id.Length,true);
			_dbAccess.setParams(new SqlCommand(sqlStr),ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		public AbstractPrimaryObject[] update(AbstractPrimaryObject[] obj)
		{
			string sqlStr = _xmlSqlAccess.queryWriteGet("CATEGORY_UPDATE");

			Category[] retObj = new Category[obj.Length];
			for(int i=0;i < retObj.Length; i++)
			{
				Category cat = (Category) obj[i];
				// One command per category, executed in array order; DateDeleted is not sent, and
				// id is bound last.
				_dbAccess.setParams(new SqlCommand(sqlStr),new String[]{
					 cat.name
					 ,cat.desc
					 ,cat.imgPath
					 ,cat.DateSuspended.ToString()
					 ,cat.id.ToString()
																	   });
				_dbAccess.executeNonQuery();
				retObj[i] = cat;
			}
			return retObj;		
		}

		public FindResultBuilder find(string text, bool findDeleted)
		{
			Hashtable types = new Hashtable();
			// Integer search text is matched against catId and string text against catName in the
			// "category" table.
			types.Add(ECommConstant.INT_TYPE,"catId");
			types.Add(ECommConstant.STRING_TYPE,"catName");
			 FindEvaluator fe = new FindEvaluator(new string[] {"catId","catName"},"category",types,text,findDeleted);
			return fe.find();
				
		}

		public AbstractPrimaryObject[] lookup(int[] ids)
		{
		
			string sqlStr = _xmlSqlAccess.queryReadGet("CATEGORY_LOOKUP");
			sqlStr = SqlProcessor.INSqlGenerate(sqlStr,ids.Length,true);
			_dbAccess.setParams(new SqlCommand(sqlStr),ArrayUtils.convertToStringArray(ids));
			DataSet ds = _dbAccess.executeQueryDataset("Category","category");
			
			// The array length equals the row count, so a lookup matching no rows returns an empty
			// array.
			Category[] categories = new Category[ds.Tables["category"].Rows.Count];
			int i=0;
			foreach (DataRow row in ds.Tables["category"].Rows)
			{
				
				
				int id = DBUtil.intConvert(row,"catId");
				string name = DBUtil.stringConvert(row,"catName");
				string desc = DBUtil.stringConvert(row,"catDesc");
				string imgPath = DBUtil.stringConvert(row,"catImg");
				DateTime dateCreated = DBUtil.dateTimeConvert(row,"dateCreated");
				DateTime dateSuspended = DBUtil.dateTimeConvert(row,"dateSuspended");
				DateTime dateDeleted = DBUtil.dateTimeConvert(row,"dateDeleted");
				// The Category constructor takes all seven values, dates included, in this
				// positional order.
				Category cat = new Category(id,name,desc,imgPath,dateCreated,dateSuspended,dateDeleted);
				categories[i++] = cat;
				
			}
			return categories;
		}

		#endregion
	}
}
