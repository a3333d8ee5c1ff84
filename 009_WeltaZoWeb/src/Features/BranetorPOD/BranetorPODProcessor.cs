/*
 * Sends one close's data to a Branetor upload service as a CSV and records the uploaded file name
 * against that close. ProcessPOD loads the settings, checks that they are complete and that this
 * carrier, account and close qualify, and has CloseDataReader write the close into a memory
 * stream. It can copy that stream to a log file, then uploads it through Uploader and finally
 * stores the file name in rstCloseSummary.CloseReference1. A false return means the close was
 * skipped; upload or ProjectID failures throw instead, and in that case no reference is stored.
 */
using WeltaZo.Plugins;
using System;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using static WeltaZo.Web.Features.BranetorPOD.BranetorPODSettingsHelper;

namespace WeltaZo.Web.Features.BranetorPOD {
    public class BranetorPODProcessor {
        private readonly string SiteName;
        private readonly string CarrierAbbreviation;
        private readonly string AccountNumber;
        private readonly int CloseNumber;

        /// <summary>
        /// Loaded again on each ProcessPOD call; IsProcessable reads this field, so it must be set
        /// before that check runs.
        /// </summary>
        private BranetorPODSetting branetorPODSettings;

        public BranetorPODProcessor(string siteName, string carrierAbbreviation, string accountNumber, int closeNumber) {
            SiteName = siteName;
            CarrierAbbreviation = carrierAbbreviation;
            AccountNumber = accountNumber;
            CloseNumber = closeNumber;
        }

        public bool ProcessPOD() {
            var fileName = "";
            branetorPODSettings = BranetorPODSettingsHelper.GetSettings();

            if(!branetorPODSettings.IsValid) {
                return false;
            }

            if(!IsProcessable(CarrierAbbreviation, AccountNumber)) {
                return false;
            }

            using(MemoryStream ms = new MemoryStream()) {
                using(CloseDataReader closeService = new CloseDataReader()) {
                    closeService.Read(ms, SiteName, CarrierAbbreviation, AccountNumber, CloseNumber.ToString(), branetorPODSettings.Reference);
                    // Rewinds after the reader has written, so the following reads start at the
                    // first byte.
                    ms.Position = 0;

                    var today = DateTime.Now.ToString("yyyyMMdd");
                    var time = DateTime.Now.ToString("HHmmss");
                    // With ProjectID P1 and close 57 the name is P1-yyyyMMdd-HHmmss-57.CSV in
                    // local time; ValidateProjectID throws on any character other than a letter or
                    // digit, so the ID cannot add path separators to the name.
                    fileName = $"{ValidateProjectID(branetorPODSettings.ProjectID)}-{today}-{time}-{CloseNumber}.CSV";

                    if(branetorPODSettings.LogEnabled) {
                        var logDir = new DirectoryInfo(GetSafeLogPath(AppDomain.CurrentDomain.BaseDirectory, @"Log\POD"));
                        if(!logDir.Exists) { logDir.Create(); }

                        using(FileStream file = new FileStream(GetSafeLogPath(logDir.FullName, fileName), FileMode.Create, FileAccess.Write)) {
                            byte[] bytes = new byte[ms.Length];
                            // The log copy reads the whole stream, then Position is reset to 0 so
                            // the upload again starts from the beginning.
                            ms.Read(bytes, 0, (int)ms.Length);
                            file.Write(bytes, 0, bytes.Length);
                            ms.Position = 0;
                        }
                    }

                    Uploader Uploader = new Uploader(branetorPODSettings);

                    var response = Uploader.DoUploadSync(ms, fileName);
                    // A non-success status throws with the numeric code and reason phrase, leaving
                    // CloseReference1 untouched, so the close does not count as already sent.
                    if(!response.IsSuccessStatusCode) {
                        throw new Exception($"Branetor POD Upload Failed {(int)response.StatusCode}: {response.ReasonPhrase}");
                    }
                }
            }

            // Stored only after a successful upload; while EnableResend is off, a non-empty
            // reference makes IsProcessable skip this close on later calls.
            UpdateCloseReference(CloseNumber.ToString(), fileName);

            return true;
        }

