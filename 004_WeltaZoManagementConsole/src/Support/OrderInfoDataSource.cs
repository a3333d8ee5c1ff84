namespace WeltaZo.ManagementConsole.Support
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Web;
    using WeltaZo.Plugins;

    /// <summary>
    /// OrderInfoDataSource class.
    /// </summary>
    public class OrderInfoDataSource
    {
        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <param name="orderNumber">The order number.</param>
        /// <returns>System.Int32.</returns>
        public int GetCount(string orderNumber)
        {
            // Reuses the count that GetPageData stored for this request, so the grid's count call
            // does not rerun the stored procedure.
            var value = HttpContext.Current.Items["OrderInfoDataSource.GetPageData"];
            if (value is int)
            {
                return (int)value;
            }

            // Only reached if no page was fetched earlier in the request; the row range does not
            // affect the count.
            using (var results = GetResults(orderNumber, 1, 50))
            {
                return GetCountFromResults(results);
            }
        }

        /// <summary>
        /// Gets the page data.
        /// </summary>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="maximumRows">The maximum rows.</param>
        /// <returns>DataTable.</returns>
        public DataTable GetPageData(string orderNumber, int startRowIndex, int maximumRows)
        {
            using (var results = GetResults(orderNumber, startRowIndex, maximumRows))
            {
                HttpContext.Current.Items["OrderInfoDataSource.GetPageData"] = GetCountFromResults(results);
                return GetDataFromResults(results);
            }
        }

        /// <summary>
        /// Gets the count from results.
        /// </summary>
        /// <param name="results">The results.</param>
        /// <returns>System.Int32.</returns>
        private static int GetCountFromResults(DataSet results)
        {
            // The stored procedure returns the count first and the rows second; an empty or
            // missing first table yields 0.
            if (results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0)
            {
                return (int)results.Tables[0].Rows[0][0];
            }

            return 0;
        }

        /// <summary>
        /// Gets the data from results.
        /// </summary>
        /// <param name="results">The results.</param>
        /// <returns>DataTable.</returns>
        private static DataTable GetDataFromResults(DataSet results)
        {
            if (results != null && results.Tables.Count >= 2)
            {
                // Returns null instead of throwing when the procedure produced fewer than two
                // result sets.
                return results.Tables[1];
            }

            return null;
        }

        /// <summary>
        /// Gets the results.
        /// </summary>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="maximumRows">The maximum rows.</param>
        /// <returns>DataSet.</returns>
        private static DataSet GetResults(string orderNumber, int startRowIndex, int maximumRows)
        {
            // Opens a fresh connection per call; the filled DataSet remains usable after the
            // connection is disposed.
            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                var results = new DataSet();

                using (var data = new OleDbDataAdapter("pelreto_OrderNumberLookup", connection))
                {
                    data.SelectCommand.CommandType = CommandType.StoredProcedure;
                    // A null order number is sent as an empty string because AddWithValue with
                    // null leaves the parameter without a value.
                    data.SelectCommand.Parameters.AddWithValue("@orderNumber", orderNumber ?? string.Empty);
                    // startRowIndex is zero-based; the procedure receives a 1-based inclusive
                    // range, so index 50 with 50 rows asks for rows 51 to 100.
                    data.SelectCommand.Parameters.AddWithValue("@betweenA", startRowIndex + 1);
                    data.SelectCommand.Parameters.AddWithValue("@betweenB", startRowIndex + maximumRows);
                    data.Fill(results);
                    return results;
                }
            }
        }
    }
}
