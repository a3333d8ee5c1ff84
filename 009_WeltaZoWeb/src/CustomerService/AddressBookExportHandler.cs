/*
 * Streams an address book to the browser as an .xlsx download. When the "un" query value is
 * present it exports that user's own address book; otherwise it exports the shopper's global
 * address book. Each branch fills a DataTable through the matching FillWithFilter call, using a
 * start of 0 and a count of Int32.MaxValue so every filtered row comes back. It then drops the
 * internal key columns, strips the three-letter table prefix from the remaining column names, and
 * passes the table to SimpleTableExporter, writing the resulting bytes straight to the response.
 */
using System;
using WeltaZo.Web.Components.Export;
using System.Web;
using System.Data;
using WeltaZo.Data;
using WeltaZo.Web.Core.UserAddressBook;
using WeltaZo.Web.Core.AddressBook;

namespace WeltaZo.Web.CustomerService
{
    public class AddressBookExportHandler : IHttpHandler
    {
        #region IHttpHandler Members

        public void ProcessRequest(HttpContext context)
        {
            // "BLANK" stands in for a missing "un" value and is the only thing that sends the
            // request to the global address book branch; a missing "sn" or "filter" becomes an
            // empty string.
            string userName = context.Request.QueryString["un"] ?? "BLANK";
            string shopperName = context.Request.QueryString["sn"] ?? String.Empty;
            string filter = context.Request.QueryString["filter"] ?? String.Empty;

            if (userName != "BLANK")
            {
                context.Response.AddHeader("Connection", "close");
                context.Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                context.Response.AddHeader("content-disposition", "attachment; filename=DS_UserAddressBookExport.xlsx");
                // With buffering off, headers go out with the first write, so every header has to
                // be set before BinaryWrite.
                context.Response.BufferOutput = false;


                using (DataTable result = new DataTable()) {
                    UserAddressBookModifier.FillWithFilter(result, userName, filter, 0, Int32.MaxValue);

                    // Column names to exclude from export.
                    var defColumns = new string[] { "RowNum", "UserAddressBookID", "UABHeaderID", "UserName" };

                    // Names not present in the result are skipped, since IndexOf returns -1 for
                    // them.
                    foreach (string col in defColumns)
                    {
                        var c = result.Columns.IndexOf(col);
                        if (c > -1) result.Columns.RemoveAt(c);
                    }

                    for (var i = 0; i < result.Columns.Count; i++)
                    {
                        // The prefix test ignores case, so "UABCompany" and "uabCompany" both
                        // become "Company"; renaming in place leaves the column count unchanged,
                        // so the index loop visits each column once.
                        if (result.Columns[i].ColumnName.StartsWith("UAB", StringComparison.OrdinalIgnoreCase)) //Remove UAB
                        {
                            result.Columns[i].ColumnName = result.Columns[i].ColumnName.Substring(3);
                        }
                    }

                    byte[] excelOutput = SimpleTableExporter.ExportToExcel(result, "WeltaZo Export");
                    context.Response.BinaryWrite(excelOutput);

                    // Flush sends the whole workbook before Close ends the connection, in line
                    // with the "Connection: close" header set earlier.
                    context.Response.Flush();
                    context.Response.Close();
                }   
            }
            else
            {
                context.Response.AddHeader("Connection", "close");
                context.Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                context.Response.AddHeader("content-disposition", "attachment; filename=DS_AddressBookExport.xlsx");
                context.Response.BufferOutput = false;

                using (DataTable result = new DataTable())
                {
                    // Same steps as the user branch, but keyed by shopper name, with the global
                    // address book's key columns and the "GAB" prefix.
                    AddressBookModifier.FillWithFilter(result, shopperName, filter, 0, Int32.MaxValue);

                    // Column names to exclude from export.
                    var defColumns = new string[] { "RowNum", "GlobalAddressBookID" };

                    foreach (string col in defColumns)
                    {
                        var c = result.Columns.IndexOf(col);
                        if (c > -1) result.Columns.RemoveAt(c);
                    }

                    for (var i = 0; i < result.Columns.Count; i++)
                    {
                        if (result.Columns[i].ColumnName.StartsWith("GAB", StringComparison.OrdinalIgnoreCase)) //Remove GAB
                        {
                            result.Columns[i].ColumnName = result.Columns[i].ColumnName.Substring(3);
                        }
                    }

                    byte[] excelOutput = SimpleTableExporter.ExportToExcel(result, "WeltaZo Export");
                    context.Response.BinaryWrite(excelOutput);

                    context.Response.Flush();
                    context.Response.Close();
                }
            }
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        #endregion
    }
}
