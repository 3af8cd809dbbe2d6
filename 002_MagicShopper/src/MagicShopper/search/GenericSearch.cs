using MagicShopper.managers;
using MagicShopper.exceptions;
using System.Collections;
using System.Text;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Builder;

namespace MagicShopper.search
{
	/// <summary>
	/// Builds a paged LIKE search over one or more left-joined tables. A page is the top pageSize
	/// matching rows whose _pageOn key is not among the keys of the first offset matching rows.
	/// </summary>
	public class GenericSearch
	{
		
		private int _pageSize;
		private int _offset;
		private int _pageNumber;
		private string[] _tableNames;
		private ArrayList _searchColumns;
		private ArrayList _searchTables;
		private SortKey _sortKey;
		private Hashtable _calledTables = new Hashtable();
		private Hashtable _calledTablesPosition = new Hashtable();
		private string _criteria;
		private string[] _joinOn;
		private bool _mergeOp;
		/// <summary>
		/// Pays attention to how many tables are used. If tables are used more than 
		/// once the table name is "dummyTableName0". Once a column searched for a table
		/// is met, the table name, "Product" for example, in the table name list will
		/// match "ProductColom0" in the called table list. Likewise, "productColom0"
		/// appears again in the column list, it refers to the same column as "productColom0"
		/// in the called column.
		/// </summary>
		public GenericSearch ( string criteria, int pageSize, string pageOn
			, string[] tableNames, string[] joinOn, string[] searchTable
			, string[] searchCol, bool mergeOp, SortKey sortKey )
		{
			// Each table after the first needs one join column, so joinOn must hold exactly
			// tableNames.Length - 1 entries. searchTable is read at the same index as searchCol,
			// so the two are paired one to one.
			if ( tableNames == null || searchTable == null 
				|| searchCol == null || sortKey == null 
				|| tableNames.Length == 0 || searchTable.Length == 0 
				|| searchCol.Length == 0 || pageSize <= 0 
				|| joinOn.Length + 1 != tableNames.Length )
			{
				throw new SearchInitializationException( "Initial values declared are wrong." );
			}
			_pageSize = pageSize;
			_offset = 0;
			_tableNames = tableNames;
			_searchTables = new ArrayList();
			_searchColumns = new ArrayList();
			// Keeps the i-th search column with the i-th table name, so both lists stay aligned by
			// index.
			for ( int i = 0; i < searchCol.Length; ++i )
			{
				string col = searchCol[i];
				string table = searchTable[i];
				_searchTables.Add( table );
				_searchColumns.Add( col );
			}
			_sortKey = sortKey;
			_joinOn = joinOn;
			// Escaped once here and reused in every LIKE clause of both the outer select and the
			// sub-select.
			_criteria = SqlProcessor.escape( criteria );
			_mergeOp = mergeOp;
			_pageOn = pageOn;
			// The alias is the table name plus its position, so {"product","category"} gives
			// "product0" and "category1". Hashtable.Add throws ArgumentException on a repeated
			// key, so a table name may appear only once.
			for ( int i = 0; i < _tableNames.Length; ++i )
			{
				string table = _tableNames[i];
				_calledTables.Add( table, _tableNames[i] + i );
				_calledTablesPosition.Add( i, _tableNames[i] + i );
			}
		}

		private string _pageOn;

		public int pageSize
		{
			get
			{
				return _pageSize;
			}
			// A new size makes the old offset point into the middle of a page, so paging restarts
			// at page 0.
			set
			{
				_pageSize = value;
				_offset = 0;
				_pageNumber = 0;
			}
		}

		public int pageNumber
		{
			get
			{
				return _pageNumber;
			}
			set
			{
				// Pages are zero-based: pageNumber 2 with pageSize 10 gives offset 20, which skips
				// the first 20 matches.
				_pageNumber = value;
				_offset = _pageNumber * _pageSize;
			}
		}

		public int offset
		{
			get
			{
				return _offset;
			}
			// Does not update _pageNumber, so after this setter the two may no longer agree.
			set
			{
				_offset = value;
			}
		}

