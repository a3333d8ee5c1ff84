/*
 * Shows the batch shipping log in a paged grid filtered by message, and serves each batch's label
 * zip as a download. BatchShippingLogDataSource feeds the grid, and its GetPageData stores the
 * total match count in HttpContext.Items. DataBound then reads that count within the same request
 * to title the grid. Row binding checks label rows against Labels\Batch_N.zip on disk, and the
 * grid's "cmd" command streams that zip back.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Net.Mail;

using WeltaZo.Plugins;
using WeltaZo.Web.Support;
using WeltaZo.Web.Components;
using System.Data;
using WeltaZo.Plugins.DALSALOR;
using System.Web.Script.Services;
using System.Web.Services;
using System.IO;
using Newtonsoft.Json;

namespace WeltaZo.Web.Batch
{
    public partial class BatchShippingLog : WeltaZo.Web.BasePage
    {
        /// <summary>
        /// The physical Labels folder under the application base, used for the file-existence check
        /// during row binding.
        /// </summary>
        private static readonly string ROOT = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Labels");
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on the first request only; postbacks keep whatever filter the user chose.
            if (!Page.IsPostBack)
            {
                searchFilter.DataBind();
                searchFilter.SetListSelectionByText("Batch Shipping - Completed");

                WeltaZo.Web.Components.FeatureNotifier.Notify("batchordershippinglog");
            }
        }

        protected void BatchShippingLogGrid_DataBound(object sender, EventArgs e)
        {
            // This is the total match count, not the rows on this page: for example, 250 matching
            // entries shown 10 per page still give the title "Last 250 entries".
            var count = HttpContext.Current.Items["BatchShippingLogDataSource.GetPageData"];
            if (count is int)
            {
                var nRows = (int)count;
                if (nRows > 0)
                {
                    BatchShippingLogTitle.Text = "Batch Shipping Log - Last " + nRows.ToString() + " entries (newest to oldest)";
                    return;
                }
            }
            BatchShippingLogTitle.Text = string.Empty;
        }

        protected void BatchShippingLogGrid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var message = e.Row.Cells[3].Text.ToString();
                // Cell 3 must hold an integer batch number and cell 6 a file name. For example,
                // "42" with "batch_42.ZIP" matches; if Labels\Batch_42.zip is missing, cell 0
                // becomes N/A.
                if (IsBatchLabelFile(e.Row.Cells[6].Text.ToString(), message))
                {
                    var fileNamePath = Path.Combine(ROOT, string.Format("Batch_{0}.zip", Convert.ToInt32(message)));
                    if(!File.Exists(fileNamePath))
                    {
                        e.Row.Cells[0].Text = "N/A";
                    }
                }
                else
                {
                    // Rows whose file name is not that batch's zip get cell 0 blanked.
                    e.Row.Cells[0].Text = "";
                }
            }
        }

        protected bool IsBatchLabelFile(string fileName, string batchId)
        {
            // Convert.ToInt32 drops leading zeros, so "007" expects Batch_7.zip; the comparison
            // ignores case.
            if (string.Compare(string.Format("Batch_{0}.zip", Convert.ToInt32(batchId)), fileName, true) == 0)
            {
                return true;
            }
            return false;
        }

        protected void BatchShippingLogGrid_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "cmd")
            {
                var message = e.CommandArgument.ToString();
                if (message != "")
                {
                    // Builds a virtual path under the application root, which MapPath turns into a
                    // physical one; a missing file makes ReadAllBytes throw.
                    var path = Path.Combine(Path.Combine(Request.ApplicationPath, "Labels"), string.Format("Batch_{0}.zip", Convert.ToInt32(message)));

                    byte[] fileBytes = File.ReadAllBytes(MapPath(path));

                    Response.Clear();
                    Response.ClearHeaders();
                    Response.AddHeader("Content-Type", "Application/octet-stream");
                    Response.AddHeader("Content-Length", fileBytes.Length.ToString());
                    Response.AddHeader("Content-Disposition", "attachment;   " + "filename=Batch_" + Convert.ToInt32(message) + ".zip");
                    Response.BinaryWrite(fileBytes);

                    Response.Flush();
                    // Ends the response so no page markup follows the zip bytes.
                    Response.End();
                }
            }
        }

        protected void searchFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            BatchShippingLogGrid.PageIndex = 0;  //Needed to sync actual page
            BatchShippingLogGrid.DataBind();
        }

    }
}
