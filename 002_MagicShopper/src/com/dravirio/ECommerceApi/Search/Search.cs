/*
 * Declares paged, sorted text search over named columns: building the query, running it into a
 * SearchResultBuilder, and counting matches for the same criteria and columns.
 */
using com.dravirio.ECommerceApi.Builder;

namespace com.dravirio.ECommerceApi.Search
{
    public interface Search {
        string getSearchQuery(string criteria, string[] searchColumns, int pageNumber, int itemsPerPage, int removeNumberOfItems, string sortkey, string sortOrder);
        SearchResultBuilder executeSearch(string criteria, string[] searchColumn, int pageNumber, int itemsPerPage, string sortkey, string sortOrder);
        int getResultCount(string criteria, string[] searchColumn);
    }
}
