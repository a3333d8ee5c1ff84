/*
 * Serializable set of search inputs: a site, a date range, an optional recent-row count, two
 * criterion name/value pairs and three filter strings, all passed to SearchManager.GetSearcher.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;

namespace WeltaZo.Web
{
    [Serializable]
    public class SearchCriteria
    {
        public string SiteName { get; set; }

        public bool IsBasic { get; set; }

        public int? RecentCount { get; set; }
        
        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// When Searcher.FormatCriteria runs, Criterion1 and Criterion2 are rewritten in place on
        /// this object, so a caller holding it sees the mapped names.
        /// </summary>
        public string Criterion1 { get; set; }

        public string Criterion2 { get; set; }

        public string Criterion1Value { get; set; }

        public string Criterion2Value { get; set; }

        public string OrderTypeFilter { get; set; }

        public string CarrierTypeFilter { get; set; }

        public string ShipmentTypeFilter { get; set; }
    }
}
