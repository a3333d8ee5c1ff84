/*
 * Obtains an OAuth2 client-credentials access token for one environment. The constructor takes the
 * client id and secret from a bbk built for the mode. RequestToken posts them form-encoded to the
 * token endpoint and deserializes the reply into AccessToken. Each environment has its own static
 * HttpClient whose base address is the token endpoint itself, so the post goes to an empty
 * relative URL. No caching happens here; DhlEcsTokenCache decides when to call it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using WeltaZo.Carriers.Dhl.Dhlecs.Api;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using System.Net.Http;
using System.Net.Http.Headers;


namespace dnI {
    internal class DhlEcsTokenClient {
        private readonly AccountType _accountType;
        private readonly string _clientId;
        private readonly string _clientSecret;

        private static HttpClient s_testHttpClient;
        private static HttpClient s_prodHttpClient;

        private static readonly Uri s_testTokenUri = new Uri("https://api-sandbox.dhlecs.com/auth/v4/accesstoken");
        private static readonly Uri s_prodTokenUri = new Uri("https://api.dhlecs.com/auth/v4/accesstoken");


        public DhlEcsTokenClient(AccountType mode) {

            // Sets process-wide protocol flags on ServicePointManager; OR-ing keeps any protocols
            // already enabled, and the setting affects every connection the process makes, not
            // just this client.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            _accountType = mode;
            var config = new bbk(mode);
            _clientId = config.aDQ;
            _clientSecret = config.XL;
        }

        /// <summary>
        /// Blocks on the async post and body read, as DhlEcsClient.Send does. A non-success status
        /// throws with only the status name, leaving the body unused; an unparseable body throws
        /// with the parser exception as the inner exception.
        /// </summary>
        public AccessToken RequestToken() {
            var client = GetHttpClient();
            var formData = new List<KeyValuePair<string, string>>() {
        new KeyValuePair<string, string>("grant_type", "client_credentials"),
        new KeyValuePair<string, string>("client_id", _clientId),
        new KeyValuePair<string, string>("client_secret", _clientSecret)
      };

            HttpContent content = new FormUrlEncodedContent(formData);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

            var pRequest = Task.Run(() => client.PostAsync("", content));
            pRequest.Wait();

            using (var response = pRequest.Result) {
                var p = Task.Run(() => response.Content.ReadAsStringAsync());
                p.Wait();
                var token = p.Result;
                if (!response.IsSuccessStatusCode)
                    throw new DhlCarrierIntegration.ShipmentRuleException(string.Format("DHL ECS Authorization failed: {0}", response.StatusCode));

                if (!JsonHelper.TryDeserialize(token, out AccessToken accessToken, out var ex))
                    throw new DhlCarrierIntegration.ShipmentRuleException("Unable to deserialize DHL ECS Auth response", ex);

                return accessToken;
            }
        }

        /// <summary>
        /// Follows the same lazy per-environment pattern as DhlEcsClient, but these are separate
        /// client instances with the token endpoint as base address and the timeout from bbk.UF.
        /// </summary>
        private HttpClient GetHttpClient() {
            var config = new bbk(_accountType);

            if (_accountType == AccountType.Test) {
                if (s_testHttpClient == null) {
                    s_testHttpClient = new HttpClient(new bJR.UspsPosClientLoggingHandler(new HttpClientHandler())) { BaseAddress = s_testTokenUri, Timeout = TimeSpan.FromMilliseconds(bbk.UF) };
                    s_testHttpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                    s_testHttpClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
                    s_testHttpClient.DefaultRequestHeaders.Add("User-Agent", "PARTNER_ID WeltaZo");
                }

                return s_testHttpClient;
            }

            if (s_prodHttpClient == null) {
                s_prodHttpClient = new HttpClient(new bJR.UspsPosClientLoggingHandler(new HttpClientHandler())) { BaseAddress = s_prodTokenUri, Timeout = TimeSpan.FromMilliseconds(bbk.UF) };
                s_prodHttpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                s_prodHttpClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
                s_prodHttpClient.DefaultRequestHeaders.Add("User-Agent", "PARTNER_ID WeltaZo");
            }

            return s_prodHttpClient;
        }
    }
}
