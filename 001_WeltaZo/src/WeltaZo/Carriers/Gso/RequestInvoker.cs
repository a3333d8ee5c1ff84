using RuntimeMapper.Resources.CarrierSourceCode.GSO;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Carriers.Gso.Exceptions;
#endif
using System;
using System.IO;
using System.Net;
using System.Text;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Carriers.Gso.Requests;
using WeltaZo.Carriers.Gso.Responses;

namespace WeltaZo.Carriers.Gso
{
    /// <summary>
    /// Sends JSON requests to the carrier's REST endpoints, with the token from the authenticator
    /// in a header on each call.
    /// </summary>
    internal class RequestInvoker
    {
        private GsoTokenProvider authenticator;

        public RequestInvoker(Account account)
        {
            this.authenticator = new GsoTokenProvider(account);
        }

        public GsoShipResponse Ship(GsoShipRequest request)
        {
            var reqString = Serializer.Serialize(request);
            return this.Invoke<GsoShipResponse>("https://api.gso.com/Rest/v1/Shipment", reqString);
        }

        public GsoDeleteResponse Delete(GsoDeleteRequest request)
        {
            var reqString = Serializer.Serialize(request);
            return this.Invoke<GsoDeleteResponse>("https://api.gso.com/Rest/v1/Shipment", reqString, "DELETE");
        }

        public GsoRatesAndTransitResponse GetRatesAndTransitTimes(GsoRatesAndTransitRequest request)
        {
            var reqString = Serializer.Serialize(request);
            return this.Invoke<GsoRatesAndTransitResponse>("https://api.gso.com/Rest/v1/RatesAndTransitTimes", reqString);
        }

        public GsoTrackingResponse Track(GsoTrackingRequest request)
        {
            var reqString = Serializer.Serialize(request);
            return this.Invoke<GsoTrackingResponse>("https://api.gso.com/Rest/v1/TrackShipment", reqString, "GET");
        }
        /// <summary>
        /// Every call without an explicit verb goes out as POST, which covers Ship and
        /// GetRatesAndTransitTimes.
        /// </summary>
        protected T Invoke<T>(string endpoint, string json)
        {
            return Invoke<T>(endpoint, json, "POST");
        }

        protected T Invoke<T>(string endpoint, string json, string webMethod)
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(endpoint);

            httpWebRequest.Method = webMethod;
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Headers["Token"] = authenticator.Token.Token;
            // ContentLength is the UTF-8 byte count, not the character count, so non-ASCII text in
            // the body still matches the stream written below.
            httpWebRequest.ContentLength = (long)Encoding.UTF8.GetByteCount(json);
            // The OR adds TLS 1.2 to whatever protocols the process already allows, without
            // removing any.
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            new WeltaZo.Integration.Resources.Logging.SimpleLogging().Log(endpoint);
            new WeltaZo.Integration.Resources.Logging.SimpleLogging().Log(json);

            try
            {
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(json);
                    streamWriter.Flush();
                }

                using (var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    if (httpResponse != null)
                    {
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            var respString = streamReader.ReadToEnd();
                            new WeltaZo.Integration.Resources.Logging.SimpleLogging().Log(respString);
                            // A body that does not parse as T falls through to the default
                            // instance at the end instead of throwing.
                            var result = new Helpers.JsonDeserializer(respString);
                            if (result.TryDeserializeInto<T>())
                                return result.DeserializeInto<T>();
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                // Error statuses still often carry a JSON body, so it is read and parsed like a
                // normal response unless the status is one of the three handled below.
                if (ex.Response != null)
                {
                    using (var streamReader = new StreamReader(ex.Response.GetResponseStream()))
                    {
                        var respString = streamReader.ReadToEnd();
                        new WeltaZo.Integration.Resources.Logging.SimpleLogging().Log(respString);
                        using (var httpResponse = (HttpWebResponse)ex.Response)
                        {
                            // These three statuses throw bZs and never return a parsed body.
                            if (httpResponse.StatusCode == HttpStatusCode.InternalServerError)
                            {
                                throw new GsoWebServiceRuleException("Internal Server Error");
                            }
                            else if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                throw new GsoWebServiceRuleException("Unauthorized");
                            }
                            else if (httpResponse.StatusCode == HttpStatusCode.RequestTimeout)
                            {
                                throw new GsoWebServiceRuleException("Request Timeout");
                            }
                        }
                        var result = new Helpers.JsonDeserializer(respString);
                        if (result.TryDeserializeInto<T>())
                            return result.DeserializeInto<T>();
                    }
                }
            }
            // Reached when no response parsed as T, or on a WebException with no response; callers
            // get an empty T, never null.
            return Activator.CreateInstance<T>();
        }
    }
}
