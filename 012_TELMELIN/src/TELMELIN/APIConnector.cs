using TELMELIN.Responses;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Text;
using System.Threading.Tasks;

namespace TELMELIN
{
    internal class APIConnector
    {
        private static readonly object clientLock = new object();
        private static HttpClient theClient;
        private const string APIKEY_KEYNAME = "X-DSHostConnector-ApiKey";
        private const string APIKEY_VALUE = "YOUR_API_KEY";
        private const string APPNAME = "DsHostConnector";
        private const string SETTING_REMOTEHOST = "RelayRemoteHost";
        private const string SETTING_REMOTEPORT = "RelayRemotePort";
        private const string DEFAULT_APPPATH = "/DSHost/";
        static APIConnector()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls13 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            ServicePointManager.UseNagleAlgorithm = false;
            ServicePointManager.Expect100Continue = false;
        }
        private static bool ValidateCertificate(Object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            //NOTE: Perform the following checks
            //[X]Check that the server cert was not issued for an incorrect DNS, but was issued for the relay host
            //[X]If we have an untrusted certificate (which is what the relay host should return), then we are going down an expected path.
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                // Valid certificate
                return true;
            }
            if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNotAvailable | SslPolicyErrors.RemoteCertificateNameMismatch)) != 0)
            {
                return false;
            }
            if (cert == null || chain == null)
            {
                return false;
            }
            //Pull through the chain status from the validation check
            var untrustedRoot = false;
            foreach (var item in chain.ChainStatus)
            {
                if (item.Status == System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.UntrustedRoot)
                {
                    //Pull through the Remote Host we expect to be relaying to
                    var _remoteHost = SettingsManager.Instance.GetPropertyValue(APPNAME, SETTING_REMOTEHOST) ?? "localhost";

                    //Check to see if the Untrusted root came from the Subject field			
                    if (!cert.Subject.Contains(_remoteHost) && !cert.Issuer.Contains(_remoteHost))
                    {
                        return false; //Certificate chain host doesn't match the expected relay value
                    }
                    untrustedRoot = true;
                }
                else if (item.Status != System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.NoError)
                {
                    return false; //Any other chain problem is not an expected path
                }
            }
            return untrustedRoot;
        }
        public static async Task<string> RelayMessageAsync(string message)
        {
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, "ProcessMessage")
                {
                    Content = new StringContent(message, Encoding.UTF8, "application/json")
                };

                var response = await GetHttpClient().SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                else
                {
                    return JsonConvert.SerializeObject(new BaseResponse
                    {
                        Error = true,
                        ErrorMessage = response.ReasonPhrase,
                        ResponseType = "error"
                    });
                }
            }
            catch (Exception ex)
            {
                var errorMessage = ex?.Message ?? string.Empty;
                if (ex.InnerException != null)
                {
                    errorMessage = ex.InnerException.Message;
                    if (ex.InnerException.InnerException != null)
                    {
                        errorMessage = ex.InnerException.InnerException.Message;
                    }
                };
                return JsonConvert.SerializeObject(new BaseResponse
                {
                    Error = true,
                    ErrorMessage = errorMessage,
                    ResponseType = "error"
                });
            }
        }

        public static void Reset()
        {
            lock (clientLock)
            {
                theClient= null;
            }
        }
        private static HttpClient GetHttpClient()
        {
            lock (clientLock)
            {
                if (theClient == null)
                {
                    theClient = new HttpClient(
                    new HttpClientHandler
                    {
                        ServerCertificateCustomValidationCallback = ValidateCertificate,
                        AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                    })
                    {
                        BaseAddress = GetRemoteHostLocation() //NOTE: This can be an api for a Web Service or an API for a Protocol Handler, because we will append the path before making the call
                    };

                    theClient.DefaultRequestHeaders.Add(APIKEY_KEYNAME, APIKEY_VALUE);
                }
                return theClient;
            }

        }
        private static Uri GetRemoteHostLocation()
        {
            var _remoteHost = SettingsManager.Instance.GetPropertyValue(APPNAME, SETTING_REMOTEHOST) ?? "localhost";
            if (string.IsNullOrEmpty(_remoteHost))
                throw new ArgumentNullException("Missing or undefined value for Remote Host");

            var _remotePort = SettingsManager.Instance.GetPropertyValue(APPNAME, SETTING_REMOTEPORT) ?? "31489";
            if (string.IsNullOrEmpty(_remotePort))
                return new Uri("https://" + _remoteHost + DEFAULT_APPPATH); ///NOTE: Full URI path is used because we could be talking to a Web Service or a Protocol Handler
            else
                return new Uri("https://" + _remoteHost + ":" + _remotePort + DEFAULT_APPPATH); ///NOTE: Full URI path is used because we could be talking to a Web Service or a Protocol Handler

        }
    }
}
