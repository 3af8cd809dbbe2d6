/*
 * Builds and runs keyword searches over products, left-joined to category and subcategory, with
 * paging done through T-SQL TOP. executeSearch turns the page number into a count of rows to skip.
 * It asks getSearchQuery for SQL that returns the first itemsPerPage matches whose prodId is not
 * among the first skipped matches. It then runs that SQL through the inherited dbAccess and maps
 * each row to a Product. getResultCount runs the same filter as a count without paging or sorting.
 * productSearch and productSearchCount fix the searched columns to prodName and prodDesc.
 */
using System;
using com.dravirio.ECommerceApi.Db;
using MagicShopper.managers;
using com.dravirio.ECommerceApi.Builder;
using System.Text;
using System.Data;

namespace com.dravirio.ECommerceApi.Search
{
	public class ProductSearch : BaseSearch
	{
		public ProductSearch()
		{
		}

		/// <summary>
		/// Returns "prodId" for null, for empty input, or when any character is not a letter,
		/// digit, underscore or dot. For example, "p1.prodName" is kept, but "prodName desc"
		/// becomes "prodId" because of the space.
		/// </summary>
		private static string safeSortKey( string sortkey )
		{
			if ( sortkey == null || sortkey.Length == 0 )
			{
				return "prodId";
			}
			foreach ( char ch in sortkey )
			{
				if ( !char.IsLetterOrDigit( ch ) && ch != '_' && ch != '.' )
				{
					return "prodId";
				}
			}
			return sortkey;
		}

		/// <summary>
		/// Anything other than a case-insensitive, trimmed "DESC" becomes "ASC". For example, "
		/// desc " gives DESC, while null or "down" gives ASC.
		/// </summary>
		private static string safeSortOrder( string sortOrder )
		{
			return ( sortOrder != null && sortOrder.Trim().ToUpper() == "DESC" ) ? "DESC" : "ASC";
		}

		/// <summary>
		/// searchColumns must have at least one entry, because index 0 is read unconditionally. The
		/// number of rows skipped comes from removeNumberOfItems.
		/// </summary>
		public override string getSearchQuery(string criteria, string[] searchColumns, int pageNumber, int itemsPerPage, int removeNumberOfItems, string sortkey, string sortOrder)
		{
			criteria =  com.dravirio.ECommerceApi.Util.SqlProcessor.escape( criteria );
			sortkey = safeSortKey( sortkey );
			sortOrder = safeSortOrder( sortOrder );
			StringBuilder search_query = new StringBuilder();
			// The outer query uses alias p1 and the inner query uses p. The column names in
			// searchColumns go in unqualified and are joined with OR.
			search_query.Append( "select top " ).Append( itemsPerPage ).Append( " * from product p1 " )
				.Append( "LEFT JOIN category c ON ( c.catId = p1.catId )")
				.Append( "LEFT JOIN subcategory sc ON ( sc.subcatId = p1.subcatId ) where ( " )
				.Append( searchColumns[0]  )
				.Append( " LIKE '%" ).Append( criteria ).Append( "%'" );
			for ( int i = 1; i < searchColumns.Length ; ++i )
			{
				search_query.Append( " OR " ).Append( searchColumns[i] )
					.Append( " LIKE '%" ).Append( criteria ).Append( "%'" );
			}
			// The subquery repeats the same match and selects the first removeNumberOfItems
			// prodIds. The outer NOT IN then drops exactly those rows.
			search_query.Append( " ) and prodId not in ( select top " ).Append( removeNumberOfItems )
				.Append( " prodId " )
				.Append( "from product p " ).Append( "LEFT JOIN category c ON ( c.catId = p.catId )" )
				.Append( "LEFT JOIN subcategory sc ON ( sc.subcatId = p.subcatId ) where (" )
					.Append( searchColumns[0] ).Append( " LIKE '%" + criteria + "%'" );
			for ( int i = 1; i < searchColumns.Length ; ++i )
			{
				search_query.Append( " OR " ).Append( searchColumns[i] )
					.Append( " LIKE '%" + criteria + "%'" );
			}
			// The inner ORDER BY uses the same key and direction as the outer one, so the skipped
			// rows are the earlier pages in the same ordering.
			search_query.Append( " ) AND p.dateDeleted is null " )
				.Append( " AND c.dateDeleted is null " )
				.Append( " AND sc.dateDeleted is null " )
				.Append( " AND p.dateSuspended is null " )
				.Append( " AND c.dateSuspended is null " )
				.Append( " AND sc.dateSuspended is null " )
				.Append( " order by " ).Append( sortkey ).Append( " " )
				.Append( sortOrder ).Append ( " )" );
			// The same deleted and suspended filters apply to the outer rows, so counts and pages
			// agree with getResultCount.
			search_query.Append( " AND p1.dateDeleted is null " )
				.Append( " AND c.dateDeleted is null " )
				.Append( " AND sc.dateDeleted is null " )
				.Append( " AND p1.dateSuspended is null " )
				.Append( " AND c.dateSuspended is null " )
				.Append( " AND sc.dateSuspended is null " )
				.Append( " order by " ).Append( sortkey ).Append( " " )
				.Append( sortOrder );
			return search_query.ToString();
		}

