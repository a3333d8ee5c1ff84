/*
 * Runs four read-only lookups against the WeltaZo data source: site names, the company's carriers,
 * the carriers of one named site, and abbreviation and name pairs from rstCarriers. Each method
 * builds its connection string through ConnectionStringHelper and applies the shared command
 * timeout. Each reader row is mapped to strings with ToString, which turns database nulls into
 * empty strings. Carriers come back with CarrierServices set to null, so these results carry no
 * service details.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.ManagementConsole.DatabaseHelpers;

namespace WeltaZo.ManagementConsole.Components
{
    /// <summary>
    /// Read-only queries against the WeltaZo database. Each method opens its own connection
    /// and returns a fully materialised list, so nothing stays open after it returns.
    /// </summary>
    internal sealed class ServiceHelperDB
    {
        /// <summary>
        /// Command timeout in seconds, the unit SqlCommand.CommandTimeout uses; set to 180 in the
        /// static constructor and applied by all four queries.
        /// </summary>
        private static int DatabaseClientReaderCommandTimeout;

        static ServiceHelperDB()
        {
            DatabaseClientReaderCommandTimeout = 180;
        }

        public static IEnumerable<string> GetSiteNames()
        {
            var siteNames = new List<string>();

            using (var connection = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                connection.Open();

                using (var sqlCommand = new SqlCommand("select SiteName from rstSites Order By SiteName", connection))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.CommandTimeout = DatabaseClientReaderCommandTimeout;

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // A null SiteName is added as an empty string, not skipped.
                            siteNames.Add(reader["SiteName"].ToString());
                        }
                    }
                }
            }

            return siteNames;
        }

        public static IEnumerable<Carrier> GetCompanyCarriersTopLevelOnly()
        {
            var carriers = new List<Carrier>();

            using (var connection = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                connection.Open();
                using (var command = new SqlCommand("pelreto_ListCompanyCarrierInfo", connection)
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandTimeout = DatabaseClientReaderCommandTimeout
                })
                {
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // IsActive and IsGenericCarrier are true only when the column's text
                            // is exactly 1; any other value, including a database null, gives
                            // false.
                            var carrier = new Carrier
                            {
                                CarrierAbbreviation = reader["CarrierAbbreviation"].ToString(),
                                CarrierName = reader["CarrierName"].ToString(),
                                CarrierServices = null,
                                IsActive = reader["IsActive"].ToString() == "1",
                                IsGenericCarrier = reader["IsGeneric"].ToString() == "1"
                            };
                            carriers.Add(carrier);
                        }
                    }
                }
            }

            return carriers;
        }

        /// <summary>
        /// Uses the same row mapping as GetCompanyCarriersTopLevelOnly, but the stored procedure
        /// receives siteName as a parameter rather than having it placed in the SQL text.
        /// </summary>
        public static IEnumerable<Carrier> GetSiteCarriersTopLevelOnly(string siteName)
        {
            var carriers = new List<Carrier>();

            using (var connection = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                connection.Open();
                using (var command = new SqlCommand("pelreto_ListSiteCarrierInfo", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@siteName", siteName);
                    command.CommandTimeout = DatabaseClientReaderCommandTimeout;

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var carrier = new Carrier
                            {
                                CarrierAbbreviation = reader["CarrierAbbreviation"].ToString(),
                                CarrierName = reader["CarrierName"].ToString(),
                                CarrierServices = null,
                                IsActive = reader["IsActive"].ToString() == "1",
                                IsGenericCarrier = reader["IsGeneric"].ToString() == "1"
                            };
                            carriers.Add(carrier);
                        }
                    }
                }
            }

            return carriers;
        }

        public static IEnumerable<KeyValuePair<string, string>> GetGenericCarrierNames()
        {
            var carrierNames = new List<KeyValuePair<string, string>>();

            using (var connection = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                connection.Open();

                // Results are ordered by abbreviation. Because a List is used rather than a
                // dictionary, rows with the same abbreviation are all kept.
                using (var sqlCommand = new SqlCommand("select CarrierAbbreviation,CarrierName from rstCarriers where CarrierID >= 9000 order by CarrierAbbreviation", connection))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.CommandTimeout = DatabaseClientReaderCommandTimeout;

                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            carrierNames.Add(new KeyValuePair<string, string>(reader["CarrierAbbreviation"].ToString(), reader["CarrierName"].ToString()));
                        }
                    }
                }
            }

            return carrierNames;
        }

        /// <summary>
        /// Uses the DatabaseClientReaderCommandTimeout app setting when it parses as an int and
        /// falls back to the field otherwise. For example, a setting of 300 yields 300, while a
        /// missing, empty or non-numeric setting yields 180. The setting is read from configuration
        /// on each access.
        /// </summary>
        private static int ReaderCommandTimeout
        {
            get
            {
                string TimeOut = ConfigurationManager.AppSettings["DatabaseClientReaderCommandTimeout"];
                int value;
                if (!string.IsNullOrEmpty(TimeOut) && int.TryParse(TimeOut, out value))
                {
                    return value;
                }

                return DatabaseClientReaderCommandTimeout;
            }
        }
    }
}
