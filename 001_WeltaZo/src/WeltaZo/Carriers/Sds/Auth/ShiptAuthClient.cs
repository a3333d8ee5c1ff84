/*
 * Obtains OAuth access tokens with the client-credentials grant, taking the staging or production
 * endpoint, audience and credentials from the account mode passed to the constructor.
 * GetAccessToken posts a form body through a static HttpClient chosen by GetHttpClient for that
 * mode. It blocks until the reply has been read, then deserializes the reply into an AccessToken.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using WeltaZo.Carriers.Sds.Api;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carriers.Sds.Auth
{
    internal class ShiptAuthClient
    {
        /// <summary>
        /// Fixed at construction; it decides both the audience and which shared HttpClient is used.
        /// </summary>
        private readonly AccountType _mode;
        private readonly string _clientId;
        private readonly string _clientSecret;
        private readonly string _audience;

        private const string StagingAudience = "https://staging-partner-api.shipt.com/";
        private const string ProductionAudience = "https://partner-api.shipt.com/";

        private static readonly Uri ProductionTokenUri = new Uri("https://partner-login.shipt.com/oauth/token");
        private static readonly Uri StagingTokenUri = new Uri("https://partner-login-staging.shipt.com/oauth/token");

        /// <summary>
        /// Static and created lazily, one per mode, so every instance of the same mode reuses it;
        /// its BaseAddress is the token URI itself.
        /// </summary>
        private static HttpClient _testClient;
        private static HttpClient _prodClient;

        /// <summary>
        /// test or prod enviroment.
        /// </summary>
        public ShiptAuthClient(AccountType mode)
        {
            // ORs TLS 1.2 and 1.3 into the process-wide protocol flags and keeps any already
            // enabled, so the change reaches other ServicePointManager connections too.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.ServicePointManager.SecurityProtocol | System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls13;
            _mode = mode;
            var u = new ShiptSettings(mode);
            _clientId = u.ClientId;
            _clientSecret = u.ClientSecret;
            // Any mode other than Test gets the production audience.
            _audience = mode == AccountType.Test ? StagingAudience : ProductionAudience;
        }

        public AccessToken GetAccessToken()
        {
            var httpClient = GetHttpClient();
            var postValues = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("audience", _audience),
                new KeyValuePair<string, string>("grant_type", "client_credentials"),
                new KeyValuePair<string, string>("client_id", _clientId),
                new KeyValuePair<string, string>("client_secret", _clientSecret),
            };

            var content = new FormUrlEncodedContent(postValues);
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
            // PostAsync with an empty URI posts to the BaseAddress, which is the token endpoint.
            // Wait blocks the caller and throws an AggregateException if the post faults or
            // exceeds the timeout.
            var task = System.Threading.Tasks.Task.Run(() => httpClient.PostAsync(string.Empty, content));
            task.Wait();

            using (var response = task.Result)
            {
                var t = System.Threading.Tasks.Task.Run(() => response.Content.ReadAsStringAsync());
                t.Wait();
                AccessToken at;
                Exception expAuth;
                // When deserialization fails, its exception becomes the inner exception of
                // ShiptAuthException.
                if (!t.Result.deserializeText(out at, out expAuth))
                    throw new ShiptAuthException("Unable to deserialize Shipt Auth response", expAuth);
                return at;
            }
        }

        /// <summary>
        /// Returns the staging client for Test and the production client otherwise. Each is built
        /// on first use with JSON Accept, no-cache and the configured timeout.
        /// </summary>
        private HttpClient GetHttpClient()
        {
            if (_mode == AccountType.Test)
            {
                if (_testClient != null)
                    return _testClient;
                _testClient = new HttpClient(new System.Net.Http.HttpClientHandler())
                {
                    BaseAddress = StagingTokenUri,
                    Timeout = TimeSpan.FromMilliseconds(ShiptSettings.TimeoutMilliseconds)
                };
                _testClient.DefaultRequestHeaders.Add("Accept", "application/json");
                _testClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");

                return _testClient;
            }
            else
            {
                if (_prodClient != null)
                    return _prodClient;
                _prodClient = new HttpClient(new System.Net.Http.HttpClientHandler())
                {
                    BaseAddress = ProductionTokenUri,
                    Timeout = TimeSpan.FromMilliseconds(ShiptSettings.TimeoutMilliseconds)
                };
                _prodClient.DefaultRequestHeaders.Add("Accept", "application/json");
                _prodClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");

                return _prodClient;
            }
        }
    }
}
