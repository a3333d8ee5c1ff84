namespace WeltaZo.Carriers.Fsd
{
    using System;
    using System.Net;
    using System.IO;
    using WeltaZo.Utility;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// Thin HTTP client for the FSD REST API. Every call is a JSON POST carrying the configured API
    /// key.
    /// </summary>
    internal class FsdWebServiceLayer
    {
        private readonly FsdRestUris Uri;
        private readonly string ApiKey;

        /// <summary>
        /// Reads the key at construction, so a missing setting makes construction throw before any
        /// request.
        /// </summary>
        public FsdWebServiceLayer()
        {
            ApiKey = ApiKeyConfiguration.Value;
            Uri = new FsdRestUris();
        }

        public FsdResponseHandler<FsdServiceAvailabilityResponse> serviceability(string pickUpZipCode, string dropOffZipCode)
        {
            return InvokeWebService<FsdServiceAvailabilityResponse>(Uri.serviceability(pickUpZipCode, dropOffZipCode));
        }

        public FsdResponseHandler<FsdRateResponse> rate(FsdRateRequest request)
        {
            string jsonData = Serializer.Serialize<FsdRateRequest>(request);
            return InvokeWebService<FsdRateResponse>(Uri.rateUri, jsonData);
        }

        public FsdResponseHandler<FsdShipResponse> ship(FsdShipRequest request)
        {
            string jsonData = Serializer.Serialize<FsdShipRequest>(request);
            return InvokeWebService<FsdShipResponse>(Uri.shipUri, jsonData);
        }

        /// <summary>
        /// The tracking number goes into the URI. The body carries the account and vendor.
        /// </summary>
        public FsdResponseHandler<FsdCancelShipmentResponse> cancel(FsdCancelShipmentRequest request, string trackingNumber)
        {
            string jsonData = Serializer.Serialize<FsdCancelShipmentRequest>(request);
            return InvokeWebService<FsdCancelShipmentResponse>(Uri.cancelUri(trackingNumber), jsonData);
        }

        /// <summary>
        /// Returns a handler for API-level errors. Transport failures with no response become a
        /// message-only handler. Other exceptions propagate.
        /// </summary>
        protected FsdResponseHandler<T> InvokeWebService<T>(string endpointRequest, string jsonData = null)
        {
            // HttpWebRequest only allows one request/response per instance.

            // Enable TLS 1.1, 1.2 and 1.3.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(endpointRequest);

            // Header
            request.Headers.Add("X-Api-Key", ApiKey);

            // Method
            request.Method = "POST";

            // Content Type
            request.ContentType = "application/json";

            #region Request Logging

            IntegrationMessageInformation.AddMessageInformation(endpointRequest);

            #endregion

            // With no body, the POST is sent with no request stream, as for serviceability.
            if (!string.IsNullOrEmpty(jsonData))
            {
                #region Request Logging
                IntegrationMessageInformation.AddMessageInformation(jsonData);
                #endregion

                using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(jsonData);
                }
            }

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (response != null)
                    {
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        {
                            string jsonResponse = streamReader.ReadToEnd();

                            #region Response Logging
                            IntegrationMessageInformation.AddMessageInformation(jsonResponse);
                            #endregion

                            JsonResponseDeserializer jsonResponseDeserializer = new JsonResponseDeserializer(jsonResponse);

                            // The success type is tried first. A response that fits both T and the
                            // error shape is treated as success.
                            if (jsonResponseDeserializer.TryDeserialize<T>())
                            {
                                T result = jsonResponseDeserializer.Deserialize<T>();

                                return new FsdResponseHandler<T>(response, result);
                            }
                            else if (jsonResponseDeserializer.TryDeserialize<FsdErrorResponse>())
                            {
                                FsdErrorResponse errorResponse = jsonResponseDeserializer.Deserialize<FsdErrorResponse>();

                                // This is thrown inside the try and is not a WebException, so it
                                // escapes to the caller rather than becoming a handler.
                                throw new Exception(errorResponse.desc);
                            }
                            else
                            {
                                throw new Exception("Unable to deserialize response", jsonResponseDeserializer.DeserializationException);
                            }
                        }

                    }
                }//using
            }
            catch (WebException ex)
            {
                // Error statuses arrive here. The body is read to extract the API's code,
                // description and category.
                if (ex.Response != null)
                {
                    using (StreamReader streamReader = new StreamReader(ex.Response.GetResponseStream()))
                    {
                        string jsonResponse = streamReader.ReadToEnd();

                        #region Response Logging
                        IntegrationMessageInformation.AddMessageInformation(jsonResponse);
                        #endregion

                        JsonResponseDeserializer jsonResponseDeserializer = new JsonResponseDeserializer(jsonResponse);

                        if (jsonResponseDeserializer.TryDeserialize<FsdErrorResponse>())
                        {
                            FsdErrorResponse error = jsonResponseDeserializer.Deserialize<FsdErrorResponse>();

                            return new FsdResponseHandler<T>((HttpWebResponse)ex.Response)
                            {
                                responseCode = error.code,
                                responseDescription = error.desc,
                                responseCategory = error.category
                            };
                        }
                    }
                }
                else
                {
                    return new FsdResponseHandler<T>(ex.Message);
                }
            }

            // Reached when an error body does not deserialize as FsdErrorResponse. It returns a
            // default T with no response.
            return new FsdResponseHandler<T>(null, Activator.CreateInstance<T>()); //Programmer/Business Error
        }
    }
}
