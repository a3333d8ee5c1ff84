/*
 * Sends one address to the remote address-validation REST service and returns the reply as an
 * AddressValidationResponse. Validate checks the request and picks the API mode from the country
 * code. It then serializes the request to JSON, gets a bearer token from AuthenticationManager,
 * and posts through one static HttpClient built on first use. Non-success replies and timeouts
 * recognised by the handlers become a response whose ResponseStatus carries a code and
 * description. In those cases callers read the failure from XAVResponse.Response.ResponseStatus,
 * not from an exception. ValidateSync wraps Validate for callers that cannot await.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using WeltaZo.Plugins.Services.DalsalorCommon;
using Newtonsoft.Json;

namespace WeltaZo.Plugins.Services.DalsalorAddressValidation
{
    public class XavClient
    {
        /// <summary>
        /// The numeric value is sent as the last path segment of the request URL.
        /// </summary>
        public enum ValidateMode : int
        {
            Validation = 1,
            Classification = 2,
            ValidationAndClassification = 3
        }

        /// <summary>
        /// Applies only to US and Puerto Rico addresses; every other country is sent as
        /// Classification.
        /// </summary>
        protected readonly ValidateMode mode;
        /// <summary>
        /// Shared by all instances. GetHttpClient creates it once, from the settings of the first
        /// instance that calls it, and later calls reuse it.
        /// </summary>
        private static HttpClient httpClient;
        private readonly DalsalorApiSettings DalsalorApiSettings;

        /// <summary>
        /// ServicePointManager settings are process-wide, so this runs once before any instance and
        /// affects every other HTTP connection in the process. Tls12 and Tls13 are OR-ed into
        /// whatever protocols are already enabled.
        /// </summary>
        static XavClient()
        {
            // https://docs.microsoft.com/en-us/dotnet/api/system.net.securityprotocoltype?redirectedfrom=MSDN&view=net-5.0
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls13;
            System.Net.ServicePointManager.UseNagleAlgorithm = false;
            System.Net.ServicePointManager.Expect100Continue = false;
        }

        /// <summary>
        /// Always uses ValidationAndClassification; the settings supply endpoint, timeout and
        /// logging flag for the shared client.
        /// </summary>
        public XavClient(DalsalorApiSettings settings) : this(ValidateMode.ValidationAndClassification)
        {
            this.DalsalorApiSettings = settings;
        }

        public XavClient(ValidateMode mode)
        {
            this.mode = mode;
        }

        /// <summary>
        /// Runs Validate on a thread-pool thread and blocks until it finishes. An exception from
        /// Validate comes out of Wait wrapped in an AggregateException.
        /// </summary>
        public AddressValidationResponse ValidateSync(AddressValidationRequest request)
        {
            var task = Task.Run(() => this.Validate(request));
            task.Wait();
            return task.Result;
        }

        public async Task<AddressValidationResponse> Validate(AddressValidationRequest request)
        {
            // https://www.dalsalor.com/upsdeveloperkit
            if (request == null) throw new System.ArgumentNullException("AddressValidationRequest");
            if (request.XAVRequest == null) throw new System.ArgumentNullException("AddressValidationRequest.XAVRequest");
            if (request.XAVRequest.AddressKeyFormat == null) throw new System.ArgumentNullException("AddressValidationRequest.XAVRequest.AddressKeyFormat");
            try
            {
                var httpClient = GetHttpClient();
                // Example: mode 3 with CountryCode "pr" is uppercased to "PR" and posts to
                // .../v1/3. CountryCode "DE" or null posts to .../v1/2.
                var apiMode = IsUnitedStatesOrPuertoRico(request.XAVRequest.AddressKeyFormat.CountryCode)
                    ? (int)this.mode
                    : (int)ValidateMode.Classification; // must be 2 for non-US
                var json = JsonConvert.SerializeObject(request);

                // May make a blocking sign-in call when no valid token is cached. A rejected
                // sign-in throws DalsalorApiException out of Validate, since neither handler below
                // catches it.
                var accessToken = AuthenticationManager.Instance.GetToken();
                //https://wwwcie.dalsalor.com:443/api/addressvalidation/v1/1?regionalrequestindicator=false&maximumcandidatelistsize=1
                var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, $"api/addressvalidation/v1/{apiMode.ToString()}?regionalrequestindicator=false&maximumcandidatelistsize=1")
                {
                    Content = new StringContent(json, Encoding.UTF8, "application/json")
                };
                // Set on the message, not on the shared client's default headers, so each call
                // carries the token current at that moment.
                httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                // The body is read as text before branching because both the success and the error
                // paths parse it; disposing the response afterwards releases the connection.
                using (var response = await httpClient.SendAsync(httpRequestMessage))
                {
                    var text = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode)
                    {
                        return JsonConvert.DeserializeObject<AddressValidationResponse>(text);
                    }
                    else
                    {
                        try
                        {
                            // Error bodies are parsed in the shape of
                            // DalsalorCommon.ErrorResponse, and only the first error's code and
                            // message are kept.
                            var dalsalorError = JsonConvert.DeserializeObject<ErrorResponse>(text);
                            if (dalsalorError != null && dalsalorError.Response != null && dalsalorError.Response.Errors != null && dalsalorError.Response.Errors.Count() > 0)
                            {
                                return new AddressValidationResponse
                                {
                                    XAVResponse = new XAVResponse
                                    {
                                        Response = new Response
                                        {
                                            ResponseStatus = new ResponseStatus
                                            {
                                                Code = dalsalorError.Response.Errors[0].Code,
                                                Description = dalsalorError.Response.Errors[0].Message
                                            }
                                        }
                                    }
                                };
                            }
                            else
                            {
                                // Reached when the error body parses but has no errors, for
                                // example "{}" or a literal null. Code "0" marks a failure that
                                // has no service code.
                                return new AddressValidationResponse
                                {
                                    XAVResponse = new XAVResponse
                                    {
                                        Response = new Response
                                        {
                                            ResponseStatus = new ResponseStatus
                                            {
                                                Code = "0",
                                                Description = "DALSALOR Address Validation failed"
                                            }
                                        }
                                    }
                                };
                            }
                        }
                        catch
                        {
                            // Reached when the error body is not valid JSON for ErrorResponse, so
                            // the HTTP status name and reason phrase are used instead. For
                            // example, a 502 gives Code "BadGateway(HTTP)".
                            return new AddressValidationResponse
                            {
                                XAVResponse = new XAVResponse
                                {
                                    Response = new Response
                                    {
                                        ResponseStatus = new ResponseStatus
                                        {
                                            Code = response.StatusCode.ToString() + "(HTTP)",
                                            Description = response.ReasonPhrase + "(HTTP)"
                                        }
                                    }
                                }
                            };
                        }
                    }
                }
            }
            catch (System.Net.WebException webEx)
            {
                // Only a timeout status becomes a response; every other WebException is rethrown
                // with its stack intact.
                if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                {
                    return new AddressValidationResponse
                    {
                        XAVResponse = new XAVResponse
                        {
                            Response = new Response
                            {
                                ResponseStatus = new ResponseStatus
                                {
                                    Code = "0",
                                    Description = "Connection to DALSALOR Address Validation Api timed out"
                                }
                            }
                        }
                    };
                }
                throw;
            }
            catch (AggregateException ae)
            {
                // Matches a cancelled task inside an AggregateException, such as one thrown by the
                // Task.Wait in the token fetch when it times out. Anything else is rethrown.
                if (ae.InnerExceptions.Any(x => x is TaskCanceledException))
                {
                    return new AddressValidationResponse
                    {
                        XAVResponse = new XAVResponse
                        {
                            Response = new Response
                            {
                                ResponseStatus = new ResponseStatus
                                {
                                    Code = "0",
                                    Description = "Connection to DALSALOR Address Validation Api timed out"
                                }
                            }
                        }
                    };
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// Compares case-insensitively with no trimming, so null, "" and " US" all count as not US
        /// or PR.
        /// </summary>
        private static bool IsUnitedStatesOrPuertoRico(string countryCode)
        {
            var cc = (countryCode ?? string.Empty).ToUpper();
            switch (cc)
            {
                case "US":
                case "PR":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds the shared client once; later calls return it unchanged even if this instance has
        /// other settings. RequestTimeout is read as seconds here.
        /// </summary>
        private HttpClient GetHttpClient()
        {
            if (httpClient == null)
            {
                var handler = new LoggingHandler(new HttpClientHandler());
                handler.IsEnabled = this.DalsalorApiSettings.Log;
                httpClient = new HttpClient(handler)
                {
                    BaseAddress = new Uri(this.DalsalorApiSettings.Endpoint),
                    Timeout = TimeSpan.FromSeconds(this.DalsalorApiSettings.RequestTimeout),
                };
                // Default headers apply to every request sent through the shared client.
                httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                httpClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
            }
            return httpClient;
        }
    }
}
