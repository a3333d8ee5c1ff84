/*
 * Builds the Branetor upload settings from two sources. The first row of rstBranetorSettings
 * supplies the on/off switch, the carrier and account filters, the reference and the resend flag.
 * The "Branetor.Pod" connection string supplies the url, projectid, token and log flag. Either
 * source may be absent, leaving the BranetorPODSetting defaults in place, and IsValid then reports
 * whether an upload can be attempted at all.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.Helpers;
using System;
using System.Data.OleDb;
using System.Linq;
using System.Web;

namespace WeltaZo.Web.Features.BranetorPOD {
    public static class BranetorPODSettingsHelper {
        private static readonly string DEFAULT_URL = "https://file-upload.example";
        private static readonly string DEFAULT_CONNECTIONSTRING_KEY = "Branetor.Pod";
        private static readonly string DEFAULT_LOGPATH = @"Log\POD";
        public static BranetorPODSetting GetSettings() {
            BranetorPODSetting branetorPODSetting = new BranetorPODSetting();
            string sql = @"
                            select 
                               *
                            from 
                                rstBranetorSettings
                            ";
            using(OleDbConnection conn = new OleDbConnection(Connections.WeltaZo)) {
                conn.Open();
                using(OleDbCommand comm = new OleDbCommand(sql, conn)) {
                    using(OleDbDataReader reader = comm.ExecuteReader()) {
                        // Only the first row is read; when the table is empty, the feature stays
                        // disabled.
                        if(reader.Read()) {
                            branetorPODSetting.Enabled = Convert.ToBoolean(reader["Enabled"] ?? "false");
                            // Split on commas without trimming, so "A,B" gives "A" and "B", while
                            // "A, B" keeps the leading space in " B"; an empty value gives one
                            // empty entry.
                            branetorPODSetting.IncludedCarriers = reader["IncludedCarriers"].ToString().Split(',');
                            branetorPODSetting.ExcludedAccounts = reader["ExcludedAccounts"].ToString().Split(',');
                            branetorPODSetting.Reference = reader["Reference"].ToString();
                            branetorPODSetting.EnableResend = Convert.ToBoolean(reader["EnableResend"] ?? "false");
                        } else {
                            branetorPODSetting.Enabled = false;
                        }
                    }
                }
            }

            ReadConnectionString(branetorPODSetting);

            return branetorPODSetting;
        }
        private static void ReadConnectionString(BranetorPODSetting branetorPODSetting) {
            var cs = System.Configuration.ConfigurationManager.ConnectionStrings[DEFAULT_CONNECTIONSTRING_KEY];
            // Without this connection string entry, ProjectID and Token stay empty, so IsValid is
            // false and no upload happens.
            if(cs == null || String.IsNullOrEmpty(cs.ConnectionString)) {
                return ; 
            }
            // The builder is used only to parse the key=value pairs, and its key lookups ignore
            // case.
            var x = new OleDbConnectionStringBuilder(cs.ConnectionString);
            var url = GetValue(x, "url");
            // An empty or missing url falls back to DEFAULT_URL, so once the entry exists, only
            // ProjectID and Token can leave the settings invalid.
            branetorPODSetting.BranetorUrl = string.IsNullOrEmpty(url) ? DEFAULT_URL : url;
            branetorPODSetting.ProjectID = GetValue(x, "projectid");
            branetorPODSetting.Token = GetValue(x, "token");
            branetorPODSetting.LogEnabled = StringsAndNumbers.GetIndicator(GetValue(x, "log"));
        }
        private static string GetValue(OleDbConnectionStringBuilder b, string property) {
            object obj;
            // Missing keys read as empty strings rather than null.
            if(b.TryGetValue(property, out obj)) {
                return obj.ToString();
            }
            return string.Empty;
        }
        public class BranetorPODSetting {
            public bool Enabled { get; set; }
            public bool EnableResend { get; set; }
            public bool LogEnabled { get; set; }
            public string[] IncludedCarriers { get; set; } = new string[0];
            public string[] ExcludedAccounts { get; set; } = new string[0];
            public string Reference { get; set; } = "";
            public string ProjectID { get; set; } = "";
            public string BranetorUrl { get; set; } = "";
            public string Token { get; set; } = "";
            public string LogFolder { get; set; } = DEFAULT_LOGPATH;
            /// <summary>
            /// Requires Token, ProjectID and BranetorUrl; it does not check Enabled, which
            /// IsProcessable tests separately.
            /// </summary>
            public bool IsValid {
                get {
                    return !String.IsNullOrEmpty(Token) && !String.IsNullOrEmpty(ProjectID) && !String.IsNullOrEmpty(BranetorUrl);
                }
            }
        }

    }
}
