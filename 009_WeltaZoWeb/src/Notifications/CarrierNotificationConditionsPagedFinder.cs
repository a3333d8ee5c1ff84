/*
 * Serves one page of filtered notification conditions to a paged data control and reports the
 * total row count. GetPageData stores that count in the per-request HttpContext items, where
 * GetCount reads it.
 */
using System.Collections.Generic;
using System.Web;

namespace WeltaZo.Web.Notifications
{
    public class CarrierNotificationConditionsPagedFinder
    {
        public int GetCount(string filterText)
        {
            // Returns 0 unless GetPageData already ran in this request. filterText is ignored
            // here.
            var totalCount = HttpContext.Current.Items["CarrierNotificationConditionsPagedFinder.GetPageData"];

            return
                totalCount is int
                ? (int)totalCount
                : 0;
        }

        public List<CarrierNotificationCondition> GetPageData(string filterText, int startRowIndex, int maximumRows)
        {
            // Turns the zero-based start into a one-based inclusive range: startRowIndex 20 with
            // 10 rows asks for 21 to 30.
            var start = startRowIndex + 1;
            var end = startRowIndex + maximumRows;

            var totalRecordsAndData = CarrierNotificationDataSource.Instance.GetFilteredConditions(filterText, start, end);

            HttpContext.Current.Items["CarrierNotificationConditionsPagedFinder.GetPageData"] = totalRecordsAndData.TotalRecords;

            return totalRecordsAndData.data;
        }
    }
}
