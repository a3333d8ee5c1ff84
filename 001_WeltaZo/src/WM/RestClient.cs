/*
 * Drives the carrier's bill-of-lading REST service. Ship creates a bill, then fetches its details,
 * a shipping label and the bill document, and bundles the responses into a ShippingTransaction. If
 * any step after creation fails, Ship cancels the bill. Every call sends the bearer token given at
 * construction and builds its URL from the Config endpoint plus a digits-only form of the bill id.
 * Each request method logs the request and the raw response through RestLogger, parses the body
 * with JsonObject, and turns an error object in the body into ServiceErrorException. Bodies that
 * arrive on a WebException get the same parsing, so an error status whose body parses without an
 * error object still returns normally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using UW;
using System.IO;
using WeltaZo.Integration.DataObjects.Management;

namespace WM
{
    internal class RestClient
    {
        /// <summary>
        /// _credentials is used only for Endpoint. _token goes into the Authorization header of
        /// every request and is not renewed here.
        /// </summary>
        protected readonly Config _credentials;
        protected readonly string _token;

        public RestClient(Config credentials, string token)
        {
            _credentials = credentials;
            _token = token;
        }

        /// <summary>
        /// The bill id from CreateBill feeds every later call, so creation must come first. If
        /// CreateBill throws, nothing is cancelled. Any exception from the details, label or
        /// document steps sends CancelBillOfLading for the new id before the exception is rethrown.
        /// </summary>
        public ShippingTransaction Ship(WeltaZo.Core.Shipment shipment)
        {
            var bolResult = CreateBill(shipment);
            WeltaZo.Carriers.Xpo.Proxy.Get.GetBillOfLadingResponse getBolResult = null;
            WeltaZo.Carriers.Xpo.Proxy.Label.LabelResponse labelResult = null;
            WeltaZo.Carriers.Xpo.Proxy.Report.ReportResponse reportResult = null;
            try
            {
                // The details response supplies BolId and ProNumber for the transaction.
                getBolResult = GetBillOfLadingDetails(bolResult.data.bolInfo.bolInstId);
                var pkg = shipment.GetPackage(1);
                var handler = new at.CountryCodeMap(shipment.ShipmentInfo);
                // The label format comes from the site account's properties. If the cast to the
                // account-properties type yields null, reading LabelFormat throws, and the bill is
                // cancelled like any other failure.
                var siteSettings = at.SiteRegistry.Instance.GetSite(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount);
                var labelSettings = siteSettings.AccountProperties.Item as XpoAccountProperties;
                labelResult = PrintLabel(bolResult.data.bolInfo.bolInstId, labelSettings.LabelFormat);
                // The bill document is requested after the label, and both must succeed for Ship
                // to return.
                reportResult = GetBillOfLadingDocument(bolResult.data.bolInfo.bolInstId);
                return new ShippingTransaction(bolResult, getBolResult, labelResult, reportResult);
            }
            catch (Exception)
            {
                // Uses the id from the create response. If the cancel request itself throws, that
                // exception propagates in place of the original one.
                CancelBillOfLading(bolResult.data.bolInfo.bolInstId);
                throw;
            }
        }

        /// <summary>
        /// Builds the body with JsonConverter and Json.Serialize and POSTs it to the billsoflading
        /// collection. The body is written before the try block, so a failure while opening or
        /// writing the request stream reaches the caller unwrapped.
        /// </summary>
        private WeltaZo.Carriers.Xpo.Proxy.Create.CreateBillOfLadingResponse CreateBill(WeltaZo.Core.Shipment shipment)
        {
            var request = Json.Serialize(new JsonConverter(shipment).Convert());

            // Endpoint plus /billsoflading is the collection URL. The later calls append the
            // digits-only id and a sub-resource.
            var r = WebRequest.Create(_credentials.Endpoint + "/billsoflading") as HttpWebRequest;
            r.Headers.Add("Authorization", "Bearer " + _token);
            r.Method = "POST";
            r.ContentType = "application/json";
            // The request is logged before it is sent, so the trace holds it even when the call
            // fails.
            RestLogger.TraceRequest(r.RequestUri.AbsoluteUri, request);

            using (var sw = new StreamWriter(r.GetRequestStream()))
            {
                sw.Write(request);
            }

            try
            {
                // HttpWebRequest throws WebException for error statuses, so this branch sees
                // success responses only. If the cast yields null, control falls through to
                // NoRestClientResponseException.
                using (var response = r.GetResponse() as HttpWebResponse)
                {
                    if (response != null)
                    {
                        using (var s = new StreamReader(response.GetResponseStream()))
                        {
                            var raw = s.ReadToEnd();
                            RestLogger.TraceResponse(raw);
                            var result = new JsonObject(raw);

                            // TryParse returns false for a parse exception or a null result. It
                            // keeps the exception as result.Error, which becomes the inner
                            // exception below.
                            if (result.TryParse<WeltaZo.Carriers.Xpo.Proxy.Create.CreateBillOfLadingResponse>())
                            {
                                var bolResp = result.GetAs<WeltaZo.Carriers.Xpo.Proxy.Create.CreateBillOfLadingResponse>();
                                if (bolResp.error == null)
                                {
                                    return bolResp;
                                }
                                else
                                {
                                    // This throw is inside the try, so the general catch below
                                    // wraps it. Callers get RestClientException "Failed to create
                                    // shipment", with the ServiceErrorException as its inner
                                    // exception.
                                    throw new ServiceErrorException(bolResp.error.message);
                                }
                            }
                            else
                            {
                                throw new RestClientException("Unable to deserialize response", result.Error);
                            }
                        }
                    }
                }
            }
            catch(WebException e)
            {
                // Error statuses can still carry a body, which is parsed the same way, and a body
                // that parses with no error object is returned as success. Exceptions thrown from
                // this catch block are not caught by the sibling catch, so ServiceErrorException
                // reaches the caller directly from here.
                var resp = e.Response;

                // Without a response there is nothing to parse, and control leaves the catch for
                // the final throw.
                if(resp != null )
                {
                    using (var s = new StreamReader(resp.GetResponseStream()))
                    {
                        var raw = s.ReadToEnd();
                        RestLogger.TraceResponse(raw);
                        var result = new JsonObject(raw);

                        if (result.TryParse<WeltaZo.Carriers.Xpo.Proxy.Create.CreateBillOfLadingResponse>())
                        {
                            var bolResp = result.GetAs<WeltaZo.Carriers.Xpo.Proxy.Create.CreateBillOfLadingResponse>();
                            if (bolResp.error == null)
                            {
                                return bolResp;
                            }
                            else
                            {
                                throw new ServiceErrorException(bolResp.error.message);
                            }
                        }
                        else
                        {
                            throw new RestClientException("Unable to deserialize response", result.Error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Wraps everything else thrown in the try, including the service and parse errors
                // raised there.
                throw new RestClientException("Failed to create shipment", e);
            }

            // Reached when the response was not an HttpWebResponse, or when a WebException carried
            // no response.
            throw new NoRestClientResponseException();
        }

        /// <summary>
        /// GETs the requester view of the bill, and the request is logged with an empty body.
        /// Parsing and error handling follow CreateBill case for case.
        /// </summary>
        private WeltaZo.Carriers.Xpo.Proxy.Get.GetBillOfLadingResponse GetBillOfLadingDetails(string bolId)
        {
            // An id containing any non-digit becomes the literal path segment InvalidTracking.
            var requestUri = _credentials.Endpoint + "/billsoflading/" + GetSubTrackingNumber(bolId) + "/requester";

            var r = WebRequest.Create(requestUri) as HttpWebRequest;
            r.Headers.Add("Authorization", "Bearer " + _token);
            r.Method = "GET";
            r.ContentType = "application/json";
            RestLogger.TraceRequest(r.RequestUri.AbsoluteUri, string.Empty);

            try
            {
                using (var response = r.GetResponse() as HttpWebResponse)
                {
                    if (response != null)
                    {
                        using (var s = new StreamReader(response.GetResponseStream()))
                        {
                            var raw = s.ReadToEnd();
                            RestLogger.TraceResponse(raw);
                            var result = new JsonObject(raw);

                            if (result.TryParse<WeltaZo.Carriers.Xpo.Proxy.Get.GetBillOfLadingResponse>())
                            {
                                var getBolResp = result.GetAs<WeltaZo.Carriers.Xpo.Proxy.Get.GetBillOfLadingResponse>();
                                if (getBolResp.error == null)
                                {
                                    return getBolResp;
                                }
                                else
                                {
                                    throw new ServiceErrorException(getBolResp.error.message);
                                }
                            }
                            else
                            {
                                throw new RestClientException("Unable to deserialize response", result.Error);
                            }
                        }
                    }
                }
            }
            catch (WebException e)
            {
                // Same handling as in CreateBill: a parsed body without an error is returned, and
                // the exceptions thrown here escape without rewrapping.
                var resp = e.Response;

                if (resp != null)
                {
                    using (var s = new StreamReader(resp.GetResponseStream()))
                    {
                        var raw = s.ReadToEnd();
                        RestLogger.TraceResponse(raw);
                        var result = new JsonObject(raw);

                        if (result.TryParse<WeltaZo.Carriers.Xpo.Proxy.Get.GetBillOfLadingResponse>())
                        {
                            var getBolResp = result.GetAs<WeltaZo.Carriers.Xpo.Proxy.Get.GetBillOfLadingResponse>();
                            if (getBolResp.error == null)
                            {
                                return getBolResp;
                            }
                            else
                            {
                                throw new ServiceErrorException(getBolResp.error.message);
                            }
                        }
                        else
                        {
                            throw new RestClientException("Unable to deserialize response", result.Error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new RestClientException("Failed to create shipment", e);
            }

            throw new NoRestClientResponseException();
        }

        /// <summary>
        /// Called by Ship to roll back a created bill. The body carries the raw bolId, while the
        /// URL uses its digits-only form.
        /// </summary>
        public void CancelBillOfLading(string bolId)
        {
            var cancelBolReq = new WeltaZo.Carriers.Xpo.Proxy.Cancel.CancelBillOfLadingRequest()
            {
                bolInstId = bolId
            };

            // Serialized with the cached serializer for the cancel request type.
            var request = Json.Serialize(cancelBolReq);

            var requestUri = _credentials.Endpoint + "/billsoflading/" + GetSubTrackingNumber(bolId) + "/cancel";

            var r = WebRequest.Create(requestUri) as HttpWebRequest;
            r.Headers.Add("Authorization", "Bearer " + _token);
            r.Method = "PUT";
            r.ContentType = "application/json";
            RestLogger.TraceRequest(r.RequestUri.AbsoluteUri, request);

            // As in CreateBill, the body is sent before the try, so stream failures escape
            // unwrapped.
            using (var sw = new StreamWriter(r.GetRequestStream()))
            {
                sw.Write(request);
            }

            try
            {
                using (var response = r.GetResponse() as HttpWebResponse)
                {
                    if (response != null)
                    {
                        // Error statuses have already thrown WebException, so this rejects other
                        // success codes such as 204. The Exception it throws is then rewrapped by
                        // the general catch as "Failed to cancel shipment".
                        if(response.StatusCode != HttpStatusCode.OK)
                        {
                            throw new Exception("Bill Of Lading may not be cancelled");
                        }

                        using (var s = new StreamReader(response.GetResponseStream()))
                        {
                            var raw = s.ReadToEnd();
                            RestLogger.TraceResponse(raw);
                            var result = new JsonObject(raw);

                            if (result.TryParse<WeltaZo.Carriers.Xpo.Proxy.Cancel.CancelBillOfLadingResponse>())
                            {
                                var cancelBolResp = result.GetAs<WeltaZo.Carriers.Xpo.Proxy.Cancel.CancelBillOfLadingResponse>();

                                // A body code of "200" counts as success even when an error object
                                // is present. Otherwise, success requires a null error.
                                if(cancelBolResp.code == "200")
                                {
                                    return;
                                }

                                if (cancelBolResp.error == null)
                                {
                                    return;
                                }
                                else
                                {
                                    throw new ServiceErrorException(cancelBolResp.error.message);
                                }
                            }
                            else
                            {
                                throw new RestClientException("Unable to deserialize response", result.Error);
                            }
                        }
                    }
                }
            }
            catch (WebException e)
            {
                var resp = e.Response;

                if (resp != null)
                {
                    using (var s = new StreamReader(resp.GetResponseStream()))
                    {
                        var raw = s.ReadToEnd();
                        RestLogger.TraceResponse(raw);
                        var result = new JsonObject(raw);

                        if (result.TryParse<WeltaZo.Carriers.Xpo.Proxy.Cancel.CancelBillOfLadingResponse>())
                        {
                            var cancelBolResp = result.GetAs<WeltaZo.Carriers.Xpo.Proxy.Cancel.CancelBillOfLadingResponse>();
                            // This path has no code check, so only a null error counts as success
                            // here.
                            if (cancelBolResp.error == null)
                            {
                                return;
                            }
                            else
                            {
                                throw new ServiceErrorException(cancelBolResp.error.message);
                            }
                        }
                        else
                        {
                            throw new RestClientException("Unable to deserialize response", result.Error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // As in the other methods, the service and parse errors raised in the try arrive
                // here and are rewrapped.
                throw new RestClientException("Failed to cancel shipment", e);
            }

            // Reached only for a non-HTTP response or a WebException with no response. Unlike the
            // other methods, this throws a plain Exception instead of
            // NoRestClientResponseException.
            throw new Exception("No Response");
        }

        /// <summary>
        /// GETs the pdf sub-resource, which still answers in JSON. ShippingTransaction later
        /// base64-decodes the bolpdf content into Document. Error handling matches CreateBill.
        /// </summary>
        private WeltaZo.Carriers.Xpo.Proxy.Report.ReportResponse GetBillOfLadingDocument(string bolId)
        {
            var requestUri = _credentials.Endpoint + "/billsoflading/" + GetSubTrackingNumber(bolId) + "/pdf";

            var r = WebRequest.Create(requestUri) as HttpWebRequest;
            r.Headers.Add("Authorization", "Bearer " + _token);
            r.Method = "GET";
            r.ContentType = "application/json";
            RestLogger.TraceRequest(r.RequestUri.AbsoluteUri, string.Empty);

            try
            {
                using (var response = r.GetResponse() as HttpWebResponse)
                {
                    if (response != null)
                    {
                        using (var s = new StreamReader(response.GetResponseStream()))
                        {
                            var raw = s.ReadToEnd();
                            RestLogger.TraceResponse(raw);
                            var result = new JsonObject(raw);

                            if (result.TryParse<WeltaZo.Carriers.Xpo.Proxy.Report.ReportResponse>())
                            {
                                var reportResponse = result.GetAs<WeltaZo.Carriers.Xpo.Proxy.Report.ReportResponse>();
                                if (reportResponse.error == null)
                                {
                                    return reportResponse;
                                }
                                else
                                {
                                    throw new ServiceErrorException(reportResponse.error.message);
                                }
                            }
                            else
                            {
                                throw new RestClientException("Unable to deserialize response", result.Error);
                            }
                        }
                    }
                }
            }
            catch (WebException e)
            {
                // Error-status bodies are parsed as a report, and one without an error object is
                // returned as the document response.
                var resp = e.Response;

                if (resp != null)
                {
                    using (var s = new StreamReader(resp.GetResponseStream()))
                    {
                        var raw = s.ReadToEnd();
                        RestLogger.TraceResponse(raw);
                        var result = new JsonObject(raw);

                        if (result.TryParse<WeltaZo.Carriers.Xpo.Proxy.Report.ReportResponse>())
                        {
                            var reportResponse = result.GetAs<WeltaZo.Carriers.Xpo.Proxy.Report.ReportResponse>();
                            if (reportResponse.error == null)
                            {
                                return reportResponse;
                            }
                            else
                            {
                                throw new ServiceErrorException(reportResponse.error.message);
                            }
                        }
                        else
                        {
                            throw new RestClientException("Unable to deserialize response", result.Error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Wraps transport failures together with the service and parse errors thrown
                // inside the try.
                throw new RestClientException("Failed to obtain Bill of Lading document", e);
            }

            throw new NoRestClientResponseException();
        }

        /// <summary>
        /// The requested format only changes printerSettings. Zpl selects a printer-specific
        /// setting, while Pdf and any other value get the normal setting.
        /// </summary>
        private WeltaZo.Carriers.Xpo.Proxy.Label.LabelResponse PrintLabel(string bolId, XpoLabelFormat labelFormat)
        {
            // One label is requested at position 1. The initial printerSettings is overwritten by
            // the switch in every case.
            var labelRequest = new WeltaZo.Carriers.Xpo.Proxy.Label.LabelRequest
            {
                bolInstId = bolId,
                nbrOfLabels = 1,
                labelPosition = 1,
                printerSettings = "Normal Printer Settings"
            };

            switch (labelFormat)
            {
                case XpoLabelFormat.Pdf:
                    labelRequest.printerSettings = "Normal Printer Settings";
                    break;
                case XpoLabelFormat.Zpl:
                    labelRequest.printerSettings = "Zebra";
                    break;
                default:
                    labelRequest.printerSettings = "Normal Printer Settings";
                    break;
            }

            // Serialized after the switch, so the chosen printerSettings is what gets sent.
            var request = Json.Serialize(labelRequest);

            var requestUri = _credentials.Endpoint + "/billsoflading/" + GetSubTrackingNumber(bolId) + "/shippinglabels/pdf";

            var r = WebRequest.Create(requestUri) as HttpWebRequest;
            r.Headers.Add("Authorization", "Bearer " + _token);
            r.Method = "POST";
            r.ContentType = "application/json";
            RestLogger.TraceRequest(r.RequestUri.AbsoluteUri, request);

            // Sent before the try, so a failure while writing the body is not wrapped in
            // RestClientException.
            using (var sw = new StreamWriter(r.GetRequestStream()))
            {
                sw.Write(request);
            }

            try
            {
                using (var response = r.GetResponse() as HttpWebResponse)
                {
                    if (response != null)
                    {
                        using (var s = new StreamReader(response.GetResponseStream()))
                        {
                            var raw = s.ReadToEnd();
                            RestLogger.TraceResponse(raw);
                            var result = new JsonObject(raw);

                            if (result.TryParse<WeltaZo.Carriers.Xpo.Proxy.Label.LabelResponse>())
                            {
                                var labelResponse = result.GetAs<WeltaZo.Carriers.Xpo.Proxy.Label.LabelResponse>();

                                if (labelResponse.error == null)
                                {
                                    return labelResponse;
                                }
                                else
                                {
                                    throw new ServiceErrorException(labelResponse.error.message);
                                }
                            }
                            else
                            {
                                throw new RestClientException("Unable to deserialize response", result.Error);
                            }
                        }
                    }
                }
            }
            catch (WebException e)
            {
                // Label error bodies get the same parsing. A ServiceErrorException thrown here
                // reaches the caller directly, while the same error inside the try is wrapped as
                // "Failed to get label".
                var resp = e.Response;

                if (resp != null)
                {
                    using (var s = new StreamReader(resp.GetResponseStream()))
                    {
                        var raw = s.ReadToEnd();
                        RestLogger.TraceResponse(raw);
                        var result = new JsonObject(raw);

                        if (result.TryParse<WeltaZo.Carriers.Xpo.Proxy.Label.LabelResponse>())
                        {
                            var labelResponse = result.GetAs<WeltaZo.Carriers.Xpo.Proxy.Label.LabelResponse>();

                            if (labelResponse.error == null)
                            {
                                return labelResponse;
                            }
                            else
                            {
                                throw new ServiceErrorException(labelResponse.error.message);
                            }
                        }
                        else
                        {
                            throw new RestClientException("Unable to deserialize response", result.Error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new RestClientException("Failed to get label", e);
            }

            throw new NoRestClientResponseException();
        }

        /// <summary>
        /// Rebuilds the id from its digits. "1234567" yields "1234567", while "12-34" or an empty
        /// string yields "InvalidTracking", because ConvertToDigits then returns an empty sequence.
        /// </summary>
        private static string GetSubTrackingNumber(string bolId)
        {
            var digitsValue = ConvertToDigits(bolId);
            if (digitsValue == null || digitsValue.Count() == 0)
            {
                return "InvalidTracking";
            }

            // Each digit is turned back into its character, so leading zeros survive: "0042" stays
            // "0042".
            return string.Join("", digitsValue.Select(x => x.ToString()));
        }

        /// <summary>
        /// Stops at the first non-digit and discards any digits already collected, so the result is
        /// either every digit of id or nothing. A null id throws on id.Length.
        /// </summary>
        private static IEnumerable<int> ConvertToDigits(string id)
        {
            var digits = new List<int>(id.Length);
            for (var i = 0; i < id.Length; i++)
            {
                // Subtracting '0' gives the digit's numeric value; for example, '7' becomes 7.
                if (char.IsDigit(id[i]))
                    digits.Add(id[i] - '0');
                else
                    return new int[0];
            }

            return digits;
        }
    }
}
