/*
 * Code-behind for a batch order shipping page that takes an uploaded .xlsx order file, checks its
 * columns and size, imports its rows into the database under a new batch, and shows a preview
 * table in a modal. On an import click, the file is written to a random name under the Resources
 * folder and read into a string table. validateCols then matches that table's columns against the
 * layout from GetEmptyTable, and a new batch id is logged. The rows are sent to a stored procedure
 * and a post-import procedure runs; the stored batch is then read back and rendered by GetTable,
 * which flags invalid cells through IsValidData. The activity grid's Recall and Summary commands
 * reload an existing batch or show its service summary, and every user message is a jQuery startup
 * script calling $.dsNotification.
 */
using WeltaZo.EvsaDex.V2;
using WeltaZo.Integration;
using WeltaZo.Plugins.Data;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Components;
using WeltaZo.Web.Components.Import;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Engine.dsPeripherals;
using WeltaZo.Web.Support;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Path = System.IO.Path;

namespace WeltaZo.Web.Batch
{
    [ViewableFormAttribute("Batch Order Shipping", "Batch/BatchShippingImport", false)]
    public partial class BatchShipping : BasePage
    {
        /// <summary>
        /// Fallback for MaxColumnErrorDisplay when the setting is empty or not an integer.
        /// </summary>
        private const int MAX_COL_ERROR = 12;

        /// <summary>
        /// Working folder for uploaded files, resolved once from the application's base directory
        /// and shared by all requests.
        /// </summary>
        private static readonly DirectoryInfo resources =
            new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"));

        /// <summary>
        /// Columns the export layout carries on top of the user-supplied columns. validateCols does
        /// not require them in an import and strips them when present. GetTable adds any that are
        /// missing so the display loop can read them from every row.
        /// </summary>
        private static List<string> AddedCols = new List<string>
        {
            "pos", "BatchID", "AssignedServiceCode", "Rate", "TrackingNumber"
        };

        /// <summary>
        /// Caps how many unknown/missing column messages validateCols shows at once.
        /// </summary>
        private static int MaxColumnErrorDisplay
        {
            get
            {
                // Max cell error state for "validateCols" error message
                var currentValue = BatchOrderShippingSettings.MaxColumnErrorDisplay;
                // A value that is empty or not an integer falls back to 12; a parsed value is used
                // as is, including zero or a negative number.
                if (!string.IsNullOrEmpty(currentValue) && int.TryParse(currentValue, out var inVal))
                {
                    return inVal;
                }

                return MAX_COL_ERROR;
            }
        }

