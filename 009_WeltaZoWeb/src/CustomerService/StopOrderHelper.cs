/*
 * Reads and maintains stop-order rules in the rstStopOrders table over OLE DB, and asks a stored
 * procedure whether a given shipment is caught by one of them. Each static method opens its own
 * connection from Connections.WeltaZo, runs one parameterized command and disposes everything
 * through using blocks, so calls share no state and need no set order. A rule is keyed by
 * SiteName, AppliesToAllSites, StopCondition and StopValue together, and GetStopOrderBySetting,
 * Add, Release and Delete all match rows on exactly those four values. StopOrder is the row shape
 * passed in and out of every method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using WeltaZo.Plugins;

namespace WeltaZo.Web.CustomerService
{
    /// <summary>
    /// One stop-order rule; the four key properties identify the row, while the created and
    /// released properties are filled only by the table reads, not by GetStopOrder.
    /// </summary>
    internal class StopOrder
    {
        public string SiteName { get; set; }
        public bool AppliesToAllSites { get; set; }
        public string StopCondition { get; set; }
        public string StopValue { get; set; }
        public string StopMessage { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public string ReleasedBy { get; set; }
        public DateTime? ReleasedOn { get; set; }
        /// <summary>
        /// Derived from ReleasedOn rather than read from the IsReleased column, so an object whose
        /// ReleasedOn is unset reports false whatever the stored flag says.
        /// </summary>
        public bool IsReleased => ReleasedOn.HasValue;
    }

    /// <summary>
    /// Has only static members; the private constructor keeps callers from creating instances.
    /// </summary>
    internal sealed class StopOrderHelper
    {
        static StopOrderHelper()
        {
        }

        private StopOrderHelper()
        {
            // Not creatable
        }

        /// <summary>
        /// Sends the shipment's details to the stored procedure and maps its first result row to a
        /// StopOrder, or returns null when no row comes back. Only the five rule fields are filled,
        /// so the result has CreatedOn at DateTime.MinValue, ReleasedOn null and therefore
        /// IsReleased false.
        /// </summary>
        public static StopOrder GetStopOrder(string siteName, string orderNumber, string internalShipmentNumber, string requestedService, string customerPreference, 
            string shipToCustomer, string shipToState, string shipToZip, 
            string referenceS1, string referenceS2, string referenceS3, string referenceS4)
        {

            var prcName = "pelreto_GetShipmentStopOrder";

            using (var cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();

                using (var cmd = new OleDbCommand(prcName, cn))
                {
                    // OLE DB binds parameters by position, so the order of the AddWithValue calls
                    // below must follow the procedure's parameter order; the names given here do
                    // not decide the binding.
                    cmd.CommandType = CommandType.StoredProcedure;

                    // Each argument is replaced by an empty string when null, so all twelve
                    // parameters carry a real value.
                    cmd.Parameters.AddWithValue("@siteName", siteName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@orderNumber", orderNumber ?? string.Empty);
                    cmd.Parameters.AddWithValue("@internalShipmentNumber", internalShipmentNumber ?? string.Empty);

                    cmd.Parameters.AddWithValue("@requestedService", requestedService ?? string.Empty);
                    cmd.Parameters.AddWithValue("@customerPreference", customerPreference ?? string.Empty);

                    cmd.Parameters.AddWithValue("@shipToCustomer", shipToCustomer ?? string.Empty);
                    cmd.Parameters.AddWithValue("@shipToState", shipToState ?? string.Empty);
                    cmd.Parameters.AddWithValue("@shipToZip", shipToZip ?? string.Empty);

                    cmd.Parameters.AddWithValue("@referenceS1", referenceS1 ?? string.Empty);
                    cmd.Parameters.AddWithValue("@referenceS2", referenceS2 ?? string.Empty);
                    cmd.Parameters.AddWithValue("@referenceS3", referenceS3 ?? string.Empty);
                    cmd.Parameters.AddWithValue("@referenceS4", referenceS4 ?? string.Empty);

                    using (var reader = cmd.ExecuteReader())
                    {
                        // An empty result means the shipment is not stopped; any rows after the
                        // first are ignored.
                        if (!reader.Read())
                        {
                            return null;
                        }

                        return new StopOrder
                        {
                            SiteName = reader["SiteName"].ToString(),
                            AppliesToAllSites = Convert.ToBoolean(reader["AppliesToAllSites"]),
                            StopCondition = reader["StopCondition"].ToString(),
                            StopValue = reader["StopValue"].ToString(), 
                            StopMessage = reader["StopMessage"].ToString()
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the single rule whose four key values equal the arguments and returns it fully
        /// filled, or null when nothing matches.
        /// </summary>
        public static StopOrder GetStopOrderBySetting(string siteName, bool appliesToAllSites, string stopCondition, string stopValue)
        {
            var sql = @"
select 
    SiteName,
    AppliesToAllSites,
    StopCondition,
    StopValue,
    StopMessage,
    CreatedBy,
    CreatedOn,
    ReleasedBy,
    ReleasedOn,
    IsReleased
from 
    rstStopOrders 
where 
    SiteName = ? and
    AppliesToAllSites = ? and
    StopCondition = ? and 
    StopValue = ?
";

            using (var cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand(sql, cn))
                {
                    // These bind to the ? placeholders by position, so their order must match the
                    // where clause: site, all-sites flag, condition, value.
                    cmd.Parameters.AddWithValue("@SiteName", siteName);
                    cmd.Parameters.AddWithValue("@AppliesToAllSites", appliesToAllSites);
                    cmd.Parameters.AddWithValue("@StopCondition", stopCondition);
                    cmd.Parameters.AddWithValue("@StopValue", stopValue);

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (!reader.Read())
                        {
                            return null;
                        }

                        return new StopOrder
                        {
                            AppliesToAllSites = Convert.ToBoolean(reader["AppliesToAllSites"]),
                            CreatedBy = reader["CreatedBy"].ToString(),
                            CreatedOn = Convert.ToDateTime(reader["CreatedOn"]),
                            ReleasedBy = reader["ReleasedBy"] == DBNull.Value ? string.Empty : reader["ReleasedBy"].ToString(),
                            ReleasedOn = reader["ReleasedOn"] == DBNull.Value ? new DateTime?() : Convert.ToDateTime(reader["ReleasedOn"]),
                            SiteName = reader["SiteName"].ToString(),
                            StopCondition = reader["StopCondition"].ToString(),
                            StopMessage = reader["StopMessage"].ToString(),
                            StopValue = reader["StopValue"].ToString()
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Returns every rule, sorted by site and then newest first within a site. The rows are
        /// copied into a list before the reader and connection close, so callers can enumerate the
        /// result after the method returns.
        /// </summary>
        public static IEnumerable<StopOrder> GetStopOrders()
        {
            var sql = @"
select 
    SiteName,
    AppliesToAllSites,
    StopCondition,
    StopValue,
    StopMessage,
    CreatedBy,
    CreatedOn,
    ReleasedBy,
    ReleasedOn,
    IsReleased
from 
    rstStopOrders 
order by SiteName, CreatedOn desc
                            ;";

            using (var cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand(sql, cn))
                {
                    var list = new List<StopOrder>();

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var item = new StopOrder();
                            item.SiteName = reader["SiteName"].ToString();
                            item.AppliesToAllSites = Convert.ToBoolean(reader["AppliesToAllSites"]);
                            item.StopCondition = reader["StopCondition"].ToString();
                            item.StopValue = reader["StopValue"].ToString();
                            item.StopMessage = reader["StopMessage"].ToString();
                            item.CreatedBy = reader["CreatedBy"].ToString();
                            item.CreatedOn = Convert.ToDateTime(reader["CreatedOn"]);
                            item.ReleasedBy = reader["ReleasedBy"] == DBNull.Value ? string.Empty : reader["ReleasedBy"].ToString();
                            // ReleasedOn stays null when the column is null, which keeps
                            // IsReleased false for that item.
                            if (reader["ReleasedOn"] != DBNull.Value)
                            {
                                item.ReleasedOn = Convert.ToDateTime(reader["ReleasedOn"]);
                            }

                            // A rule with an empty site that applies to all sites is given the
                            // display name ALL; a non-empty site name is kept even when the flag
                            // is set.
                            if (string.IsNullOrEmpty(item.SiteName) && item.AppliesToAllSites)
                            {
                                item.SiteName = "ALL";
                            }

                            list.Add(item);
                        }
                    }

                    return list;
                }
            }
        }

        /// <summary>
        /// Saves a rule as a replace: one batch first deletes any row with the same four key values
        /// and then inserts the new row, so at most one copy of the key is left after it runs,
        /// assuming the provider accepts the two statements in one command.
        /// </summary>
        public static void Add(StopOrder item)
        {
            var sql = @"
                            delete from rstStopOrders where SiteName = ? and AppliesToAllSites = ? and StopCondition = ? and StopValue = ?;
                            insert into rstStopOrders
                            (
                                SiteName,
                                AppliesToAllSites,
                                StopCondition,
                                StopValue,
                                StopMessage,
                                CreatedBy,
                                CreatedOn,
                                ReleasedBy,
                                ReleasedOn,
                                IsReleased
                            ) 
                            values
                            (
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
                                ?,
								?,
								?
                            )
                        ";
            using (var cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand(sql, cn))
                {
                    // The first four positional values feed the delete statement's where clause;
                    // the ten that follow fill the insert columns in their listed order.
                    cmd.Parameters.AddWithValue("@DeleteSiteName", item.SiteName);
                    cmd.Parameters.AddWithValue("@DeleteAppliesToAllSites", item.AppliesToAllSites);
                    cmd.Parameters.AddWithValue("@DeleteStopCondition", item.StopCondition);
                    cmd.Parameters.AddWithValue("@DeleteStopValue", item.StopValue);

                    cmd.Parameters.AddWithValue("@SiteName", item.SiteName);
                    cmd.Parameters.AddWithValue("@AppliesToAllSites", item.AppliesToAllSites);
                    cmd.Parameters.AddWithValue("@StopCondition", item.StopCondition);
                    cmd.Parameters.AddWithValue("@StopValue", item.StopValue);
                    cmd.Parameters.AddWithValue("@StopMessage", item.StopMessage);
                    cmd.Parameters.AddWithValue("@CreatedBy", item.CreatedBy);
                    // The date parameters are typed explicitly as OleDbType.Date instead of
                    // letting AddWithValue infer a type from the value.
                    cmd.Parameters.Add(new OleDbParameter("@CreatedOn", OleDbType.Date) { Value = item.CreatedOn });
                    cmd.Parameters.AddWithValue("@ReleasedBy", item.ReleasedBy);
                    cmd.Parameters.Add(new OleDbParameter("@ReleasedOn", OleDbType.Date) { Value = item.ReleasedOn});
                    // The stored flag is computed from ReleasedOn, so a new rule with no release
                    // time is stored as not released.
                    cmd.Parameters.AddWithValue("@IsReleased", item.IsReleased);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Marks the matching rule as released in the table; a null item does nothing. The item
        /// passed in is changed: its ReleasedOn is set when it was empty, so after the call it
        /// shows IsReleased true.
        /// </summary>
        public static void Release(StopOrder item)
        {
            if (item == null)
            {
                return;
            }

            // A release time the caller already set is kept; otherwise the local clock time is
            // used, so releasing at 14:05 stores 14:05 in both the object and the row.
            if (!item.ReleasedOn.HasValue)
            {
                item.ReleasedOn = DateTime.Now;
            }

            // IsReleased is written as the literal 1 here, so only ReleasedBy and ReleasedOn come
            // from the item.
            var sql = @"
                            update rstStopOrders set 
                                ReleasedBy = ?,
                                ReleasedOn = ?,
                                IsReleased = 1
                            where 
                                SiteName = ? and
                                AppliesToAllSites = ? and
                                StopCondition = ? and 
                                StopValue = ?
                        ";

            using (var cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand(sql, cn))
                {
                    // Positional order is the two SET values first and then the four key values of
                    // the where clause.
                    cmd.Parameters.AddWithValue("@ReleasedBy", item.ReleasedBy);
                    cmd.Parameters.Add(new OleDbParameter("@ReleasedOn", OleDbType.Date) { Value=item.ReleasedOn});
                    cmd.Parameters.AddWithValue("@SiteName", item.SiteName);
                    cmd.Parameters.AddWithValue("@AppliesToAllSites", item.AppliesToAllSites);
                    cmd.Parameters.AddWithValue("@StopCondition", item.StopCondition);
                    cmd.Parameters.AddWithValue("@StopValue", item.StopValue);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes every row matching the item's four key values; unlike Release there is no null
        /// check, so item must not be null.
        /// </summary>
        public static void Delete(StopOrder item)
        {
            var sql = @"delete from rstStopOrders where SiteName = ? and AppliesToAllSites = ? and StopCondition = ? and StopValue = ?;";

            using (var cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@DeleteSiteName", item.SiteName);
                    cmd.Parameters.AddWithValue("@DeleteAppliesToAllSites", item.AppliesToAllSites);
                    cmd.Parameters.AddWithValue("@DeleteStopCondition", item.StopCondition);
                    cmd.Parameters.AddWithValue("@DeleteStopValue", item.StopValue);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
