/*
 * Supplies package data to the package lookup page from two sources. GetData runs the tracking
 * number lookup stored procedure and returns its first result table with ActualWeight retyped as
 * decimal. GetFDXTrackingData reads the FWS account details of the site account on the package's
 * shipment and calls FwsAgent.GetTrack with them. It then flattens every returned event into the
 * four-column table from MakeTrackDataTable, whose column names TrackDataDisplayName turns into
 * header text. Both public entry points return null for a blank tracking number, and the FDX path
 * also returns null wherever account details or a usable reply are missing.
 */
namespace WeltaZo.ManagementConsole.Support
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Web;
    using WeltaZo.ManagementConsole.ExternalCarrierActions.FDX.FWS;
    using ExtCarriers = WeltaZo.ManagementConsole.ExternalCarrierActions;
    using ExtCarriers_Backoffice = WeltaZo.ManagementConsole.ExternalCarrierActions.FDX.FWS.Backoffice;
    using ExtCarriers_Track = WeltaZo.ManagementConsole.ExternalCarrierActions.FDX.FWS.Track;
    using WeltaZo.Plugins;

    /// <summary>
    /// ViewPackageInfoDataSource class.
    /// </summary>
    public class ViewPackageInfoDataSource
    {

        /// <summary>
        /// Timestamp is typed as DateTime with Unspecified mode, so its value is not shifted
        /// between time zones when the table is serialized. The other three columns are added by
        /// name and hold strings.
        /// </summary>
        public static System.Data.DataTable MakeTrackDataTable()
        {
            return new System.Data.DataTable
            {
                Columns =
                {
                    new System.Data.DataColumn("Timestamp", typeof(DateTime)) { DateTimeMode = DataSetDateTime.Unspecified },
                    "Event",
                    "Description",
                    "Additional Comments"
                }
            };
        }

        public static string TrackDataDisplayName(string columnName)
        {
            // Null or empty names, and any name not listed below, get the generic label "Field".
            if (string.IsNullOrEmpty(columnName))
            {
                return "Field";
            }
            // Matching uses the lower-cased name and accepts both the spaced and unspaced forms,
            // so "AdditionalComments" and "Additional Comments" both display as "Additional
            // Comments".
            switch (columnName.ToLower())
            {
                case "timestamp": return "Event Time";
                case "event": return "Event";
                case "description": return "Description";
                case "additionalcomments": return "Additional Comments";
                case "additional comments": return "Additional Comments";
            }
            return "Field";
        }

        public static DataTable GetData(string trackingNumber)
        {
            // Whitespace-only numbers return null without touching the database.
            if (string.IsNullOrWhiteSpace(trackingNumber))
            {
                return null;
            }

            return QueryData(trackingNumber);
        }

        public static DataTable GetFDXTrackingData(string trackingNumber)
        {
            if (string.IsNullOrWhiteSpace(trackingNumber))
            {
                return null;
            }

            return GetFDXTracking(trackingNumber);
        }

        /// <summary>
        /// Queries the data.
        /// </summary>
        /// <param name="trackingNumber">The tracking number.</param>
        /// <returns>DataTable.</returns>
        private static DataTable QueryData(string trackingNumber)
        {
            const string Sql = "pelreto_TrackingNumberLookup";

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (var cmd = new OleDbCommand(Sql, connection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // CommandTimeout is measured in seconds.
                    cmd.CommandTimeout = 710;

                    var paramTrackingNumber = cmd.Parameters.Add("@trackingNumber", OleDbType.VarChar);
                    paramTrackingNumber.Value = trackingNumber ?? string.Empty;
                    paramTrackingNumber.Direction = ParameterDirection.Input;
                    using (var table = new DataSet())
                    {
                        using (var data = new OleDbDataAdapter(cmd))
                        {
                            data.Fill(table);
                        }
                        // A procedure that returns no result set gives null rather than an empty
                        // table.
                        if (table.Tables.Count == 0)
                        {
                            return null;
                        }
                        var dataTable = table.Tables[0];

                        // A column's DataType can change only while the table holds no rows. So
                        // the empty clone is retyped first and the rows are then imported, which
                        // converts each ActualWeight value to decimal.
                        var results = dataTable.Clone();
                        results.Columns["ActualWeight"].DataType = typeof(decimal);
                        foreach (DataRow row in dataTable.Rows)
                        {
                            results.ImportRow(row);
                        }
                        return results;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the fdx tracking.
        /// </summary>
        /// <param name="trackingNumber">The tracking number.</param>
        /// <returns>DataTable.</returns>
        private static DataTable GetFDXTracking(string trackingNumber)
        {
            DataTable dataTable = new DataTable();
            // OleDb binds parameters by position, so the single ? takes the tracking number
            // whatever name it is added under. The query matches site FDX accounts whose site
            // account has MeterType FWS and is the one recorded on the shipment that holds the
            // package.
            const string Sql = @"SELECT t1.FwsAccountNumber, t1.FwsUserKey, t1.FwsUserPwd, t1.MeterNumber FROM rstSiteAccountFDX t1 INNER JOIN rstSiteAccounts t2 ON t1.SiteAccount_ID = t2.SiteAccountID and ISNULL(MeterType,'')='FWS' INNER JOIN (SELECT t1.ShipmentID,t1.SiteAccount_ID FROM rstShipments t1 INNER JOIN rstPackages t2 on t1.ShipmentID = t2.Shipment_ID and t2.TrackingNumber = ? AND SiteAccount_ID IS NOT NULL) v ON t2.SiteAccountID = v.SiteAccount_ID ";

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (var cmd = new OleDbCommand(Sql, connection))
                {
                    cmd.CommandTimeout = 710;
                    cmd.Parameters.AddWithValue("@trackingNumber", trackingNumber);
                    using (var table = new DataSet())
                    {
                        using (var data = new OleDbDataAdapter(cmd))
                        {
                            data.Fill(table);
                        }
                        if (table.Tables.Count == 0)
                        {
                            return null;
                        }
                        var results = table.Tables[0].Clone();
                        foreach (DataRow row in table.Tables[0].Rows)
                        {
                            results.ImportRow(row);
                        }
                        dataTable = results;
                    }
                }
            }

            // With no matching account row there are no credentials to call the service with.
            if (dataTable.Rows.Count == 0)
            {
                return null;
            }

            // Only the first matching account row is used.
            DataRow row1 = dataTable.Rows[0];
            // All four values must be non-empty; DBNull values and missing columns count as empty
            // through GetDataRowPropertyOrEmpty.
            if (string.IsNullOrEmpty(GetDataRowPropertyOrEmpty(row1, "FwsAccountNumber")) || string.IsNullOrEmpty(GetDataRowPropertyOrEmpty(row1, "FwsUserKey")) || string.IsNullOrEmpty(GetDataRowPropertyOrEmpty(row1, "FwsUserPwd")) || string.IsNullOrEmpty(GetDataRowPropertyOrEmpty(row1, "MeterNumber")))
            {
                return null;
            }

            FwsAgent fwsAgent = new FwsAgent();
            var trackQutoesRequest = fwsAgent.GetTrack(trackingNumber, row1["FwsAccountNumber"].ToString(), row1["FwsUserKey"].ToString(), row1["FwsUserPwd"].ToString(), row1["MeterNumber"].ToString());
            if (trackQutoesRequest == null)
            {
                return null;
            }

            // An ERROR or FAILURE at the top level discards the whole reply, while lower
            // severities are accepted.
            if (trackQutoesRequest.HighestSeverity == ExtCarriers_Track.NotificationSeverityType.ERROR || trackQutoesRequest.HighestSeverity == ExtCarriers_Track.NotificationSeverityType.FAILURE)
            {
                return null;
            }

            if (trackQutoesRequest.CompletedTrackDetails == null)
            {
                return null;
            }

            // From this point the result is a table, which may have no rows if the reply holds no
            // events.
            var trackingDataTable = MakeTrackDataTable();
            foreach (var t in trackQutoesRequest.CompletedTrackDetails)
            {
                if (t == null)
                {
                    continue;
                }
                // An error on one detail skips only that detail, so other tracked items still add
                // rows.
                if (t.HighestSeverity == ExtCarriers_Track.NotificationSeverityType.ERROR || t.HighestSeverity == ExtCarriers_Track.NotificationSeverityType.FAILURE)
                {
                    continue;
                }
                if (t.TrackDetails == null)
                {
                    continue;
                }
                foreach (var details in t.TrackDetails)
                {
                    if (details == null)
                    {
                        continue;
                    }
                    if (details.Events == null)
                    {
                        continue;
                    }
                    foreach (var te in details.Events)
                    {
                        if (te == null)
                        {
                            continue;
                        }
                        // Each event becomes one row; a reply with two details of three events
                        // each gives six rows.
                        System.Data.DataRow newRow = trackingDataTable.NewRow();
                        newRow["Timestamp"] = te.Timestamp;
                        newRow["Event"] = te.EventType;
                        newRow["Description"] = te.EventDescription;
                        newRow["Additional Comments"] = te.StatusExceptionDescription;
                        trackingDataTable.Rows.Add(newRow);
                    }
                }
            }

            return trackingDataTable;
        }

        /// <summary>
        /// Returns the cell as text, or an empty string for a null row, a null value or a lookup
        /// that throws, such as an unknown column name.
        /// </summary>
        static string GetDataRowPropertyOrEmpty(System.Data.DataRow row, string property)
        {
            if (row == null)
            {
                return string.Empty;
            }
            try
            {
                var value = row[property];
                if (value != null)
                {
                    return value.ToString();
                }
                return string.Empty;
            } catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
