/*
 * Reads and changes special-service charge fees: corporate rates and per-account negotiated rates.
 * Each add, edit or delete method calls one stored procedure, passing the selected carrier-service
 * special-service IDs as a single XML string along with fee, date, account values and an
 * admin-history description. The read methods run a stored procedure or a parameterized query and
 * map each row into SpecialServiceCorpRate, SpecialServiceNegRate, SpecialServiceEditAvailability
 * objects or plain strings. Every method opens and disposes its own connection and shares no state
 * with the others.
 */
using WeltaZo.Integration.Resources;
using WeltaZo.ManagementConsole.DataObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Web;

namespace WeltaZo.ManagementConsole.DatabaseHelpers
{
    public sealed class SpecialServiceHelper
    {
        private SpecialServiceHelper() { }

        

        /// <summary>
        /// Update specialServiceCorpRates based on user selections
        /// </summary>
        /// <param name="ChargeFee">decimal amount to add to services selected</param>
        /// <param name="xmlCarrierServiceSpecialServiceIDs">CarrierServiceSpecialServiceIDs changing rates for</param>
        /// <param name="adminHistoryDescription">description for adding to the admin history log</param>
        public static void UpdateSpecialServiceCorpRate(decimal ChargeFee,string xmlCarrierServiceSpecialServiceIDs, string adminHistoryDescription)
        {

            var cmdText = @"pelreto_SpecialServiceCorpRatesEdit";
            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {

                connection.Open();

                using (var command = new OleDbCommand(cmdText, connection))
                {

                    // With CommandType.StoredProcedure, cmdText is taken as a procedure name
                    // rather than as SQL text.
                    command.CommandType = CommandType.StoredProcedure;

                    // OleDb passes parameters by position, not by the names written here. This
                    // order (XML list, fee, description) must therefore match the procedure's
                    // declared parameter order: renaming has no effect, but reordering changes
                    // which value lands where.
                    command.Parameters.AddWithValue("@xml", xmlCarrierServiceSpecialServiceIDs);
                    command.Parameters.AddWithValue("@ChargeFee", ChargeFee);
                    command.Parameters.AddWithValue("@AdminHistoryDescription", adminHistoryDescription);

                    // Database errors raised by the procedure are not caught here; they propagate
                    // to the caller, and the using blocks still dispose the command and
                    // connection.
                    command.ExecuteNonQuery();

                }

            }

        }


        /// <summary>
        /// Add to specialServiceRate based on user selections
        /// </summary>
        /// <param name="ChargeFee">decimal amount to add to services selected</param>
        /// <param name="EffectiveDate">Date these rates become active</param>
        /// <param name="xmlCarrierServiceSpecialServices">CarrierServiceSpecialServiceIDs changing rates for</param>
        /// <param name="adminHistoryDescription">description for adding to the admin history log</param>
        public static void AddSpecialServiceCorpRate(decimal ChargeFee, DateTime EffectiveDate, string xmlCarrierServiceSpecialServices, string adminHistoryDescription)
        {
            var cmdText = @"pelreto_SpecialServiceCorpRatesAdd";
            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {

                connection.Open();

                using (var command = new OleDbCommand(cmdText, connection))
                {

                    command.CommandType = CommandType.StoredProcedure;

                    // Positional order for the add procedure is fee, effective date, XML list,
                    // description; unlike the edit call, the XML list comes third here.
                    command.Parameters.AddWithValue("@ChargeFee", ChargeFee);
                    command.Parameters.AddWithValue("@EffectiveDate", EffectiveDate);
                    command.Parameters.AddWithValue("@CarrierServiceSS", xmlCarrierServiceSpecialServices);
                    command.Parameters.AddWithValue("@AdminHistoryDescription", adminHistoryDescription);

                    command.ExecuteNonQuery();

                }

            }
        }


        /// <summary>
        /// Set delete flag on corp rates
        /// </summary>
        /// <param name="xmlCarrierServiceSpecialServiceIDs">xml list of CarrierServiceSpecialServiceIDs</param>
        /// <param name="adminHistoryDescription">description of action for adminHistory</param>
        public static void DeleteSpecialServiceCorpRates(string xmlCarrierServiceSpecialServiceIDs, string adminHistoryDescription)
        {

            var cmdText = @"pelreto_SpecialServiceCorpRatesDelete";
            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {

                connection.Open();

                using (var command = new OleDbCommand(cmdText, connection))
                {

                    command.CommandType = CommandType.StoredProcedure;
                    // Only the ID list and the description are sent, in the order the procedure
                    // declares them.
                    command.Parameters.AddWithValue("@CarrierServiceSpecialServiceIDs", xmlCarrierServiceSpecialServiceIDs);
                    command.Parameters.AddWithValue("@AdminHistoryDescription", adminHistoryDescription);

                    command.ExecuteNonQuery();

                }

            }

        }

