/*
 * Reads and writes rows of the rstDocTabSettings table. Each row is keyed by a workstation name
 * plus a label printer and holds a doc-tab format. Every method opens its own SqlConnection from
 * Connections.WeltaZo and disposes it before returning, so calls share no connection or
 * transaction. Formats are stored as enum member names and turned back into enums with Enum.Parse.
 * There is no update method, so changing a setting means calling DeleteDocTabSetting and then
 * AddDocTabSetting.
 */
using System;
using System.Data.SqlClient;
using WeltaZo.Plugins.Data;
using WeltaZo.Plugins.Settings;

namespace WeltaZo.Plugins {
    public static class DocTabSettingsGateway {
        public static DocTabSettingsList GetDocTabSettings() {
            var list = new DocTabSettingsList();

            // Every row is returned. Columns are read by name, so WorkstationName, LabelPrinter
            // and DocTabFormat must exist under exactly those names.
            string commandText = "select * from rstDocTabSettings";

            using (var conn = new SqlConnection(Connections.WeltaZo.ToSqlConnectionString())) {
                conn.Open();
                using (var cmd = new SqlCommand(commandText, conn)) {
                    using(SqlDataReader reader = cmd.ExecuteReader()) {
                        while(reader.Read()) {
                            // A NULL column comes back as DBNull, whose ToString gives an empty
                            // string. Enum.Parse throws ArgumentException on that and on any text
                            // that is not a DocTabFormat name, which aborts the whole read.
                            var setting = new DocTabSetting {
                                WorkstationName = reader["WorkstationName"].ToString(),
                                LabelPrinter = reader["LabelPrinter"].ToString(),
                                DocTabState = (DocTabFormat)Enum.Parse(typeof(DocTabFormat), reader["DocTabFormat"].ToString())
                            };
                            list.Add(setting);
                        }
                    }
                }
            }

            return list;
        }

        public static DocTabSetting GetDocTabSetting(string workstationName, string printer) {
            // Stays null when no row matches the pair, so callers must check for null.
            DocTabSetting docTabSetting = null;

            string commandText = "select * from rstDocTabSettings where WorkstationName = @WorkstationName and LabelPrinter = @LabelPrinter";

            using (var conn = new SqlConnection(Connections.WeltaZo.ToSqlConnectionString())) {
                conn.Open();
                using (var cmd = new SqlCommand(commandText, conn)) {
                    cmd.Parameters.AddWithValue("@WorkstationName", workstationName);
                    cmd.Parameters.AddWithValue("@LabelPrinter", printer);
                    using(SqlDataReader reader = cmd.ExecuteReader()) {
                        // Only the first matching row is read, and any further rows with the same
                        // pair are ignored.
                        if(reader.Read()) {
                            docTabSetting = new DocTabSetting {
                                WorkstationName = reader["WorkstationName"].ToString(),
                                LabelPrinter = reader["LabelPrinter"].ToString(),
                                DocTabState = (DocTabFormat)Enum.Parse(typeof(DocTabFormat), reader["DocTabFormat"].ToString())
                            };
                        }
                    }
                }
            }

            return docTabSetting;
        }

        /// <summary>
        /// Removes every row with this pair. A pair that does not exist affects zero rows and
        /// raises no error.
        /// </summary>
        public static void DeleteDocTabSetting(string workstationName, string printer) {
            string commandText = "delete from rstDocTabSettings where WorkstationName = @WorkstationName and LabelPrinter = @LabelPrinter";

            using (var conn = new SqlConnection(Connections.WeltaZo.ToSqlConnectionString())) {
                conn.Open();
                using (var cmd = new SqlCommand(commandText, conn)) {
                    cmd.Parameters.AddWithValue("@WorkstationName", workstationName);
                    cmd.Parameters.AddWithValue("@LabelPrinter", printer);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Inserts without first looking for an existing row with the same workstation and printer.
        /// </summary>
        public static void AddDocTabSetting(string workstationName, string printer, DocTabFormat format) {
            string commandText = "insert into rstDocTabSettings(WorkstationName, LabelPrinter, DocTabFormat) values(@WorkstationName, @LabelPrinter, @DocTabFormat);";

            using (var conn = new SqlConnection(Connections.WeltaZo.ToSqlConnectionString())) {
                conn.Open();
                using (var cmd = new SqlCommand(commandText, conn)) {
                    cmd.Parameters.AddWithValue("@WorkstationName", workstationName);
                    cmd.Parameters.AddWithValue("@LabelPrinter", printer);
                    // The enum is written as its member name, which is the text the read methods
                    // hand to Enum.Parse.
                    cmd.Parameters.AddWithValue("@DocTabFormat", format.ToString());
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
