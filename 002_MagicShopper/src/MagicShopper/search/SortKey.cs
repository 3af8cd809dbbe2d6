/*
 * Keeps two parallel lists, sort columns and their orders, where index i of one always pairs with
 * index i of the other; ASCENDING and DESCENDING supply the order strings.
 */
using System;
using System.Collections;

namespace MagicShopper.search
{

	public class SortKey
	{
		public static string ASCENDING = "ASC";
		public static string DESCENDING = "DESC";
		
		private ArrayList _sortColumn = new ArrayList();
		private ArrayList _sortOrder = new ArrayList();

		public SortKey()
		{
		}

		public void addSortKey( string sortColumn, string sortOrder )
		{
			_sortColumn.Add( sortColumn );
			_sortOrder.Add( sortOrder );
		}
		
		/// <summary>
		/// Only the first matching column is removed, together with the order at the same index, so
		/// the two lists stay aligned; an unknown column is ignored.
		/// </summary>
		public void removeSortKey( string sortColumn )
		{
			int index = _sortColumn.IndexOf( sortColumn );
			if ( index >= 0 )
			{
				_sortColumn.RemoveAt( index );
				_sortOrder.RemoveAt( index );
			}
		}

		public string getSortColumn( int position )
		{
			return (string)_sortColumn[position];
		}

		public string getSortOrder( int position )
		{
			return (string)_sortOrder[position];
		}
	}
}
