/*
 * Supplies the account status grid with paged rows from a stored procedure. GetPageData runs the
 * query for one page and stores the total row count in the current request's Items. GetCount only
 * returns that stored value, so it gives a real total only when GetPageData ran earlier in the
 * same request, and 0 otherwise. The procedure returns the page rows first, then a one-row result
 * holding the total.
 */
using WeltaZo.Integration.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Web;

namespace WeltaZo.ManagementConsole.GoLive
{
    public class DalsalorAccountStatusDatasource
    {
        private const string CACHE_KEY_PAGE_DATA = "DalsalorAccountStatusDatasource.GetPageData";
        private const string CONFIG_KEY_SHOW_ALL = "GoLiveDalsalorAccountsShowAll";

        public DalsalorAccountStatusDatasource()
        {

        }

        public int GetCount(string filterText)
        {
            // there has got to be a better way then caching this result
            object r = HttpContext.Current.Items[CACHE_KEY_PAGE_DATA];
            // Items lasts for one request only. Without an earlier GetPageData call in this
            // request the value is null and the count is 0.
            if (r is int)
                return (int) r;
            return 0;
        }

        public IEnumerable<DalsalorAccountStatusData> GetPageData(string filterText, int startRowIndex, int maximumRows)
        {
            // there has got to be a better way then caching this result
            DalsalorAccountStatusPagedData pagedData = GetDalsalorAccountStatus(filterText, startRowIndex, maximumRows);
            HttpContext.Current.Items[CACHE_KEY_PAGE_DATA] = pagedData.TotalRecords;
            return pagedData.data;   
        }

        public DalsalorAccountStatusPagedData GetDalsalorAccountStatus(string filterText, int startRowIndex, int maximumRows)
        {
            using (var cn = new OleDbConnection(Integration.Resources.DataSources.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand("pelreto_FilterDalsalorAccountStatus", cn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@criteria", filterText);
                    cmd.Parameters.AddWithValue("@activeOnly", ShowActiveAccountsOnly);
                    // Converts the zero-based start index to a one-based inclusive range: start 20
                    // with 10 rows asks for rows 21 to 30.
                    cmd.Parameters.AddWithValue("@pageBegin", startRowIndex + 1);
                    cmd.Parameters.AddWithValue("@pageEnd", startRowIndex + maximumRows);
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        var pagedData = new DalsalorAccountStatusPagedData();
                        var list = new List<DalsalorAccountStatusData>();
                        while (r.Read())
                        {
                            // A blank or whitespace-only shipper number becomes the
                            // MISSING_SHIPPER_NUMBER placeholder, which the status page checks to
                            // disable the commission link. A non-blank value is kept untrimmed.
                            var newValue = new DalsalorAccountStatusData()
                            {
                                AccountName = r["AccountName"].ToString(),
                                AccountNumber = r["AccountNumber"].ToString(),
                                SiteName = r["SiteName"].ToString(),
                                DalsalorShipperNumber = r["ShipperNumber"].ToString().Trim().Length==0 ? DalsalorAccountStatusData.MISSING_SHIPPER_NUMBER : r["ShipperNumber"].ToString(),
                                CommissionStatusFriendly = r["CommissionStatusFriendly"].ToString(),
                            };
                            list.Add(newValue);
                        }
                        // Moves to the second result set, whose first row and first column hold
                        // the total. If that set has no row, reading r[0] throws.
                        r.NextResult();
                        r.Read();
                        pagedData.data = list;
                        pagedData.TotalRecords = (int)r[0];
                        return pagedData;
                    }
                }
            }
        }

        /// <summary>
        /// The setting means "show all", so it is inverted: "true" gives all accounts, "false"
        /// gives active only, and a missing or unparsable value defaults to active only.
        /// </summary>
        protected bool ShowActiveAccountsOnly
        {
            get
            {
                var b = System.Configuration.ConfigurationManager.AppSettings[CONFIG_KEY_SHOW_ALL];
                bool s;
                if (b != null && bool.TryParse(b, out s))
                    return !s;
                return true;
            }
        }
    }

    public class DalsalorAccountStatusPagedData
    {
        public List<DalsalorAccountStatusData> data;
        public int TotalRecords;
    }

    public class DalsalorAccountStatusData
    {
        public string SiteName { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public string DalsalorShipperNumber { get; set; }
        public string CommissionStatusFriendly { get; set; }

        public static readonly string MISSING_SHIPPER_NUMBER = "------";
    }
}
