/*
 * Uploads a batch address file, imports it with a chosen saved format, and lists past imports with
 * links to ship, preview or delete each one. The upload is written to a file under a random name,
 * imported under an id built from the current time, and that file is then deleted. Each history
 * row's import id is parsed back into its display date. Shipping a batch is offered only when the
 * "PrintLabelsFromServer" setting is not "True"; otherwise the link is greyed out and a notice is
 * shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Extensions.BatchShipping;
using WeltaZo.Web.Core.Extensions.BatchShipping.Import;
using WeltaZo.Web.Support;

namespace WeltaZo.Web.Extensions
{
    [ViewableForm("Batch Address Import", "Extensions/BatchFileImport", true)]
    public partial class BatchFileImport : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindFormatNames();
                BindImportHistory();
            }

            // Evaluated on every request, postbacks included.
            ShipNotAvailable.Visible = !IsShipBatchAvailable();
        }

        protected void BindFormatNames()
        {
            BatchAddressFormat[] formats = BatchAddressFormatModifier.GetFormats();
            if (formats == null)
            {
                ddlFormatList.Items.Clear();
                return;
            }

            // Sorts the format objects with their own default comparison before taking names, so
            // BatchAddressFormat must be comparable; the list shows FormatName values.
            ddlFormatList.DataSource = formats.OrderBy(x => x).Select(x => x.FormatName) ;
            ddlFormatList.DataBind();
        }
        
        protected void importHistoryDataGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Column 0 holds the import id; the grid is rebound so the deleted row disappears.
            if (e.CommandName == "Delete")
            {
                Manager.DeleteByImportId(e.Item.Cells[0].Text);
                BindImportHistory();
            }
        }

        protected void BindImportHistory()
        {
            importHistoryDataGrid.DataSource = Manager.GetImportSummary( );
            importHistoryDataGrid.DataBind( );

            // Registered on each bind so DeleteImportItem runs on document ready after every
            // render of the grid.
            ClientScript.RegisterClientScriptBlock( typeof ( Page ), "deleteItemConfirm",
                                                    "$(document).ready(function() { DeleteImportItem();});", true );
        }

        protected void importHistoryDataGrid_ItemDataBound( object sender, DataGridItemEventArgs e )
        {
            // Only data rows carry these controls; header, footer and separator rows are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Column 0 is the import id and column 3 the batch id; columns 3 to 5 also feed
                // the delete tooltip.
                var importId = e.Item.Cells[0].Text.Trim();
                var batchId = e.Item.Cells[3].Text.Trim();
                
                // Create batch ship link
                var shipBatchLink = e.Item.FindControl("ShipBatch") as LinkButton;
                if (shipBatchLink != null)
                {
                    if (IsShipBatchAvailable())
                    {
                        shipBatchLink.Text = batchId;
                        shipBatchLink.ToolTip = string.Format("'Click' to ship batch {0}", batchId);
                        shipBatchLink.ValidationGroup = "Ship";
                        // The escaped import id is stored on the link so ShipLinkClick can read it
                        // back.
                        shipBatchLink.Attributes.Add("baid", Uri.EscapeDataString(importId));
                    }
                    else
                    {
                        shipBatchLink.Text = batchId;
                        DisableLinkButton(shipBatchLink);
                    }
                }

                // Format Import Date
                var importDate = e.Item.FindControl("ImportDate") as Label;
                if (importDate != null)
                {
                    // The import id is the timestamp made in btnUpload_Click with the same
                    // pattern; ParseExact throws if the cell is not in that form.
                    importDate.Text = DateTime.ParseExact(e.Item.Cells[0].Text, "yyyyMMddHHmmssf", null).ToString("yyyy-MM-dd HH:mm");
                }

                // Map link to preview
                var batchPreviewLink = e.Item.FindControl("BatchPreviewLink") as HyperLink;
                if (batchPreviewLink != null)
                {
                    batchPreviewLink.NavigateUrl = MakeLink(importId);
                }

                // Set the delete item tooltip
                var deleteItem = e.Item.FindControl("DeleteItem") as Button;
                if (deleteItem != null)
                {
                    var args = new[] { e.Item.Cells[3].Text, e.Item.Cells[4].Text, e.Item.Cells[5].Text };
                    deleteItem.ToolTip = string.Format("Delete import: {0} - {1} - {2}", args);
                }
            }
        }

        protected void ShipLinkClick(object sender, EventArgs e)
        {
            var senderButton = sender as LinkButton;
            if (senderButton != null)
            {
                // The label processor reads this session key, so removing it keeps an earlier
                // batch's request from being picked up by the next run.
                Session.Remove("BatchShipRequest");
                Response.Redirect(string.Format("~/Shipments.aspx?ba=1&baid={0}", Uri.EscapeDataString(senderButton.Attributes["baid"])));
            }
        }

        protected string MakeLink(string id)
        {
            var urlTemplate = "~/Extensions/BatchPreview.aspx?baid={0}";
            return string.Format(urlTemplate, Uri.EscapeDataString(id));
        }

        /// <summary>
        /// Without a posted file nothing happens. The import id is the current time down to tenths
        /// of a second.
        /// </summary>
        protected void btnUpload_Click(object sender, EventArgs e)
        {
            if (fuTarget.HasFile)
            {
                try
                {
                    var addressFormat = BatchAddressFormatModifier.GetFormat(ddlFormatList.Text);
                    var fileName = fuTarget.PostedFile.FileName;
                    var importFile = Path.GetRandomFileName();

                    int fileLength = fuTarget.PostedFile.ContentLength;
                    var fileContent = new Byte[fileLength];
                    // Reads the whole upload into memory, sized by the posted content length.
                    fuTarget.PostedFile.InputStream.Read(fileContent, 0, fileLength);

                    FileImporter.Save(importFile, fileContent);
                    FileImporter.Import(DateTime.Now.ToString("yyyyMMddHHmmssf"), addressFormat.FormatName, addressFormat.FormatType.ToString(), importFile, fileName, txtDescription.Text);
                    FileImporter.Delete(importFile);
                    
                    fuTarget.Dispose();
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "bai-success", "$.dsNotification('success', 'Imported',5);", true);
                }
                catch (InvalidDataException)
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "bai-err-invalid", "$.dsNotification('error', 'Upload is not valid or contains no data to process.',7);", true);
                }
                catch (Exception ex)
                {
                    new TransactionExceptionLogger().Log(new TransactionException(ex));

                    // A field-length failure names the field, its limit and the row; every other
                    // failure gets a generic message pointing to the log.
                    var batchAddressImportMaxLengthException = ex as BatchAddressImportMaxLengthException;
                    if (batchAddressImportMaxLengthException != null)
                    {
                        var errorMessage = string.Format("Address field {0} exceeds max length {1} row number: {2}",
                                                         Util.FormMessage(batchAddressImportMaxLengthException.Field),
                                                         batchAddressImportMaxLengthException.MaxLength,
                                                         batchAddressImportMaxLengthException.RowNumber);

                        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "bai-err-len", "$.dsNotification('error', 'Imported failed: " + errorMessage + "',0);", true);

                    }
                    else
                    {
                        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "bai-err", "$.dsNotification('error', 'Imported failed. See log for details',7);", true);
                    }
                }
                finally
                {
                    // Rebinding in finally refreshes the history after every outcome of the
                    // upload.
                    BindImportHistory();
                }
            }
        }

        /// <summary>
        /// False only when "PrintLabelsFromServer" equals "True"; any other value, or none, allows
        /// shipping.
        /// </summary>
        protected bool IsShipBatchAvailable()
        {
            if (SettingsHelper.ApplicationSettingEquals("PrintLabelsFromServer", bool.TrueString))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes the link look and act inert: the href is removed, it is greyed with a plain
        /// cursor, it is disabled and any client click script is dropped.
        /// </summary>
        public static void DisableLinkButton(LinkButton linkButton)
        {
            linkButton.Attributes.Remove("href");
            linkButton.Attributes.CssStyle[HtmlTextWriterStyle.Color] = "gray";
            linkButton.Attributes.CssStyle[HtmlTextWriterStyle.Cursor] = "default";

            if (linkButton.Enabled)
            {
                linkButton.Enabled = false;
            }

            if (linkButton.OnClientClick != null)
            {
                linkButton.OnClientClick = null;
            }
        }
    }
}
