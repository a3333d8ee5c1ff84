/*
 * Obtains an OAuth2 bearer token for the carrier API using the resource-owner password grant, and
 * defines the data contract for the token response. GetToken posts the user name and password as a
 * form body to Config.TokenEndpoint and authenticates the client with HTTP Basic. It returns only
 * access_token: the refresh token, scope and expiry are parsed but not returned. The returned
 * string is the token that RestClient sends on every call.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using WeltaZo.Carriers.Xpo.Proxy;

namespace WeltaZo.Carriers.Xpo.Proxy
{
    /// <summary>
    /// Member names match the JSON keys of the token response, and expires_in is read as a string.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    internal class AccessTokenResponse
    {
        [System.Runtime.Serialization.DataMember]
        public string access_token { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string refresh_token { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string scope { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string token_type { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string expires_in { get; set; }
    }
}

namespace WM
{
    internal class Auth
    {
        private readonly Uri _uri;
        private readonly string _clientKey;
        private readonly string _clientSecret;
        private readonly string _userName;
        private readonly string _password;
        private readonly string _encodedKey;

        /// <summary>
        /// Copies the settings once, so later changes to the Config object do not affect this
        /// instance. A malformed TokenEndpoint makes the Uri constructor throw here.
        /// </summary>
        public Auth(Config config)
        {
            _uri = new Uri(config.TokenEndpoint);
            _clientKey = config.ClientKey;
            _clientSecret = config.ClientSecret;
            _userName = config.UserName;
            _password = config.Password;
            _encodedKey = config.EncodedKey;
        }

        public string GetToken()
        {
            var usableKey = _encodedKey;

            // A preset EncodedKey is sent as-is. Otherwise, the Basic credential is built as
            // base64 of "key:secret" in UTF-8; for example, key abc and secret xyz give base64 of
            // "abc:xyz".
            if(string.IsNullOrWhiteSpace(usableKey))
            {
                usableKey = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{_clientKey}:{_clientSecret}"));
            }
            
            var request = WebRequest.Create(_uri);
            request.ContentType = "application/x-www-form-urlencoded";
            request.Method = "POST";
            request.Headers.Add("Authorization", "Basic " + usableKey);

            // UrlEncode keeps the form body ASCII-only, which the ASCII encoding below relies on.
            // ContentLength is set from those encoded bytes.
            var body = $"grant_type=password&username={WebUtility.UrlEncode(_userName)}&password={WebUtility.UrlEncode(_password)}";
            var bodyBytes = Encoding.ASCII.GetBytes(body);
            request.ContentLength = bodyBytes.Length;

            using (var stream = request.GetRequestStream())
                stream.Write(bodyBytes, 0, bodyBytes.Length);

            try
            {
                using (var webResponse = request.GetResponse())
                {
                    var token = (AccessTokenResponse)new DataContractJsonSerializer(typeof(AccessTokenResponse)).ReadObject(webResponse.GetResponseStream());
                    return token.access_token;
                }
            }
            catch(WebException e)
            {
                // Only WebException is converted into a plain Exception, with the HTTP status when
                // a response exists. Other failures, such as an unreadable token body, propagate
                // unchanged.
                var resp = e.Response as HttpWebResponse;
                
                if(resp != null )
                {
                    throw new Exception($"Authentication failed. Server error (HTTP {resp.StatusCode}: {resp.StatusDescription}).");
                }

                throw new Exception($"Authentication failed. Server error (HTTP WebException: {e.Message}).");
            }
        }
    }
}
