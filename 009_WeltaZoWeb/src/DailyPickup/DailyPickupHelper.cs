/*
 * Stores and loads daily carrier pickup schedules. Each rstDailyPickup row ties a site, a carrier
 * abbreviation and a service group to a time zone name, an enabled flag, and a pickup time string
 * plus an action for each of the seven weekdays, and the static methods map these rows to and from
 * PickupTimeSetting objects. Each database method opens its own OleDb connection from
 * Connections.WeltaZo and disposes it before returning, so calls share no connection or
 * transaction and need no particular order. Carrier and service-code lookups go through the shared
 * DataServices instance instead. GetPickupTimeForDayOfWeek builds on the three-key GetPickupTime
 * to give one weekday's time and action, and ConvertToFacilityTime shifts a DateTime into the zone
 * named by a row's TimeZone text.
 */
namespace WeltaZo.Web.DailyPickup
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using System.Web;
    using WeltaZo.Plugins;
    using WeltaZo.Web.Components;
    using WeltaZo.Web.Core;

    /// <summary>
    /// Has only static members, and its one shared piece of state is the services field, so results
    /// depend only on arguments and database contents.
    /// </summary>
    public class DailyPickupHelper
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by every caller and thread that
        /// reaches GetCarrierAbbreviations or GetCarrierServices.
        /// </summary>
        static DataServices services = new DataServices();

        /// <summary>
        /// Returns one page of pickup rows for siteName that match filterText, together with the
        /// total number of matches. The stored procedure must return two result sets: the rows
        /// first, then a row whose first column holds the total as an Int32.
        /// </summary>
        public static DailyPickupData GetFiltered(string siteName, string filterText, int firstItem, int lastItem)
        {
            DailyPickupData returnVal = new DailyPickupData();
            string sql = "pelreto_FilterDailyPickup";
            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(sql, connection))
                {
                    // With CommandType.StoredProcedure the OleDb provider passes parameters by
                    // position, so these four AddWithValue calls must stay in the order the
                    // procedure declares its parameters. The names here only help the reader.
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@siteName", siteName);
                    command.Parameters.AddWithValue("@criteria", filterText);
                    // firstItem and lastItem are passed through unchanged, and the stored
                    // procedure decides how they bound the page.
                    command.Parameters.AddWithValue("@pageBegin", firstItem);
                    command.Parameters.AddWithValue("@pageEnd", lastItem);
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        List<PickupTimeSetting> pickupTimes = new List<PickupTimeSetting>();
                        while (reader.Read())
                        {
                            PickupTimeSetting setting = new PickupTimeSetting();
                            // int.Parse and bool.Parse work on the ToString form. A DBNull value
                            // becomes an empty string and throws FormatException, while a boolean
                            // column yields "True" or "False", which bool.Parse accepts.
                            setting.ID = int.Parse(reader["DailyPickupID"].ToString());
                            setting.SiteName = reader["SiteName"].ToString();
                            setting.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                            // ServiceType and the seven day actions are read as strings and turned
                            // back into enum values by EnumHelper.QuickParse. The pickup times
                            // stay as strings and are only parsed later, in
                            // GetPickupTimeForDayOfWeek.
                            setting.PickupService = EnumHelper.QuickParse<PickupTimeSetting.ServiceGroup>(reader["ServiceType"].ToString());
                            setting.Enabled = bool.Parse(reader["Enabled"].ToString());
                            setting.TimeZone = reader["TimeZone"].ToString();
                            setting.SundayPickupTime = reader["SundayPickupTime"].ToString();
                            setting.MondayPickupTime = reader["MondayPickupTime"].ToString();
                            setting.TuesdayPickupTime = reader["TuesdayPickupTime"].ToString();
                            setting.WednesdayPickupTime = reader["WednesdayPickupTime"].ToString();
                            setting.ThursdayPickupTime = reader["ThursdayPickupTime"].ToString();
                            setting.FridayPickupTime = reader["FridayPickupTime"].ToString();
                            setting.SaturdayPickupTime = reader["SaturdayPickupTime"].ToString();
                            setting.SundayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["SundayAction"].ToString());
                            setting.MondayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["MondayAction"].ToString());
                            setting.TuesdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["TuesdayAction"].ToString());
                            setting.WednesdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["WednesdayAction"].ToString());
                            setting.ThursdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["ThursdayAction"].ToString());
                            setting.FridayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["FridayAction"].ToString());
                            setting.SaturdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["SaturdayAction"].ToString());

                            pickupTimes.Add(setting);
                        }

                        // Moves to the second result set, which holds the count. If the procedure
                        // returns only one set, the Read that follows returns false and reader[0]
                        // throws.
                        reader.NextResult();
                        reader.Read();
                        // The cast needs the count column to be exactly Int32, since an unboxing
                        // cast does not convert a bigint or decimal. TotalRecords counts all
                        // matches while data holds only the current page. For example, 45 matches
                        // shown ten at a time give TotalRecords 45 and a list of at most ten
                        // settings.
                        returnVal.TotalRecords = (int)reader[0];
                        returnVal.data = pickupTimes;
                    }
                }
            }

            return returnVal;
        }

        /// <summary>
        /// Converts t into the zone named by timeZone, using Windows time zone IDs. A null, empty
        /// or unlisted name returns t unchanged, and the match is case-sensitive, so "central"
        /// leaves t as it was.
        /// </summary>
        public static DateTime ConvertToFacilityTime(DateTime t, string timeZone)
        {
            //Convert for the carriers time zone
            if (!string.IsNullOrEmpty(timeZone))
            {
                // TimeZoneInfo.ConvertTime treats t as UTC if its Kind is Utc and as server local
                // time otherwise, and the "Standard Time" IDs still apply daylight saving.
                // Example: t = 14:00 with Kind Utc and "Central" gives 08:00 in winter (UTC−6) and
                // 09:00 in summer (UTC−5). FindSystemTimeZoneById throws TimeZoneNotFoundException
                // if the host lacks the ID.
                switch (timeZone)
                {
                    case "Alaska":
                        t = TimeZoneInfo.ConvertTime(t, TimeZoneInfo.FindSystemTimeZoneById("Alaskan Standard Time"));
                        break;
                    case "Mountain":
                        t = TimeZoneInfo.ConvertTime(t, TimeZoneInfo.FindSystemTimeZoneById("Mountain Standard Time"));
                        break;
                    case "Central":
                        t = TimeZoneInfo.ConvertTime(t, TimeZoneInfo.FindSystemTimeZoneById("Central Standard Time"));
                        break;
                    case "Pacific":
                        t = TimeZoneInfo.ConvertTime(t, TimeZoneInfo.FindSystemTimeZoneById("Pacific Standard Time"));
                        break;
                    // Both Hawaii names map to the Hawaiian zone, which keeps UTC−10 all year, so
                    // 22:00 UTC becomes 12:00 in any season.
                    case "Hawaii":
                    case "Hawaii-Aleutian":
                        t = TimeZoneInfo.ConvertTime(t, TimeZoneInfo.FindSystemTimeZoneById("Hawaiian Standard Time"));
                        break;
                    case "Eastern":
                        t = TimeZoneInfo.ConvertTime(t, TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time"));
                        break;
                }

            }

            return t;
        }

        /// <summary>
        /// Get carriers for this site
        /// </summary>
        /// <param name="siteName"></param>
        /// <returns></returns>
        public static List<string> GetCarrierAbbreviations(string siteName)
        {
            List<string> output = new List<string>();

            DataSet ds = services.ListCarrierAbbreviationBySite(siteName);

            // Collects CarrierAbbreviation from each row of the first table, in table order and
            // keeping duplicates. A null DataSet, a DataSet with no tables or a table with no rows
            // gives an empty list, never null.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    output.Add(r["CarrierAbbreviation"].ToString());
                }
            }

            return output;

        }

        /// <summary>
        /// Get services for this site 
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="carrierAbbreviation"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetCarrierServices(string siteName, string carrierAbbreviation)
        {
            var output = new Dictionary<string, string>();

            var ds = services.ListSiteServiceCodesBySiteCarrier(siteName, carrierAbbreviation);

            // When AppHelper.HasRows is false, the loop is skipped and an empty dictionary is
            // returned rather than null.
            if (AppHelper.HasRows(ds))
            {
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    // Maps each trimmed service code to its description, so trailing spaces never
                    // become part of a key. Dictionary.Add throws ArgumentException when two rows
                    // share a code after trimming, so "GND" and "GND " would collide.
                    output.Add(r["SiteServiceCode"].ToString().Trim(), r["Description"].ToString());
                }
            }

            return output;

        }

        /// <summary>
        /// Returns every enabled row for siteName, in whatever order the database yields, since the
        /// query has no ORDER BY. An unknown site gives an empty list.
        /// </summary>
        public static List<PickupTimeSetting> GetAllPickupTimes(string siteName)
        {
            var output = new List<PickupTimeSetting>();
            // The ? mark is a positional OleDb placeholder, so the "@SiteName" name is ignored and
            // only the parameter's position counts.
            string sql = @"
                select * from rstDailyPickup
                where SiteName = ? and Enabled = 1
            ";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(sql, connection))
                {
                    command.Parameters.AddWithValue("@SiteName", siteName);

                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Rows are mapped as in GetFiltered, except that the Enabled column is
                            // not copied onto the setting.
                            PickupTimeSetting setting = new PickupTimeSetting();
                            setting.ID = int.Parse(reader["DailyPickupID"].ToString());
                            setting.SiteName = reader["SiteName"].ToString();
                            setting.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                            setting.PickupService = EnumHelper.QuickParse<PickupTimeSetting.ServiceGroup>(reader["ServiceType"].ToString());
                            setting.TimeZone = reader["TimeZone"].ToString();
                            setting.SundayPickupTime = reader["SundayPickupTime"].ToString();
                            setting.MondayPickupTime = reader["MondayPickupTime"].ToString();
                            setting.TuesdayPickupTime = reader["TuesdayPickupTime"].ToString();
                            setting.WednesdayPickupTime = reader["WednesdayPickupTime"].ToString();
                            setting.ThursdayPickupTime = reader["ThursdayPickupTime"].ToString();
                            setting.FridayPickupTime = reader["FridayPickupTime"].ToString();
                            setting.SaturdayPickupTime = reader["SaturdayPickupTime"].ToString();
                            setting.SundayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["SundayAction"].ToString());
                            setting.MondayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["MondayAction"].ToString());
                            setting.TuesdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["TuesdayAction"].ToString());
                            setting.WednesdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["WednesdayAction"].ToString());
                            setting.ThursdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["ThursdayAction"].ToString());
                            setting.FridayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["FridayAction"].ToString());
                            setting.SaturdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["SaturdayAction"].ToString());

                            output.Add(setting);
                        }
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Overwrites every editable column of the row whose DailyPickupID equals setting.ID.
        /// SiteName is not in the SET list, so a setting cannot be moved to another site here. An
        /// ID with no row updates nothing, raises no error, and the affected-row count is
        /// discarded.
        /// </summary>
        public static void UpdatePickupTime(PickupTimeSetting setting)
        {
            string sql = @"UPDATE rstDailyPickup
                            SET CarrierAbbreviation = ?, ServiceType = ?, TimeZone = ?,
                                SundayPickupTime = ?, SundayAction = ?,
                                MondayPickupTime = ?, MondayAction = ?,
                                TuesdayPickupTime = ?, TuesdayAction = ?,
                                WednesdayPickupTime = ?, WednesdayAction = ?,
                                ThursdayPickupTime = ?, ThursdayAction = ?,
                                FridayPickupTime = ?, FridayAction = ?,
                                SaturdayPickupTIme = ?, SaturdayAction = ?,
                                Enabled = ?
                            WHERE DailyPickupID = ?";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(sql, connection))
                {
                    // These nineteen parameters must be added in the order of the nineteen ?
                    // marks, with the ID last for the WHERE clause. OleDb ignores the names, so
                    // reordering lines would write values into the wrong columns, silently
                    // whenever the types happen to be compatible.
                    command.Parameters.AddWithValue("@CarrierAbbreviation", setting.CarrierAbbreviation);
                    // PickupService and the day actions are passed as enum values, while the
                    // readers rebuild them through QuickParse on each column's string form.
                    command.Parameters.AddWithValue("@ServiceType", setting.PickupService);
                    command.Parameters.AddWithValue("@TimeZone", setting.TimeZone);
                    command.Parameters.AddWithValue("@SundayPickupTime", setting.SundayPickupTime);
                    command.Parameters.AddWithValue("@SundayAction", setting.SundayAction);
                    command.Parameters.AddWithValue("@MondayPickupTime", setting.MondayPickupTime);
                    command.Parameters.AddWithValue("@MondayAction", setting.MondayAction);
                    command.Parameters.AddWithValue("@TuesdayPickupTime", setting.TuesdayPickupTime);
                    command.Parameters.AddWithValue("@TuesdayAction", setting.TuesdayAction);
                    command.Parameters.AddWithValue("@WednesdayPickupTime", setting.WednesdayPickupTime);
                    command.Parameters.AddWithValue("@WednesdayAction", setting.WednesdayAction);
                    command.Parameters.AddWithValue("@ThursdayPickupTime", setting.ThursdayPickupTime);
                    command.Parameters.AddWithValue("@ThursdayAction", setting.ThursdayAction);
                    command.Parameters.AddWithValue("@FridayPickupTime", setting.FridayPickupTime);
                    command.Parameters.AddWithValue("@FridayAction", setting.FridayAction);
                    command.Parameters.AddWithValue("@SaturdayPickupTime", setting.SaturdayPickupTime);
                    command.Parameters.AddWithValue("@SaturdayAction", setting.SaturdayAction);
                    command.Parameters.AddWithValue("@Enabled", setting.Enabled);
                    command.Parameters.AddWithValue("@DailyPickupID", setting.ID);

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Inserts a new row built from newTime. newTime.ID is not written, and duplicate-key
        /// failures are reported as ArgumentException.
        /// </summary>
        public static void AddPickupTime(PickupTimeSetting newTime)
        {
            try
            {
                // The column list and the nineteen ? marks line up one to one, so adding a column
                // means changing the list, the VALUES marks and the parameter calls together.
                string sql = @"
                INSERT INTO rstDailyPickup(SiteName, CarrierAbbreviation, ServiceType, TimeZone, SundayPickupTime, SundayAction, MondayPickupTime, MondayAction, TuesdayPickupTime, TuesdayAction, WednesdayPickupTime, WednesdayAction, ThursdayPickupTime, ThursdayAction, FridayPickupTime, FridayAction, SaturdayPickupTime, SaturdayAction, [Enabled])
                VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?);
            ";

                using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
                {
                    connection.Open();

                    using (OleDbCommand command = new OleDbCommand(sql, connection))
                    {
                        // Values are added in column-list order, SiteName first and Enabled last,
                        // because OleDb binds them to the ? marks by position.
                        command.Parameters.AddWithValue("@SiteName", newTime.SiteName);
                        command.Parameters.AddWithValue("@CarrierAbbreviation", newTime.CarrierAbbreviation);
                        command.Parameters.AddWithValue("@ServiceType", newTime.PickupService);
                        command.Parameters.AddWithValue("@TimeZone", newTime.TimeZone);
                        command.Parameters.AddWithValue("@SundayPickupTime", newTime.SundayPickupTime);
                        command.Parameters.AddWithValue("@SundayAction", newTime.SundayAction);
                        command.Parameters.AddWithValue("@MondayPickupTime", newTime.MondayPickupTime);
                        command.Parameters.AddWithValue("@MondayAction", newTime.MondayAction);
                        command.Parameters.AddWithValue("@TuesdayPickupTime", newTime.TuesdayPickupTime);
                        command.Parameters.AddWithValue("@TuesdayAction", newTime.TuesdayAction);
                        command.Parameters.AddWithValue("@WednesdayPickupTime", newTime.WednesdayPickupTime);
                        command.Parameters.AddWithValue("@WednesdayAction", newTime.WednesdayAction);
                        command.Parameters.AddWithValue("@ThursdayPickupTime", newTime.ThursdayPickupTime);
                        command.Parameters.AddWithValue("@ThursdayAction", newTime.ThursdayAction);
                        command.Parameters.AddWithValue("@FridayPickupTime", newTime.FridayPickupTime);
                        command.Parameters.AddWithValue("@FridayAction", newTime.FridayAction);
                        command.Parameters.AddWithValue("@SaturdayPickupTime", newTime.SaturdayPickupTime);
                        command.Parameters.AddWithValue("@SaturdayAction", newTime.SaturdayAction);
                        command.Parameters.AddWithValue("@Enabled", newTime.Enabled);

                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (OleDbException ex)
            {
                // Scans each provider error attached to the exception. The first one whose
                // NativeError is 2601 or 2627 is replaced by a fresh ArgumentException with no
                // message of its own and no inner exception, so callers learn the kind of failure
                // but not the database text.
                if (ex.Errors != null)
                {
                    for (int i = 0; i < ex.Errors.Count; i++)
                    {
                        if (ex.Errors[i].NativeError == 2601)
                        {
                            throw new ArgumentException();
                        }
                        else if (ex.Errors[i].NativeError == 2627)
                        {
                            throw new ArgumentException();
                        }
                    }
                }

                // Any other OleDbException, including a failure to open the connection, is
                // rethrown with a bare throw, which keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Deletes the row with the given DailyPickupID. An ID with no row deletes nothing and does
        /// not throw, and the affected-row count is not returned.
        /// </summary>
        public static void DeletePickupTime(int ID)
        {
            string sql = @"
                DELETE FROM rstDailyPickup
                where DailyPickupID = ?
            ";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(sql, connection))
                {
                    command.Parameters.AddWithValue("@DailyPickupID", ID);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the setting with the given ID, or null if no row matches. Unlike the three-key
        /// overload, this query does not filter on Enabled, so disabled rows come back too with
        /// Enabled read from the row.
        /// </summary>
        public static PickupTimeSetting GetPickupTime(int ID)
        {
            string sql = @"
                select * from rstDailyPickup
                where DailyPickupID = ?
            ";

            PickupTimeSetting output = null;

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(sql, connection))
                {
                    // The "@ID" name differs from the column name, which has no effect because
                    // OleDb binds by position only.
                    command.Parameters.AddWithValue("@ID", ID);
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            output = new PickupTimeSetting();
                            output.ID = int.Parse(reader["DailyPickupID"].ToString());
                            output.SiteName = reader["SiteName"].ToString();
                            output.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                            output.PickupService = EnumHelper.QuickParse<PickupTimeSetting.ServiceGroup>(reader["ServiceType"].ToString());
                            output.Enabled = bool.Parse(reader["Enabled"].ToString());
                            output.TimeZone = reader["TimeZone"].ToString();
                            output.SundayPickupTime = reader["SundayPickupTime"].ToString();
                            output.MondayPickupTime = reader["MondayPickupTime"].ToString();
                            output.TuesdayPickupTime = reader["TuesdayPickupTime"].ToString();
                            output.WednesdayPickupTime = reader["WednesdayPickupTime"].ToString();
                            output.ThursdayPickupTime = reader["ThursdayPickupTime"].ToString();
                            output.FridayPickupTime = reader["FridayPickupTime"].ToString();
                            output.SaturdayPickupTime = reader["SaturdayPickupTime"].ToString();
                            output.SundayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["SundayAction"].ToString());
                            output.MondayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["MondayAction"].ToString());
                            output.TuesdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["TuesdayAction"].ToString());
                            output.WednesdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["WednesdayAction"].ToString());
                            output.ThursdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["ThursdayAction"].ToString());
                            output.FridayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["FridayAction"].ToString());
                            output.SaturdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["SaturdayAction"].ToString());
                        }
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Looks up the enabled setting for one site, carrier and service group, returning null
        /// when none exists. GetPickupTimeForDayOfWeek relies on that null to signal "no schedule".
        /// </summary>
        public static PickupTimeSetting GetPickupTime(string siteName,
                                          string carrierAbbreviation,
                                          PickupTimeSetting.ServiceGroup serviceType)
        {
            PickupTimeSetting output = null;

            string sql = @"
                select * from rstDailyPickup
                where SiteName = ?
                    and CarrierAbbreviation = ?
                    and ServiceType = ?
                    and [Enabled] = 1 
                order by ServiceType desc
            ";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(sql, connection))
                {
                    command.Parameters.AddWithValue("@SiteName", siteName);
                    command.Parameters.AddWithValue("@CarrierAbbreviation", carrierAbbreviation);
                    // The serviceType enum value is bound directly as the third positional
                    // parameter, matching the third ? mark.
                    command.Parameters.AddWithValue("@ServiceType", serviceType);

                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        // Only the first returned row is read, and any further matching enabled
                        // rows are ignored.
                        if (reader.Read())
                        {

                            output = new PickupTimeSetting();
                            output.ID = int.Parse(reader["DailyPickupID"].ToString());
                            output.SiteName = reader["SiteName"].ToString();
                            output.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                            output.PickupService = EnumHelper.QuickParse<PickupTimeSetting.ServiceGroup>(reader["ServiceType"].ToString());
                            output.Enabled = bool.Parse(reader["Enabled"].ToString());
                            output.TimeZone = reader["TimeZone"].ToString();
                            output.SundayPickupTime = reader["SundayPickupTime"].ToString();
                            output.MondayPickupTime = reader["MondayPickupTime"].ToString();
                            output.TuesdayPickupTime = reader["TuesdayPickupTime"].ToString();
                            output.WednesdayPickupTime = reader["WednesdayPickupTime"].ToString();
                            output.ThursdayPickupTime = reader["ThursdayPickupTime"].ToString();
                            output.FridayPickupTime = reader["FridayPickupTime"].ToString();
                            output.SaturdayPickupTime = reader["SaturdayPickupTime"].ToString();
                            output.SundayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["SundayAction"].ToString());
                            output.MondayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["MondayAction"].ToString());
                            output.TuesdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["TuesdayAction"].ToString());
                            output.WednesdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["WednesdayAction"].ToString());
                            output.ThursdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["ThursdayAction"].ToString());
                            output.FridayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["FridayAction"].ToString());
                            output.SaturdayAction = EnumHelper.QuickParse<PickupTimeSetting.Action>(reader["SaturdayAction"].ToString());
                        }
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Returns the action and pickup time for one weekday of the enabled setting matching site,
        /// carrier and service, or null when GetPickupTime finds none. No time zone conversion
        /// happens here.
        /// </summary>
        public static PickupTimeInfo GetPickupTimeForDayOfWeek(string siteName,
                                                        string carrierAbbreviation,
                                                        PickupTimeSetting.ServiceGroup serviceCode,
                                                        DayOfWeek day)
        {
            PickupTimeSetting setting = GetPickupTime(siteName, carrierAbbreviation, serviceCode);

            if (setting == null)
            {
                return null;
            }
            else
            {
                PickupTimeInfo info = new PickupTimeInfo();
                // Each of the seven DayOfWeek values has its own case, so Action and Time are set
                // for any valid day. A value cast from outside that range leaves both at their
                // defaults.
                switch (day)
                {
                    case DayOfWeek.Sunday:
                        info.Action = setting.SundayAction;
                        // DateTime.Parse uses the current culture. A time-only string such as
                        // "4:30 PM" gives today's date at 16:30 with Kind Unspecified, and an
                        // empty or unparsable string throws FormatException.
                        info.Time = DateTime.Parse(setting.SundayPickupTime);
                        break;
                    case DayOfWeek.Monday:
                        info.Action = setting.MondayAction;
                        info.Time = DateTime.Parse(setting.MondayPickupTime);
                        break;
                    case DayOfWeek.Tuesday:
                        info.Action = setting.TuesdayAction;
                        info.Time = DateTime.Parse(setting.TuesdayPickupTime);
                        break;
                    case DayOfWeek.Wednesday:
                        info.Action = setting.WednesdayAction;
                        info.Time = DateTime.Parse(setting.WednesdayPickupTime);
                        break;
                    case DayOfWeek.Thursday:
                        info.Action = setting.ThursdayAction;
                        info.Time = DateTime.Parse(setting.ThursdayPickupTime);
                        break;
                    case DayOfWeek.Friday:
                        info.Action = setting.FridayAction;
                        info.Time = DateTime.Parse(setting.FridayPickupTime);
                        break;
                    case DayOfWeek.Saturday:
                        info.Action = setting.SaturdayAction;
                        info.Time = DateTime.Parse(setting.SaturdayPickupTime);
                        break;
                }

                return info;
            }

        }
    }

    /// <summary>
    /// Carries one weekday's pickup time and action, as built by GetPickupTimeForDayOfWeek.
    /// </summary>
    public class PickupTimeInfo
    {
        /// <summary>
        /// The date part is whatever DateTime.Parse filled in, which for a time-only string is the
        /// current date on the server.
        /// </summary>
        public DateTime Time { get; set; }
        public PickupTimeSetting.Action Action { get; set; }
    }
}
