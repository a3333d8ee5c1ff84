/*
 * Holds the column rules for the format-01 address book import: a map from lower-case names to
 * maximum lengths, filled once by the static constructor, plus one identifier column and one
 * indicator column. Every name check ignores case, so spreadsheet headers can use any casing.
 * MakeDataTableFormat01 builds the table the rows are converted into. Its 28 columns are the map's
 * 28 keys in mixed-case form.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Web.CustomerService {
    internal sealed class UserAddressBookTableInfo {
        private static readonly String[] INDICTOR_COLUMNS = { "ShipToIsResidential" };
        private static readonly String ID_COLUMN = "LookupID";
        private static readonly Dictionary<String, Int32> metadata;

        /// <summary>
        /// Runs once before first use, so every lookup sees the full map. The 30 is only an initial
        /// capacity.
        /// </summary>
        static UserAddressBookTableInfo() {
            metadata = new Dictionary<string, int>(30);
            Init();
        }

        private UserAddressBookTableInfo() {
        }

        public static Boolean IsColumnName(String name) {
            // Lower-cased to match the map's keys. A null name becomes empty and is rejected.
            String key = (name ?? String.Empty).ToLower();
            return metadata.ContainsKey(key);
        }

        public static Boolean IsIdentifier(String name) {
            // Matches LookupID ignoring case. A null name compares as not equal.
            return 0 == String.Compare(name, ID_COLUMN, true);
        }

        public static Boolean IsIndicator(String name) {
            return INDICTOR_COLUMNS.Any(x => 0 ==  String.Compare(name, x, true));
        }

        /// <summary>
        /// Trims first, then cuts to the limit: for FromState (limit 10), "  ABCDEFGHIJKL " becomes
        /// "ABCDEFGHIJ". Values in unknown columns are only trimmed, and null becomes empty.
        /// </summary>
        public static String FormatForMaxLength(String name, String value) {
            String result = (value ?? String.Empty).Trim();
            String key = (name ?? String.Empty).ToLower();

            if (metadata.ContainsKey(key)) {
                Int32 threshold = metadata[key];
                if (result.Length > threshold) {
                    return result.Substring(0, threshold);
                }
            }
            return result;
        }

        /// <summary>
        /// A blank value is never too long. For a known column the untrimmed length is compared
        /// with its limit, so 21 characters in ShipToPhone (limit 20) is too long. Any non-blank
        /// value in an unknown column counts as too long.
        /// </summary>
        public static Boolean IsValueTooLong(String name, String value) {
            if (String.IsNullOrWhiteSpace(value)) {
                return false;
            }
            String key = (name ?? String.Empty).ToLower();
            if (metadata.ContainsKey(key)) {
                Int32 threshold = metadata[key];
                return value.Length > threshold;
            }
            return true;
        }

        /// <summary>
        /// Keys must be lower case because every lookup lower-cases the name first. Add throws on a
        /// duplicate key, so each name appears once.
        /// </summary>
        private static void Init() {
            metadata.Clear();

            metadata.Add("username", 50);
            metadata.Add("lookupid", 50);
            metadata.Add("shiptocustomer", 35);
            metadata.Add("shiptocompany", 35);
            metadata.Add("shiptocontact", 35);
            metadata.Add("shiptoaddress1", 35);
            metadata.Add("shiptoaddress2", 35);
            metadata.Add("shiptoaddress3", 35);
            metadata.Add("shiptocity", 35);
            metadata.Add("shiptostate", 15);
            metadata.Add("shiptozip", 15);
            metadata.Add("shiptocountry", 100);
            metadata.Add("shiptophone", 20);
            metadata.Add("shiptoreference", 50);
            metadata.Add("fromcompany", 35);
            metadata.Add("fromcontact", 35);
            metadata.Add("fromaddress1", 35);
            metadata.Add("fromcity", 35);
            metadata.Add("fromstate", 10);
            metadata.Add("fromzip", 10);
            metadata.Add("fromphone", 20);
            metadata.Add("fromreference", 50);
            metadata.Add("carrier", 3);
            metadata.Add("service", 20);
            metadata.Add("siteaccount", 50);
            metadata.Add("preferencecode", 50);
            metadata.Add("shiptoemail", 255);
            metadata.Add("shiptoisresidential", 1);
        }

        /// <summary>
        /// The column order here is the column order of the table passed to the stored procedure.
        /// Every column is a string, including the Y/N indicator.
        /// </summary>
        public static DataTable MakeDataTableFormat01() {
            return new DataTable("PELRETO_IMPORT_UAB_F01") {
                Columns = {
                    new DataColumn("UserName", typeof(String)),
                    new DataColumn("LookupID", typeof(String)),
                    new DataColumn("ShipToCustomer", typeof(String)),
                    new DataColumn("ShipToCompany", typeof(String)),
                    new DataColumn("ShipToContact", typeof(String)),
                    new DataColumn("ShipToAddress1", typeof(String)),
                    new DataColumn("ShipToAddress2", typeof(String)),
                    new DataColumn("ShipToAddress3", typeof(String)),
                    new DataColumn("ShipToCity", typeof(String)),
                    new DataColumn("ShipToState", typeof(String)),
                    new DataColumn("ShipToZip", typeof(String)),
                    new DataColumn("ShipToCountry", typeof(String)),
                    new DataColumn("ShipToPhone", typeof(String)),
                    new DataColumn("ShipToReference", typeof(String)),
                    new DataColumn("FromCompany", typeof(String)),
                    new DataColumn("FromContact", typeof(String)),
                    new DataColumn("FromAddress1", typeof(String)),
                    new DataColumn("FromCity", typeof(String)),
                    new DataColumn("FromState", typeof(String)),
                    new DataColumn("FromZip", typeof(String)),
                    new DataColumn("FromPhone", typeof(String)),
                    new DataColumn("FromReference", typeof(String)),
                    new DataColumn("Carrier", typeof(String)),
                    new DataColumn("Service", typeof(String)),
                    new DataColumn("SiteAccount", typeof(String)),
                    new DataColumn("PreferenceCode", typeof(String)),
                    new DataColumn("ShipToEmail", typeof(String)),
                    new DataColumn("ShipToIsResidential", typeof(String)) 
                } 
            };
        }
    }
}
