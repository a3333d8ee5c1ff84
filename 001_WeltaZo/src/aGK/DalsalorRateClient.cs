namespace aGK
{
    using System;
    using WeltaZo.Carriers.Uhs.Proxy;
    using WeltaZo.Carriers.Uhs.Proxy.Rate;
    using System.ServiceModel;
    using WeltaZo.Integration.DataObjects.Rating;
    using WeltaZo.Integration.DataObjects.Management;
    using System.Linq;
    using System.Web.Services.Protocols;
    using System.Text;

    /// <summary>
    /// This is the client for requesting rates from DALSALOR.
    /// </summary>
    internal class DalsalorRateClient : IDisposable
    {
        /// <summary>
        /// Created and opened in the constructor and closed only through Dispose, so one instance
        /// serves many rate requests over the same channel.
        /// </summary>
        private WeltaZo.Carriers.Uhs.Proxy.Rate.RatePortTypeClient iRateServiceClient;
        private readonly DALSALORSecurity dalsalorSecurity;
        private bool disposed;
        protected UhsAccountProperties uhsAccountProperties;
        
        /// <summary>
        /// Generates a new instance of DalsalorRateClient.
        /// </summary>
        public DalsalorRateClient(UhsAccountProperties uhsAccountProperties)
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
            // Transport security with no client credential: the carrier authenticates through the
            // DALSALORSecurity SOAP header, not at the HTTP layer.
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            binding.MaxReceivedMessageSize = Int32.MaxValue; //this is to prevent the error 'the maximum message size quota for incoming messages (65536) has been exceeded'
            binding.MaxBufferSize = Int32.MaxValue;
            // SendTimeout bounds the whole call, so a slow carrier response surfaces as a timeout
            // exception rather than a hang.
            binding.SendTimeout = DalsalorConnector.WorkflowHelper.GetServiceTimeout();
            // The endpoint follows the account's transaction mode, matching the environment
            // credentials read above.
            this.iRateServiceClient = new WeltaZo.Carriers.Uhs.Proxy.Rate.RatePortTypeClient(binding, new EndpointAddress(DalsalorConnector.WorkflowHelper.GetRateUrl(uhsAccountProperties.TransactionMode)));
            // The inspector logs raw messages and the header behavior logs the outgoing header;
            // both must be added before Open, since the channel's behaviors are fixed once opened.
            this.iRateServiceClient.Endpoint.Behaviors.Add(new CustomInspectorBehavior(new DalsalorConnector.WebMethodWrapper.LogMessageDelegate(Logging.TransactionLogEntry)));
            this.iRateServiceClient.Endpoint.Behaviors.Add(new OutgoingSoapHeaderBehavior("Rate", LogHelper.LogTransaction));
            this.iRateServiceClient.Open();
        }

        /// <summary>
        /// This is the method that will request the rates from DALSALOR.
        /// It handles some standard exceptions that may be thrown
        /// during the rate request and will handle them appropriately.
        /// </summary>
        /// <param name="packageRateInformation">the package information to rate</param>
        /// <returns>returns a parsed rate response</returns>
        public DalsalorRateResult RequestRate(UhsPackageRateInformation packageRateInformation)
        {
            // Build failures in DalsalorRateRequest are not caught here and reach the caller unwrapped;
            // only the carrier fault types below are translated.
            try
            {
                WeltaZo.Carriers.Uhs.Proxy.Rate.RateRequest rateRequest = new DalsalorRateRequest(packageRateInformation).GetRateRequest();

                //request the information from DALSALOR
                WeltaZo.Carriers.Uhs.Proxy.Rate.RateResponse rateResponse = this.iRateServiceClient.ProcessRate(this.dalsalorSecurity, rateRequest);

                //if there is not any returned rate, let the called know
                if (rateResponse == null)
                {
                    throw new UhsRequestFailedException();
                }

                //if we are missing all relevant data, let the called know
                if (rateResponse.Response == null && rateResponse.RatedShipment == null)
                {
                    // A response with neither a status nor a rated shipment cannot be parsed, so
                    // it counts the same as no response.
                    throw new UhsRequestFailedException();
                }
                //if the DALSALOR returned an error code, let the called know
                if (rateResponse.Response != null && rateResponse.Response.ResponseStatus != null && rateResponse.Response.ResponseStatus.Code != "1")
                {
                    throw new UhsRequestException(rateResponse.Response.ResponseStatus.Description);
                }

                // The request is passed along so the result keeps what was actually sent with the
                // charges it produced.
                return new DalsalorRateResult(rateResponse.RatedShipment, packageRateInformation, rateRequest);

            }
            catch (FaultException soapEx)
            {
                // A WCF fault is expected to carry an array of carrier error details; every
                // primary description goes into one message, one per line.
                WeltaZo.Carriers.Uhs.Proxy.ErrorDetail[] details = soapEx.CreateMessageFault().GetDetail<WeltaZo.Carriers.Uhs.Proxy.ErrorDetail[]>();
                StringBuilder msg = new StringBuilder();
                foreach(WeltaZo.Carriers.Uhs.Proxy.ErrorDetail detail in details)
                {
                    msg.AppendLine(detail.PrimaryErrorCode.Description);
                }
                throw new UhsRequestException(msg.ToString());
            }
            catch (SoapException soapEx)
            {
                // An ASMX fault carries its detail as raw XML, read here as an Errors document;
                // only the primary error description reaches the message.
                Errors err = this.DeserializeSoapXML(soapEx.Detail.InnerXml);
                throw new UhsFaultException(string.Format("{0} (DALSALOR)", err.ErrorDetail.PrimaryErrorCode.Description));
            }
        }

        /// <summary>
        /// A new serializer per call; it runs only on the fault path.
        /// </summary>
        private Errors DeserializeSoapXML(string xml)
        {
            System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(typeof(Errors));
            return (Errors)reader.Deserialize(new System.IO.StringReader(xml));
        }

        #region Disposable Implementation Code

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Safe to call more than once; the flag makes later calls do nothing.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // An empty using block is a compact way to call Dispose on the client, skipped
                    // when the field is null.
                    using (this.iRateServiceClient)
                    { }
                }
            }

            this.disposed = true;
        }

        /// <summary>
        /// The finalizer passes false so it never touches the managed client, which may already
        /// have been finalized.
        /// </summary>
        ~DalsalorRateClient()
        {
            this.Dispose(false);
        }

        #endregion
    }
}
