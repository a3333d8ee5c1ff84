/*
 * Answers the follow-up requests for an uploaded address book by writing an HTML fragment as the
 * whole response. The query string's action picks cancel, preview or import, and each one needs
 * the UserAddressBookImportTransaction that the import page left in session. Preview and import
 * both read the saved spreadsheet into a table of strings and check its column names against
 * UserAddressBookTableInfo. Preview renders the rows as an HTML table with problem cells marked.
 * Import converts the rows to the fixed format-01 table and passes it to a stored procedure.
 * Cancel and a finished import delete the saved file and clear the session entry.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using WeltaZo.Integration.Resources;
using WeltaZo.Plugins.Data;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Components.Import;
using WeltaZo.Web.Support;

namespace WeltaZo.Web.CustomerService {
    public class UserAddressBookImportProcessor : System.Web.UI.Page {
        private static readonly DirectoryInfo resources = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"));
        public static string TransactionKey = "AB.Import.Trans";

        protected void Page_Load(object sender, EventArgs e) {
            // Clears anything already buffered, so the reply holds only the fragment written
            // below.
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();

            Response.AddHeader("Content-Type", "text/plain");
            Response.AddHeader("Cache-Control", "no-cache");


            var queryStringExist = Request.QueryString.HasKeys();
            if (queryStringExist) {
                // A blank action is treated like a missing one, and the response is then sent
                // empty.
                var action = !String.IsNullOrWhiteSpace(Request.QueryString["action"]) ? Request.QueryString["action"] : null; 

                if (null != action) {
                    UserAddressBookImportTransaction transaction = Session[TransactionKey] as UserAddressBookImportTransaction;
                    // With no session transaction, for example after a cancel or a finished
                    // import, every action writes nothing.
                    if (transaction != null) {
                        // DataFileName already holds a full path, so Path.Combine returns it
                        // unchanged.
                        FileInfo fileInfo = new FileInfo(Path.Combine(resources.FullName, transaction.DataFileName));

                        // Failures while deleting are swallowed, so the reply is empty whether or
                        // not the cleanup worked.
                        if (action == "cancel") {
                            try {
                                if (File.Exists(fileInfo.FullName)) {
                                    File.Delete(fileInfo.FullName);
                                }
                                Session.Remove(TransactionKey);
                                Response.Write("");
                            }
                            catch (Exception) {
                            }
                        }
                        if (action == "preview") {
                            try {
                                using (DataTable sourceTable = SimpleTableImporter.ReadAsTableOfStrings(fileInfo, String.Empty)) {

                                    Int32 index;

                                    // index is -1 when every checked column is known. Otherwise it
                                    // is the zero-based position of the first unknown column,
                                    // shown one-based, so index 2 reads "position 3".
                                    ValidateColumns(sourceTable, out index);
                                    if (index >= 0) {
                                        Response.Write(string.Format("<p class=\"error-message m-centered\">Unknown column in position {0}</p>", index + 1));
                                    }
                                    else {
                                        string result = GenerateStandardHTMLTable(sourceTable);
                                        Response.Write(result);
                                    }
                                }
                            }
                            catch {
                                // Reached when the file can't be read or rendered. The file and
                                // session entry are kept, so a later cancel can still remove the
                                // file.
                                Response.Write("<p class=\"error-message m-centered\">Address Book data not found or the file is invalid.</p>");
                            }
                        }
                        if (action == "import") {
                            try {
                                using (DataTable sourceTable = SimpleTableImporter.ReadAsTableOfStrings(fileInfo, String.Empty)) {
                                    Int32 index;

                                    ValidateColumns(sourceTable, out index);
                                    if (index >= 0) {
                                        // Unknown columns stop the import here. The session entry
                                        // and file are still removed after this block.
                                        Response.Write("<p class=\"error-message m-centered\">Address Book data not found or the file is invalid.</p>");
                                    }
                                    else {
                                        using (DataTable format01 = ConvertToFormat01(sourceTable)) {
                                            // ImportAction is the page's Append or Replace choice
                                            // and Mode is the selected value 1 or 2. Both go to
                                            // the stored procedure unchanged.
                                            ImportFormat01(format01, transaction.ImportAction, transaction.UserName, transaction.Mode, transaction.SourceFileName);
                                            Response.Write("<p class=\"success-message m-centered\">Import Complete</p>");
                                        }
                                    }
                                }
                                // Reached after a successful import or a failed column check. When
                                // an exception is thrown instead, the file and transaction stay.
                                Session.Remove(TransactionKey);
                                if (File.Exists(fileInfo.FullName)) {
                                    File.Delete(fileInfo.FullName);
                                }
                            }
                            catch (Exception ex) {
                                TransactionExceptionLogger logger = new TransactionExceptionLogger(); 

                                logger.Log(new TransactionException(ex));
                                Response.Write("<p class=\"error-message m-centered\">Import process failed. See logs for details.</p>");
                            }
                        }
                    }
                }
            }

            Response.Flush();
            Response.End();
        }

        /// <summary>
        /// Runs the stored procedure with the converted rows as a structured parameter. The user
        /// group comes from session and defaults to "UNKNOWN". SQL Server matches a DataTable's
        /// columns to a table-valued parameter by position, so the column order set in
        /// MakeDataTableFormat01 matters.
        /// </summary>
        private void ImportFormat01(DataTable format01, string action, string userName, string mode, string sourceName) {
            string group = Session["UserGroup"] as string ?? "UNKNOWN";
            using (SqlConnection conn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo))) {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("pelreto_ImportUserAddressBookFormat01", conn)) {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@action", SqlDbType.VarChar) { Value = action });
                    cmd.Parameters.Add(new SqlParameter("@user", SqlDbType.VarChar) { Value = userName });
                    cmd.Parameters.Add(new SqlParameter("@mode", SqlDbType.VarChar) { Value = mode });
                    cmd.Parameters.Add(new SqlParameter("@source", SqlDbType.VarChar) { Value = sourceName });
                    cmd.Parameters.Add(new SqlParameter("@group", SqlDbType.VarChar) { Value = group });
                    cmd.Parameters.Add(new SqlParameter("@dt", SqlDbType.Structured) { Value = format01 });

                    cmd.CommandTimeout = NonQueryCommandTimeout;

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads the timeout in seconds from appSettings. A missing, empty or non-numeric value
        /// such as "abc" falls back to 360, while "600" gives 600.
        /// </summary>
        private static Int32 NonQueryCommandTimeout {
            get {
                string value = ConfigurationManager.AppSettings["DatabaseClientNonQueryCommandTimeout"];
                Int32 result;
                if (!String.IsNullOrEmpty(value) && Int32.TryParse(value, out result)) {
                    return result;
                }
                else {
                    return 360;
                }
            }
        }
        /// <summary>
        /// Builds one target row per source row and copies the values by column name into the
        /// format-01 table. The loop stops before the last source column, as ValidateColumns does,
        /// so that column is neither checked nor copied. Indicator columns become Y or N. Every
        /// other value is trimmed and cut to its maximum length, so a 40-character ShipToCity keeps
        /// its first 35 characters. Target columns the source lacks stay DBNull.
        /// </summary>
        private DataTable ConvertToFormat01(DataTable src) {
            DataTable target = UserAddressBookTableInfo.MakeDataTableFormat01();

            for (Int32 r = 0; r < src.Rows.Count; r++) {
                var row = target.NewRow();
                for (Int32 c = 0; c < src.Columns.Count - 1; c++) {
                    var key = src.Columns[c].ColumnName;

                    if (UserAddressBookTableInfo.IsIndicator(key)) {
                        var ind = StringsAndNumbers.GetIndicator(src.Rows[r][key].ToString().Trim());
                        row[key] = ind ? "Y" : "N";
                    }
                    else {
                        row[key] = UserAddressBookTableInfo.FormatForMaxLength(key, src.Rows[r][key].ToString()); 
                    }
                }
                target.Rows.Add(row);
            }
            target.AcceptChanges();

            return target;
        }

        /// <summary>
        /// Sets index to the first column, before the last one, whose name UserAddressBookTableInfo
        /// doesn't know, or to -1 when all are known. Names compare ignoring case, so shiptocity
        /// and ShipToCity both pass.
        /// </summary>
        private void ValidateColumns(DataTable t, out Int32 index) {
            index = -1;
            for (int c = 0; c < t.Columns.Count - 1; c++) {
                if (!UserAddressBookTableInfo.IsColumnName(t.Columns[c].ColumnName)) {
                    index = c;
                    return;
                }
            }
        }

        /// <summary>
        /// Renders the whole table to a string: a header row, then one row per data row. The
        /// numbering treats the header as row 1, so the first data row shows 2 and the tenth shows
        /// 11.
        /// </summary>
        private string GenerateStandardHTMLTable(DataTable content) {

            HtmlGenericControl t = new HtmlGenericControl("table");
            t.Attributes.Add("id", "abPreview");
            Int32 startAt = 1;
            t.Controls.Add(MakeHeaderRow(content, startAt));

            for (int r = 0; r < content.Rows.Count; r++) {
                int r2 = startAt + (r + 1);
                t.Controls.Add(MakeDataRow(content.Rows[r], r2));
            }
            using (StringWriter sw = new StringWriter()) {
                using (HtmlTextWriter hw = new HtmlTextWriter(sw)) {
                    t.RenderControl(hw);
                    return sw.GetStringBuilder().ToString();
                }
            }
        }

        private HtmlGenericControl MakeDataRow(DataRow row, int rowNum) {
            HtmlGenericControl tr = new HtmlGenericControl("tr");

            tr.Controls.Add(new HtmlGenericControl("td") { InnerText = rowNum.ToString() });

            for (int c = 0; c < row.Table.Columns.Count; c++) {
                string collValue = row[c].ToString().Trim();
                // The checks run in order and only the first match applies. A blank LookupID is
                // marked as required, and an indicator shows Y or N. An over-long value, or any
                // non-blank value in a column with no known limit, is marked too long. Unlike the
                // import, values here are shown in full, not cut.
                if (UserAddressBookTableInfo.IsIdentifier(row.Table.Columns[c].ColumnName) && collValue.Length == 0) {
                    tr.Controls.Add(new HtmlGenericControl("td class=\"data-id-required\"") { InnerText = collValue });
                }
                else if (UserAddressBookTableInfo.IsIndicator(row.Table.Columns[c].ColumnName)) {
                    var ind = StringsAndNumbers.GetIndicator(collValue);
                    tr.Controls.Add(new HtmlGenericControl("td") { InnerText = ind ? "Y" : "N" });
                }
                else if (UserAddressBookTableInfo.IsValueTooLong(row.Table.Columns[c].ColumnName, collValue)) {
                    tr.Controls.Add(new HtmlGenericControl("td class=\"data-too-long\"") { InnerText = collValue });
                }
                else {
                    tr.Controls.Add(new HtmlGenericControl("td") { InnerText = collValue });
                }
            }

            return tr;
        }

        private HtmlGenericControl MakeHeaderRow(DataTable content, int startAt) {
            HtmlGenericControl row = new HtmlGenericControl("tr");
            // The corner cell holds startAt, so it lines up with the row numbers in the first cell
            // of each data row.
            row.Controls.Add(new HtmlGenericControl("th") { InnerText = startAt.ToString() });

            for (int c = 0; c < content.Columns.Count; c++) {
                string columnName = content.Columns[c].ColumnName;
                row.Controls.Add(new HtmlGenericControl("th") { InnerText = columnName.Trim() });
            }
            return row;
        }
    }
}