		public string getSearchQuery()
		{
			StringBuilder sql = new StringBuilder();
			/*
			 * for example
			 * select top 1 * from product p
			   left join category c on ( p.catId = c.catId )
			   where ( p.tags like '%lol%' or p.prodName like '%lol%' 
				or p.prodDesc like '%lol%' or c.catName like '%lol%' 
				or c.catDesc like '%lol%' )
				and p.prodId not in 
				(
				 select top 0 p.prodId from product p left join category c on ( p.catId = c .catId )
				where p.tags like '%lol%' or p.prodName like '%lol%' 
				or p.prodDesc like '%lol%' or c.catName like '%lol%' 
				or c.catDesc like '%lol%'
				)
			 */
			sql.Append( "select top " ).Append( _pageSize );
			sql.Append( " * from " )
				.Append( _tableNames[0] )
				.Append( " " ).Append( _calledTablesPosition[0] );
			/*
			 * for example
			 * select top 1 * from product p 
			   left join category c on ( p.catId = c.catId )
			   where 
			 */
			if ( _tableNames.Length > 1 )
			{
				// Joins form a chain, not a star: alias i-1 is joined to alias i on the same
				// column name, joinOn[i-1]. The alias written here, table + i, must match
				// _calledTablesPosition[i].
				for ( int i = 1; i < _tableNames.Length; ++i )
				{
					string table = _tableNames[i];
					sql.Append( " LEFT JOIN " )
						.Append( table )
						.Append( " " ).Append( table )
						.Append( i )
						.Append( " ON ( " )
						.Append( _calledTablesPosition[i-1])
						.Append( "." )
						.Append( this._joinOn[i-1] )
						.Append( " = " )
						.Append( _calledTablesPosition[i] )
						.Append( "." )
						.Append( this._joinOn[i-1] )
						.Append( ")" );
				}
			}
			// The column is qualified through _calledTables, so the name in searchTable is turned
			// into its positional alias.
			sql.Append( " where ( " )
				.Append( _calledTables[ _searchTables[0] ] )
				.Append( "." )
				.Append( _searchColumns[0] )
				.Append( " LIKE '%" )
				.Append( _criteria )
				.Append( "%' " );
			for ( int i = 1; i < _searchColumns.Count; ++i )
			{
				// mergeOp true requires every column to match; false accepts a match in any one
				// column.
				sql.Append( _mergeOp ? " AND " : " OR " );
				sql.Append( _calledTables[ _searchTables[i] ] )
					.Append( "." )
					.Append( _searchColumns[i] )
					.Append( " LIKE '%" )
					.Append( _criteria )
					.Append( "%' " );
			}
			/*
			 * for example
			 * select top 1 * from product p 
			   left join category c on ( p.catId = c.catId )
			   where ( p.tags like '%lol%' or p.prodName like '%lol%' 
				or p.prodDesc like '%lol%' or c.catName like '%lol%' 
				or c.catDesc like '%lol%' )
			 */
			sql.Append( " ) " );
			// Paging excludes rows by the _pageOn key of the first table only.
			sql.Append( " AND " )
				.Append( _calledTablesPosition[0] )
				.Append( "." )
				.Append( _pageOn )
				.Append( " NOT IN ( " );
			/*
			 * for example
			 * select top 1 * from product p 
			   left join category c on ( p.catId = c.catId )
			   where ( p.tags like '%lol%' or p.prodName like '%lol%' 
				 or p.prodDesc like '%lol%' or c.catName like '%lol%' 
				 or c.catDesc like '%lol%' )
				 and p.prodId not in ( 
			 */
			/*put search for the last would-be-read-through-ed records*/
			sql.Append( "select top " ).Append( _offset );
			// The sub-select returns only the paging key, because NOT IN compares a single column.
			// On the first page offset is 0, so "top 0" returns nothing and no row is excluded.
			sql.Append( " " ).Append( _calledTablesPosition[0] ).Append( "." ).Append( _pageOn );
			sql.Append( " from " )
				.Append( _tableNames[0] )
				.Append( " " ).Append( _calledTablesPosition[0] );
			// The joins and conditions are repeated so that the sub-select counts off rows from
			// the same matching set as the outer select.
			if ( _tableNames.Length > 1 )
			{
				for ( int i = 1; i < _tableNames.Length; ++i )
				{
					string table = _tableNames[i];
					sql.Append( " LEFT JOIN " )
						.Append( table )
						.Append( " " ).Append( table )
						.Append( i )
						.Append( " ON ( " )
						.Append( _calledTablesPosition[i-1] )
						.Append( "." )
						.Append( this._joinOn[i-1] )
						.Append( " = " )
						.Append( _calledTablesPosition[i] )
						.Append( "." )
						.Append( this._joinOn[i-1] )
						.Append( ")" );
				}
			}
			sql.Append( " where " )
				.Append( _calledTables[ _searchTables[0] ] )
				.Append( "." )
				.Append( _searchColumns[0] )
				.Append( " LIKE '%" )
				.Append( _criteria )
				.Append( "%' " );
			for ( int i = 1; i < _searchColumns.Count; ++i )
			{
				sql.Append( _mergeOp ? " AND " : " OR " );
				sql.Append( _calledTables[ _searchTables[i] ] )
					.Append( "." )
					.Append( _searchColumns[i] )
					.Append( " LIKE '%" )
					.Append( _criteria )
					.Append( "%' " );
			}
			/*
			 * for example
			   (
				 select top 0 p.prodId from product p left join category c on ( p.catId = c .catId )
				where p.tags like '%lol%' or p.prodName like '%lol%' 
				or p.prodDesc like '%lol%' or c.catName like '%lol%' 
				or c.catDesc like '%lol%'
			   )
			 */
			sql.Append( " ) " );
			return sql.ToString();
		}

		public SearchResultBuilder executeSearch()
		{
			string search_query = this.getSearchQuery();
			return null;
		}
	}
}
