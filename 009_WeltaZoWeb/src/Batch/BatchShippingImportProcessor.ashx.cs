/*
 * Serves batch shipping requests from a web client. Each request names an action in the query
 * string, and the page answers with JSON, or with an HTML fragment for the summary and for some
 * failures, instead of rendering markup. Rate, ship, print and void read a JSON array of order
 * rows from the request body and pass the first row to BatchOrderService. They then map its result
 * codes and label bytes onto a response object and, except for print, store the outcome through
 * RecordResponse. Log, cancel and edit write batch activity or row changes through stored
 * procedures, using site, user and workstation names read from session state.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Web;
using System.IO;
using System.Web.UI;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using System.Web.Security.AntiXss;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Data;
using System.Web.UI.HtmlControls;
using System.Text;
using WeltaZo.Web.Support;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Web.Components;
using WeltaZo.Web.Models.Addressing;
using WeltaZo.Web.Support.Transactions;
using WeltaZo.Plugins.Helpers;

namespace WeltaZo.Web.Batch
{
    /// <summary>
    /// Page subclass whose Page_Load writes the whole response and then ends it, so none of the
    /// page's own markup reaches the client.
    /// </summary>
    public class BatchShippingImportProcessor : Page
    {
        public static string TransactionKey = "Batch.Import.Trans";

        /// <summary>
        /// Dispatches on the action query value. The checks are separate ifs, but action holds one
        /// string, so at most one branch runs. An absent, blank or unknown action still reaches the
        /// flush and end below and returns an empty body with the JSON headers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // All three clears run before the headers are added, so output or headers already
            // buffered do not mix with the JSON answer.
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();

            Response.AddHeader("Content-Type", "application/json");
            Response.AddHeader("Cache-Control", "no-cache");

            if (Request.QueryString.HasKeys() && !String.IsNullOrWhiteSpace(Request.QueryString["action"]))
            {
                string actionType = Request.QueryString["action"];
                if (actionType == "log")
                {
                    // The log action needs both moment, used as the log action name, and id; if
                    // either is missing nothing is logged and the body stays empty.
                    // BatchShippingLog then rejects any moment outside its known list.
                    string moment = Request.QueryString["moment"];
                    string batchId = Request.QueryString["id"];
                    if (!String.IsNullOrEmpty(moment) && !String.IsNullOrEmpty(batchId))
                    {
                        // Only the action and batch id come from the request; file name, row count
                        // and the other details are sent as empty strings, and the scalar this
                        // returns is discarded.
                        BatchShippingLog(moment, batchId, "", "", "", "", "");
                    }
                }

                if (actionType == "rate")
                {
                    try
                    {
                        // The body is read whole, and disposing the reader also closes the request
                        // stream.
                        using (var sr = new StreamReader(Request.InputStream))
                        {
                            // Throws when the body holds an empty array or is not valid JSON; the
                            // catch below turns that into a generic rate error.
                            BatchOrderRow batchOrderRow = ConvertToBatchOrderRow(sr.ReadToEnd());
                            BatchOrderRateResult response = new BatchOrderRateResult {BatchID = batchOrderRow.BatchID};
                            // Address validation runs only when av is present and not "0", and a
                            // missing av counts as "0". Example: ?action=rate&av=1 validates,
                            // while &av=0 or no av goes straight to rating.
                            if ((Request.QueryString["av"] ?? "0") != "0")
                            {
                                // validate address before ratings
                                try
                                {
                                    bool WasValidated;
                                    // Validation is given the same row object that is rated later,
                                    // so the fields copied below are the row's values as they
                                    // stand after this call.
                                    BatchOrderService.ValidateAddress(batchOrderRow, out WasValidated);
                                    if (WasValidated)
                                    {
                                        response.AddressValidated = true;
                                        response.ShipToAddress1 = batchOrderRow.ShipToAddress1;
                                        response.ShipToAddress2 = batchOrderRow.ShipToAddress2;
                                        response.ShipToAddress3 = batchOrderRow.ShipToAddress3;
                                        response.ShipToCity = batchOrderRow.ShipToCity;
                                        response.ShipToState = batchOrderRow.ShipToState;
                                        response.ShipToZip = batchOrderRow.ShipToZip;
                                        response.ShipToIsResidential = batchOrderRow.ShipToIsResidential;
                                        // For an address that GetIndicator does not flag as
                                        // residential, a requested FDXH is replaced with FDXG
                                        // before rating. The response's address fields were
                                        // already copied, so only the rated service changes.
                                        if (!StringsAndNumbers.GetIndicator(batchOrderRow.ShipToIsResidential) && batchOrderRow.RequestedService == "FDXH")
                                        {
                                            batchOrderRow.RequestedService = "FDXG";
                                        }
                                    }
                                }
                                catch (AddressNotValidException)
                                {
                                    // With ContinueRateOnAddressFailure set, the exception is
                                    // swallowed and rating goes on. Otherwise a fixed 907 answer
                                    // is written and the method returns before RecordResponse, so
                                    // this outcome is not stored.
                                    if (!ContinueRateOnAddressFailure)
                                    {
                                        // The message goes into AssignedServiceCode and "Code:
                                        // 907" into Rate, the same layout the rating errors below
                                        // use.
                                        response.AssignedServiceCode = "Ship To Adress is not valid";
                                        response.Rate = "Code: 907";
                                        response.ResponseCode = "907";
                                        response.ResponseMessage = "Ship To Adress is not valid";
                                        string jsonResponse1 = JsonConvert.SerializeObject(response);
                                        Response.Write(jsonResponse1);
                                        return;
                                    }
                                }
                            }

                            // A positive ResponseCode or a null Result counts as failure; zero or
                            // a negative code with a Result counts as success. On failure the
                            // message fills the service field and the code fills the rate, e.g.
                            // code 42 shows as "Code: 42".
                            var result = BatchOrderService.Rate(batchOrderRow);
                            if (result.ResponseCode > 0 || result.Result == null)
                            {
                                // error rating
                                response.AssignedServiceCode = result.ResponseMessage.ToString();
                                response.Rate = "Code: " + result.ResponseCode.ToString();
                                response.ResponseCode = result.ResponseCode.ToString();
                                response.ResponseMessage = result.ResponseMessage.ToString();
                            }
                            else
                            {
                                // successful rating
                                response.AssignedServiceCode = result.Result.SiteServiceCode;
                                // NegRate is formatted to two decimals with a dollar prefix, e.g.
                                // 7.5 becomes "$7.50". String.Format uses the current culture, so
                                // the decimal separator follows it.
                                response.Rate = "$" + String.Format("{0:0.00}", result.Result.NegRate);
                                response.ResponseCode = result.ResponseCode.ToString();
                                response.ResponseMessage = result.ResponseMessage.ToString();
                            }
                            // Stores the service-or-message and rate-or-code pair for this row.
                            // TrackingNumber is never set for a rate, so an empty string is stored
                            // for it.
                            RecordResponse(batchOrderRow, response);

                            string jsonResponse = JsonConvert.SerializeObject(response);
                            Response.Write(jsonResponse);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including a bad body or a database error in RecordResponse,
                        // is logged and answered with a rate-shaped object whose Rate is "NA" and
                        // whose BatchID is null.
                        new TransactionExceptionLogger().Log(new TransactionException(ex));
                        string jsonResponse = JsonConvert.SerializeObject(new BatchOrderRateResult { AssignedServiceCode = "An unexpected error rating", Rate = "NA" });
                        Response.Write(jsonResponse);
                    }
                }

                // Ship uses the same success rule as rate. On success it picks a tracking number,
                // attaches label content when there are label bytes, and archives the label under
                // a built file name. On failure TrackingNumber is set to empty.
                if (actionType == "ship")
                {
                    try
                    {
                        using (var sr = new StreamReader(Request.InputStream))
                        {
                            BatchOrderRow batchOrderRow = ConvertToBatchOrderRow(sr.ReadToEnd());

                            var batchId = batchOrderRow.BatchID;
                            var result = BatchOrderService.Ship(batchOrderRow);
                            // BatchID is taken from the row before the response is built, so it is
                            // echoed back on both success and failure.
                            var response = new BatchOrderShipResult { BatchID = batchId };
                            if (result.ResponseCode > 0 || result.Result == null)
                            {
                                // error shipping
                                response.AssignedServiceCode = result.ResponseMessage.ToString();
                                response.Rate = "Code: " + result.ResponseCode.ToString();
                                response.TrackingNumber = "";
                                response.ResponseCode = result.ResponseCode.ToString();
                                response.ResponseMessage = result.ResponseMessage.ToString();
                            }
                            else
                            {
                                // successful shipping
                                response.AssignedServiceCode = result.Result.ShippingService.CarrierServiceCode;
                                // The ship total comes from GrandTotalNegRate and is formatted
                                // like the rate, e.g. 12 becomes "$12.00".
                                response.Rate = "$" + String.Format("{0:0.00}", result.Result.GrandTotalNegRate);
                                response.TrackingNumber = SelectTrackingNumber(result);
                                response.ResponseCode = result.ResponseCode.ToString();
                                response.ResponseMessage = result.ResponseMessage;
                                // The row holds the batch id as a string but the archive takes an
                                // int; Convert.ToInt32 throws on a non-numeric id, and the catch
                                // below handles it.
                                var id = Convert.ToInt32(batchId);
                                if (HasLabel(result))
                                {
                                    // PDF labels are not sent inline: the client gets the marker
                                    // "PDF" with type "NONE" and no port. Other label bytes are
                                    // gzip-compressed and base64-encoded to fit in a JSON string,
                                    // and are tagged "gzip/zpl". They are paired with the
                                    // session's PeripheralPort, URL-encoded, or an empty string
                                    // when that is unset.
                                    if (result.Label.LabelType == LabelType.PDF)
                                    {
                                        response.LabelContent = "PDF";
                                        response.LabelPort = "";
                                        response.LabelType = "NONE";
                                    }
                                    else
                                    {
                                        string peripheralPort = HttpContext.Current.Session["PeripheralPort"] as string ?? string.Empty;
                                        string content = Convert.ToBase64String(Gzip.Compress(result.Label.Label));
                                        response.LabelContent = content;
                                        response.LabelPort = AntiXssEncoder.UrlEncode(peripheralPort);
                                        response.LabelType = "gzip/zpl";
                                    }
                                }

                                // The archive file name is built from the assigned service code,
                                // state, tracking number, batch id, order number and label type;
                                // MakeLabelFileName shows the pattern.
                                var fileName = MakeLabelFileName(response.AssignedServiceCode, batchOrderRow.ShipToState, response.TrackingNumber, id, batchOrderRow.OrderNumber, result.Label.LabelType);
                                BatchOrderZipper.ArchiveLabel(id, fileName, result.Label.Label);
                            }
                            RecordResponse(batchOrderRow, response);

                            string jsonResponse = JsonConvert.SerializeObject(response);
                            Response.Write(jsonResponse);
                        }
                    }
                    catch (Exception ex)
                    {
                        new TransactionExceptionLogger().Log(new TransactionException(ex));
                        // Failures here write a fixed HTML error paragraph, not JSON, and nothing
                        // is recorded for the row.
                        Response.Write("<p class=\"error-message m-centered\">An unexpected error shipping. See logs for details.</p>");
                    }
                }

                // Print fetches a label through BatchOrderService.Label, and only a positive
                // ResponseCode counts as failure. Unlike rate, ship and void, the outcome is not
                // written back with RecordResponse. On success the label is packed as in ship, but
                // nothing is archived.
                if (actionType == "print")
                {
                    try
                    {
                        using (var sr = new StreamReader(Request.InputStream))
                        {
                            BatchOrderRow batchOrderRow = ConvertToBatchOrderRow(sr.ReadToEnd());

                            var batchId = batchOrderRow.BatchID;
                            var result = BatchOrderService.Label(batchOrderRow);
                            var response = new BatchOrderShipResult { BatchID = batchId };
                            if (result.ResponseCode > 0)
                            {
                                // error printing
                                response.ResponseCode = result.ResponseCode.ToString();
                                response.ResponseMessage = result.ResponseMessage.ToString();
                            }
                            else
                            {
                                // successful printing
                                response.ResponseCode = result.ResponseCode.ToString();
                                response.ResponseMessage = result.ResponseMessage;
                                if (HasLabel(result))
                                {
                                    if (result.Label.LabelType == LabelType.PDF)
                                    {
                                        response.LabelContent = "PDF";
                                        response.LabelPort = "";
                                        response.LabelType = "NONE";
                                    }
                                    else
                                    {
                                        string peripheralPort = HttpContext.Current.Session["PeripheralPort"] as string ?? string.Empty;
                                        string content = Convert.ToBase64String(Gzip.Compress(result.Label.Label));
                                        response.LabelContent = content;
                                        response.LabelPort = AntiXssEncoder.UrlEncode(peripheralPort);
                                        response.LabelType = "gzip/zpl";
                                    }
                                }
                            }

                            string jsonResponse = JsonConvert.SerializeObject(response);
                            Response.Write(jsonResponse);
                        }
                    }
                    catch (Exception ex)
                    {
                        new TransactionExceptionLogger().Log(new TransactionException(ex));
                        Response.Write("<p class=\"error-message m-centered\">An unexpected error shipping. See logs for details.</p>");
                    }
                }

                // Void takes the tracking number from the tn query value, not from the body, and
                // uses it only to find the label to drop from the batch archive. A missing tn
                // becomes an empty string.
                if (actionType == "void")
                {
                    try
                    {
                        var trackingNumber = Request.QueryString["tn"] ?? "";
                        using (var sr = new StreamReader(Request.InputStream))
                        {
                            BatchOrderRow batchOrderRow = ConvertToBatchOrderRow(sr.ReadToEnd());

                            var batchId = batchOrderRow.BatchID;
                            var response = new BatchOrderShipResult { BatchID = batchId };
                            var result = BatchOrderService.Void(batchOrderRow);
                            // On failure the message and "Code: n" fill the service and rate
                            // fields, and TrackingNumber stays null, which RecordResponse stores
                            // as empty.
                            if (result.ResponseCode > 0)
                            {
                                // error voiding
                                response.AssignedServiceCode = result.ResponseMessage.ToString();
                                response.Rate = "Code: " + result.ResponseCode.ToString();
                                response.ResponseCode = result.ResponseCode.ToString();
                                response.ResponseMessage = result.ResponseMessage;
                            }
                            else
                            {
                                // successful voiding
                                if (RemoveLabelFromArchiveOnVoid)
                                {
                                    BatchOrderZipper.RemoveFromArchiveByTrackingNumber(Convert.ToInt32(batchId), trackingNumber);
                                }
                                response.AssignedServiceCode = "VOID";
                                response.Rate = "VOID";
                                response.TrackingNumber = "VOID";
                                response.ResponseCode = result.ResponseCode.ToString();
                                response.ResponseMessage = result.ResponseMessage;
                            }

                            RecordResponse(batchOrderRow, response);
                            string jsonResponse = JsonConvert.SerializeObject(response);
                            Response.Write(jsonResponse);
                        }
                    }
                    catch (Exception ex)
                    {
                        new TransactionExceptionLogger().Log(new TransactionException(ex));
                        Response.Write("<p class=\"error-message m-centered\">An unexpected error shipping. See logs for details.</p>");
                    }
                }

                if (actionType == "summary")
                {
                    // Summary has no try/catch here, so a database or rendering error is not
                    // handled in this branch. The body is an HTML table fragment, not JSON.
                    string summaryTable = GetSummaryTableContent(Request.QueryString["id"]);
                    Response.Write(summaryTable);
                }

                if (actionType == "cancel")
                {
                    // Cancel answers ResponseCode "0" once the procedure returns, and the id is
                    // passed through as received. With no catch in this branch, a procedure
                    // failure never produces this JSON.
                    string batchId = Request.QueryString["id"];
                    Cancel(batchId);
                    string jsonResponse = JsonConvert.SerializeObject(new { ResponseCode = "0", ResponseMessage = "", BatchId = batchId });
                    Response.Write(jsonResponse);
                }

                if (actionType == "edit")
                {
                    try
                    {
                        using (var sr = new StreamReader(Request.InputStream))
                        {
                            // Edit reads a single BatchEditItem object, not the array the row
                            // actions use. A failure is answered with the same rate-shaped error
                            // object as the rate branch.
                            var item = JsonConvert.DeserializeObject<BatchEditItem>(sr.ReadToEnd());
                            Edit(item);
                            string jsonResponse = JsonConvert.SerializeObject(new BatchEditItemResult { ResponseCode = "0" });
                            Response.Write(jsonResponse);
                        }
                    }
                    catch (Exception ex)
                    {
                        new TransactionExceptionLogger().Log(new TransactionException(ex));
                        string jsonResponse = JsonConvert.SerializeObject(new BatchOrderRateResult { AssignedServiceCode = "An unexpected error rating", Rate = "NA" });
                        Response.Write(jsonResponse);
                    }
                }
            }

            // Flush sends the buffered output, and End stops the rest of the page lifecycle so no
            // page output follows it. End signals this with ThreadAbortException, and because
            // these calls sit outside the try blocks, the catch-all handlers above do not see it.
            Response.Flush();
            Response.End();
        }
        /// <summary>
        /// Deserializes the body as an array of rows with BatchOrderRowJsonConverter and returns
        /// the first, ignoring any further rows. An empty array makes ElementAt throw
        /// ArgumentOutOfRangeException, and a body of JSON null makes it throw
        /// ArgumentNullException. Every caller in Page_Load is inside a try.
        /// </summary>
        static BatchOrderRow ConvertToBatchOrderRow(string postedData)
        {
            var converter = new BatchOrderRowJsonConverter();
            BatchOrderRow[] batchRows = JsonConvert.DeserializeObject<BatchOrderRow[]>(postedData, converter);
            var batchRow = batchRows.ElementAt(0);
            return batchRow;
        }

        /// <summary>
        /// Fetches the batch summary DataTable, converts it to a control tree and renders that to a
        /// string. The table is disposed once rendering finishes.
        /// </summary>
        private static string GetSummaryTableContent(string id)
        {
            using (var dt = BatchActivityDataSource.GetSummary(id))
            {
                var table = ConvertToHtmlTable(dt);

                var sb = new StringBuilder();
                using (var sw = new StringWriter(sb))
                using (var tw = new HtmlTextWriter(sw))
                {
                    table.RenderControl(tw);

                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Builds a div that wraps one table with id CurrentSummaryGrid, holding one header row and
        /// one body row per data row, with cells in column order. InnerText HTML-encodes the
        /// values. Example: columns Description and Count with two data rows give two th cells and
        /// two tr rows of two td cells each.
        /// </summary>
        private static HtmlGenericControl ConvertToHtmlTable(DataTable dt)
        {
            var div = new HtmlGenericControl("div");
            var table = new HtmlGenericControl("table") { ID = "CurrentSummaryGrid" };
            table.Attributes.Add("class", "DS-Table");
            table.Attributes.Add("cellspacing", "0");
            table.Attributes.Add("border", "1");
            var thead = new HtmlGenericControl("thead");
            var tr = new HtmlGenericControl("tr");
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Headers pass through GetApprovedColumnName, so a column outside its list gets an
                // empty header while its cells are still rendered.
                var th = new HtmlGenericControl("th") { InnerText = GetApprovedColumnName(dt.Columns[i].ColumnName) };
                tr.Controls.Add(th);
            }
            thead.Controls.Add(tr);
            table.Controls.Add(thead);

            var tbody = new HtmlGenericControl("tbody");
            foreach (DataRow row in dt.Rows)
            {
                var detailRow = new HtmlGenericControl("tr");

                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // DBNull values render as empty cells, since DBNull's ToString returns an
                    // empty string.
                    var cell = new HtmlGenericControl("td") { InnerText = row[i].ToString() };
                    detailRow.Controls.Add(cell);
                }
                tbody.Controls.Add(detailRow);
            }
            table.Controls.Add(tbody);

            div.Controls.Add(table);

            return div;
        }

        /// <summary>
        /// Maps the four known column names, matched case-insensitively, to their display form,
        /// e.g. "COUNT" becomes "Count". Null, empty or any other name returns an empty string.
        /// </summary>
        private static string GetApprovedColumnName(string col)
        {
            if (!String.IsNullOrEmpty(col))
            {
                switch (col.ToLower())
                {
                    case "description":
                        return "Description";
                    case "result":
                        return "Result";
                    case "requested":
                        return "Requested";
                    case "count":
                        return "Count";
                    default:
                        break;
                }
            }
            return String.Empty;
        }

        #region service calls
        /// <summary>
        /// Writes the rate outcome for one row through pelreto_UpdateBatchOrderData. The row is
        /// identified by batch id plus order, shipment and package numbers, and null numbers are
        /// sent as empty strings. AssignedServiceCode and Rate hold either service and price or
        /// message and code, depending on the outcome.
        /// </summary>
        private static void RecordResponse(BatchOrderRow batchOrderRow, BatchOrderRateResult response)
        {
            using (var cn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                cn.Open();
                using (var cm = new SqlCommand("pelreto_UpdateBatchOrderData", cn))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    // BatchID is sent as an Int parameter, so a non-numeric id makes the command
                    // fail when it executes.
                    cm.Parameters.Add(new SqlParameter("@batchid", SqlDbType.Int) { Value = batchOrderRow.BatchID });
                    cm.Parameters.Add(new SqlParameter("@orderNumber", SqlDbType.VarChar) { Value = (batchOrderRow.OrderNumber ?? String.Empty) });
                    cm.Parameters.Add(new SqlParameter("@shipmentNumber", SqlDbType.VarChar) { Value = (batchOrderRow.ShipmentNumber ?? String.Empty) });
                    cm.Parameters.Add(new SqlParameter("@packageNumber", SqlDbType.VarChar) { Value = (batchOrderRow.PackageNumber ?? String.Empty) });
                    cm.Parameters.Add(new SqlParameter("@resultOrMessage", SqlDbType.VarChar) { Value = response.AssignedServiceCode });
                    cm.Parameters.Add(new SqlParameter("@rateOrCode", SqlDbType.VarChar) { Value = response.Rate });
                    cm.Parameters.Add(new SqlParameter("@trackingNumber", SqlDbType.VarChar) { Value = (response.TrackingNumber ?? String.Empty) });
                    cm.CommandTimeout = NonQueryCommandTimeout;
                    cm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Same procedure and parameters as the rate overload, but taking the ship result type used
        /// by ship and void. Both bodies must change together if the procedure's parameters change.
        /// </summary>
        private static void RecordResponse(BatchOrderRow batchOrderRow, BatchOrderShipResult response)
        {
            using (var cn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                cn.Open();
                using (var cm = new SqlCommand("pelreto_UpdateBatchOrderData", cn))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.Add(new SqlParameter("@batchid", SqlDbType.Int) { Value = batchOrderRow.BatchID });
                    cm.Parameters.Add(new SqlParameter("@orderNumber", SqlDbType.VarChar) { Value = (batchOrderRow.OrderNumber ?? String.Empty) });
                    cm.Parameters.Add(new SqlParameter("@shipmentNumber", SqlDbType.VarChar) { Value = (batchOrderRow.ShipmentNumber ?? String.Empty) });
                    cm.Parameters.Add(new SqlParameter("@packageNumber", SqlDbType.VarChar) { Value = (batchOrderRow.PackageNumber ?? String.Empty) });
                    cm.Parameters.Add(new SqlParameter("@resultOrMessage", SqlDbType.VarChar) { Value = response.AssignedServiceCode });
                    cm.Parameters.Add(new SqlParameter("@rateOrCode", SqlDbType.VarChar) { Value = response.Rate });
                    cm.Parameters.Add(new SqlParameter("@trackingNumber", SqlDbType.VarChar) { Value = (response.TrackingNumber ?? String.Empty) });
                    cm.CommandTimeout = NonQueryCommandTimeout;
                    cm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Records a batch activity event and returns the procedure's scalar as a string, or an
        /// empty string when it returns nothing or DB null. An action that IsWellKnownLogAction
        /// rejects returns empty without touching the database. Site, user, workstation and printer
        /// come from session, each defaulting to empty.
        /// </summary>
        public static string BatchShippingLog(string action, string batchid, string filename, string rowcount, string filedescription, string printmode, string importformat)
        {
            if (!IsWellKnownLogAction(action))
            {
                // basic security sanity
                return String.Empty;
            }
            using (var cn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                cn.Open();
                using (var cm = new SqlCommand("pelreto_BatchOrderShipping", cn))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    // The action is lowercased, so "RateStart" and "ratestart" reach the procedure
                    // identically.
                    cm.Parameters.Add(new SqlParameter("@action", SqlDbType.VarChar) { Value = action.ToLower() });
                    cm.Parameters.Add(new SqlParameter("@batchid", SqlDbType.VarChar) { Value = batchid });
                    cm.Parameters.Add(new SqlParameter("@sitename", SqlDbType.VarChar) { Value = HttpContext.Current.Session["SiteName"] as string ?? string.Empty });
                    cm.Parameters.Add(new SqlParameter("@user", SqlDbType.VarChar) { Value = HttpContext.Current.Session["UserName"] as string ?? string.Empty });
                    cm.Parameters.Add(new SqlParameter("@workstation", SqlDbType.VarChar) { Value = HttpContext.Current.Session["WorkstationName"] as string ?? string.Empty });
                    cm.Parameters.Add(new SqlParameter("@printertype", SqlDbType.VarChar) { Value = HttpContext.Current.Session["PeripheralName"] as string ?? string.Empty });
                    cm.Parameters.Add(new SqlParameter("@filename", SqlDbType.VarChar) { Value = filename });
                    cm.Parameters.Add(new SqlParameter("@rowcount", SqlDbType.VarChar) { Value = rowcount });
                    cm.Parameters.Add(new SqlParameter("@filedescription", SqlDbType.VarChar) { Value = filedescription });
                    cm.Parameters.Add(new SqlParameter("@printmode", SqlDbType.VarChar) { Value = printmode });
                    cm.Parameters.Add(new SqlParameter("@importformat", SqlDbType.VarChar) { Value = importformat });

                    cm.CommandTimeout = NonQueryCommandTimeout;
                    var obj = cm.ExecuteScalar();
                    if (obj != null && obj != DBNull.Value)
                    {
                        return obj.ToString();
                    }
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Cancels a batch import through pelreto_CancelBatchImport, scoped by the session's site
        /// name and tagged with the session user and workstation. It returns nothing and lets any
        /// database error propagate to the caller.
        /// </summary>
        public static void Cancel(string batchId)
        {
            using (var cn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                cn.Open();
                using (var cm = new SqlCommand("pelreto_CancelBatchImport", cn))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.Add(new SqlParameter("@sitename", SqlDbType.VarChar) { Value = HttpContext.Current.Session["SiteName"] as string ?? string.Empty });
                    cm.Parameters.Add(new SqlParameter("@batchid", SqlDbType.VarChar) { Value = batchId });
                    cm.Parameters.Add(new SqlParameter("@user", SqlDbType.VarChar) { Value = HttpContext.Current.Session["UserName"] as string ?? string.Empty });
                    cm.Parameters.Add(new SqlParameter("@workstation", SqlDbType.VarChar) { Value = HttpContext.Current.Session["WorkstationName"] as string ?? string.Empty });
                    cm.CommandTimeout = NonQueryCommandTimeout;
                    cm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Updates one imported row's ship-to details and requested service through
        /// pelreto_EditBatchOrderData. The package number is fixed at "1", so an edit addresses
        /// package 1 of the shipment. The other values come straight from the item.
        /// </summary>
        public static void Edit(BatchEditItem item)
        {
            using (var cn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo)))
            {
                cn.Open();
                using (var cm = new SqlCommand("pelreto_EditBatchOrderData", cn))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.Add(new SqlParameter("@batchid", SqlDbType.VarChar) { Value = item.BatchId });
                    cm.Parameters.Add(new SqlParameter("@orderNumber", SqlDbType.VarChar) { Value = item.OrderNumber });
                    cm.Parameters.Add(new SqlParameter("@shipmentNumber", SqlDbType.VarChar) { Value = item.ShipmentNumber });
                    cm.Parameters.Add(new SqlParameter("@packageNumber", SqlDbType.VarChar) { Value = "1" });
                    cm.Parameters.Add(new SqlParameter("@shipToCustomer", SqlDbType.VarChar) { Value = item.ShipToCustomer });
                    cm.Parameters.Add(new SqlParameter("@shipToCompany", SqlDbType.VarChar) { Value = item.ShipToCompany });
                    cm.Parameters.Add(new SqlParameter("@shipToContact", SqlDbType.VarChar) { Value = item.ShipToContact });
                    cm.Parameters.Add(new SqlParameter("@shipToAddress1", SqlDbType.VarChar) { Value = item.ShipToAddress1 });
                    cm.Parameters.Add(new SqlParameter("@shipToAddress2", SqlDbType.VarChar) { Value = item.ShipToAddress2 });
                    cm.Parameters.Add(new SqlParameter("@shipToAddress3", SqlDbType.VarChar) { Value = item.ShipToAddress3 });
                    cm.Parameters.Add(new SqlParameter("@shipToCity", SqlDbType.VarChar) { Value = item.ShipToCity });
                    cm.Parameters.Add(new SqlParameter("@shipToState", SqlDbType.VarChar) { Value = item.ShipToState });
                    cm.Parameters.Add(new SqlParameter("@shipToZip", SqlDbType.VarChar) { Value = item.ShipToPostalCode });
                    cm.Parameters.Add(new SqlParameter("@shipToCountry", SqlDbType.VarChar) { Value = item.ShipToCountry });
                    cm.Parameters.Add(new SqlParameter("@shipToPhone", SqlDbType.VarChar) { Value = item.ShipToPhone });
                    cm.Parameters.Add(new SqlParameter("@shipToEmail", SqlDbType.VarChar) { Value = item.ShipToEmail });
                    cm.Parameters.Add(new SqlParameter("@shipToReference", SqlDbType.VarChar) { Value = item.ShipToReferenceNumber });
                    cm.Parameters.Add(new SqlParameter("@shipToIsResidential", SqlDbType.VarChar) { Value = item.ShipToIsResidential });
                    cm.Parameters.Add(new SqlParameter("@requestedService", SqlDbType.VarChar) { Value = item.RequestedService });
                    cm.CommandTimeout = NonQueryCommandTimeout;
                    cm.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region support methods
        /// <summary>
        /// Accepts twelve action names, case-insensitively: "ShipEnd" passes, while "delete" or an
        /// empty string does not. BatchShippingLog uses it to filter the action before any database
        /// call.
        /// </summary>
        private static bool IsWellKnownLogAction(string action)
        {
            if (String.IsNullOrEmpty(action)) { return false; }
            switch (action.ToLower())
            {
                case "create":
                case "ratestart":
                case "shipstart":
                case "shiperror":
                case "voidstart":
                case "rateend":
                case "shipend":
                case "voidend":
                case "void":
                case "printstart":
                case "printend":
                case "print":
                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Reads the timeout from BatchOrderShippingSettings on every access. A missing or
        /// non-integer setting gives the default of 480, which CommandTimeout treats as seconds.
        /// Example: "120" gives 120 and "abc" gives 480, while "0" parses and means no time limit.
        /// </summary>
        private static int NonQueryCommandTimeout
        {
            get
            {
                string confSetting = BatchOrderShippingSettings.QueryCommandTimeout;
                int id;
                if (!String.IsNullOrEmpty(confSetting) && int.TryParse(confSetting, out id))
                {
                    return id;
                }
                return 480;
            }
        }

        /// <summary>
        /// True only when the setting is non-empty and StringsAndNumbers.GetIndicator accepts it.
        /// It is read on every access, and a missing setting means rate requests stop at an invalid
        /// address.
        /// </summary>
        private static bool ContinueRateOnAddressFailure
        {
            get
            {
                string confSetting = BatchOrderShippingSettings.ContinueRateOnAddressFailure;
                return (!String.IsNullOrEmpty(confSetting) && StringsAndNumbers.GetIndicator(confSetting));
            }
        }

        /// <summary>
        /// False if configuration setting LeaveLabelsInBatchZipOnVoid is true; otherwise, true
        /// </summary>
        private static bool RemoveLabelFromArchiveOnVoid
        {
            get
            {
                var s = ConfigurationManager.AppSettings["LeaveLabelsInBatchZipOnVoid"];
                bool value;
                // A value that is not a boolean, e.g. "yes", counts as a missing setting, so
                // labels are removed on void.
                if (!String.IsNullOrEmpty(s) && bool.TryParse(s, out value))
                {
                    if (value) { return false; }
                }
                return true;
            }
        }
        #endregion

        #region label archive methods
        /// <summary>
        /// Prefers the label's tracking number, then the result's master tracking number, skipping
        /// blank values. With neither, it returns the local time to the millisecond, so the
        /// response and the archive file name still get a non-blank value.
        /// </summary>
        private static string SelectTrackingNumber(ShipResult result)
        {
            if (result != null)
            {
                if (result.Label != null && !String.IsNullOrWhiteSpace(result.Label.TrackingNumber))
                {
                    return result.Label.TrackingNumber;
                }

                if (result.Result != null && !String.IsNullOrWhiteSpace(result.Result.MasterTrackingNumber))
                {
                    return result.Result.MasterTrackingNumber;
                }
            }

            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        /// <summary>
        /// Builds service_state_tracking plus an extension, leaving out the state part when it is
        /// blank. Example: "GND", "TX", "1Z9" and ZPL give "GND_TX_1Z9.zpl", and a blank state
        /// gives "GND_1Z9.zpl". A blank tracking number is replaced by order number and batch id,
        /// e.g. order "A100" in batch 17 gives "GND_TX_A100-17.zpl".
        /// </summary>
        private static string MakeLabelFileName(string serviceCode, string shipToState, string trackingNumber, int batchId, string orderNumber, LabelType lt)
        {
            var ext = SelectLabelExtension(lt);
            var trackingNumberOrFakeIt = (!String.IsNullOrWhiteSpace(trackingNumber) ? trackingNumber : String.Format("{0}-{1}", orderNumber, batchId));
            if (!String.IsNullOrWhiteSpace(shipToState))
            {
                return serviceCode + "_" + shipToState + "_" + trackingNumberOrFakeIt + ext;
            }
            return serviceCode + "_" + trackingNumberOrFakeIt + ext;
        }


        /// <summary>
        /// ZPL maps to .zpl and PDF to .pdf; every other label type falls back to .lbl.
        /// </summary>
        private static string SelectLabelExtension(LabelType lt)
        {
            switch (lt)
            {
                case LabelType.ZPL:
                    return ".zpl";
                case LabelType.PDF:
                    return ".pdf";
                default:
                    break;
            }
            return ".lbl";
        }

        /// <summary>
        /// True only when the result, its Label and the label bytes are all present and the byte
        /// array is non-empty. The ship and print branches check it before packing label bytes into
        /// the response.
        /// </summary>
        private static bool HasLabel(ShipResult result)
        {
            if (result == null || result.Label == null)
            {
                return false;
            }

            if (result.Label.Label == null)
            {
                return false;
            }
            return (result.Label.Label.Length > 0);
        }

        #endregion

    }

    /// <summary>
    /// JSON answer for the rate action, also built by the rate and edit error paths. The ShipTo
    /// fields and AddressValidated are set only after a successful address validation; otherwise
    /// AddressValidated stays false and the address fields stay null. The rate branch never sets
    /// TrackingNumber.
    /// </summary>
    [Serializable]
    public class BatchOrderRateResult
    {
        public string AssignedServiceCode { get; set; }
        public string Rate { get; set; }
        public string BatchID { get; set; }
        public string TrackingNumber { get; set; }

        public bool AddressValidated { get; set; }
        public string ShipToAddress1 { get; set; }
        public string ShipToAddress2 { get; set; }
        public string ShipToAddress3 { get; set; }
        public string ShipToCity { get; set; }
        public string ShipToState { get; set; }
        public string ShipToZip { get; set; }
        public string ShipToIsResidential { get; set; }
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
    }
}
