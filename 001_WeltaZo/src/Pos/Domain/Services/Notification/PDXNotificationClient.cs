/*
 * Sends a manifest file to the PDX manifest endpoint, and checks whether that endpoint can be
 * reached with the configured credentials. PdxNotificationSettings supplies the host URL and reads
 * the Basic credential from the "Pos.Pdx" connection string. PdxNotificationDataClient copies both
 * when it is constructed, along with the mode, which picks the environment value sent with each
 * upload. Both calls build a new HttpClient with the same Basic, Accept and Cache-Control headers,
 * and both block on the result. An upload throws on a non-success status, while the check turns
 * every outcome into a ConnectionStatus.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace Pos.Domain.Services.Notification
{
    /// <summary>
    /// Endpoint, credential and mode are fixed at construction, and each public call opens and
    /// disposes its own HttpClient.
    /// </summary>
    internal class PdxNotificationDataClient
    {
        private readonly string pdxHostUrl;
        private readonly string pdxBasicAuth;
        private readonly WeltaZo.Integration.DataObjects.Management.UspsPdxMode pdxMode;

        public PdxNotificationDataClient(WeltaZo.Integration.DataObjects.Management.UspsPdxMode mode)
        {
            pdxHostUrl = PdxNotificationSettings.pdxHostUrl;
            // Throws WeltaZoException when the Pos.Pdx connection string is absent or empty, so a
            // client cannot be built without that setting.
            pdxBasicAuth = PdxNotificationSettings.GetBasicAuthFromConnection();
            pdxMode = mode;
        }

        public void SendPdxManifest(string targetFile, string mailingDate, string electronicFileNumber)
        {
            // The whole file is read into memory before any request, so a missing file fails here
            // and nothing is sent.
            byte[] fileContents = System.IO.File.ReadAllBytes(targetFile);
            // Joins the two arguments with an underscore: mailingDate "A" and electronicFileNumber
            // "42" give "A_42.manifest". The same name goes in the filename field and on the file
            // part.
            var filename = string.Format("{0}_{1}.manifest", mailingDate, electronicFileNumber);

            using (var httpClient = new HttpClient())
            {
                var encoding = System.Text.Encoding.UTF8;
                // The raw connection string is the credential text; it is UTF-8 encoded and then
                // Base64 encoded to form the Basic authorization value.
                var byteArray = encoding.GetBytes(pdxBasicAuth);
                var bitAuthHeaderValue = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                httpClient.DefaultRequestHeaders.Authorization = bitAuthHeaderValue;

                httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                httpClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");

                using (var content = new MultipartFormDataContent())
                {
                    // filename is required by pdx.
                    content.Add(new StringContent(filename), "filename");
                    // environment is required by pdx.
                    content.Add(new StringContent(pdxEnvironment), "environment");
                    content.Add(new ByteArrayContent(fileContents, 0, fileContents.Length), "multipartFile", filename);

                    // .Result blocks the caller until the post finishes, and
                    // EnsureSuccessStatusCode throws HttpRequestException for any non-2xx status.
                    httpClient.PostAsync(pdxHostUrl, content).Result.EnsureSuccessStatusCode();
                }
            }
        }

        /// <summary>
        /// Never throws to the caller. A 401 gives Unauthorised, a fixed set of codes counts as
        /// reachable, and anything else, including any exception, gives ConnectionFailed.
        /// </summary>
        public ConnectionStatus GetConnectionStatusToPdxManifestUrl()
        {
            using (var httpClient = new HttpClient())
            {
                var encoding = System.Text.Encoding.UTF8;
                var byteArray = encoding.GetBytes(pdxBasicAuth);
                var bitAuthHeaderValue = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                httpClient.DefaultRequestHeaders.Authorization = bitAuthHeaderValue;

                httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                httpClient.DefaultRequestHeaders.Add("Cache-Control", "no-cache");

                try
                {
                    // Asks for page 0 with a page size of 1, so the response holds at most one
                    // item.
                    var response = httpClient.GetAsync(pdxHostUrl + "?pageNumber=0&pageSize=1").Result;

                    if (response != null)
                    {
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            return ConnectionStatus.Unauthorised;
                        }
                        else if (response.StatusCode == HttpStatusCode.OK ||
                                 response.StatusCode == HttpStatusCode.Found ||
                                 response.StatusCode == HttpStatusCode.NotFound ||
                                 response.StatusCode == HttpStatusCode.NoContent ||
                                 response.StatusCode == HttpStatusCode.NotModified ||
                                 response.StatusCode == HttpStatusCode.NotAcceptable ||
                                 response.StatusCode == HttpStatusCode.LengthRequired ||
                                 response.StatusCode == HttpStatusCode.PreconditionFailed ||
                                 response.StatusCode == HttpStatusCode.ExpectationFailed)
                        {
                            // Any of these codes means the server answered, so even a 404 or 412
                            // counts as Success. A 500, by contrast, falls through to
                            // ConnectionFailed.
                            return ConnectionStatus.Success;
                        }
                    }
                    return ConnectionStatus.ConnectionFailed;
                }
                catch (WebException ex)
                {
                    // Applies the same status mapping to a response carried by a WebException.
                    if (ex.Response != null)
                    {
                        var webResponse = ex.Response as HttpWebResponse;
                        if (webResponse != null)
                        {
                            if (webResponse.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                return ConnectionStatus.Unauthorised;
                            }
                            else if (webResponse.StatusCode == HttpStatusCode.OK ||
                                     webResponse.StatusCode == HttpStatusCode.Found ||
                                     webResponse.StatusCode == HttpStatusCode.NotFound ||
                                     webResponse.StatusCode == HttpStatusCode.NoContent ||
                                     webResponse.StatusCode == HttpStatusCode.NotModified ||
                                     webResponse.StatusCode == HttpStatusCode.NotAcceptable ||
                                     webResponse.StatusCode == HttpStatusCode.LengthRequired ||
                                     webResponse.StatusCode == HttpStatusCode.PreconditionFailed ||
                                     webResponse.StatusCode == HttpStatusCode.ExpectationFailed)
                            {
                                return ConnectionStatus.Success;
                            }
                        }
                    }
                    return ConnectionStatus.ConnectionFailed;
                }
                catch (Exception)
                {
                    // Any other exception, for example a timeout, is reported as ConnectionFailed
                    // instead of being rethrown.
                    return ConnectionStatus.ConnectionFailed;
                }
            }
        }

        /// <summary>
        /// Test mode sends "TEM" and every other mode sends "PROD" in the required environment form
        /// field.
        /// </summary>
        public string pdxEnvironment
        {
            get
            {
                return pdxMode == WeltaZo.Integration.DataObjects.Management.UspsPdxMode.Test ?
                    "TEM" : "PROD";
            }
        }

        public string pdxManifestUrl
        {
            get
            {
                return pdxHostUrl;
            }
        }

        public string pdxAuthentication
        {
            get { return pdxBasicAuth; }
        }

        private string pdxBaseUrl
        {
            get { return (new Uri(new Uri(pdxManifestUrl), "null")).AbsoluteUri; }
        }
    }

    /// <summary>
    /// Static holder for the manifest endpoint and for the name of the connection string entry that
    /// carries the credential. The private constructor prevents instances.
    /// </summary>
    internal class PdxNotificationSettings
    {
        public static readonly String pdxHostUrl;
        private static readonly String pdxEnvironment;

        private PdxNotificationSettings()
        {
        }

        static PdxNotificationSettings()
        {
            pdxHostUrl = "https://pdx.usps.com/api/manifests";
            pdxEnvironment = "Pos.Pdx";
        }

        public static String GetBasicAuthFromConnection()
        {
            // pdxEnvironment here holds the configuration key, not the TEM/PROD value that the
            // client sends.
            var pdxEnvironmentConnection = ConfigurationManager.ConnectionStrings[pdxEnvironment];
            if (pdxEnvironmentConnection != null && !String.IsNullOrEmpty(pdxEnvironmentConnection.ConnectionString))
                return pdxEnvironmentConnection.ConnectionString;
            throw new WeltaZoException(MessageManager.GetMessage(MessageKeys.Exceptions.ConfigurationSettingNotFound, pdxEnvironment));
        }
    }
}
