/*
 * Calls the carrier's shipping REST API for labels, return labels, rates, cancellation and
 * manifests. Each public method builds an HttpRequestMessage with a relative URL and hands it to
 * Send. Send adds a bearer token from the shared DhlEcsTokenCache and sends through one static
 * HttpClient per environment. It blocks until the body is read, then either maps an error body to
 * a typed exception or deserializes the success body. Closing a manifest takes two steps:
 * CloseManifest posts the close request and waits an initial interval, then DownloadManifest polls
 * until the job reports COMPLETED or a configured time budget runs out.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Security.AntiXss;
using WeltaZo.Carriers.Dhl.Dhlecs.Api;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Response;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.Manifest.Request;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.Manifest.Response;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.ReturnLabel.Request;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.ReturnLabel.Response;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using DownloadManifestResponse = MyDhlApiTest.Carriers.Dhl.Dhlecs.Api.Manifest.Response.DownloadManifestResponse;

namespace dnI {
    internal class DhlEcsClient {
        /// <summary>
        /// Fixed at construction, this picks both the cached token and the static HttpClient, so
        /// one instance never mixes test and production calls.
        /// </summary>
        protected readonly AccountType AccountMode;
        /// <summary>
        /// Passed to Send only to choose the error mapping (cancel gets its own exception type) and
        /// to label the slow-call log line.
        /// </summary>
        protected enum ServiceAction
            {
            cancel,
            close,
            create,
            rate,
            returns,
            manifest
            }


        /// <summary>
        /// Shared by every instance and created on first use, one per environment, so connections
        /// are reused across calls.
        /// </summary>
        private static HttpClient s_testHttpClient;
        private static HttpClient s_prodHttpClient;

        /// <summary>
        /// Only Production maps to the production account; every other transaction mode falls back
        /// to Test.
        /// </summary>
        public DhlEcsClient(DhlTransactionMode mode) {
            AccountMode = (mode == DhlTransactionMode.Production ? AccountType.Prod : AccountType.Test);
        }

        public DhlEcsClient(AccountType mode) {
            AccountMode = mode;
        }

        public void CancelLabel(string pickupNumber, string dhlPackageId) {
            // Both ids go into the URL, so they are limited to digits: the pickup number to 1–12
            // digits and the package id, checked next, to 1–24.
            if(string.IsNullOrWhiteSpace(pickupNumber) || !Regex.IsMatch(pickupNumber, "^[0-9]{1,12}$"))
                throw new DhlCarrierIntegration.ShipmentRuleException("Invalid pickup number for void");

            if(!Regex.IsMatch(dhlPackageId, "^[0-9]{1,24}$"))
                throw new DhlCarrierIntegration.ShipmentRuleException("Invlaid DHL Packge Id for void");

            var url = "shipping/v4/label/" + pickupNumber + "?dhlPackageId=" + AntiXssEncoder.UrlEncode(dhlPackageId);
            var requestMessage = new HttpRequestMessage(HttpMethod.Delete, url);

            // The body is discarded; success simply means Send returned without throwing.
            Send<object>(requestMessage, ServiceAction.cancel);
        }

        public LabelResponse CreateLabel(LabelRequest request) {
            var content = JsonHelper.Serialize<LabelRequest>(request);
            // The relative URL resolves against the environment's base address, and format=ZPL
            // asks for the label in ZPL.
            var url = "shipping/v4/label?format=ZPL";
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, url) {
                Content = new StringContent(content, System.Text.Encoding.UTF8, "application/json")
            };
            return Send<LabelResponse>(requestMessage, ServiceAction.create);
        }

        public ReturnLabelResponse CreateReturnLabel(ReturnLabelRequest request, bool isQrCode) {
            var content = JsonHelper.Serialize<ReturnLabelRequest>(request);
            // isQrCode switches only the format query value, QR versus ZPL; the body and endpoint
            // stay the same.
            var url = isQrCode ? "returns/v4/label?format=QR" : "returns/v4/label?format=ZPL";
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, url) {
                Content = new StringContent(content, System.Text.Encoding.UTF8, "application/json")
            };
            return Send<ReturnLabelResponse>(requestMessage, ServiceAction.returns);
        }

        public RateResponse GetRate(RateRequest request) {
            var content = JsonHelper.Serialize<RateRequest>(request);
            var url = "shipping/v4/products";
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, url) {
                Content = new StringContent(content, System.Text.Encoding.UTF8, "application/json")
            };
            return Send<RateResponse>(requestMessage, ServiceAction.rate);
        }

        public IEnumerable<Manifest> CloseManifest(ManifestRequest request, out string manifestRequestId) {
            var content = JsonHelper.Serialize<ManifestRequest>(request);
            var url = "shipping/v4/manifest";
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, url) {
                Content = new StringContent(content, System.Text.Encoding.UTF8, "application/json")
            };
            var response = Send<ManifestResponse>(requestMessage, ServiceAction.close);
            // A close that yields no link leaves nothing to poll for, so it fails before any
            // waiting.
            if(response == null || string.IsNullOrEmpty(response.Link))
                throw new DhlCarrierIntegration.ShipmentRuleException("No manifest document return");

            // The request id identifies the manifest job; it is handed back to the caller and also
            // used, with request.Pickup as the shipper number, for the polling that follows the
            // initial wait.
            manifestRequestId = response.RequestId;

            //wait client-side before calling download documents..
            Task.Delay(GetInitialWaitingInterval()).Wait();

            //Download documents..
            return DownloadManifest(request.Pickup, response.RequestId);
        }

        public IEnumerable<Manifest> DownloadManifest(string shipperNumber, string requestId) {
            double shipperNo;
            // The shipper number must parse as a double and the request id as a Guid, and the
            // parsed values, not the raw strings, are written into the URL.
            if(!double.TryParse(shipperNumber, out shipperNo))
                throw new DhlCarrierIntegration.ShipmentRuleException("Invlaid shipper number for download manifest");
            Guid reqId;
            if(!Guid.TryParse(requestId, out reqId))
                throw new DhlCarrierIntegration.ShipmentRuleException("Invlaid request id for download manifest");
            var manifests = new List<Manifest>();

            // With the defaults (60000 ms budget, 5000 ms step) the loop polls at totals 0, 5000,
            // … 60000: 13 requests, each unfinished one followed by a 5000 ms wait, before the
            // final throw.
            var milliseconds = GetMaxWaitingMilliseconds();
            var totalWaitMilliseconds = 0;
            var delay = GetWaitingInterval();


            while(totalWaitMilliseconds <= milliseconds) {
                var url = $"shipping/v4/manifest/{shipperNo}/{reqId}";
                var requestMessage = new HttpRequestMessage(HttpMethod.Get, url);
                var response = Send<DownloadManifestResponse>(requestMessage, ServiceAction.manifest);
                if(response == null || string.IsNullOrEmpty(response.Status))
                    throw new DhlCarrierIntegration.ShipmentRuleException("No manifest document return");
                // Only COMPLETED ends the loop, and any other status keeps polling; a completed
                // job with a zero total is a normal empty result, not an error.
                if(response.Status == "COMPLETED" && response.ManifestSummary.Total == 0)
                    return manifests; //Success, no manifest in the end of the day
                if(response.Status == "COMPLETED" && response.ManifestSummary.Total > 0) {
                    // Manifests may be null even with a positive total, and the list is then
                    // returned empty.
                    if(response.Manifests != null)
                        foreach(var r in response.Manifests)
                            manifests.Add(r);
                    return manifests; //Success
                }
                // The budget counts only the configured sleeps, not the time the requests
                // themselves take.
                totalWaitMilliseconds += delay;
                //Wait
                Task.Delay(delay).Wait();
            }

            //Exceeded waiting time..
            throw new DhlCarrierIntegration.ShipmentRuleException("No manifest document return");
        }

        /// <summary>
        /// Runs one request synchronously: each async call is started on the thread pool and waited
        /// on. The body is always read as a string before the status is checked, so error bodies
        /// can be mapped to exceptions. Returns the deserialized T on success.
        /// </summary>
        private T Send<T>(HttpRequestMessage requestMessage, ServiceAction action) {
      try {
        var started = DateTime.Now.Ticks;
        var result = default(T);
        // Fetched on every call; the cache hands out a new token once the old one is within 750 ms
        // of expiry.
        var token = DhlEcsTokenCache.Instance.GetToken(AccountMode);

        requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

        var apiClient = GetHttpClient();

        var responseTask = Task.Run(() => apiClient.SendAsync(requestMessage));

        responseTask.Wait();

        string strResult;
        // We need to dispose the response properly so that we allow proper clean dalsalor for connections.
        using(var response = responseTask.Result) {

          var responseTask2 = Task.Run(()=>response.Content.ReadAsStringAsync());
          responseTask2.Wait();
          strResult = responseTask2.Result;

          if (!response.IsSuccessStatusCode) {
            // Token problem, remove cached token so its not reused
            if (response.StatusCode == HttpStatusCode.Unauthorized) {
              // Only the next call benefits; this one still ends in one of the exceptions below.
              DhlEcsTokenCache.Instance.RemoveToken(AccountMode);
            }

            // Mapping order: two specific error type codes first, then the first invalid
            // parameter, then the title. A body that does not parse, or has none of these, falls
            // through to the generic fault carrying the HTTP status.
            if (JsonHelper.TryDeserialize(strResult, out ResponseError error, out var ex)) {
              if ((error.Type ?? string.Empty).EndsWith("400.0604004"))
                throw new DhlCarrierIntegration.ShipperFailureException(error.Title ?? string.Empty);
              if ((error.Type ?? string.Empty).EndsWith("400.1304005"))
                throw new DhlCarrierIntegration.ShipperFailureException(error.Title ?? string.Empty);

              if (error.InvalidParams != null && error.InvalidParams.Count() > 0 && !string.IsNullOrWhiteSpace(error.InvalidParams.ElementAt(0).Reason)) {
                if (action == ServiceAction.cancel)
                  throw new WeltaZoInstructionException(error.InvalidParams.ElementAt(0).Reason + "(DHLeC)", 900);
                else {
                  var invalidName = error.InvalidParams.ElementAt(0).Name ?? string.Empty;
                  var invalidReason = error.InvalidParams.ElementAt(0).Reason ?? string.Empty;
                  // Avoids repeating the field name: name weight with reason 'weight must be
                  // positive' gives that reason alone, while reason 'must be positive' gives
                  // 'weight: must be positive'.
                  if (invalidReason.StartsWith(invalidName))
                    throw new dfx.DhlRuleException(invalidReason ?? "");
                  throw new dfx.DhlRuleException($"{invalidName}: {invalidReason}");
                }
              }
              if (!string.IsNullOrWhiteSpace(error.Title))
                throw new dfx.DhlRuleException(error.Title ?? "");
            }
            // For example, an unparseable 500 body yields a message ending in '500
            // InternalServerError'.
            throw new DhlCarrierIntegration.ShipmentFaultException("DHl ECS Api transaction failed. " + ((int)response.StatusCode).ToString() + " " + response.StatusCode.ToString());
          } else {
            // A success body that does not fit T is reported with the parser's exception as the
            // inner exception.
            if (!JsonHelper.TryDeserialize<T>(strResult, out result, out var ex))
              throw new DhlCarrierIntegration.ShipmentRuleException("Unable to deserialize DHl ECS response", ex);
          }
        }

        // Wall time of the whole call, including the token lookup and reading the body; DateTime
        // ticks are 100 ns units, the same unit the TimeSpan constructor takes.
        var dur = new TimeSpan(DateTime.Now.Ticks - started);


        // Logging is best effort: the empty catch keeps any failure here from affecting the result
        // already obtained.
        try {
          var capacity = bbk.bbz;
          // bbk.bbz is compared with elapsed milliseconds. At zero or below nothing is logged;
          // otherwise only slower calls are written, so with 3000 a 4200 ms create call logs '…,
          // create order, 4200'.
          if (capacity > 0) {
            if (dur.TotalMilliseconds > capacity)
              bJR.UspsTimeTakenLogger.WriteLog(string.Format("{0:s}, {1}, {2}, {3:###0}", DateTime.Now, string.Empty, string.Format("{0} order", action), dur.TotalMilliseconds));
          }
        } catch {}


        return result;
      } catch (WebException ex) when (ex.Status == WebExceptionStatus.Timeout) {
        throw new DhlCarrierIntegration.DhlCarrierTimeoutException();
      } catch (AggregateException ex) when (ex.InnerExceptions.Any(x => x is TaskCanceledException)) {
        throw new DhlCarrierIntegration.DhlCarrierTimeoutException();
      }
    }

    /// <summary>
    /// Each of the three settings is used only if it parses to a positive int; missing, malformed,
    /// zero or negative values give the default, 60000 ms here.
    /// </summary>
    private int GetMaxWaitingMilliseconds() {
            string val = ConfigurationManager.AppSettings["DhlecsManifestMaxWait"];
            int x;
            if(!string.IsNullOrEmpty(val) && int.TryParse(val, out x) && x > 0)
                return x;
            return 60000;
        }

        private int GetInitialWaitingInterval() {
            string val = ConfigurationManager.AppSettings["DhlecsManifestInitialWaitInterval"];
            int x;
            if(!string.IsNullOrEmpty(val) && int.TryParse(val, out x) && x > 0)
                return x;
            // 2.5 seconds, i.e. 2500 ms.
            return Convert.ToInt32(2.5 * 1000);
        }

        private int GetWaitingInterval() {
            string val = ConfigurationManager.AppSettings["DhlecsManifestWaitInterval"];
            int x;
            if(!string.IsNullOrEmpty(val) && int.TryParse(val, out x) && x > 0)
                return x;
            return 5000;
        }

        #region Http Client

        private static readonly Uri s_testServiceUri = new Uri("https://api-sandbox.dhlecs.com/");
        private static readonly Uri s_prodServiceUri = new Uri("https://api.dhlecs.com/");

        /// <summary>
        /// Lazily builds the client for the current mode, with its timeout taken from bbk.UF in
        /// milliseconds. Each base address ends in a slash, so relative paths such as
        /// shipping/v4/label are appended to it rather than replacing its last segment.
        /// </summary>
        private HttpClient GetHttpClient() {
            if(AccountMode == AccountType.Test) {
                if(s_testHttpClient == null) {
                    s_testHttpClient = new HttpClient(new bJR.UspsPosClientLoggingHandler(new HttpClientHandler())) { BaseAddress = s_testServiceUri, Timeout = TimeSpan.FromMilliseconds(bbk.UF) };
                    s_testHttpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                    s_testHttpClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
                    s_testHttpClient.DefaultRequestHeaders.Add("User-Agent", "PARTNER_ID WeltaZo");
                }

                return s_testHttpClient;
            }

            if(s_prodHttpClient == null) {
                s_prodHttpClient = new HttpClient(new bJR.UspsPosClientLoggingHandler(new HttpClientHandler())) { BaseAddress = s_prodServiceUri, Timeout = TimeSpan.FromMilliseconds(bbk.UF) };
                s_prodHttpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                s_prodHttpClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
                s_prodHttpClient.DefaultRequestHeaders.Add("User-Agent", "PARTNER_ID WeltaZo");
            }

            return s_prodHttpClient;
        }

        private Uri GetServiceUri() {
            if (AccountMode == AccountType.Test)
                return s_testServiceUri;
            return s_prodServiceUri;
        }
        #endregion

    }
}