        /// <summary>
        /// Update specialServiceNegRates based on user selections
        /// </summary>
        /// <param name="ChargeFee">decimal amount to add to services selected</param>
        /// <param name="xmlCarrierServiceSpecialServiceIDs">CarrierServiceSpecialServiceIDs changing rates for</param>
        /// <param name="adminHistoryDescription">description for adding to the admin history log</param>
        public static void UpdateSpecialServiceNegRate(decimal ChargeFee, string accountName, string xmlCarrierServiceSpecialServiceIDs, string adminHistoryDescription, string accountNumber)
        {

            var cmdText = @"pelreto_SpecialServiceNegRatesEdit";
            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {

                connection.Open();

                using (var command = new OleDbCommand(cmdText, connection))
                {

                    command.CommandType = CommandType.StoredProcedure;

                    // Five positional values, in order: XML list, fee, account name, description,
                    // account number. Adding or moving one shifts every later value into a
                    // different procedure parameter.
                    command.Parameters.AddWithValue("@xml", xmlCarrierServiceSpecialServiceIDs);
                    command.Parameters.AddWithValue("@ChargeFee", ChargeFee);
                    command.Parameters.AddWithValue("@SiteAccountID", accountName);
                    command.Parameters.AddWithValue("@AdminHistoryDescription", adminHistoryDescription);
                    command.Parameters.AddWithValue("@AccountNumber", accountNumber);

                    command.ExecuteNonQuery();

                }

            }

        }


        /// <summary>
        /// Add to specialServiceRate based on user selections
        /// </summary>
        /// <param name="ChargeFee">decimal amount to add to services selected</param>
        /// <param name="EffectiveDate">Date these rates become active</param>
        /// <param name="xmlCarrierServiceSpecialServices">CarrierServiceSpecialServiceIDs changing rates for</param>
        /// <param name="adminHistoryDescription">description for adding to the admin history log</param>
        public static void AddSpecialServiceNegRate(decimal ChargeFee, DateTime EffectiveDate, string accountName, string xmlCarrierServiceSpecialServices, string adminHistoryDescription, string accountNumber)
        {
            var cmdText = @"pelreto_SpecialServiceNegRatesAdd";
            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {

                connection.Open();

                using (var command = new OleDbCommand(cmdText, connection))
                {

                    command.CommandType = CommandType.StoredProcedure;

                    // Six positional values, in order: fee, effective date, XML list, account
                    // name, description, account number.
                    command.Parameters.AddWithValue("@ChargeFee", ChargeFee);
                    command.Parameters.AddWithValue("@EffectiveDate", EffectiveDate);
                    command.Parameters.AddWithValue("@CarrierServiceSS", xmlCarrierServiceSpecialServices);
                    command.Parameters.AddWithValue("@AccountName", accountName);
                    command.Parameters.AddWithValue("@AdminHistoryDescription", adminHistoryDescription);
                    command.Parameters.AddWithValue("@AccountNumber", accountNumber);




                    command.ExecuteNonQuery();

                }

            }
        }


        /// <summary>
        /// Set delete flag on negotiated rates
        /// </summary>
        /// <param name="xmlCarrierServiceSpecialServiceIDs">xml list of CarrierServiceSpecialServiceIDs</param>
        /// <param name="adminHistoryDescription">description of action for adminHistory</param>
        public static void DeleteSpecialServiceNegRate(string accountName, string xmlCarrierServiceSpecialServiceIDs, string adminHistoryDescription, string accountNumber)
        {

            var cmdText = @"pelreto_SpecialServiceNegRatesDelete";
            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {

                connection.Open();

                using (var command = new OleDbCommand(cmdText, connection))
                {

                    command.CommandType = CommandType.StoredProcedure;
                    // Four positional values, in order: account name, ID list, description,
                    // account number.
                    command.Parameters.AddWithValue("@AccountName", accountName);
                    command.Parameters.AddWithValue("@CarrierServiceSpecialServiceIDs", xmlCarrierServiceSpecialServiceIDs);
                    command.Parameters.AddWithValue("@AdminHistoryDescription", adminHistoryDescription);
                    command.Parameters.AddWithValue("@AccountNumber", accountNumber);

                    command.ExecuteNonQuery();

                }

            }

        }


