/*
 * Sends FSD requests over HTTP. serviceability, rate, ship and cancel each take a URL from the
 * Utilities field, serialize any request object to JSON, and pass both to InvokeWebService. That
 * method posts them with the X-Api-Key header and turns the reply into an FsdResponse<T>. The API
 * key is read once in the constructor and reused by every call on the instance. URLs, bodies sent
 * and bodies received are logged through FsdLogger.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System;
    using System.Net;
    using System.IO;
    using WeltaZo.Utility;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;

    internal class FsdWebServiceLayer
    {
        private readonly Utilities Uri;
        private readonly string ApiKey;

        public FsdWebServiceLayer()
        {
            ApiKey = ApiKeyConfiguration.Value;
            Uri = new Utilities();
        }

        /// <summary>
        /// No JSON is passed, so this posts without writing a body and the zip codes travel only in
        /// the URL.
        /// </summary>
        public FsdResponse<FsdServiceAvailabilityResponse> serviceability(string pickUpZipCode, string dropOffZipCode)
        {
            return InvokeWebService<FsdServiceAvailabilityResponse>(Uri.GetAvailabilityUrl(pickUpZipCode, dropOffZipCode));
        }

        public FsdResponse<FsdRateResponse> rate(FsdRateRequest request)
        {
            string jsonData = Helpers.Serialize<FsdRateRequest>(request);
            return InvokeWebService<FsdRateResponse>(Uri.RatingUrl, jsonData);
        }

        public FsdResponse<FsdShipResponse> ship(FsdShipRequest request)
        {
            string jsonData = Helpers.Serialize<FsdShipRequest>(request);
            return InvokeWebService<FsdShipResponse>(Uri.ShipmentUrl, jsonData);
        }

        /// <summary>
        /// The tracking number selects the shipment through the cancel URL, while the serialized
        /// request carries only the account and vendor.
        /// </summary>
        public FsdResponse<FsdCancelShipmentResponse> cancel(FsdCancelShipmentRequest request, string trackingNumber)
        {
            string jsonData = Helpers.Serialize<FsdCancelShipmentRequest>(request);
            return InvokeWebService<FsdCancelShipmentResponse>(Uri.GetCancelUrl(trackingNumber), jsonData);
        }

        /// <summary>
        /// Possible exits: a body that parses as T returns it with the HTTP response. A
        /// WebException body that parses as FsdErrorResponse returns its code, desc and category. A
        /// WebException with no response returns its message. An error body on a success status
        /// throws an Exception carrying desc.
        /// </summary>
        protected FsdResponse<T> InvokeWebService<T>(string endpointRequest, string jsonData = null)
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

            Shipping.Common.FsdLogger.Log(endpointRequest);

            #endregion

            // The body must be written and its stream closed before GetResponse, and disposing the
            // writer closes the request stream. A null or empty jsonData skips this, as for
            // serviceability.
            if (!string.IsNullOrEmpty(jsonData))
            {
                #region Request Logging
                Shipping.Common.FsdLogger.Log(jsonData);
                #endregion

                using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(jsonData);
                }
            }

            // GetResponse throws WebException for error status codes, so only success responses
            // reach the using block. The exceptions thrown inside it are not WebException and
            // propagate to the caller.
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
                            Shipping.Common.FsdLogger.Log(jsonResponse);
                            #endregion

                            WeltaZo.Core.Conversions.Json.JsonResponse jsonResponseDeserializer = new WeltaZo.Core.Conversions.Json.JsonResponse(jsonResponse);

                            // The success type is tried first, then FsdErrorResponse. A body
                            // matching neither throws, with the deserializer's last exception as
                            // the inner exception.
                            if (jsonResponseDeserializer.Get<T>())
                            {
                                T result = jsonResponseDeserializer.As<T>();

                                return new FsdResponse<T>(response, result);
                            }
                            else if (jsonResponseDeserializer.Get<FsdErrorResponse>())
                            {
                                FsdErrorResponse errorResponse = jsonResponseDeserializer.As<FsdErrorResponse>();

                                throw new Exception(errorResponse.desc);
                            }
                            else
                            {
                                throw new Exception("Unable to deserialize response", jsonResponseDeserializer.LastEx);
                            }
                        }

                    }
                }//using
            }
            catch (WebException ex)
            {
                // A WebException without a response, such as a failed connection or a timeout, has
                // no body, so only its message is returned.
                if (ex.Response != null)
                {
                    using (StreamReader streamReader = new StreamReader(ex.Response.GetResponseStream()))
                    {
                        string jsonResponse = streamReader.ReadToEnd();

                        #region Response Logging
                        Shipping.Common.FsdLogger.Log(jsonResponse);
                        #endregion

                        WeltaZo.Core.Conversions.Json.JsonResponse jsonResponseDeserializer = new WeltaZo.Core.Conversions.Json.JsonResponse(jsonResponse);

                        // If the error body does not parse as FsdErrorResponse, nothing is
                        // returned here and control continues past the catch to the final return.
                        if (jsonResponseDeserializer.Get<FsdErrorResponse>())
                        {
                            FsdErrorResponse error = jsonResponseDeserializer.As<FsdErrorResponse>();

                            return new FsdResponse<T>((HttpWebResponse)ex.Response)
                            {
                                ErrorCode = error.code,
                                ErrorDescription = error.desc,
                                ErrorCategory = error.category
                            };
                        }
                    }
                }
                else
                {
                    return new FsdResponse<T>(ex.Message);
                }
            }

            // Activator.CreateInstance<T> needs a public parameterless constructor on T; the
            // result carries no HTTP response.
            return new FsdResponse<T>(null, Activator.CreateInstance<T>()); //Programmer/Business Error
        }
    }
}
