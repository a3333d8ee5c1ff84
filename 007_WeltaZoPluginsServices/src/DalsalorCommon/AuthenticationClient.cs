using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace WeltaZo.Plugins.Services.DalsalorCommon
{
    internal class AuthenticationClient
    {
        // When running as a Windows Service we are facing issues with TLS:
        // 1. Still getting Error while copying content to a stream
        // 2. HttpClient closes socket SSL connection instead of a keep-alive extension here (remote server http header probably)
        // 3. The HttpClient is instantiated when the service starts, only once, and all callbacks use the same client. Don't know if this is a problem.
        // 4. The WebException and Timeout scenario - this client does NOT reinitialize after bewing a timout. 
        //    The next call for DALSALOR API would continue as if no timeout happend
        
        // Added extra calls to ServicePointManager to fix runtime errors in service context (not needed in application context)
        private static HttpClient httpClient;
        protected readonly DalsalorApiSettings api;

        /// <summary>
        /// Settings are read from configuration on every construction. If the connection string is
        /// missing, api stays null and later use of it fails.
        /// </summary>
        public AuthenticationClient()
        {
            // Adds these protocols to the process-wide setting, so every connection in the process
            // is affected.
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls13 | System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls;
            var setting = ConfigurationManager.ConnectionStrings[DalsalorApiSettings.DEFAULT_CON_NAME];
            if (setting != null)
            {
                api = DalsalorApiSettings.FromConnectionString(setting.ConnectionString);
            }
        }

        public AccessToken GetNewToken()
        {
            var client = GetHttpClient();
            // Oath https://developer.dalsalor.com/oauth-developer-guide?loc=en_US
            var content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("grant_type", "client_credentials")
            });
            // The default request headers are shared with other calls and cannot be cleared here
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, "/security/v1/oauth/token")
            {
                Content = content,
            };
            // Client credentials go in HTTP Basic form, "id:secret" in Base64, as the
            // grant_type=client_credentials flow expects.
            var credentials = ASCIIEncoding.ASCII.GetBytes(api.ClientId + ":" + api.ClientSecret);
            var credentialsBase64 = Convert.ToBase64String(credentials);
            requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Basic", credentialsBase64);
            // Task.Run with Wait blocks this thread while keeping the send off the caller's
            // context.
            var responseTask = Task.Run(() => client.SendAsync(requestMessage)); // weird lockup on: SendAsync(requestMessage);
            responseTask.Wait();
            using (HttpResponseMessage response = responseTask.Result)
            {
                var task = Task.Run(() => response.Content.ReadAsStringAsync()); //  weird lockup on: await response.Content.ReadAsStringAsync();
                task.Wait();
                var text = task.Result;
                // A failed sign-in throws DalsalorApiException, with the service's first error message
                // if it has one and the status code otherwise.
                if (!response.IsSuccessStatusCode)
                {
                    var dalsalorError = JsonConvert.DeserializeObject<ErrorResponse>(text);
                    if (dalsalorError != null && dalsalorError.Response != null && dalsalorError.Response.Errors != null && dalsalorError.Response.Errors.Count() > 0 && !string.IsNullOrWhiteSpace(dalsalorError.Response.Errors.ElementAt(0).Message))
                    {
                        throw new DalsalorApiException(dalsalorError.Response.Errors.ElementAt(0).Message ?? "");
                    }
                    else
                    {
                        throw new DalsalorApiException("DALSALOR Api Authorization failed. " + ((int)response.StatusCode).ToString() + " " + response.StatusCode.ToString());
                    }
                }
                // The result may be null if the body is empty.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<AccessToken>(text);
            }
        }

        /// <summary>
        /// This is a separate static client from the one in XavClient, built once from the first
        /// settings read.
        /// </summary>
        private HttpClient GetHttpClient()
        {
            if (httpClient == null)
            {
                httpClient = new HttpClient(new LoggingHandler(new HttpClientHandler()))
                {
                    BaseAddress = new Uri(api.Endpoint),
                    Timeout = TimeSpan.FromMilliseconds(api.RequestTimeout) // By default it is 100 sec
                };
                httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                httpClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
                // Logging is never enabled on this handler, so sign-in traffic is not logged.
                httpClient.DefaultRequestHeaders.Add("User-Agent", $"DIG050 WeltaZo");
            }
            return httpClient;
        }
    }
}
