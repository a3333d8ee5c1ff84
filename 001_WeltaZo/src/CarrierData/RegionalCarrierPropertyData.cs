/*
 * Reads and records carrier properties in the WeltaZo database through static methods. Lookups run
 * stored procedures through DatabaseClient, turn null inputs into empty strings and each row's
 * columns into strings, and dispose the connection and reader before returning. LogPropertyChange
 * instead writes an audit row to rstAdminHistory with a plain SQL insert.
 */
using Bx;
using WeltaZo.Integration.Resources;
using System;
using System.Collections.Generic;
using at;
using WeltaZo.Data;
using App.Shipping.Support;
namespace CarrierData {
    internal class RegionalCarrierPropertyData {
        #region Constructor
        static RegionalCarrierPropertyData() {
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Private, so no instance can be created outside the class and callers use only the static
        /// methods.
        /// </summary>
        private RegionalCarrierPropertyData() {
        }
        #endregion
        #region Methods
        public static string GetPropertyValue(string carrierAbbreviation, string propName) {
            using (var dbConnection = new DatabaseClient(DataSources.WeltaZo)) {
                var parameters = new StatementParameters();
                // A null abbreviation or name is sent as an empty string.
                parameters.Add("carrierAbbrevation", carrierAbbreviation ?? string.Empty);
                parameters.Add("propName", propName ?? string.Empty);
                using (var reader = dbConnection.ExecuteReaderProcedure("pelreto_SelectRegionalCarrierProperty", parameters)) {
                    if (reader.Read()) {
                        // Only the first row is read; any further rows are ignored.
                        return reader["PROP_VALUE"].ToString();
                    }
                    // No matching row yields an empty string, the same result as a stored empty
                    // value.
                    return string.Empty;
                }
            }
        }
        public static IEnumerable<RegionalCarrierProperty> GetProperties() {
            // Delegates with an empty abbreviation to the same procedure.
            return GetProperties(string.Empty);
        }
        public static IEnumerable<RegionalCarrierProperty> GetProperties(string carrierAbbreviation) {
            using (var dbConnection = new DatabaseClient(DataSources.WeltaZo)) {
                var parameters = new StatementParameters();
                parameters.Add("carrierAbbreviation", carrierAbbreviation ?? string.Empty);
                using (var reader = dbConnection.ExecuteReaderProcedure("pelreto_SelectRegionalCarrierProperties", parameters)) {
                    // Rows are copied into a list before the reader is disposed, because the using
                    // blocks close it as the method returns; enumerating the reader lazily after
                    // that point would fail.
                    var properties = new List<RegionalCarrierProperty>();
                    while (reader.Read()) {
                        var regionalCarrierProps = new RegionalCarrierProperty {
                            CarrierAbbreviation = reader["CARRIER_ABBREVIATION"].ToString(),
                            PropertyName = reader["PROP_NAME"].ToString(),
                            PropertyValue = reader["PROP_VALUE"].ToString(),
                            Modified = reader["MODIFIED"].ToString()
                        };
                        properties.Add(regionalCarrierProps);
                    }
                    return properties;
                }
            }
        }
        public static void LogPropertyChange(string carrier, string propertyName, string propertyValue) {
            // Without a carrier or a property name nothing is logged and no error is raised.
            if (string.IsNullOrEmpty(carrier)) {
                return;
            }

            if (string.IsNullOrEmpty(propertyName)) {
                return;
            }
            var descr = carrier + " " + ShipmentHelpers.fj(propertyName);
            // The timestamp comes from the server through GETDATE(), ObjectType and EventType are
            // fixed, and the two ? placeholders appear in the same order as the parameters added
            // below.
            var strSQL = "insert into rstAdminHistory([DateTime],ObjectType, ObjectName, EventType,UserName) \r\nvalues \r\n(GETDATE(),'Route Data',?,'Changed',?)";
            var parms = new StatementParameters();
            // Capped at 255 characters: a 300-character description keeps only its first 255.
            parms.Add("@description", descr.Length > 255 ? descr.Substring(0, 255) : descr);
            parms.Add("@propertyValue", propertyValue??string.Empty);
            Database.ExecuteNonQuery(DataSources.WeltaZo, strSQL, parms);

        }
        #endregion
    }
}
