/*
 * Writes one row per event to an error-log table over OLE DB. It does this only when a
 * configuration switch is on and the shared connection string is not empty; otherwise Log returns
 * without doing anything.
 */
using System;
using System.Configuration;
using System.Data.OleDb;
using WeltaZo.Plugins;
using System.Web;

namespace WeltaZo.Dorveren.Services
{
    /// <summary>
    /// Class used to write information to database.
    /// </summary>
    internal sealed class LogHelper
    {
        /// <summary>
        /// The type has only static members, so the private constructor keeps instances from being
        /// created.
        /// </summary>
        private LogHelper() { }

        // Messaging
        private static readonly bool messageLoggingEnabled = System.Convert.ToBoolean(ConfigurationManager.AppSettings["DorverenMessageLoggingEnabed"]);
        private static readonly string dsConnection = WeltaZo.Plugins.Connections.WeltaZo;


        /// <summary>
        /// Gets a value indicating whether this instance is logging enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is logging enabled; otherwise, <c>false</c>.
        /// </value>
        public static bool IsLoggingEnabled
        {
            // Both values are read once, when the type first initializes. A missing setting
            // converts to false; text that is not a boolean makes type initialization fail.
            get
            {
                if (dsConnection.Length == 0)
                    return false;
                return messageLoggingEnabled;
            }
        }

        public static void Log(DateTime eventBegin, DateTime eventEnd, string siteName, string orderNumber, string shipmentNumber, string packageNumber, string workstation, string number, string source, string message, string description)
        {
            if (!IsLoggingEnabled)
                return;

            // OLE DB binds ? placeholders by position, not by name, so the Add calls below must
            // stay in the same order as the column list.
            string insertString = @"
						INSERT INTO rstErrorLog(ErrorDate, ErrorTime, SiteName, OrderNumber, ShipmentNumber, PackageNumber, Workstation, ErrorNumber, ErrorSource, ErrorMessage, ErrorDescription)
						VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)
							";

            using (OleDbConnection cn = new OleDbConnection(dsConnection))
            {
                cn.Open();
                using (OleDbCommand cmd = new OleDbCommand(insertString, cn))
                {
                    // The date column takes the start of the event, while the time column below
                    // takes only the time of day of its end. For example, a start of 09:59 and an
                    // end of 10:01 store the 09:59 date and the time 10:01.
                    cmd.Parameters.Add(new OleDbParameter("@ErrorDate", OleDbType.Date) {Value = eventBegin});

                    cmd.Parameters.AddWithValue("@ErrorTime", eventEnd.TimeOfDay);
                    cmd.Parameters.AddWithValue("@SiteName", siteName);
                    cmd.Parameters.AddWithValue("@OrderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@ShipmentNumber", shipmentNumber);
                    cmd.Parameters.AddWithValue("@PackageNumber", packageNumber);
                    cmd.Parameters.AddWithValue("@Workstation", workstation);
                    cmd.Parameters.AddWithValue("@ErrorNumber", number);
                    cmd.Parameters.AddWithValue("@ErrorSource", source);
                    cmd.Parameters.AddWithValue("@ErrorMessage", message);
                    cmd.Parameters.AddWithValue("@ErrorDescription", description);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
