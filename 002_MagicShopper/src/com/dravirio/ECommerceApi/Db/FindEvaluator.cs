/*
 * Builds one SELECT from columns, table and criteria at construction, then runs it on demand and
 * returns the first two returned columns as parallel id and text arrays in a FindResultBuilder.
 * The constructor picks the criteria column from criteriaColumn by whether criteria parses as an
 * int, and SqlProcessor.FINDSqlGenerate writes the SQL. find and findShopper share this flow;
 * findShopper also passes the DataSet through FilterUtils.removeInternalShopper before reading
 * rows.
 */
namespace com.dravirio.ECommerceApi.Db
{
	using System;
	using System.Collections;
	using com.dravirio.ECommerceApi.Builder;
	using com.dravirio.ECommerceApi.Util;
	using com.dravirio.ECommerceApi.ECommException;
	using com.dravirio.ECommerceApi.Constants;
	using com.dravirio.ECommerceApi.Basic;
	
	public class FindEvaluator
	{
		private string _sqlStr;
		private DbAccess _dbAccess;
		private string[] _columnReturns;
		private string _tableName;
		private Hashtable _criteriaColumn;
		private string _criteria;
		
		public FindEvaluator(string[] columnReturns, string tableName, Hashtable criteriaColumn, string criteria, bool findDeleted)
		{
			_columnReturns = columnReturns;
			_tableName = tableName;
			_criteriaColumn = criteriaColumn;
			
			string columnName = null;
			string criteriaType = null;
			
			// Example: "42" parses, so the INT_TYPE column is compared with '42'; "smith" or an
			// out-of-range "99999999999" fails and the STRING_TYPE column gets LIKE 'smith%'. A
			// key missing from criteriaColumn leaves columnName null.
			try
			{
				string test = Convert.ToInt32(criteria).ToString();
				columnName = (string)_criteriaColumn[ECommConstant.INT_TYPE];
				criteriaType = ECommConstant.INT_TYPE;
				
			}
			catch(Exception e) when (e is FormatException || e is OverflowException)
			{
				columnName = (string)_criteriaColumn[ECommConstant.STRING_TYPE];
				criteriaType = ECommConstant.STRING_TYPE;
			}
			
			_criteria = criteria;
			
			_sqlStr = SqlProcessor.FINDSqlGenerate(columnReturns,tableName,columnName,criteria,criteriaType,findDeleted);
			
			// The connection string is read from SingletonFactory.ConfigReader when the object is
			// built, not when a query runs.
			_dbAccess = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
		}
		
		public FindResultBuilder findShopper()
		{
			_dbAccess.setSqlCommand(_sqlStr);
			
			System.Data.DataSet findResults = _dbAccess.executeQueryDataset("FindResults","find");
			
			// remove Internal shoppers!!
			findResults = global::MagicShopper.utility.FilterUtils.removeInternalShopper(findResults);
			
			// The table is read under the name "find" given to executeQueryDataset.
			int[] ids = new int[findResults.Tables["find"].Rows.Count];
			string[] datas = new string[findResults.Tables["find"].Rows.Count];
			
			int i = 0;
			
			foreach(System.Data.DataRow row in findResults.Tables["find"].Rows)
			{
				// columnReturns needs at least two entries and its first column must hold an int,
				// since the unboxing cast throws InvalidCastException for any other type.
				ids[i] = (int)row[_columnReturns[0]];
				datas[i] = row[_columnReturns[1]].ToString();
				i++;
			}
			
			ArrayList meta = new ArrayList();
			meta.Add(datas);

			return new FindResultBuilder(ids,meta);
		}
		
		public FindResultBuilder find()
		{
			_dbAccess.setSqlCommand(_sqlStr);
			
			System.Data.DataSet findResults = _dbAccess.executeQueryDataset("FindResults","find");
			
			int[] ids = new int[findResults.Tables["find"].Rows.Count];
			string[] datas = new string[findResults.Tables["find"].Rows.Count];
			
			int i = 0;
			
			foreach(System.Data.DataRow row in findResults.Tables["find"].Rows)
			{
				ids[i] = (int)row[_columnReturns[0]];
				datas[i] = row[_columnReturns[1]].ToString();
				i++;
			}
			
			ArrayList meta = new ArrayList();
			meta.Add(datas);

			return new FindResultBuilder(ids,meta);
		
		}
		
		
		/// <summary>
		/// Setting sqlStr changes what find runs; setting tableName, criteria or criteriaColumn
		/// later does not rebuild the SQL.
		/// </summary>
		public string sqlStr
		{
			get
			{
				return _sqlStr;
			}
			set
			{
				_sqlStr = value;
			}
		}
		
		public DbAccess dbAccess
		{
			get
			{
				return _dbAccess;
			}
			set
			{
				_dbAccess = value;
			}
		}
		
		public string[] columnReturns
		{
			get
			{
				return _columnReturns;
			}
			set
			{
				_columnReturns = value;
			}
		}
			
		public string tableName
		{
			get
			{
				return _tableName;
			}
			set
			{
				_tableName = value;
			}
		}
		
		public Hashtable criteriaColumn
		{
			get
			{
				return _criteriaColumn;
			}
			set
			{
				_criteriaColumn = value;
			}
		}
		
		public string criteria
		{
			get
			{
				return _criteria;
			}
			set
			{
				_criteria = value;
			}
		}
	}
}
