/*
 * Sends the hazmat item rows for a site, narrowed by a filter, to the browser as an Excel workbook
 * download. The query-string values go to the data source lookup. The returned DataTable is
 * trimmed and renamed in place and then passed to the exporter, whose bytes are written straight
 * to the response.
 */
using WeltaZo.Web.Components;
using WeltaZo.Web.Components.Export;
using System;
using System.Data;
using System.Web;

namespace WeltaZo.Web.ManageItems
{
    public class HazmatItemExportHandler : IHttpHandler
    {
        protected static readonly string[] DO_NOT_INCLUDE_COLS = new[] { "RowNum", "GlobalHazmatID", "GHPackagingTypeQuantity" };

        public void ProcessRequest(HttpContext context)
        {
            // A missing sn or filter query value becomes an empty string, not null, before it
            // reaches the data source.
            var sn = context.Request.QueryString["sn"] ?? string.Empty;
            var filter = context.Request.QueryString["filter"] ?? string.Empty;

            context.Response.AddHeader("Connection", "close");
            context.Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            context.Response.AddHeader("content-disposition", "attachment; filename=DS_HazmatItemExport.xlsx");
            // All headers and the content type are set here, ahead of the single binary write,
            // because unbuffered output cannot change headers once bytes are sent.
            context.Response.BufferOutput = false;

            // A start row of 0 and a count of int.MaxValue ask for all matching rows in one page.
            var data = HazmatItemDataSource.GetDataBySiteNameFiltered(sn, filter, 0, int.MaxValue);
            using (var table = (DataTable)data.data)
            {
                // removes columns not for export
                foreach (string colName in DO_NOT_INCLUDE_COLS)
                {
                    var i = table.Columns.IndexOf(colName);
                    if (i > -1)
                    {
                        table.Columns.RemoveAt(i);
                    }
                }

                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // Strips a leading GH in any letter case, so GHName becomes Name. The stripped
                    // name must not already exist in the table, because DataTable column names
                    // must be unique.
                    if (table.Columns[i].ColumnName.StartsWith("GH", StringComparison.OrdinalIgnoreCase))
                    {
                        table.Columns[i].ColumnName = table.Columns[i].ColumnName.Substring(2);
                    }
                }

                var outputStreamAsBytes = SimpleTableExporter.ExportToExcel(table, @"WeltaZo Export");
                context.Response.BinaryWrite(outputStreamAsBytes);
                context.Response.Flush();
                context.Response.Close();
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
