/*
 * Pairs an array of AbstractPrimaryObject results with the page number they belong to; both come
 * from the constructor and can be replaced through the properties.
 */
namespace com.dravirio.ECommerceApi.Builder
{
	using com.dravirio.ECommerceApi.Basic;
	
	public class SearchResultBuilder
	{
		private AbstractPrimaryObject[] _searchedObject;
		private int _pageNumber;
		
		public SearchResultBuilder(AbstractPrimaryObject[] searchedObjects, int pageNumber)
		{
			_searchedObject = searchedObjects;
			_pageNumber = pageNumber;
		}
		
		public AbstractPrimaryObject[] searchedObject
		{
			get
			{
				return _searchedObject;
			}
			
			set
			{
				_searchedObject = value;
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
				_pageNumber = value;
			}
		}
	}
}
