/*
 * Serves the client-side steps of the address book import as a plain-text endpoint, chosen by the
 * "action" query value. Each action reads the transaction the upload page left in session.
 * "cancel" deletes the saved file and the session entry. "preview" reads the workbook as strings,
 * checks the column names and returns an HTML table. "import" repeats that check, converts the
 * rows to the format 01 table and sends it to a stored procedure. Without an action or a
 * transaction the body stays empty, and every path ends by flushing and ending the response.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using WeltaZo.Data;
using WeltaZo.Integration.Resources;
using WeltaZo.Plugins.Data;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Components.Import;
using WeltaZo.Web.Support;

namespace WeltaZo.Web.CustomerService
{
    public class AddressBookImportProcessor : System.Web.UI.Page
    {
        readonly static DirectoryInfo resources = new DirectoryInfo(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources")
        );

        /// <summary>
        /// The upload page stores the transaction under this key, so both pages must use the same
        /// string.
        /// </summary>
        public static string TransactionKey = "AB.Import.Trans"; // session key to transaction

        #region Handle Request
        protected void Page_Load (object sender, EventArgs e)
        {
            // Clearing first discards anything already queued, so the body holds only the fragment
            // written below.
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            Response.AddHeader("Content-Type", "text/plain");
            // no-cache makes a repeated request with the same action query get a fresh answer each
            // time.
            Response.AddHeader("Cache-Control", "no-cache");

            // Our actual method requests
            if (Request.QueryString.HasKeys() && String.IsNullOrWhiteSpace(Request.QueryString["action"]) == false)
            {
                // action requested
                string action = Request.QueryString["action"];

                // this is from step 1 and imformation is added there
                AddressBookImportTransaction transase = base.Session[AddressBookImportProcessor.TransactionKey] as AddressBookImportTransaction;

                // A missing or expired session entry gives an empty response for every action.
                if(transase != null)
                {
                    // get the file to import and process it
                    FileInfo dataFile = new FileInfo(
                        Path.Combine(AddressBookImportProcessor.resources.FullName, transase.DataFileName)
                    );

                    // cancelled? delete the data file, remove the session and we are done at client
                    if (action == "cancel")
                    {
                        // Any failure here also leaves the client with an empty response, since
                        // the catch writes nothing.
                        try
                        {
                            if (File.Exists(dataFile.FullName))
                                File.Delete(dataFile.FullName);

                            base.Session.Remove(AddressBookImportProcessor.TransactionKey);

                            Response.Write("");
                        }
                        catch (Exception)
                        {
                            // not handled input is filtered 
                        }
                    }

                    // Preview? generate table to return at client
                    if (action == "preview")
                    {
                        try
                        {
                            // convert/read from the the excel file - read all columns, blanks stays blank; nulls not accepeted
                            using (DataTable raw = SimpleTableImporter.ReadAsTableOfStrings(dataFile, String.Empty))
                            {
                                int invalidAt;
                                // ValidateColumns sets invalidAt to the zero-based index of the
                                // first unknown column name, or to -1 when every checked name is
                                // known.
                                this.ValidateColumns(raw, out invalidAt);
                                if (invalidAt >= 0)
                                {
                                    // The index is zero-based, so 1 is added: an unknown third
                                    // column (index 2) is reported as position 3.
                                    Response.Write(String.Format("<p class=\"error-message m-centered\">Unknown column in position {0}</p>", invalidAt + 1));
                                }
                                else
                                {
                                    // generate the html table to return the preview
                                    string html = this.GenerateStandardHTMLTable(raw);

                                    Response.Write(html);

                                }
                            }
                        }
                        catch
                        {
                            // Any failure while reading or rendering, including a missing data
                            // file, produces this generic message, and nothing is logged for a
                            // preview.
                            Response.Write("<p class=\"error-message m-centered\">Address Book data not found or the file is invalid.</p>");
                        }
                    }

                    // Import? import to database and return status
                    if (action == "import")
                    {
                        try
                        {
                            // convert/read from the the excel file - read all columns, blanks stays blank; nulls not accepeted
                            using (DataTable raw = SimpleTableImporter.ReadAsTableOfStrings(dataFile, String.Empty))
                            {
                                int invalidAt;
                                this.ValidateColumns(raw, out invalidAt);
                                // A file with an unknown column is rejected with the generic
                                // message, but the session entry and file are still removed below,
                                // because that cleanup sits outside the else.
                                if (invalidAt >= 0)
                                {
                                    Response.Write("<p class=\"error-message m-centered\">Address Book data not found or the file is invalid.</p>");
                                }
                                else
                                {
                                    // create format 01 table
                                    using (DataTable format01 = this.ConvertToFormat01(raw))
                                    {
                                        // import
                                        this.ImportFormat01(format01, transase.ImportAction, transase.UserName, transase.SourceFileName);

                                        // Written only after the stored procedure call returns
                                        // without throwing.
                                        Response.Write("<p class=\"success-message m-centered\">Import Complete</p>");
                                    }
                                }
                            }

                            // Remove the session
                            base.Session.Remove(AddressBookImportProcessor.TransactionKey);

                            // Delete the file after import (so you can retry on a failed import)
                            if (File.Exists(dataFile.FullName))
                                File.Delete(dataFile.FullName);
                        }
                        catch (Exception ex)
                        {
                            // Audit
                            new TransactionExceptionLogger().Log(new TransactionException(ex));

                            // Reaching the catch skips the session removal and file deletion, so
                            // both the transaction and the data file remain for another attempt;
                            // the exception is logged first.
                            Response.Write("<p class=\"error-message m-centered\">Import process failed. See logs for details.</p>");
                        }
                    }
                }
            }

            // Runs for every request, including those with no action or no transaction; End stops
            // the rest of the page lifecycle, so no page markup is added after the fragment.
            Response.Flush();
            Response.End();
        }

        // call to the sproc
        private void ImportFormat01 (DataTable format01, string action, string userName, string sourceName)
        {
            // Opens a connection for this one call; the whole format 01 table is sent in a single
            // round trip.
            using (SqlConnection connSql = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                connSql.Open();

                using (SqlCommand cmdSql = new SqlCommand("pelreto_ImportAddressBookFormat01", connSql))
                {
                    cmdSql.CommandType = CommandType.StoredProcedure;

                    cmdSql.Parameters.Add(new SqlParameter("@action", SqlDbType.VarChar) { Value = action });
                    cmdSql.Parameters.Add(new SqlParameter("@user", SqlDbType.VarChar) { Value = userName });
                    cmdSql.Parameters.Add(new SqlParameter("@source", SqlDbType.VarChar) { Value = sourceName });
                    // SqlDbType.Structured sends the DataTable as a table-valued parameter, so its
                    // columns must match the procedure's table type in order and type.
                    cmdSql.Parameters.Add(new SqlParameter("@dt", SqlDbType.Structured) { Value = format01 });

                    // Replaces SqlCommand's default timeout with the configurable value below,
                    // read on each access.
                    cmdSql.CommandTimeout = NonQueryCommandTimeout;

                    cmdSql.ExecuteNonQuery();
                }
            }
        }

        private static int NonQueryCommandTimeout
        {
            get
            {
                var stringNonQueryTimeout = System.Configuration.ConfigurationManager.AppSettings["DatabaseClientNonQueryCommandTimeout"];
                var dbClientNonQueryCommandTimeout = 0;
                // A missing, empty or non-numeric setting falls back to 360 seconds; any parsed
                // value is used as is, so "0" gives SqlCommand an unlimited wait.
                if (!string.IsNullOrEmpty(stringNonQueryTimeout))
                {
                    if (Int32.TryParse(stringNonQueryTimeout, out dbClientNonQueryCommandTimeout)) return dbClientNonQueryCommandTimeout;
                }

                return 360;
            }
        }

        #endregion

        #region Data Methods

        private DataTable ConvertToFormat01(DataTable src)
        {
            // Starts from the empty format 01 schema, so column types and order come from
            // AddressBookTableInfo rather than from the workbook.
            DataTable format01 = AddressBookTableInfo.MakeDataTableFormat01();

            for (int r = 0; r < src.Rows.Count; r++)
            {
                DataRow rnew = format01.NewRow();

                for (int c = 0; c < src.Columns.Count - 1; c++)
                {
                    // Cells are copied by column name, so each source column reached here must
                    // also exist in format01; ValidateColumns checks the names before this runs.
                    string columnName = src.Columns[c].ColumnName;
                    if (AddressBookTableInfo.IsIndicator(columnName))
                    {
                        // Indicator cells are trimmed and reduced to "Y" or "N"; anything
                        // GetIndicator does not read as true becomes "N".
                        bool indicator = StringsAndNumbers.GetIndicator(src.Rows[r][columnName].ToString().Trim());
                        rnew[columnName] = indicator ? "Y" : "N";
                    }
                    else
                    {
                        // All other values pass, untrimmed, through FormatForMaxLength with their
                        // column name.
                        rnew[columnName] = AddressBookTableInfo.FormatForMaxLength(columnName, src.Rows[r][columnName].ToString());
                    }
                }

                format01.Rows.Add(rnew);
            }

            // Commits the added rows, leaving them in the Unchanged state before the table is
            // returned.
            format01.AcceptChanges();

            return format01;
        }

        /// <summary>
        /// Reports through index rather than a return value: -1 when every checked name is known,
        /// otherwise the position of the first unknown name; checking stops at that first failure.
        /// </summary>
        private void ValidateColumns(DataTable t, out int index)
        {
            index = -1;
            // valid column names?
            for (var i = 0; i < t.Columns.Count - 1; i++)
            {
                if (AddressBookTableInfo.IsColumnName(t.Columns[i].ColumnName) == false)
                {
                    index = i;
                    break;
                }
            }
        }

        #endregion

        #region Generate HTML using HtmlTextWriter

        /// <summary>
        /// The header row takes number 1 and data row r gets 1 + (r + 1), so the first data row
        /// shows 2 and a three-row table is numbered 2 to 4.
        /// </summary>
        private string GenerateStandardHTMLTable (DataTable content)
        {
            HtmlGenericControl table = new HtmlGenericControl("table");
            table.Attributes.Add("id", "abPreview");

            int count = 1;
            table.Controls.Add(this.MakeHeaderRow(content, count));

            for (int r = 0; r < content.Rows.Count; r++)
            {
                int lineNum = count + (r + 1);
                table.Controls.Add(this.MakeDataRow(content.Rows[r], lineNum));
            }

            // The control tree is rendered into a StringWriter so the caller gets the markup as a
            // string to write into the plain-text response.
            using (var writer = new StringWriter())
            {
                using (var htmlWriter = new HtmlTextWriter(writer))
                {
                    table.RenderControl(htmlWriter);
                    return writer.GetStringBuilder().ToString();
                }
            }
        }

        /// <summary>
        /// Builds one preview row: a leading cell with the line number, then one cell per column in
        /// table order. Values are trimmed, and InnerText encodes them, so cell content is shown as
        /// plain text.
        /// </summary>
        private HtmlGenericControl MakeDataRow (DataRow row, int rowNum)
        {
            HtmlGenericControl tr = new HtmlGenericControl("tr");

            tr.Controls.Add(new HtmlGenericControl("td") 
            { 
                InnerText = rowNum.ToString()
            });

            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                string cellValue = row[i].ToString().Trim();
                // The checks run in order and only the first match applies: a blank identifier
                // gets the data-id-required class, then indicators are shown as Y or N, then
                // values too long for their column get data-too-long. A too-long indicator value
                // therefore still shows as Y or N.
                if (AddressBookTableInfo.IsIdentifier(row.Table.Columns[i].ColumnName) && cellValue.Length == 0)  // cant be blank
                {
                    tr.Controls.Add(new HtmlGenericControl("td class=\"data-id-required\"") 
                    {
                        InnerText = cellValue
                    });
                }
                else if (AddressBookTableInfo.IsIndicator(row.Table.Columns[i].ColumnName))
                {
                    bool indicator = StringsAndNumbers.GetIndicator(cellValue);

                    tr.Controls.Add(new HtmlGenericControl("td") 
                    { 
                        InnerText = indicator ? "Y" : "N" 
                    });
                }
                else if (AddressBookTableInfo.IsValueTooLong(row.Table.Columns[i].ColumnName, cellValue))
                {
                    tr.Controls.Add(new HtmlGenericControl("td class=\"data-too-long\"")
                    {
                        InnerText = cellValue
                    });
                }
                else
                {
                    tr.Controls.Add(new HtmlGenericControl("td")
                    {
                        InnerText = cellValue
                    });
                }
            }

            return tr;
        }

        /// <summary>
        /// Header cells hold the trimmed column names, after a leading cell holding startAt that
        /// sits above the line-number column MakeDataRow adds.
        /// </summary>
        private HtmlGenericControl MakeHeaderRow (DataTable content, int startAt)
        {
            HtmlGenericControl tr = new HtmlGenericControl("tr");

            tr.Controls.Add(new HtmlGenericControl("th")
            {
                InnerText = startAt.ToString()
            });

            for (int c = 0; c < content.Columns.Count; c++)
            {
                string columnName = content.Columns[c].ColumnName;
                tr.Controls.Add(new HtmlGenericControl("th")
                {
                    InnerText = columnName.Trim()
                });
            }

            return tr;
        }
        #endregion

    }
}
