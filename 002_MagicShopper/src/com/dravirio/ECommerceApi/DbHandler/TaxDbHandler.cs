/*
 * Stores, updates, deletes, finds and loads Tax records in the database. Each write or lookup
 * takes named SQL text from the shared DbXmlSqlAccess, passes its values as strings to the one
 * DbAccess through setParams, and then executes it. Delete and lookup first rewrite the SQL for
 * the number of ids given. Find is handed to a FindEvaluator that works on the tax table and its
 * taxId column.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Xml;

namespace com.dravirio.ECommerceApi.DbHandler
{


	public class TaxDbHandler  : AbstractDbHandler

	{
		
		private DbXmlSqlAccess _xmlSqlAccess;
		private DbAccess _dbAccess;
		
		public TaxDbHandler( )
		{
			_xmlSqlAccess   = SingletonFactory.DbXmlSqlAccess;
			// The connection string is read from the config reader once, here, and this DbAccess
			// is reused by every method.
			_dbAccess       = new DbAccess( SingletonFactory.ConfigReader.dbStrGet() );
		}

		public AbstractPrimaryObject create( AbstractPrimaryObject   obj )
		{
			string     sql   = _xmlSqlAccess.queryWriteGet( "TAX_CREATE");
			Tax itax = (Tax) obj;

			// The values are passed as strings in this order: state, rate, DateDeleted,
			// DateSuspended.
			_dbAccess.setParams( new SqlCommand( sql ), new string[]{ itax.state, 
																		 itax.rate.ToString(), 
																		 itax.DateDeleted.ToString(),
																		 itax.DateSuspended.ToString()} );
			Hashtable hash = _dbAccess.executeNonQuery();

			// The new identity comes back in the hashtable from executeNonQuery and is set on the
			// same Tax object that was passed in.
			itax.id  = (int) hash[ ECommConstant.IDENTITY ];

			return itax;
		}	
		
		public void delete(int[] id)
		{
			string sql = _xmlSqlAccess.queryWriteGet("TAX_DELETE");
			// SqlProcessor.INSqlGenerate rewrites the SQL for id.Length values, and the ids follow
			// as strings in the same order.
			sql = SqlProcessor.INSqlGenerate( sql, id.Length, true );
			_dbAccess.setParams( new SqlCommand( sql ), ArrayUtils.convertToStringArray( id ) );
			_dbAccess.executeNonQuery();
		}

		public AbstractPrimaryObject[] update( AbstractPrimaryObject[] obj)
		{
			string sql = _xmlSqlAccess.queryWriteGet("TAX_UPDATE");
			Tax[] taxes = new Tax[ obj.Length ];
			// Each object runs its own statement, binding rate and then id, so three taxes mean
			// three executions.
			for (int i=0; i<taxes.Length; i++)
			{
				Tax itaxes = (Tax) obj[i];
					
				_dbAccess.setParams( new SqlCommand( sql ), new string[]{ itaxes.rate.ToString(), itaxes.id.ToString() } );
				_dbAccess.executeNonQuery();
														
				taxes[i] =  itaxes;
			}
			return taxes;
		}

		public FindResultBuilder find( string name, bool findDeleted)
		{
			Hashtable selectParams = new Hashtable();
				
			// The hashtable maps INT_TYPE to the taxId column for the evaluator.
			selectParams.Add( ECommConstant.INT_TYPE, "taxId"   );

			FindEvaluator findEvaluator = new FindEvaluator( new string[]{ "taxId"}, 
				"tax", 
				selectParams, 
				name, 
				findDeleted) ;
			return findEvaluator.find();
		}

		public AbstractPrimaryObject[] lookup( int[] ids )
		{
			string sql = _xmlSqlAccess.queryReadGet( "TAX_LOOKUP" );
			sql = SqlProcessor.INSqlGenerate( sql, ids.Length, true );
			_dbAccess.setParams( new SqlCommand( sql ), ArrayUtils.convertToStringArray(ids));
			DataSet ds = _dbAccess.executeQueryDataset( "Tax", "tax" );
			
			// The array is sized to the row count, so each row fills one slot, and no rows give an
			// empty array.
			Tax[] builders = new Tax[ds.Tables["tax"].Rows.Count];
			int i=0;
			foreach( DataRow dr in ds.Tables["tax"].Rows )
			{
				int    id            = DBUtil.intConvert(dr, "taxId" );
				string  state	     = DBUtil.stringConvert(dr, "state" );
				float rate           = DBUtil.floatConvert(dr, "rate");
				DateTime dateCreated  = DBUtil.dateTimeConvert(dr,"dateCreated");
				DateTime dateSuspended = DBUtil.dateTimeConvert(dr,"dateSuspended");
				DateTime dateDeleted  = DBUtil.dateTimeConvert(dr,"dateDeleted");

				Tax builder = new Tax( id, state, rate, dateCreated, dateSuspended, dateDeleted );
				builders[i++] = builder;
			}
			return builders;
		}

	}

}
