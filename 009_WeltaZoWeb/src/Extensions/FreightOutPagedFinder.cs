/*
 * Serves filtered grid pages of freight-out conditions, keeping the total in per-request items so
 * GetCount can read it; until GetPageData runs in a request, GetCount returns zero.
 */
using System.Collections.Generic;
using System.Web;
using WeltaZo.Plugins.FreightOut;

namespace WeltaZo.Web.Extensions
{
    public class FreightOutPagedFinder
    {
        public int GetCount(string filterText)
        {
            object pageCount = HttpContext.Current.Items["FreightOutPagedFinder.GetPageData"];
            return (pageCount is int) ? (int)pageCount : 0;
        }

        public List<FreightOutCondition> GetPageData(string filterText, int startRowIndex, int maximumRows)
        {
            // A zero-based start of 20 with 10 rows becomes the one-based inclusive range 21 to
            // 30.
            var pagedData = FreightOutDataSource.Instance.GetFilteredConditions(filterText, startRowIndex + 1, startRowIndex + maximumRows);
            HttpContext.Current.Items["FreightOutPagedFinder.GetPageData"] = pagedData.TotalRecords;
            return pagedData.data;
        }
    }
}
