/*
 * Holds the column rules for address book import tables: a lowercased column-to-maximum-length
 * map, the identifier and indicator column names, and a factory for the matching empty DataTable.
 * The static constructor fills the map once, and every lookup lowercases the caller's name, so
 * matching ignores case. AddressBookImportTransaction carries the settings of one import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using pelretoDataServices = WeltaZo.Web.Core.DataServices;

namespace WeltaZo.Web.CustomerService
{
    /// <summary>
    /// Static-only helper; the private constructor below prevents instances.
    /// </summary>
    internal sealed class AddressBookTableInfo
    {
        AddressBookTableInfo() { }
        /// <summary>
        /// Columns holding a one-character flag; IsIndicator matches against this list without
        /// regard to case.
        /// </summary>
        static readonly string[] INDICTOR_COLUMNS = new string[] { "ShipToIsResidential" };
        /// <summary>
        /// The column that identifies an address entry; IsIdentifier compares against it without
        /// regard to case.
        /// </summary>
        static readonly string ID_COLUMN = "LookupID";
        /// <summary>
        /// Column name (lowercased) => Column size in character length.
        /// </summary>
        static readonly Dictionary<string, int> metadata = new Dictionary<string, int>(30);

        /// <summary>
        /// Runs once before first use, so every public method sees a filled map.
        /// </summary>
        static AddressBookTableInfo() { Init(); }
        /// <summary>
        /// Always match case insenstively.
        /// </summary>
        public static bool IsColumnName(string name)
        {
            // Null is treated as an empty name, which is never a key, so the result is false.
            string lwr = (name ?? string.Empty).ToLower();
            return metadata.ContainsKey(lwr);
        }
        public static bool IsIdentifier(string name)
        {
            // A null name compares below "LookupID", so it is not an identifier.
            return string.Compare(name, ID_COLUMN, true) == 0;
        }
        public static bool IsIndicator(string name)
        {
            return INDICTOR_COLUMNS.Any(x => string.Compare(name, x, true) == 0);
        }
        public static string FormatForMaxLength(string name, string value)
        {
            // The value is trimmed before truncation, and null becomes an empty string.
            string fix = (value ?? string.Empty).Trim();

            string lwr = (name ?? string.Empty).ToLower();
            if (metadata.ContainsKey(lwr))
            {
                int size = metadata[lwr];
                // Example: "shiptostate" allows 15, so a 20-character trimmed value keeps its
                // first 15 characters; an unknown column returns the trimmed value unchanged.
                if(fix.Length > size) return fix.Substring(0, size);
            }
            return fix;
        }
        public static bool IsValueTooLong(string name, string value)
        {
            // Blank or null values never count as too long.
            if(string.IsNullOrWhiteSpace(value)) return false;

            string lwr = (name ?? string.Empty).ToLower();
            if (metadata.ContainsKey(lwr))
            {
                int size = metadata[lwr];
                return value.Length > size;
            }
            // A column not in the map is reported as too long, so unknown columns fail this check.
            // Unlike FormatForMaxLength, the length is measured without trimming.
            return true;
        }

        static void Init()
        {
            // Clearing first keeps a repeated call from throwing on duplicate keys in Add.
            metadata.Clear();
            metadata.Add("sitename", 50);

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

            // Carrier is limited to three characters.
            metadata.Add("carrier", 3);
            metadata.Add("service", 20);
            metadata.Add("siteaccount", 50);
            metadata.Add("preferencecode", 50);

            // newly included columns
            metadata.Add("shiptoemail", 255);
            metadata.Add("shiptoisresidential", 1);  // [Y]/[N]
        }
        /// <summary>
        /// Builds an empty table whose 28 string columns are, lowercased, the 28 keys that Init
        /// adds, so every column here has a length rule.
        /// </summary>
        public static DataTable MakeDataTableFormat01()
        {
            return new DataTable("PELRETO_IMPORT_AB_F01")
            {
                Columns =
                {
                    new DataColumn("SiteName", typeof(string)),
                    new DataColumn("LookupID", typeof(string)),
                    new DataColumn("ShipToCustomer", typeof(string)),
                    new DataColumn("ShipToCompany", typeof(string)),
                    new DataColumn("ShipToContact", typeof(string)),
                    new DataColumn("ShipToAddress1", typeof(string)),
                    new DataColumn("ShipToAddress2", typeof(string)),
                    new DataColumn("ShipToAddress3", typeof(string)),
                    new DataColumn("ShipToCity", typeof(string)),
                    new DataColumn("ShipToState", typeof(string)),
                    new DataColumn("ShipToZip", typeof(string)),
                    new DataColumn("ShipToCountry", typeof(string)),
                    new DataColumn("ShipToPhone", typeof(string)),
                    new DataColumn("ShipToReference", typeof(string)),
                    new DataColumn("FromCompany", typeof(string)),
                    new DataColumn("FromContact", typeof(string)),
                    new DataColumn("FromAddress1", typeof(string)),
                    new DataColumn("FromCity", typeof(string)),
                    new DataColumn("FromState", typeof(string)),
                    new DataColumn("FromZip", typeof(string)),
                    new DataColumn("FromPhone", typeof(string)),
                    new DataColumn("FromReference", typeof(string)),
                    new DataColumn("Carrier", typeof(string)),
                    new DataColumn("Service", typeof(string)),
                    new DataColumn("SiteAccount", typeof(string)),
                    new DataColumn("PreferenceCode", typeof(string)),
                    // newly included columns
                    new DataColumn("ShipToEmail", typeof(string)),
                    new DataColumn("ShipToIsResidential", typeof(string)),
                }
            };
        }
    }
    /// <summary>
    /// Marked Serializable so the runtime serializers accept instances.
    /// </summary>
    [Serializable]
    public class AddressBookImportTransaction
    {
        public string FileType { get; set; }
        public string FileFormat { get; set; }
        public string ImportAction { get; set; }
        public string DataFileName { get; set; }
        public string SourceFileName { get; set; }
        public string UserName { get; set; }
    }
}
