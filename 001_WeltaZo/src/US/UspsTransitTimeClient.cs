namespace US
{
    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Runtime.Serialization;
    using System.Threading.Tasks;

    using WeltaZo.Integration.DataAdaptors.Core;
    using WeltaZo.Integration.DataObjects.Contracts;
    using WeltaZo.Integration.DataObjects.ManagementService;
    using WeltaZo.Integration.DataObjects.Management;

    using WeltaZo.Integration.Resources.Logging;
    using WeltaZo.Integration.Resources.Extensions;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Constants;
    using WeltaZo.Integration.Resources.Options;
    using WeltaZo.Integration.Connection;
    using WeltaZo.Integration.Exceptions;
    using System.Collections.Generic;
    using WeltaZo.Integration;

    internal class UspsTransitTimeClient
    {
        #region Private members

        private readonly UspsConnectionSettings connectionSettings;

        #endregion

        /// <summary>
        /// Public Constructor
        /// </summary>
        public UspsTransitTimeClient()
        {
            // The account type picks the USPS endpoint once per instance; changing config later
            // does not affect an existing client.
            var endpoint = GetAccountType();
            connectionSettings = new UspsConnectionSettings(endpoint);
        }

        /// <summary>
        /// Calls the Service Standards API to get the transit time from the USPS.
        /// </summary>
        /// <param name="serviceTypeCode">The service type code.</param>
        /// <param name="originZip">The origin zip code.</param>
        /// <param name="destinationZip">The destination zip code.</param>
        /// <returns>Returns the transit time in days (e.g. 3 for 3 days) if retrieved. Otherwise, null.</returns>
        public int? GetTransitTime(string serviceTypeCode, string originZip, string destinationZip)
        {
            int? transitTime;

            // Checked before any network call, so a disabled API costs no token request.
            if (!IsAvailable)
            {
                // Transit time API is not enabled. Return null.
                transitTime = null;
                return transitTime;
            }

            // ZIPs are reduced to their base form before sending, so ZIP+4 input is accepted.
            var queryStrings = new NameValueCollection
            {
                {"originZIPCode", USPS.GetBaseZipCode(originZip)},
                {"destinationZIPCode", USPS.GetBaseZipCode(destinationZip)},
                {"mailClass", serviceTypeCode.ToUspsV3MailClassFromDSServiceCode(false)},
                {"destinationType", "STREET"},
            };

            var requestMessage = new HttpRequestMessage(HttpMethod.Get, $"/service-standards/v3/standards{queryStrings.FormatQueryString()}");

            // A token is fetched on every call; caching, if any, lies in the provider.
            var clientToken = UspsTokenProvider.GetToken(connectionSettings);

            // USPS uses OAuth for authorization.
            requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", clientToken);

            var ipVersion = new HttpClientHandler();
            // A new client is built per call and not disposed.
            HttpClient client = new HttpClient(new PelretoIpRequestHandler(ipVersion))
            {
                BaseAddress = connectionSettings.BaseServiceUri,
            };

            // Task.Run with Wait moves the async send onto the thread pool, so blocking here does
            // not deadlock on a captured synchronization context. Failures surface as
            // AggregateException.
            Task<HttpResponseMessage> responseTask = Task.Run(() => client.SendAsync(requestMessage));
            responseTask.Wait();

            using (HttpResponseMessage responseMessage = responseTask.Result)
            {
                var contentTask = Task.Run(() => responseMessage.Content.ReadAsStringAsync());
                contentTask.Wait();

                if (responseMessage.IsSuccessStatusCode)
                {
                    List<Uspsv3TntResponse> responseObject;

                    Exception deserializeException;
                    // A success status with an unreadable body throws rather than returning null,
                    // unlike a failed status.
                    if (!contentTask.Result.TryDeserialize(out responseObject, out deserializeException))
                    {
                        throw new Exception("Unable to deserialize USPS Transit response", deserializeException);
                    }

                    // Get best match service for Transit Time
                    string noteToGet = serviceTypeCode == "LW"
                                                                ? "WEIGHT_LESS_THAN_ONE_POUND"
                                                                : "WEIGHT_GREATER_THAN_OR_EQUAL_TO_ONE_POUND";
                    var bestMatchService = responseObject
                                            .Where(x => x.MailClass == "USPS_GROUND_ADVANTAGE" && x.Notes == noteToGet)
                                            .FirstOrDefault();

                    // Return info for best match service
                    if (bestMatchService != null)
                    {
                        transitTime = bestMatchService.Days;
                        return transitTime;
                    }

                    // Just return the first service as a backup if the best match is not available.
                    // (I.e. some shipments weigh more than 1 lb but less than 4 ounces, which may not match the above response.
                    // In this case, just select the first service returned.)
                    transitTime = responseObject.FirstOrDefault()?.Days;
                }
                else
                {
                    // Non-success responses return null without throwing, so callers cannot tell
                    // an HTTP error from no data.
                    transitTime = null;
                }
            }

            return transitTime;
        }

        /// <summary>
        /// Indicates whether the service API is enabled.
        /// </summary>
        private bool IsAvailable
        {
            // A missing or unparseable value leaves the API enabled; only a value that parses to
            // true disables it.
            get
            {
                var isAvailable = true;
                try
                {
                    var strSetting = ConfigurationManager.AppSettings["DisableUspsTransit"];
                    if (strSetting != null)
                    {
                        bool disableUspsTransit;
                        bool.TryParse(strSetting, out disableUspsTransit);
                        if (disableUspsTransit)
                        {
                            isAvailable = false;
                        }

                    }
                }
                catch { }
                return isAvailable;
            }
        }

        /// <summary>
        /// Gets the account type from config (but defaults to Production).
        /// If the config setting is missing, the default of Production is used.
        /// </summary>
        /// <returns>Returns an AccountType value.</returns>
        private AccountType GetAccountType()
        {
            var strSetting = ConfigurationManager.AppSettings["UspsTransitAccountType"];
            if (strSetting != null)
            {
                // Unrecognized values fall back to Production.
                return strSetting.LegacyToEnum(AccountType.Production);
            }
            return AccountType.Production;
        }

        [DataContract]
        private class Uspsv3TntResponse
        {
            /// <summary>
            /// The mail class.
            /// </summary>
            [DataMember(Name = "mailClass")]
            public string MailClass { get; set; }

            /// <summary>
            /// Describes the service based on weight (and in some cases origination and destination zip codes).
            /// </summary>
            [DataMember(Name = "notes")]
            public string Notes { get; set; }

            /// <summary>
            /// The origin ZIP Code.
            /// </summary>
            [DataMember(Name = "originZIPCode")]
            public string OriginZIPCode { get; set; }

            /// <summary>
            /// The destination ZIP Code.
            /// </summary>
            [DataMember(Name = "destinationZIPCode")]
            public string DestinationZIPCode { get; set; }

            /// <summary>
            /// Number of days in transit.
            /// </summary>
            [DataMember(Name = "days")]
            public int? Days { get; set; }

            /// <summary>
            /// Expected acceptance date.
            /// </summary>
            [DataMember(Name = "effectiveAcceptanceDate")]
            public string EffectiveAcceptanceDate { get; set; }

            /// <summary>
            /// Scheduled delivery date.
            /// </summary>
            [DataMember(Name = "scheduledDeliveryDate")]
            public string ScheduledDeliveryDate { get; set; }
        }
    }
}