		public override SearchResultBuilder executeSearch(string criteria, string[] searchColumn, int pageNumber, int itemsPerPage, string sortkey, string sortOrder)
		{
			// Example: with pageNumber 2 and itemsPerPage 10, the first 20 matches are skipped and
			// rows 21 to 30 are returned. Page 0 or a negative page skips none.
			if ( pageNumber > 0 )
			{
				this.searchQuery = this.getSearchQuery( criteria, searchColumn, pageNumber, itemsPerPage, pageNumber * itemsPerPage, sortkey, sortOrder );
			}
			else
			{
				this.searchQuery = this.getSearchQuery( criteria, searchColumn, pageNumber, itemsPerPage, 0, sortkey, sortOrder );
			}
			this.dbAccess.setSqlCommand( this.searchQuery );
			// The rows land in a DataTable named "product", which the lines below read by that
			// name.
			DataSet result_set = this.dbAccess.executeQueryDataset( "resultDataSet", "product" );
			// The array is sized to the row count, so a page with no matches yields an empty
			// array.
			Product[] results = new Product[ result_set.Tables["product"].Rows.Count ];
			int n = 0;
			foreach ( DataRow row in result_set.Tables["product"].Rows )
			{
				int id = com.dravirio.ECommerceApi.Db.DBUtil.intConvert( row, "prodId" );
				int catId = com.dravirio.ECommerceApi.Db.DBUtil.intConvert( row, "catId" );
				int subCatId = com.dravirio.ECommerceApi.Db.DBUtil.intConvert( row, "subCatId" );
				string sku = com.dravirio.ECommerceApi.Db.DBUtil.stringConvert( row, "prodSku" );
				string name = com.dravirio.ECommerceApi.Db.DBUtil.stringConvert( row, "prodName" );
				string manu = com.dravirio.ECommerceApi.Db.DBUtil.stringConvert( row, "prodManu" );
				string desc = com.dravirio.ECommerceApi.Db.DBUtil.stringConvert( row, "prodDesc" );
				string img = com.dravirio.ECommerceApi.Db.DBUtil.stringConvert( row, "prodImg" );
				float price = com.dravirio.ECommerceApi.Db.DBUtil.floatConvert( row, "prodPrice" );
				DateTime saleStart = com.dravirio.ECommerceApi.Db.DBUtil.dateTimeConvert( row, "prodSaleStart" );
				DateTime saleEnd = com.dravirio.ECommerceApi.Db.DBUtil.dateTimeConvert( row, "prodSaleEnd" );
				bool prodActive = com.dravirio.ECommerceApi.Db.DBUtil.booleanConvert( row, "prodActive" );
				float salePrice = com.dravirio.ECommerceApi.Db.DBUtil.floatConvert( row, "prodSalePrice" );
				float ship0 = com.dravirio.ECommerceApi.Db.DBUtil.intConvert( row, "ship0" );
				float ship1 = com.dravirio.ECommerceApi.Db.DBUtil.intConvert( row, "ship1" );
				float ship2 = com.dravirio.ECommerceApi.Db.DBUtil.intConvert( row, "ship2" );
				float ship3 = com.dravirio.ECommerceApi.Db.DBUtil.intConvert( row, "ship3" );
				DateTime dateCreated = com.dravirio.ECommerceApi.Db.DBUtil.dateTimeConvert( row, "dateCreated" );
				DateTime dateDeleted = com.dravirio.ECommerceApi.Db.DBUtil.dateTimeConvert( row, "dateDeleted" );
				DateTime dateSuspended = com.dravirio.ECommerceApi.Db.DBUtil.dateTimeConvert( row, "dateSuspended" );
				Product cur_product = new Product( id, catId, subCatId, sku, name, manu, desc,
						img, price, saleStart, saleEnd, prodActive, salePrice, ship0, ship1, ship2, ship3,
						dateCreated, dateDeleted, dateSuspended );
				// Each mapped product is also added to the shared ProductStorage before it is
				// returned.
				com.dravirio.ECommerceApi.Basic.SingletonFactory.ProductStorage.add( cur_product );
				results[n++] = cur_product;
			}
			// The page number is passed along with the results, so callers know which page they
			// got.
			return new SearchResultBuilder( results, pageNumber );
		}

		public override int getResultCount(string criteria, string[] searchColumns)
		{
			criteria =  com.dravirio.ECommerceApi.Util.SqlProcessor.escape( criteria );
			StringBuilder search_query = new StringBuilder();
			search_query.Append( "select count(*) count from product p1 " )
				.Append( "LEFT JOIN category c ON ( c.catId = p1.catId )")
				.Append( "LEFT JOIN subcategory sc ON ( sc.subcatId = p1.subcatId ) where ( " )
				.Append( searchColumns[0]  )
				.Append( " LIKE '%" ).Append( criteria ).Append( "%'" );
			for ( int i = 1; i < searchColumns.Length ; ++i )
			{
				search_query.Append( " OR " ).Append( searchColumns[i] )
					.Append( " LIKE '%" ).Append( criteria ).Append( "%'" );
			}
			search_query.Append( " ) AND p1.dateDeleted is null " )
				.Append( " AND c.dateDeleted is null " )
				.Append( " AND sc.dateDeleted is null " )
				.Append( " AND p1.dateSuspended is null " )
				.Append( " AND c.dateSuspended is null " )
				.Append( " AND sc.dateSuspended is null " );
			string search_cmd = search_query.ToString();
			this.dbAccess.setSqlCommand( search_cmd );
			DataSet search_result = this.dbAccess.executeQueryDataset( "resultDataSet", "count" );
			return com.dravirio.ECommerceApi.Db.DBUtil.intConvert( search_result.Tables["count"].Rows[0], "count" );
		}

		/// <summary>
		/// Searches only prodName and prodDesc, and matches a product if either column contains the
		/// criteria.
		/// </summary>
		public SearchResultBuilder productSearch( string criteria, int pageNumber, int itemsPerPage, string sortkey, string sortOrder )
		{
			return this.executeSearch( criteria, new string[]{ "prodName", "prodDesc" }, pageNumber, itemsPerPage, sortkey, sortOrder );
		}
		
		public int productSearchCount( string criteria )
		{
			return this.getResultCount( criteria, new string[]{ "prodName", "prodDesc" } );
		}
	}
}
