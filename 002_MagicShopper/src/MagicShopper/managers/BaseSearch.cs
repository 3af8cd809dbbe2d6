/*
 * Abstract base for searches derived from Search: construction creates a DbAccess from the
 * configured connection string, and subclasses supply the query text, a paged and sorted search
 * that yields a SearchResultBuilder, and the match count.
 */
using System;
using com.dravirio.ECommerceApi.Search;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Basic;

namespace MagicShopper.managers
{
	public abstract class BaseSearch:Search
	{
		#region Private variable
		/// <summary>
		/// The query is only stored here; subclasses or callers set it through searchQuery.
		/// </summary>
		private String _searchQuery;
		private DbAccess _dbAccess;
		#endregion

		public BaseSearch()
		{
			// Each instance gets its own DbAccess, and callers can swap it through the dbAccess
			// setter.
			_dbAccess = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
		}

		#region Abstract Method
		/// <summary>
		/// Abstract method to retrieve search query
		/// </summary>
		public abstract string getSearchQuery(string criteria, string[] searchColumns, int pageNumber, int itemsPerPage, int removeNumberOfItems, 
			String sortkey, String sortOrder);

		public abstract SearchResultBuilder executeSearch(string criteria, string[] searchColumn, int pageNumber, int itemsPerPage,
			String sortkey, String sortOrder);

		public abstract int getResultCount(string criteria, string[] searchColumn);
		#endregion
	
		#region Public Accessor
		/// <summary>
		/// Accessor for the search query
		/// </summary>
		public string searchQuery
		{
			get { return _searchQuery; }
			set { _searchQuery = value; }
		}

		public DbAccess dbAccess
		{
			get { return _dbAccess; }
			set { _dbAccess = value; }
		}

		#endregion
	}
}
