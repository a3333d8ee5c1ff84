namespace aGK
{
    using System;
    using WeltaZo.Carriers.Uhs.Proxy;
    using WeltaZo.Carriers.Uhs.Proxy.Ship;
    using System.ServiceModel;
    using WeltaZo.Integration.DataObjects.Management;
    using System.Web.Services.Protocols;
    using System.Text;

    /// <summary>
    /// This is the client for shipping a package with DALSALOR.
    /// </summary>
    internal class DalsalorShipClient : IDisposable
    {
        /// <summary>
        /// Set up like the rate client, but the endpoint comes from GetShipEndpoint and messages go
        /// to the ship transaction log.
        /// </summary>
        private WeltaZo.Carriers.Uhs.Proxy.Ship.ShipPortTypeClient iShipServiceClient;
        private readonly DALSALORSecurity dalsalorSecurity;
        private bool disposed;
        protected UhsAccountProperties uhsAccountProperties;

        /// <summary>
        /// Generates a new instance of DALSALORShipClient.
        /// </summary>
        public DalsalorShipClient(UhsAccountProperties uhsAccountProperties)
        {
            UhsEnvironment uhsEnv = new UhsEnvironment(uhsAccountProperties.TransactionMode);
            this.uhsAccountProperties = uhsAccountProperties;
            //configure the security information for the request
            this.dalsalorSecurity = new DALSALORSecurity
            {
                ServiceAccessToken = new DALSALORSecurityServiceAccessToken
                {
                    AccessLicenseNumber = uhsEnv.AccessLicence
                },
                UsernameToken = new DALSALORSecurityUsernameToken
                {
                    Username = uhsEnv.Username,
                    Password = uhsEnv.Password
                }
            };

            //create and configure the webservice call
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            // Authentication travels in the DALSALORSecurity header, not in HTTP credentials.
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            binding.MaxReceivedMessageSize = Int32.MaxValue; //this is to prevent the error 'the maximum message size quota for incoming messages (65536) has been exceeded'
            binding.MaxBufferSize = Int32.MaxValue;
            // SendTimeout bounds the whole shipment call.
            binding.SendTimeout = DalsalorConnector.WorkflowHelper.GetServiceTimeout();
            this.iShipServiceClient = new WeltaZo.Carriers.Uhs.Proxy.Ship.ShipPortTypeClient(binding, new EndpointAddress(DalsalorConnector.WorkflowHelper.GetShipUrl(uhsAccountProperties.TransactionMode)));
            this.iShipServiceClient.Endpoint.Behaviors.Add(new CustomInspectorBehavior(new DalsalorConnector.WebMethodWrapper.LogMessageDelegate(Logging.ShipTransactionLogEntry)));
            // Behaviors must be added before Open.
            this.iShipServiceClient.Endpoint.Behaviors.Add(new OutgoingSoapHeaderBehavior("Ship", LogHelper.LogTransaction));
            this.iShipServiceClient.Open();
        }

        /// <summary>
        /// Performs a shipment creation with DALSALOR
        /// </summary>
        /// <param name="shipment">A shipment to submit to DALSALOR</param>
        /// <returns>An object that contains shipment creation confirmation data in repose from DALSALOR</returns>
        public DalsalorShipResult Ship(WeltaZo.Core.Shipment shipment)
        {
            // Building the request sits outside the try, so its errors reach the caller unwrapped.
            UhsShipRequestBuilder confirmRequest = new UhsShipRequestBuilder(shipment);
            // The context holds both the SOAP shipment and the package identifiers that
            // DalsalorShipResult pairs with results by index.
            UhsShipRequestResult context = confirmRequest.Build();  
            
            try
            {
                //request the information from DALSALOR
                WeltaZo.Carriers.Uhs.Proxy.Ship.ShipmentResponse shipmentResponse = this.iShipServiceClient.ProcessShipment(this.dalsalorSecurity, context.Request);

                //if there is not any returned shipment, let the called know
                if (shipmentResponse == null)
                {
                    throw new UhsRequestFailedException();
                }

                //if we are missing all relevant data, let the called know
                if (shipmentResponse.Response == null && shipmentResponse.ShipmentResults == null)
                {
                    // A response with no status and no results counts as no response.
                    throw new UhsRequestFailedException();
                }
                //if the DALSALOR returned an error code, let the called know
                if (shipmentResponse.Response != null && shipmentResponse.Response.ResponseStatus != null && shipmentResponse.Response.ResponseStatus.Code != "1")
                {
                    throw new UhsRequestException(shipmentResponse.Response.ResponseStatus.Description);
                }

                return new DalsalorShipResult(shipmentResponse.ShipmentResults, shipment.ShipmentInfo, context);

            }
            catch (FaultException soapEx)
            {
                // Every primary error description is joined, one per line, into a single request
                // exception.
                WeltaZo.Carriers.Uhs.Proxy.ErrorDetail[] details = soapEx.CreateMessageFault().GetDetail<WeltaZo.Carriers.Uhs.Proxy.ErrorDetail[]>();
                StringBuilder msg = new StringBuilder();
                foreach (WeltaZo.Carriers.Uhs.Proxy.ErrorDetail detail in details)
                {
                    msg.AppendLine(detail.PrimaryErrorCode.Description);
                }
                throw new UhsRequestException(msg.ToString());
            }
            catch (SoapException soapEx)
            {
                // The ASMX fault detail is read as an Errors XML document and its primary
                // description is wrapped as a fault exception.
                Errors err = this.DeserializeSoapXML(soapEx.Detail.InnerXml);
                throw new UhsFaultException(string.Format("{0} (DALSALOR)",err.ErrorDetail.PrimaryErrorCode.Description));
            }
        }

        private Errors DeserializeSoapXML(string xml)
        {
            System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(typeof(Errors));
            return (Errors)reader.Deserialize(new System.IO.StringReader(xml));
        }

        #region IDisposable Implementation

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Safe to call more than once; the empty using block disposes the client only when called
        /// from Dispose.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    using (this.iShipServiceClient)
                    { }
                }
            }

            this.disposed = true;
        }

        /// <summary>
        /// The finalizer passes false so it does not touch the managed client.
        /// </summary>
        ~DalsalorShipClient()
        {
            this.Dispose(false);
        }

        #endregion
    }
}