        private static string ValidateProjectID(string inputProjectID) {
            // All returns true for an empty string, but IsProcessable has already rejected an
            // empty ProjectID before this point.
            if(inputProjectID.All(char.IsLetterOrDigit)) {
                return inputProjectID;
            } else {
                throw new ArgumentException("ProjectID must consist of only letters and numbers.");
            }
        }

        private static string GetSafeLogPath(string basePath, string relativePath) {
            // GetFullPath resolves segments such as ".." first, so the prefix test compares the
            // real target with the application base directory, ignoring case.
            var fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));

            if(!fullPath.StartsWith(AppDomain.CurrentDomain.BaseDirectory, StringComparison.OrdinalIgnoreCase)) {
                throw new UnauthorizedAccessException("Invalid log folder path.");
            }

            return fullPath;
        }

        /// <summary>
        /// The checks run in order and the first one that fails returns false: the feature is
        /// disabled, the account is listed in ExcludedAccounts (ignoring case), the carrier is
        /// filtered out, ProjectID or Token is missing, or the close already has a reference while
        /// resending is off.
        /// </summary>
        private bool IsProcessable(string carrierAbbreviation, string accountNumber) {
            if(!branetorPODSettings.Enabled) {
                return false;
            }

            if(!string.IsNullOrEmpty(accountNumber) &&
                branetorPODSettings.ExcludedAccounts != null &&
                branetorPODSettings.ExcludedAccounts.Any(x => string.Compare(x, accountNumber, ignoreCase: true) == 0)) {
                return false;
            }

            if(branetorPODSettings.IncludedCarriers != null) {
                // A list whose entries are all "All" admits every carrier; otherwise a non-empty
                // carrier must appear in the list, compared ignoring case, while an empty carrier
                // passes.
                if(branetorPODSettings.IncludedCarriers.Any(x => string.Compare(x, "All", ignoreCase: true) != 0) &&
                    !string.IsNullOrEmpty(carrierAbbreviation) &&
                    !branetorPODSettings.IncludedCarriers.Any(x => string.Compare(x, carrierAbbreviation, ignoreCase: true) == 0)) {
                    return false;
                }
            }

            if(string.IsNullOrEmpty(branetorPODSettings.ProjectID) || string.IsNullOrEmpty(branetorPODSettings.Token)) {
                return false;
            }

            if(!branetorPODSettings.EnableResend && CheckCloseReferenceExists(CloseNumber.ToString())) {
                return false;
            }

            return true;
        }

        private bool UpdateCloseReference(string closeNumber, string reference) {
            string sql = @"
                            update 
                                rstCloseSummary
                            set 
                                CloseReference1 = ?
                            where 
                                CloseNumber = ?
                            ";
            using(OleDbConnection conn = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo)) {
                conn.Open();
                // OLE DB binds "?" placeholders by position, not by name, so the reference must be
                // added before the close number.
                using(OleDbCommand comm = new OleDbCommand(sql, conn)) {
                    comm.Parameters.AddWithValue("@Reference", reference);
                    comm.Parameters.AddWithValue("@CloseNumber", closeNumber);
                    // True only when at least one row was updated.
                    return comm.ExecuteNonQuery() > 0;
                }
            }
        }

        private bool CheckCloseReferenceExists(string closeNumber) {
            string sql = @"
                            select 
                                CloseReference1
                            from 
                                rstCloseSummary
                            where 
                                CloseNumber = ?
                            ";
            using(OleDbConnection conn = new OleDbConnection(Connections.WeltaZo)) {
                conn.Open();
                using(OleDbCommand comm = new OleDbCommand(sql, conn)) {
                    comm.Parameters.AddWithValue("@CloseNumber", closeNumber);
                    object result = comm.ExecuteScalar();

                    // A missing row, a database NULL (whose DBNull ToString is empty) and an empty
                    // string all count as no reference.
                    return (result != null && !string.IsNullOrEmpty(result.ToString()));
                }
            }
        }
    }
}
