/*
 * Serves batch activity rows one page at a time, plus per-batch order counts and a void action.
 * GetCount and GetPageData both run one stored procedure: its first table holds the total and its
 * second the page rows. GetPageData stores that total in HttpContext.Current.Items, so a GetCount
 * later in the same request skips a second query. Each call opens and closes its own connection,
 * and the site name comes from session state.
 */
using WeltaZo.Plugins;
using System.Data;
using System.Data.OleDb;
using System.Web;

namespace WeltaZo.Web.Batch
{
    public class BatchActivityDataSource
    {
        /// <summary>
        /// If GetPageData already ran in this request, its cached total is returned; otherwise the
        /// procedure runs again for the same window and only its first table is read.
        /// </summary>
        public int GetCount(int startRowIndex, int maximumRows)
        {
            object cachedCount = HttpContext.Current.Items["BatchActivityDataSource.GetPageData"];

            // The pattern test fails when nothing is cached or the entry is not an int, so a query
            // follows.
            if (cachedCount is int count)
                return count;

            using (DataSet results = GetResults(startRowIndex, maximumRows))
            {
                return GetCountFromResults(results);
            }
        }

        /// <summary>
        /// Also writes the total under the key GetCount reads, so calling this first saves GetCount
        /// a round trip.
        /// </summary>
        public DataTable GetPageData(int startRowIndex, int maximumRows)
        {
            using (DataSet results = GetResults(startRowIndex, maximumRows))
            {
                HttpContext.Current.Items["BatchActivityDataSource.GetPageData"] = GetCountFromResults(results);
                return GetDataFromResults(results);
            }
        }

        private static int GetCountFromResults(DataSet results)
        {
            // A null set, no tables or an empty first table gives 0; the cast throws if the first
            // cell is not a boxed int.
            return (results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0) ? (int)results.Tables[0].Rows[0][0] : 0;
        }

        private static DataTable GetDataFromResults(DataSet results)
        {
            // Fewer than two tables gives null instead of an empty table.
            return (results != null && results.Tables.Count >= 2) ? results.Tables[1] : null;
        }

        /// <summary>
        /// Turns the zero-based start and page size into an inclusive one-based range: start 20 and
        /// size 10 send pageBegin 21 and pageEnd 30.
        /// </summary>
        private static DataSet GetResults(int startRowIndex, int maximumRows)
        {
            var commandText = "pelreto_FetchBatchInfo";
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                DataSet dataSet = new DataSet();
                using (OleDbDataAdapter dataAdapter = new OleDbDataAdapter(commandText, conn))
                {
                    dataAdapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
                    // A missing or non-string SiteName in session is sent as an empty string.
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@siteName", HttpContext.Current.Session["SiteName"] as string ?? string.Empty);
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@pageBegin", startRowIndex + 1);
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@pageEnd", startRowIndex + maximumRows);
                    dataAdapter.Fill(dataSet);

                    // The filled DataSet leaves the using blocks undisposed; both callers dispose
                    // it with their own using.
                    return dataSet;
                }
            }
        }

        public static DataTable GetSummary(string id)
        {
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                DataTable dt = new DataTable();
                using (OleDbDataAdapter dataAdapter = new OleDbDataAdapter("pelreto_FetchBatchOrderCounts", conn))
                {
                    dataAdapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@batchId", id);
                    dataAdapter.Fill(dt);

                    return dt;
                }
            }
        }

        /// <summary>
        /// Returns silently when id or orderNumber is null or empty, or id does not parse as an
        /// int. Null shipment and tracking numbers are sent as empty strings.
        /// </summary>
        public static void VoidBatchOrderData(string id, string orderNumber, string shipmentNumber, string trackingNumber)
        {
            if (string.IsNullOrEmpty(id))
                return;

            if (string.IsNullOrEmpty(orderNumber))
                return;

            if (!int.TryParse(id, out int batchId))
                return;

            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand("pelreto_VoidBatchOrderData", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@batchId", id);
                    cmd.Parameters.AddWithValue("@orderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumber", shipmentNumber ?? string.Empty);
                    cmd.Parameters.AddWithValue("@trackingNumber", trackingNumber ?? string.Empty);

                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
