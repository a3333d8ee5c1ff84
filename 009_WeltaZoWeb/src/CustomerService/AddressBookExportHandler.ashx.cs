/*
 * Streams the address book of the user named in the "un" query value, narrowed by the optional
 * "filter" value, to the browser as an .xlsx download. FillWithFilter fills a DataTable, internal
 * key columns are dropped, any "UAB" prefix is stripped from column names, and SimpleTableExporter
 * turns the table into the workbook bytes.
 */
using System;
using System.Data;
using System.Web;
using WeltaZo.Web.Core.UserAddressBook;
using WeltaZo.Web.Components.Export;

namespace WeltaZo.Web.CustomerService {
    public class UserAddressBookExportHandler : IHttpHandler {
        public void ProcessRequest(HttpContext context) {
            context.Response.AddHeader("Connection", "close");
            context.Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            context.Response.AddHeader("content-disposition", "attachment; filename=DS_UserAddressBookExport.xlsx");
            // Buffering is off, so the headers set above must be set before any body bytes are
            // written.
            context.Response.BufferOutput = false;

            string un = context.Request.QueryString["un"] ?? string.Empty;
            string ftext = context.Request.QueryString["filter"] ?? string.Empty;

            using (DataTable dt = new DataTable()) {
                // Passes 0 and Int32.MaxValue as the last two arguments, the full int range.
                UserAddressBookModifier.FillWithFilter(dt, un, ftext, 0, Int32.MaxValue);

                // Remove unneeded columns
                string[] removeCols = new string[] { "RowNum", "UserAddressBookID", "HeaderID", };
                foreach (string name in removeCols) {
                    int colIndex = dt.Columns.IndexOf(name);
                    // IndexOf returns -1 for a column the fill did not produce, so absent names
                    // are skipped rather than throwing.
                    if (colIndex > -1) dt.Columns.RemoveAt(colIndex);
                }

                for (int i = 0; i < dt.Columns.Count; i++) {
                    // Example: "UABShipToCity" becomes "ShipToCity"; the match ignores case, and a
                    // new name that duplicates an existing column throws.
                    if (dt.Columns[i].ColumnName.StartsWith("UAB", StringComparison.OrdinalIgnoreCase)
                        ) dt.Columns[i].ColumnName = dt.Columns[i].ColumnName.Substring(3);
                }

                byte[] bytes = SimpleTableExporter.ExportToExcel(dt, "WeltaZo Export");

                context.Response.BinaryWrite(bytes);
                context.Response.Flush();
                context.Response.Close();
            }
        }

        public bool IsReusable {
            get {
                // Returning false means ASP.NET does not reuse this instance for other requests.
                return false;
            }
        }

    }
}
