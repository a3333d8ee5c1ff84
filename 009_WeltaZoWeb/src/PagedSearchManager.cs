using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Web;

namespace WeltaZo.Web
{
    /// <summary>
    /// Used by PagedObjectDataSource to get data for the current page as well as the total number of pages
    /// </summary>
    public class PagedSearchManager
    {
        /// <summary>
        /// Used by PagedObjectDataSource
        /// </summary>
        public int GetCount(SearchCriteria SearchCriteria)
        {
            // GetPageData stores the total count in the per-request items, so in the same request
            // the count is reused instead of running the query a second time.
            object pageData = HttpContext.Current.Items["PagedSearchManager.GetPageData"];
            if (pageData is int)
                return (int)pageData;

            // Only TotalCount is read here, so the 50-row page size is used just to get the count.
            using (SearchResult productData = SearchManager.GetSearcher(SearchCriteria).GetData(1, 50))  //we are just counting and not using data
            {
                return productData.TotalCount;
            }
        }

        /// <summary>
        /// Used by PagedObjectDataSource
        /// </summary>
        public DataTable GetPageData(SearchCriteria SearchCriteria, int startRowIndex, int maximumRows)
        {
            using (SearchResult productData = SearchManager.GetSearcher(SearchCriteria).GetData(startRowIndex, maximumRows))
            {
                //kindof a hack but there is no good way for supporting paging by stored procedure result to return total number of rows as well
                HttpContext.Current.Items["PagedSearchManager.GetPageData"] = productData.TotalCount;
                HttpContext.Current.Items["PagedSearchManager.GetPageData.HasMore"] = productData.HasMore;
                return productData.DataPage;
            }
        }

    }
}
