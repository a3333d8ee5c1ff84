/*
 * Answers JSON requests for a batch shipping run, choosing the work by the "action" request value.
 * Both actions read the BatchShipRequest kept in session under "BatchShipRequest" and do nothing
 * useful without it. ProcessBatchTransaction runs the batch through BatchShipping and reports
 * whether more work remains. GetBatchLabelRequest takes the next package from the batch, updates
 * or clears its control record, then decides whether the label is skipped, written to a file,
 * printed from the server, or returned to the caller. Any exception is logged and turned into a
 * JSON result instead of an error page.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Extensions
{
    public class BatachActionProcessor : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Drops any buffered output and headers so the JSON written below is the only content
            // sent; with buffering off, each Write goes out as it is made.
            Response.Clear();
            Response.Buffer = false;
            Response.ClearContent();
            Response.ClearHeaders();

            Response.ContentType = "application/json";

            // Request[] searches the query string, form, cookies and server variables, so the
            // action may arrive by GET or POST.
            var action = Request["action"];

            // A missing or empty action writes nothing, leaving an empty JSON-typed response.
            if (!string.IsNullOrEmpty(action))
            {
                if (action == "ProcessBatchTransaction")
                {
                    Response.Write(ProcessBatchTransaction());
                    return;
                }

                if (action == "GetBatchLabelRequest")
                {
                    Response.Write(GetBatchLabelRequest());
                    return;
                }

                Response.Write(UnknowActionResult());
            }
        }

        /// <summary>
        /// Serializes a failed result tagged "Unknown" for any action name not matched in
        /// Page_Load.
        /// </summary>
        public string UnknowActionResult()
        {
            var result = new BatchActionResult
                {
                    Action = "Unknown",
                    Success = false,
                    Message = "Unknown Action"
                };

            return JsonHelper.Serialize(result);
        }

        /// <summary>
        /// Starts optimistic (Success true) and only flips to failure in the catch; HasMore comes
        /// from BatchShipping.ProcessBatch. The result is serialized through its BatchActionResult
        /// type.
        /// </summary>
        public string ProcessBatchTransaction()
        {
            var result = new BatchProcessorResult
                {
                    Action = "ProcessBatchTransaction",
                    Success = true,
                    Message = string.Empty
                };

            var request = Session["BatchShipRequest"] as BatchShipRequest;
            // With no batch in session the run is reported as successful with nothing more to do.
            if (request == null)
            {
                result.HasMore = false;
                return JsonHelper.Serialize<BatchActionResult>(result);
            }

            try
            {
                var processorResult = new BatchShipping().ProcessBatch(request);
                result.HasMore = processorResult.HasMore;
            }
            catch(Exception ex)
            {
                // The exception text becomes the message and HasMore keeps its default.
                LogHelper.Log(ex);
                result.Success = false;
                result.Message = ex.Message;
            }

            return JsonHelper.Serialize<BatchActionResult>(result);
        }

        /// <summary>
        /// Returns one package's label data per call; the flags HasNext, HasMore and HasLabel in
        /// the JSON tell the caller what happened to this package.
        /// </summary>
        public string GetBatchLabelRequest()
        {
            var request = Session["BatchShipRequest"] as BatchShipRequest;
            if (request == null)
            {
                // Without a session request only HasNext and HasMore are set, both true; no
                // package data is filled.
                return JsonHelper.Serialize(new BatchLabelRequest { HasNext = true, HasMore = true });
            }

            var manager = new BatchShipping();
            var labelRequest = new BatchLabelRequest();
            // True only when the application setting "PrintLabelsFromServer" equals "True"; read
            // before the try, so a failure here is not caught below.
            var serverPrintEnabled = SettingsHelper.ApplicationSettingEquals("PrintLabelsFromServer", bool.TrueString);

            try
            {
                
                // FillWithNext fills the site, order, shipment, package and flags that the rest of
                // this method reads; the printer settings are then copied from the session
                // request.
                manager.FillWithNext(labelRequest, request);
                labelRequest.CustomPrefix = request.Prefix;
                labelRequest.CustomSuffix = request.Suffix;
                labelRequest.EndPointUrl = request.EndPointUrl;
                labelRequest.LabelQuantity = request.LabelQuantity.ToString();
                labelRequest.PeripheralName = request.PeripheralName;
                labelRequest.Port = request.Port;
                labelRequest.WorkstationName = request.WorkstaionName;

                // if label, set control to label generated
                if (labelRequest.HasNext && labelRequest.HasLabel)
                {
                    // The control record is updated before any of the print checks below, so it
                    // changes even when printing is off. int.Parse throws on a non-numeric package
                    // number, which lands in the catch and ends the batch.
                    manager.SetBatchControlLabelStatus(labelRequest.SiteName, labelRequest.OrderNumber,
                                                       labelRequest.ShipmentNumber, int.Parse(labelRequest.PackageNumber));
                }

                // if no next and no more, clear control record.
                if (!(labelRequest.HasNext || labelRequest.HasMore))
                {
                    // Once neither a next package nor more work exists, the order's control record
                    // is removed.
                    manager.ClearBatchControl(labelRequest.SiteName, labelRequest.OrderNumber);
                }

                // No Label Printing should be done, return
                if (!request.LabelPrintEnabled)
                {
                    labelRequest.HasLabel = false;
                    return JsonHelper.Serialize(labelRequest);
                }

                // Without a shipment and a package number there is no label to fetch.
                if (string.IsNullOrEmpty(labelRequest.ShipmentNumber) ||
                    string.IsNullOrEmpty(labelRequest.PackageNumber))
                {
                    labelRequest.HasLabel = false;
                    return JsonHelper.Serialize(labelRequest);
                }

                // HasLabel must still hold FillWithNext's value here because PrintToFile only
                // writes when it is true; it is cleared afterwards so the caller does not print
                // again.
                if (request.LabelPrintToFile)
                {
                    PrintToFile(labelRequest);
                    labelRequest.HasLabel = false;
                    return JsonHelper.Serialize(labelRequest);
                }

                var stringLabel = new ShippingLabelHelper(this, false).FetchLabel(labelRequest.SiteName,
                                                                                  labelRequest.OrderNumber,
                                                                                  labelRequest.ShipmentNumber,
                                                                                  int.Parse(labelRequest.PackageNumber));       
                // An empty label is dropped only when a peripheral is named; otherwise execution
                // continues with the empty string.
                if(string.IsNullOrEmpty(stringLabel))
                {
                    if(!string.IsNullOrEmpty(labelRequest.PeripheralName))
                    {
                        labelRequest.HasLabel = false;
                        return JsonHelper.Serialize(labelRequest);
                    }
                }
                
                // Server printing sends the label's UTF-8 bytes to the named printer and port, and
                // HasLabel is cleared so the caller does not print it a second time.
                if (serverPrintEnabled)
                {
                    labelRequest.HasLabel = false;
                    var peripherals = new dsPeripherals();
                    peripherals.PrintLabelToPrinter( request.PeripheralName, request.Port, Encoding.UTF8.GetBytes(stringLabel) );
                    return JsonHelper.Serialize(labelRequest);
                }
                    
                // Otherwise the label goes back to the caller: one copy, content type "gzip/zpl",
                // the port as print path, and the string from FetchLabel as the content.
                labelRequest.NumberOfCopies = 1;
                labelRequest.ContentType = "gzip/zpl";
                labelRequest.PrintPath = request.Port;
                labelRequest.Base64LabelContent = stringLabel;
                }
            catch (Exception ex)
            {
                // Any failure clears all three flags, so the response reports no label and no
                // further work.
                LogHelper.Log(ex);
                labelRequest.HasNext = false;
                labelRequest.HasMore = false;
                labelRequest.HasLabel = false;
            }

            return JsonHelper.Serialize(labelRequest);
        }

        /// <summary>
        /// Writes the label to a file only when a label exists and a peripheral is named; the doc
        /// tab state is looked up for the workstation.
        /// </summary>
        private void PrintToFile(BatchLabelRequest request)
        {
            var peripherals = new dsPeripherals();

            if (request.HasLabel && !string.IsNullOrEmpty(request.PeripheralName))
            {
                // Do not fetch external label, use provided per box
                peripherals.PrintLabelToFile(request.SiteName,
                                             request.WorkstationName,
                                             request.OrderNumber,
                                             request.ShipmentNumber,
                                             request.PackageNumber,
                                             request.PeripheralName,
                                             request.Port,
                                             request.CustomPrefix,
                                             request.CustomSuffix,
                                             AppHelper.GetDocTabState(request.WorkstationName));
            }
        }
    }
}
