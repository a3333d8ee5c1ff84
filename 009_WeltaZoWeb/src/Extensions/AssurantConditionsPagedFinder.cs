/*
 * Paging source: GetPageData fetches one page and stores the total row count in
 * HttpContext.Current.Items. GetCount returns that count only when GetPageData already ran in the
 * same request; otherwise it returns 0.
 */
using System.Collections.Generic;
using System.Web;
using WeltaZo.Plugins.Assurant;

namespace WeltaZo.Web.Extensions
{
    public class AssurantConditionsPagedFinder
    {
        public int GetCount(string filterText)
        {
            object count = HttpContext.Current.Items["AssurantConditionsPagedFinder.GetPageData"];
            return (count is int) ? (int)count : 0;
        }

        public List<AssurantCondition> GetPageData(string filterText, int startRowIndex, int maximumRows)
        {
            // Converts the zero-based start row to an inclusive one-based range: start 20 with 10
            // rows requests rows 21 to 30.
            var results = AssurantSettingsDataSource.Instance.GetFilteredConditions(filterText, startRowIndex + 1, startRowIndex + maximumRows);
            HttpContext.Current.Items["AssurantConditionsPagedFinder.GetPageData"] = results.TotalRecords;
            return results.data;
        }
    }
}