        /// <summary>
        /// List available Special Services based on carrier abbreviation
        /// </summary>
        /// <param name="carrierAbbreviation">abbreviation of carrier to list special services for</param>
        /// <returns>strings of special service names</returns>
        public static List<string> ListSpecialServices(string carrierAbbreviation)
        {
            var returnValue = new List<string>();

            // The join restricts special services to the carrier whose abbreviation matches
            // exactly. There is no ORDER BY, so names come back in whatever order the database
            // returns them.
            var cmdText = @"select SpecialServiceName
                            from
                                rstSpecialServices
                            inner join
                                rstCarriers on Carrier_ID = CarrierID
                            where
                                CarrierAbbreviation = ?";

            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {

                connection.Open();

                using (var command = new OleDbCommand(cmdText, connection))
                {
                    command.Parameters.AddWithValue("@CarrierAbbreviation", carrierAbbreviation);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // A NULL name becomes an empty string in the list, because DBNull's
                            // ToString() returns an empty string.
                            var specialServiceName = reader["SpecialServiceName"].ToString();

                            returnValue.Add(specialServiceName);
                        }
                    }
                }
            }
            // An unknown carrier, or one with no special services, gives an empty list, never
            // null.
            return returnValue;
        }


        /// <summary>
        /// gets services for Carrier and Special Service from Sp
        /// </summary>
        /// <param name="carrierAbbreviation">abbreviation of carrier</param>
        /// <param name="specialServiceName">name of special service</param>
        /// <returns></returns>
        public static List<SpecialServiceCorpRate> GetServicesForSpecialService(string carrierAbbreviation, string specialServiceName)
        {
            // The list is built and returned inside the using block; the connection is disposed as
            // the method returns.
            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {

                var returnValue = new List<SpecialServiceCorpRate>();

                connection.Open();

                using (var command = new OleDbCommand("pelreto_SpecialServiceServiceAvailability", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@CarrierAbbreviation", carrierAbbreviation);
                    command.Parameters.AddWithValue("@SpecialServiceName", specialServiceName);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // This is a direct unboxing, so the column must come back as a 32-bit
                            // int; a NULL or a differently typed number throws
                            // InvalidCastException.
                            var carrierServiceSpecialServiceID = (int)reader["CarrierServiceSpecialServiceID"];
                            var serviceName = reader["ServiceName"].ToString();
                            var serviceCode = reader["ServiceCode"].ToString();

                            var specialServiceCorpRate = new SpecialServiceCorpRate();
                            specialServiceCorpRate.CarrierServiceSpecialServiceID = carrierServiceSpecialServiceID;
                            // Carrier abbreviation and special-service name are copied from the
                            // arguments, not read from the row, and ChargeFee and EffectiveDate
                            // are left unset.
                            specialServiceCorpRate.CarrierAbbreviation = carrierAbbreviation;
                            specialServiceCorpRate.ServiceName = serviceName;
                            specialServiceCorpRate.SpecialServiceName = specialServiceName;
                            specialServiceCorpRate.ServiceCode = serviceCode;

                            returnValue.Add(specialServiceCorpRate);
                        }
                    }
                }

                return returnValue;
            }
        }


        /// <summary>
        /// Lists negotiated rates for one carrier, special service and account name. Unlike the
        /// corporate-rate read, a missing fee or date is kept as null.
        /// </summary>
        public static List<SpecialServiceNegRate> GetSpecialServiceNegRates(string carrierAbbreviation, string specialServiceName, string accountName)
        {
            var returnValue = new List<SpecialServiceNegRate>();

            var cmdText = @"pelreto_SpecialServiceNegRatesGet";
            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {

                connection.Open();

                using (var command = new OleDbCommand(cmdText, connection))
                {

                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@CarrierAbbreviation", carrierAbbreviation);
                    command.Parameters.AddWithValue("@SpecialServiceName", specialServiceName);
                    command.Parameters.AddWithValue("@AccountName", accountName);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var carrierServiceSpecialServiceID = (int)reader["CarrierServiceSpecialServiceID"];
                            // Here, unlike GetServicesForSpecialService, the carrier and
                            // special-service names are read back from each row.
                            var carrierAbbreviationResult = reader["CarrierAbbreviation"].ToString();
                            var serviceName = reader["ServiceName"].ToString();
                            var specialServiceNameResult = reader["SpecialServiceName"].ToString();

                            var specialServiceNegRate = new SpecialServiceNegRate();
                            specialServiceNegRate.CarrierServiceSpecialServiceID = carrierServiceSpecialServiceID;
                            specialServiceNegRate.CarrierAbbreviation = carrierAbbreviationResult;
                            specialServiceNegRate.ServiceName = serviceName;
                            specialServiceNegRate.SpecialServiceName = specialServiceNameResult;

                            // A NULL fee arrives as DBNull, whose ToString() is empty, so TryParse
                            // fails and ChargeFee becomes null. A stored 12.50 parses to 12.50m.
                            // Both ToString and TryParse use the current culture, so a value
                            // round-trips on the same thread.
                            if (decimal.TryParse(reader["ChargeFee"].ToString(), out decimal chargeFee))
                            {
                                specialServiceNegRate.ChargeFee = chargeFee;
                            }
                            else
                            {
                                specialServiceNegRate.ChargeFee = null;
                            }


                            // Same pattern for dates: a NULL or unparsable EffectiveDate becomes
                            // null rather than a default date.
                            if (DateTime.TryParse(reader["EffectiveDate"].ToString(), out DateTime effectiveDate))
                            {
                                specialServiceNegRate.EffectiveDate = effectiveDate;
                            }
                            else
                            {
                                specialServiceNegRate.EffectiveDate = null;
                            }

                            returnValue.Add(specialServiceNegRate);
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Gets all specialServiceCorpRates
        /// </summary>
        /// <returns></returns>
        public static List<SpecialServiceCorpRate> GetSpecialServiceCorpRates()
        {
            var returnValue = new List<SpecialServiceCorpRate>();

            var cmdText = @"pelreto_SpecialServiceCorpRatesGet";
            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {

                connection.Open();

                using (var command = new OleDbCommand(cmdText, connection))
                {

                    command.CommandType = CommandType.StoredProcedure;
                    // Takes no parameters and maps every row the procedure returns.
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var carrierServiceSpecialServiceID = (int)reader["CarrierServiceSpecialServiceID"];
                            var carrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                            var serviceName = reader["ServiceName"].ToString();
                            var specialServiceName = reader["SpecialServiceName"].ToString();
                            // Unlike the negotiated-rate read, a failed parse leaves chargeFee at
                            // 0, so a NULL fee becomes 0m and cannot be told apart from a real
                            // zero fee.
                            decimal.TryParse(reader["ChargeFee"].ToString(), out decimal chargeFee); ;
                            // This initial value never survives: TryParse always assigns its out
                            // argument, so a NULL or unparsable date ends up as DateTime.MinValue.
                            var effectiveDate = new DateTime();
                            DateTime.TryParse(reader["EffectiveDate"].ToString(), out effectiveDate);

                            var specialServiceCorpRate = new SpecialServiceCorpRate();
                            specialServiceCorpRate.CarrierServiceSpecialServiceID = carrierServiceSpecialServiceID;
                            specialServiceCorpRate.ChargeFee = chargeFee;
                            specialServiceCorpRate.CarrierAbbreviation = carrierAbbreviation;
                            specialServiceCorpRate.ServiceName = serviceName;
                            specialServiceCorpRate.SpecialServiceName = specialServiceName;
                            specialServiceCorpRate.EffectiveDate = effectiveDate;

                            returnValue.Add(specialServiceCorpRate);
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the carrier and special-service name pairs produced by the availability
        /// procedure, in the procedure's row order.
        /// </summary>
        public static List<SpecialServiceEditAvailability> GetSpecialServiceRateAvailability()
        {
            var returnValue = new List<SpecialServiceEditAvailability>();

            var cmdText = @"pelreto_SpecialServiceRateAvailability";
            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {

                connection.Open();

                using (var command = new OleDbCommand(cmdText, connection))
                {

                    command.CommandType = CommandType.StoredProcedure;
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {


                            var specialServiceEditAvailability = new SpecialServiceEditAvailability();
                            // Only these two columns are read; NULLs become empty strings through
                            // DBNull's ToString().
                            specialServiceEditAvailability.CarrierAbbreviation = reader["CarrierAbbreviation"].ToString();
                            specialServiceEditAvailability.SpecialServiceName = reader["SpecialServiceName"].ToString();

                            returnValue.Add(specialServiceEditAvailability);
                        }
                    }
                }
            }
            return returnValue;
        }
    }
}