        /// <summary>
        /// Timeout in seconds applied to every SQL command here, including the select in FetchInto,
        /// not only to non-queries.
        /// </summary>
        private static int NonQueryCommandTimeout
        {
            get
            {
                // Max command time for SQL non-query's like inserts, updates, etc. Default is 480-seconds(8-min)
                var currentValue = BatchOrderShippingSettings.QueryCommandTimeout;
                if (!string.IsNullOrEmpty(currentValue) && int.TryParse(currentValue, out var inVal))
                {
                    return inVal;
                }

                return 480;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first GET. On a post-back the lists, printer mode and socket script
            // placeholder keep the state the first load gave them.
            if (!Page.IsPostBack)
            {
                FeatureNotifier.Notify("batchordershipping");
                BindLists();
                CheckCliMgr();

                IncludePrintingSocketScript();
            }
        }

        /// <summary>
        /// Exposed as an int rather than a bool: 1 only when BatchShippingNoVoid parses as true. A
        /// missing, "false" or unparseable value gives 0.
        /// </summary>
        public static int NoVoid
        {
            get
            {
                var currentValue = ConfigurationManager.AppSettings["BatchShippingNoVoid"];
                if (!string.IsNullOrEmpty(currentValue) && bool.TryParse(currentValue, out var boolVal))
                {
                    if (boolVal) return 1;
                }

                return 0;
            }
        }

        public static bool LeaveImportFile
        {
            get
            {
                var currentValue = ConfigurationManager.AppSettings["BatchShippingLeaveImportFile"];
                // Anything that is not a parseable boolean counts as false, so by default
                // ImportButton_Click deletes the uploaded copy.
                if (!string.IsNullOrEmpty(currentValue) && bool.TryParse(currentValue, out var boolVal))
                {
                    return boolVal;
                }

                return false;
            }
        }

        public static string CurrentSiteTitle
        {
            get
            {
                // The session value is lowered before title-casing because ToTitleCase leaves
                // all-uppercase words unchanged; "MAIN WAREHOUSE" becomes " - Main Warehouse".
                var currentSite = HttpContext.Current.Session["SiteName"] as string ?? string.Empty;
                if (currentSite.Length > 0)
                {
                    return " - " + Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(currentSite.ToLower());
                }

                return string.Empty;
            }
        }

        protected void IncludePrintingSocketScript()
        {
            var current = HttpContext.Current.Session["PeripheralName"] as string ?? string.Empty;
            // The print socket placeholder is shown only when the session peripheral name starts
            // with "Z" in either case; a missing name gives an empty string and hides it.
            InitPrintSocket.Visible = current.StartsWith("Z", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Rebuilds printModeList from the workstation's label printer, so the choices offered
        /// depend on the device. Zebra200dpi gets Print Now and Print Later plus a client check,
        /// Pdf gets only Print Later. Any other printer, or none at all, gets only Rate Only with a
        /// warning.
        /// </summary>
        protected void CheckCliMgr()
        {
            var workStation = WorkstationPeripheralHelper.GetLabelPrinter(Session["SiteName"] as string ?? string.Empty,
                Session["WorkstationName"] as string ?? string.Empty);
            if (workStation.PeripheralAdded)
            {
                if (workStation.PeripheralName == "Zebra200dpi")
                {
                    printModeList.Items.Clear();
                    printModeList.Items.Add(new ListItem("01 - Print Now", "01"));
                    printModeList.Items.Add(new ListItem("02 - Print Later", "02"));
                    // The client-side checkCliMgr call is registered only for the Zebra printer,
                    // the one case where Print Now is offered.
                    ClientScript.RegisterStartupScript(GetType(), "TelmeLinDetect", "$(document).ready(function() { " +
                        "checkCliMgr(); " +
                        "});", true);
                }
                else if (workStation.PeripheralName == "Pdf")
                {
                    printModeList.Items.Clear();
                    printModeList.Items.Add(new ListItem("02 - Print Later", "02"));
                }
                else
                {
                    printModeList.Items.Clear();
                    printModeList.Items.Add(new ListItem("03 - Rate Only", "03"));
                    ClientScript.RegisterStartupScript(GetType(), "Javascript",
                        "$(document).ready(function(){$.dsNotification('warning', 'Rate Only. Printer not supported for batch', 10);});", true);
                }
            }
            else
            {
                printModeList.Items.Clear();
                printModeList.Items.Add(new ListItem("03 - Rate Only", "03"));
                ClientScript.RegisterStartupScript(GetType(), "Javascript",
                    "$(document).ready(function(){$.dsNotification('warning', 'Rate Only. No printer available', 10);});", true);
            }
        }

        protected void BindLists()
        {
            // Only one file format exists; fileFormatList.Text ("01") is saved into the import
            // transaction.
            fileFormatList.Items.Clear();
            fileFormatList.Items.Add(new ListItem("01 - Standard Import", "01"));
        }

        /// <summary>
        /// Checks run in order: a file was posted, license, .xlsx extension, then size. Each
        /// failure registers one notification and returns before anything is written to disk.
        /// </summary>
        protected void ImportButton_Click(object sender, EventArgs e)
        {
            // Verify there's a posted file
            if (!ImportFile.HasFile)
            {
                return;
            }

            if (!BatchOrderShippingSettings.IsLicensed())
            {
                ClientScript.RegisterStartupScript(GetType(), "Javascript",
                    "$(document).ready(function(){$.dsNotification('error', 'Action not available. License Required', 00);});", true);
                return;
            }

            // Xlsx is the only format we're currently supporting
            if (string.Compare(Path.GetExtension(ImportFile.FileName), ".xlsx", true) != 0)
            {
                ClientScript.RegisterStartupScript(GetType(), "Javascript",
                    "$(document).ready(function(){$.dsNotification('error', 'File extension does not match the File type', 10);});", true);
                return;
            }

            // Make a unique filename for working with our new input file
            var nextFileName = Path.GetRandomFileName();
            var fi = new FileInfo(Path.Combine(resources.FullName, nextFileName + ".xlsx"));

            // Establish the transaction for later retrieval
            var transaction = new BatchShippingImportTransaction
            {
                FileFormat = fileFormatList.Text,
                DataFileName = fi.FullName,
                SourceFileName = ImportFile.FileName
            };

            // Hold the transaction for the post-back
            Session[BatchShippingImportProcessor.TransactionKey] = transaction;

            // If the file is too large set message and return
            if (ImportFile.FileBytes.Length > 1000000)
            {
                ClientScript.RegisterStartupScript(GetType(), "Javascript",
                    "$(document).ready(function(){$.dsNotification('error', 'Import file too large', 20);});", true);
                return;
            }

            try
            {
                // Write our new input file to disk
                System.IO.File.WriteAllBytes(fi.FullName, ImportFile.FileBytes);

                // Pre-Import-Read
                using (var importTable = SimpleTableImporter.ReadAsTableOfStrings(fi, string.Empty))
                {
                    using (DataTable validatedTable = validateCols(importTable))
                    {
                        // A null result means validateCols has already registered the column error
                        // message, so nothing is imported and no batch is logged.
                        if (validatedTable != null)
                        {
                            // One is subtracted from the row count before it is checked and
                            // logged: a table of 2,002 rows reports 2,001 and triggers the
                            // warning. The over-2,000 case only warns; the import still goes
                            // ahead.
                            var rowCount = validatedTable.Rows.Count - 1;
                            if (rowCount > 2000)
                            {
                                ClientScript.RegisterStartupScript(GetType(), "Javascript",
                                    "$(document).ready(function(){ $.dsNotification('warning','Batch files should not exceed 2,000 rows. Imported file contains " +
                                    rowCount.ToString() + " rows', 0) });", true);
                            }

                            // Log the file import
                            var oFilename = ImportFile.FileName.ToString();
                            var oRowCount = rowCount.ToString();
                            var oDescription = txtDescription.Text.ToString();
                            var oDesiredPrintMode = printModeList.SelectedItem.Text.ToString();
                            var oFileFormat = fileFormatList.SelectedItem.Text.ToString();

                            // The "create" call to BatchShippingLog returns the batch id that ties
                            // together the import, post-import and preview steps below.
                            var batchId = BatchShippingImportProcessor.BatchShippingLog("create", "", oFilename,
                                oRowCount, oDescription, oDesiredPrintMode, oFileFormat);

                            // Process the actual order import
                            ImportFormat01(batchId, validatedTable);

                            // Post Import run shipping
                            PostImport(batchId);

                            // And provide feedback
                            using (var importedTable = new DataTable())
                            {
                                FetchInto(batchId, importedTable);
                                batchPreviewTable.Controls.Add(GetTable(importedTable, batchId));
                            }

                            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "bi-show",
                                "$(document).ready(function() {showModalClick(); });", true);
                        }
                    }
                }
            }
            catch (DuplicateNameException ex)
            {
                // Picks out single-quoted substrings from the exception message; each match still
                // includes its quote marks, which are trimmed below.
                var uniqueColumn = Regex.Matches(ex.Message, @"'([^']*)'").Cast<Match>()
                    .Select(match => match.ToString());

                // The query result is never null, so Count() is what tells a named duplicate
                // column apart from a message with no quoted name.
                if (uniqueColumn != null && uniqueColumn.Count() > 0)
                {
                    var dupedCol = new[] { uniqueColumn.First().Trim(new char[] { '\'' }) };
                    var xclmns = new JavaScriptSerializer().Serialize(dupedCol);

                    ClientScript.RegisterStartupScript(GetType(), "Javascript",
                        $"$(document).ready(function(){{$.dsNotification('error', 'Duplicate columns detected:', 0,{xclmns})}});", true);
                }
                else
                {
                    var logit = new TransactionExceptionLogger();
                    logit.Log(new TransactionException(ex));

                    ClientScript.RegisterStartupScript(GetType(), "Javascript",
                        "$(document).ready(function(){$.dsNotification('error', 'Import failed. Duplicate columns detected', 20);});", true);
                }
            }
            catch (Exception ex)
            {
                var logit = new TransactionExceptionLogger();
                logit.Log(new TransactionException(ex));

                ClientScript.RegisterStartupScript(GetType(), "Javascript",
                    "$(document).ready(function(){$.dsNotification('error', 'Import failed. Unable to preview file', 20);});", true);
            }
            finally
            {
                try
                {
                    // Runs on success and on every caught failure once the try block has started;
                    // a failed delete is ignored so it cannot mask the import's own outcome.
                    if (!LeaveImportFile)
                        fi.Delete();
                }
                catch {}
            }
        }

        /// <summary>
        /// Renders a stored batch again without importing. importAction comes only from
        /// MessageNumberToImportAction, so it is one of three fixed literals placed in the script.
        /// </summary>
        private void LoadExisting(string batchId, string importAction)
        {
            using (var dt = new DataTable())
            {
                FetchInto(batchId, dt);

                batchPreviewTable.Controls.Add(GetTable(dt, batchId));

                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "bi-show",
                    "$(document).ready(function() {setImport('" + importAction + "');showModalClick(); });", true);
            }
        }

        /// <summary>
        /// Fills dt with the batch's rows from the select procedure. batchId is sent as an int
        /// parameter, so it has to hold a numeric string.
        /// </summary>
        private static void FetchInto(string batchId, DataTable dt)
        {
            using (var conn = new SqlConnection(WeltaZo.Plugins.Data.ConnectionStringHelper.ToSqlConnectionString(WeltaZo.Integration.Resources.DataSources.WeltaZo)))
            {
                conn.Open();

                using (var adapter = new SqlDataAdapter("pelreto_SelectBatchOrderDataFormat01", conn))
                {
                    adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@batchid", SqlDbType.Int) { Value = batchId });
                    adapter.SelectCommand.CommandTimeout = NonQueryCommandTimeout;
                    adapter.Fill(dt);
                }
            }
        }

        /// <summary>
        /// Sends the whole validated table in one call as a table-valued parameter
        /// (SqlDbType.Structured). The table's columns must match what
        /// pelreto_ImportBatchOrderDataFormat01 expects, which is why validateCols strips the
        /// export-only columns first.
        /// </summary>
        private void ImportFormat01(string batchId, DataTable format01)
        {
            using (var conn = new SqlConnection(WeltaZo.Plugins.Data.ConnectionStringHelper.ToSqlConnectionString(WeltaZo.Integration.Resources.DataSources.WeltaZo)))
            {
                conn.Open();

                using (var cmd = new SqlCommand("pelreto_ImportBatchOrderDataFormat01", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@batchid", SqlDbType.Int) { Value = batchId });
                    cmd.Parameters.Add(new SqlParameter("@dt", SqlDbType.Structured) { Value = format01 });
                    cmd.CommandTimeout = NonQueryCommandTimeout;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs the post-import procedure for the batch with the same timeout as the import;
        /// nothing is read back from it here.
        /// </summary>
        private static void PostImport(string batchId)
        {
            using (var conn = new SqlConnection(WeltaZo.Plugins.Data.ConnectionStringHelper.ToSqlConnectionString(WeltaZo.Integration.Resources.DataSources.WeltaZo)))
            {
                conn.Open();

                using (var cmd = new SqlCommand("usp_CustomBatchImportPost", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@batchid", SqlDbType.Int) { Value = batchId });
                    cmd.CommandTimeout = NonQueryCommandTimeout;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns null after registering an error if any column is unknown or missing. Otherwise
        /// it returns the same table, with export-only columns removed when the file has more
        /// columns than the required set.
        /// </summary>
        protected DataTable validateCols(DataTable previewTable)
        {
            var requiredColumns = new List<string>();
            var validColumns = new HashSet<string>();
            var importColumns = new HashSet<string>();
            var addColumns = new HashSet<string>();

            var emptyTable = GetEmptyTable();
            // Number of user-supplied columns: the template's column count less the AddedCols
            // entries.
            var emptyTableCount = emptyTable.Columns.Count - AddedCols.Count;

            foreach (DataColumn dmCol in emptyTable.Columns)
            {
                validColumns.Add(dmCol.ColumnName);
                requiredColumns.Add(dmCol.ColumnName);
            }

            foreach (DataColumn ptCol in previewTable.Columns)
            {
                addColumns.Add(ptCol.ColumnName);
            }

            foreach (string addedCol in AddedCols)
            {
                // After this, requiredColumns holds only the template columns that an import file
                // must supply.
                requiredColumns.Remove(addedCol.ToString());
            }

            // Any file column not named in the template is reported as unknown; comparison is
            // exact and case-sensitive.
            for (var i = 0; i < previewTable.Columns.Count; i++)
            {
                var importColumn = previewTable.Columns[i].ColumnName.ToString();
                // Unless the column is explictly valid that column will not import
                if (!validColumns.Contains(importColumn))
                {
                    importColumns.Add("Unknown: " + importColumn);
                }
            }

            // Diff the required columns against the imported columns
            for (var i = 0; i < emptyTableCount; i++)
            {
                var requiredColumn = requiredColumns[i].ToString();

                if (!addColumns.Contains(requiredColumn))
                {
                    importColumns.Add("Missing: " + requiredColumn);
                }
            }

            // Provide cell-state message if in error
            if (importColumns.Count > 0)
            {
                // Only the first MaxColumnErrorDisplay messages are shown; with the default of 12,
                // a file producing 20 problems shows 12.
                var xclmns = new JavaScriptSerializer().Serialize(importColumns.Take(MaxColumnErrorDisplay).ToArray());

                ClientScript.RegisterStartupScript(GetType(), "Javascript",
                    $"$(document).ready(function(){{$.dsNotification('error', 'Import Format Columns:', 0,{xclmns})}});", true);

                return null;
            }

            // Every column is known and every required one is present at this point, so any extra
            // columns must be AddedCols taken from an export.
            if (previewTable.Columns.Count > emptyTableCount)
            {
                // Imports from Export
                for (var i = 0; i < previewTable.Columns.Count; i++)
                {
                    // Column names are taken by index from the template, not from the file. A name
                    // is removed when some AddedCols entry contains it as a substring.
                    var colName = emptyTable.Columns[i].ColumnName.ToString();
                    if (AddedCols.Any(s => s.Contains(colName)))
                    {
                        previewTable.Columns.Remove(colName);
                    }

                    // Once the file is down to the required column count, setting i to the count
                    // ends the loop early.
                    if (previewTable.Columns.Count == emptyTableCount)
                        i = previewTable.Columns.Count;
                }

                ClientScript.RegisterStartupScript(GetType(), "Javascript",
                    "$(document).ready(function(){ $.dsNotification('warning','Import File Contained Export Columns - Columns Removed', 5) });", true);

                return previewTable;
            }

            return previewTable;
        }

        /// <summary>
        /// Builds an HTML table with the display columns in template order as both header and
        /// footer, with one body row per data row.
        /// </summary>
        protected HtmlGenericControl GetTable(DataTable previewTable, string batchId)
        {
            var tbl = new HtmlGenericControl("table");
            var message = string.Empty;
            tbl.ID = "batchDataTable";
            tbl.Attributes.Add("class", "display");

            var header = new HtmlGenericControl("thead");
            var hRow = new HtmlGenericControl("tr");

            string[] columnNames = GetColumnNamesForDisplay();

            foreach (string colName in columnNames)
            {
                var th = new HtmlGenericControl("th");
                th.InnerText = colName;
                hRow.Controls.Add(th);
            }
            header.Controls.Add(hRow);
            tbl.Controls.Add(header);

            var body = new HtmlGenericControl("tbody");

            // Adds any AddedCols column the data lacks, as strings, so reading dtRow[colName] for
            // every display column does not fail.
            for (var x = 0; x < AddedCols.Count; x++)
            {
                var xItem = AddedCols[x];
                if (!previewTable.Columns.Contains(xItem))
                {
                    previewTable.Columns.Add(xItem, typeof(string));
                }
            }

            // Only the first row's BatchID is checked: when it is empty (a DBNull also gives ""),
            // every row is stamped with the current batchId.
            if (previewTable.Rows.Count > 0 && previewTable.Rows[0]["BatchID"].ToString().Length == 0)
            {
                foreach (DataRow rw in previewTable.Rows)
                {
                    rw["BatchID"] = batchId;
                }
            }

            // Disposes the table passed in once the rows are rendered; neither caller uses it
            // afterwards.
            using (previewTable)
            {
                var validData = string.Empty;
                var row = 0;

                foreach (DataRow dtRow in previewTable.Rows)
                {
                    validData = string.Empty;
                    var r = new HtmlGenericControl("tr");

                    foreach (string colName in columnNames)
                    {
                        var td = new HtmlGenericControl("td");
                        // Clean the data to remove problematic tabs and other whitespace from the end of the string
                        var rowData = dtRow[colName].ToString().Trim();
                        // A failed check writes its message into the row's third cell (index 2),
                        // which must already have been added. The message is set only if that cell
                        // is still empty, so the first failure in a row wins.
                        if (!IsValidData(colName, rowData, out message))
                        {
                            var msgRow = r.Controls[2] as HtmlGenericControl;
                            if (msgRow.InnerText.Length == 0)
                                msgRow.InnerText = message;
                        }

                        td.InnerText = rowData;
                        r.Controls.Add(td);
                    }

                    body.Controls.Add(r);
                    row++;
                }
            }

            tbl.Controls.Add(body);

            var footer = new HtmlGenericControl("tfoot");
            var fRow = new HtmlGenericControl("tr");

            foreach (string colName in columnNames)
            {
                var th = new HtmlGenericControl("th");
                th.InnerText = colName;
                fRow.Controls.Add(th);
            }
            footer.Controls.Add(fRow);
            tbl.Controls.Add(footer);

            return tbl;
        }

        /// <summary>
        /// Checks one cell value against the rules for its column. Columns without a rule always
        /// pass, and failedMsg is "" on success. It is virtual, so a subclass can change the rules.
        /// </summary>
        protected virtual bool IsValidData(string columnName, string dataValue, out string failedMsg)
        {
            failedMsg = "";
            // OrderNumber is required
            if (columnName == "OrderNumber" && string.IsNullOrEmpty(dataValue))
            {
                failedMsg = "OrderNumber is required";
                return false;
            }

            // Address 1 is required
            if (columnName == "ShipToAddress1")
            {
                if (string.IsNullOrEmpty(dataValue))
                {
                    failedMsg = "ShipToAddress1 is required";
                    return false;
                }

                // Address and city are capped at 35 characters and the state at 2, checked on the
                // value GetTable has already trimmed.
                if (dataValue.Length > 35)
                {
                    failedMsg = "ShipToAddress1 is too long";
                    return false;
                }
            }

            // City is required
            if (columnName == "ShipToCity")
            {
                if (string.IsNullOrEmpty(dataValue))
                {
                    failedMsg = "ShipToCIty is required";
                    return false;
                }

                if (dataValue.Length > 35)
                {
                    failedMsg = "ShipToCity is too long";
                    return false;
                }
            }

            // State is required
            if (columnName == "ShipToState")
            {
                if (string.IsNullOrEmpty(dataValue))
                {
                    failedMsg = "ShipToState is required";
                    return false;
                }

                if (dataValue.Length > 2)
                {
                    failedMsg = "ShipToState is too long";
                    return false;
                }
            }

            // Zip is required
            if (columnName == "ShipToZip")
            {
                if (string.IsNullOrEmpty(dataValue))
                {
                    failedMsg = "ShipToZip is required";
                    return false;
                }

                // Normalize to assume leading zero's have been omitted and reinsert them here for validation
                var zip = dataValue.PadLeft(5, '0');
                if (StandardPostalServiceStateZipCodeInfo.Find(zip) == null)
                {
                    failedMsg = "ShipToZip is not valid";
                    return false;
                }
            }

            // Weight is required and must be a double value
            if (columnName == "PackageWeight")
            {
                if (string.IsNullOrEmpty(dataValue))
                {
                    failedMsg = "PackageWeight is required";
                    return false;
                }

                // Double.TryParse uses the current culture, so the accepted decimal separator
                // depends on the server's culture.
                if (dataValue.Length > 0 && !Double.TryParse(dataValue, out var wieght))
                {
                    failedMsg = "PackageWeight is not numeric";
                    return false;
                }
            }

            // Length is required and must be a double value
            if (columnName == "PackageLength")
            {
                if (string.IsNullOrEmpty(dataValue))
                {
                    failedMsg = "PackageLength is required";
                    return false;
                }

                if (dataValue.Length > 0 && !Double.TryParse(dataValue, out var length))
                {
                    failedMsg = "PackageLength is not numeric";
                    return false;
                }
            }

            // Height is required and must be a double value
            if (columnName == "PackageHeight")
            {
                if (string.IsNullOrEmpty(dataValue))
                {
                    failedMsg = "PackageHeight is required";
                    return false;
                }

                if (dataValue.Length > 0 && !Double.TryParse(dataValue, out var height))
                {
                    failedMsg = "PackageHeight is not numeric";
                    return false;
                }
            }

            // Width is required and must be a double value
            if (columnName == "PackageWidth")
            {
                if (string.IsNullOrEmpty(dataValue))
                {
                    failedMsg = "PackageWidth is required";
                    return false;
                }

                if (dataValue.Length > 0 && !Double.TryParse(dataValue, out var width))
                {
                    failedMsg = "PackageWidth is not numeric";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Column order from the template; GetTable uses it for the header, the cells of each row
        /// and the footer.
        /// </summary>
        protected string[] GetColumnNamesForDisplay()
        {
            var resultCollection = new List<string>();
            var emptyTable = GetEmptyTable();

            for (var col = 0; col < emptyTable.Columns.Count; col++)
            {
                resultCollection.Add(emptyTable.Columns[col].ColumnName);
            }

            return resultCollection.ToArray();
        }

        /// <summary>
        /// Returns a new template each call, so validateCols and GetColumnNamesForDisplay each work
        /// on their own instance.
        /// </summary>
        protected BatchShippingImportDataTables GetEmptyTable()
        {
            return new BatchShippingImportDataTables();
        }

        protected void BatchActivityGrid_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument is the grid row index. DataKeys holds the batch id at position 0 and
            // the import message number at position 1, and both must be non-empty before anything
            // runs.
            if (e.CommandName == "Recall")
            {
                int index = Convert.ToInt32(e.CommandArgument);
                var batchId = BatchActivityGrid.DataKeys[index].Values[0].ToString();
                var importMessageNumber = BatchActivityGrid.DataKeys[index].Values[1].ToString();
                if (batchId.Length > 0 && importMessageNumber.Length > 0)
                {
                    var s = MessageNumberToImportAction(importMessageNumber);
                    LoadExisting(batchId, s);
                }
            }

            else if (e.CommandName == "Summary")
            {
                int index = Convert.ToInt32(e.CommandArgument);
                var batchId = BatchActivityGrid.DataKeys[index].Values[0].ToString();
                var importMessageNumber = BatchActivityGrid.DataKeys[index].Values[1].ToString();
                if (batchId.Length > 0 && importMessageNumber.Length > 0)
                {
                    // Cell 4's text follows the batch id in the summary title; ShowSummary escapes
                    // it before placing it in the script.
                    var activityDescription = batchId + " " + BatchActivityGrid.Rows[index].Cells[4].Text.ToString().Trim();
                    ShowSummary(batchId, activityDescription);
                }
            }
        }

        private void ShowSummary(string batchId, string description)
        {
            ServiceSummaryGrid.DataSource = WeltaZo.Web.Batch.BatchActivityDataSource.GetSummary(batchId);
            ServiceSummaryGrid.DataBind();
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "srv-show",
                "$(document).ready(function() {showSummary('" + HttpUtility.JavaScriptStringEncode(description) + "'); });", true);
        }

        /// <summary>
        /// Maps a stored message number to the client action used by setImport. For example "5"
        /// gives "recall-ship", "3" gives "recall-rate", and anything else, including an unknown
        /// number, gives "recall".
        /// </summary>
        private static string MessageNumberToImportAction(string messageNumber)
        {
            switch (messageNumber)
            {
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                    return "recall-ship";
                case "2":
                case "3":
                    return "recall-rate";
                default:
                    return "recall";
            }
        }

        protected void RefeshActivity_Click(object sender, EventArgs e)
        {
            // Rebinding makes the grid query its data source again, so new batch activity appears
            // without a full page reload.
            BatchActivityGrid.DataBind();
        }

        protected void BatchActivityGrid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows carry a DataRowView as their DataItem; header, footer and pager rows
            // are skipped by this check.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var rowView = (DataRowView)e.Row.DataItem;
            }
        }
    }
}
