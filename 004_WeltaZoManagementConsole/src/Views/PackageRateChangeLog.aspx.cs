/*
 * Shows package rate change log entries in a grid, fetched one page at a time from a stored
 * procedure. GetPageData gets a page through GetPackageRateChangeLogs and stores the grand total
 * in HttpContext.Items, where GetCount later reads it. The count is therefore only right when
 * GetPageData has already run in the same request. GetPackageRateChangeLogs turns a 0-based start
 * and a page size into inclusive 1-based bounds, maps each row of the first result set to a
 * PackageRatechangeLogData, and reads the total from a second result set.
 */
namespace WeltaZo.ManagementConsole.Views
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Web;
    using WeltaZo.Integration.Resources;
    using WeltaZo.ManagementConsole.DatabaseHelpers;

    using Components;

    public partial class PackageRateChangeLog : BasePage
    {
        public PackageRateChangeLog()
            : base(TabNames.Carriers)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {           
        }

        /// <summary>
        /// Gets the total.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <param name="startRowIndex">The start row index.</param>
        /// <param name="maximumRows">The maximum rows.</param>
        /// <returns></returns>
        public int GetCount(string criteria, int startRowIndex, int maximumRows)
        {
            // The criteria and paging arguments are ignored here. The value comes only from the
            // item GetPageData sets under the same key, and a missing or non-int item gives 0.
            var count = HttpContext.Current.Items[@"PackageRateChangeLogDataSource.GetPageData"];
            return count is int ? (int)count : 0;
        }

        /// <summary>
        /// Gets the page data.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <param name="startRowIndex">The start row index.</param>
        /// <param name="maximumRows">The maximum rows.</param>
        /// <returns></returns>
        public IEnumerable<PackageRatechangeLogData> GetPageData(string criteria, int startRowIndex, int maximumRows)
        {
            var data = GetPackageRateChangeLogs(criteria, startRowIndex, maximumRows);
            // Stashes the total for GetCount; HttpContext.Items lives for one request, so the
            // value does not carry over to later requests.
            HttpContext.Current.Items[@"PackageRateChangeLogDataSource.GetPageData"] = data.TotalRecords;
            return data.data;
        }

        /// <summary>
        /// Gets the package RateChangeLogs.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <param name="startRowIndex">The start row index.</param>
        /// <param name="maximumRows">The maximum rows.</param>
        /// <returns></returns>
        public PackageRateChangeLogPagedData GetPackageRateChangeLogs(string criteria, int startRowIndex, int maximumRows)
        {
            using (var conn = new SqlConnection(DataSources.WeltaZo.ToSqlConnectionString()))
            {
                conn.Open();

                using (var cmd = new SqlCommand("pelreto_GetPackageRateChangeLogs", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@criteria", criteria);
                    // Converts a 0-based start plus a page size into inclusive 1-based bounds:
                    // startRowIndex 20 with maximumRows 10 asks for rows 21 to 30.
                    cmd.Parameters.AddWithValue("@pageBegin", startRowIndex + 1);
                    cmd.Parameters.AddWithValue("@pageEnd", startRowIndex + maximumRows);

                    using (var reader = cmd.ExecuteReader())
                    {
                        var auctions = new List<PackageRatechangeLogData>();

                        while (reader.Read())
                        {
                            // LogDate and EffectiveDate are read with GetDateTime, so those
                            // columns must hold non-null dates. The string columns go through
                            // ToString, which turns a database null into an empty string.
                            auctions.Add(new PackageRatechangeLogData()
                            {
                                LogDate = reader.GetDateTime(reader.GetOrdinal("LogDate")),
                                Action = reader["Action"].ToString(),
                                Carrier = reader["Carrier"].ToString(),
                                Description = reader["Description"].ToString(),
                                EffectiveDate = reader.GetDateTime(reader.GetOrdinal("EffectiveDate")),
                                FileName = reader["FileName"].ToString(),
                                Mode = reader["Mode"].ToString(),
                                RateType = reader["RateType"].ToString(),
                                Reference = reader["Reference"].ToString(),
                                Result = reader["Result"].ToString(),
                                UserName = reader["UserName"].ToString(),
                            });
                        }

                        // The procedure must return a second result set whose first row holds the
                        // total record count as an int in its first column; NextResult then Read
                        // positions the reader on it.
                        reader.NextResult();
                        reader.Read();

                        return new PackageRateChangeLogPagedData()
                        {
                            data = auctions,
                            TotalRecords = (int)reader[0],
                        };
                    }
                }
            }
        }
     

        protected void ChangelogRefresh_Click(object sender, EventArgs e)
        {
            // Rebinding makes the grid run its data selection again, so the log page is fetched
            // anew.
            PackageRateChangeLogGrid.DataBind();
        }
    }

    /// <summary>
    /// Carries one page of rows together with the full match count, so one database round trip
    /// serves both the grid rows and GetCount.
    /// </summary>
    public class PackageRateChangeLogPagedData
    {
        public List<PackageRatechangeLogData> data;
        public int TotalRecords;
    }

    public class PackageRatechangeLogData
    {
        public DateTime LogDate { get; set; }

        public string FileName { get; set; }

        public string UserName { get; set; }

        public string Mode { get; set; }

        public string Carrier { get; set; }

        public string RateType { get; set; }

        public DateTime EffectiveDate { get; set; }

        public string Reference { get; set; }

        public string Action { get; set; }

        public string Result { get; set; }

        public string Description { get; set; }
    }
}
