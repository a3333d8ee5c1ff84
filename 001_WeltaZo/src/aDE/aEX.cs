/*
 * Talks to the carrier's freight rate and freight ship SOAP services for one account type. The
 * constructor builds security headers from the account's credentials and one HTTPS binding, then
 * creates and opens a rate client and a ship client, each logging its messages. da builds a ship
 * request with aFE, sends it, checks the response and wraps the results in aFd. When asked, da
 * first runs aFc, which sends a rate request and throws if the carrier rejects it. Carrier faults
 * become UpgRuleException or UpgFaultException, and Dispose closes both clients.
 */
namespace aDE
{
    using WeltaZo.Carriers.Upg;
    using System;
    using System.IO;
    using System.Net;
    using System.ServiceModel;
    using System.Text;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    internal class aEX : IDisposable
    {
        private WeltaZo.Carriers.Upg.FreightRate.FreightRatePortTypeClient rateClient;
        private WeltaZo.Carriers.Upg.FreightShip.FreightShipPortTypeClient shipClient;
        private readonly WeltaZo.Carriers.Uhs.Proxy.DALSALORSecurity rateSecurity;
        private readonly WeltaZo.Carriers.Uhs.Proxy.DALSALORSecurity shipSecurity;

        public aEX(WeltaZo.Integration.DataObjects.Management.AccountType accountType)
        {
            // Each service gets its own security header object, built from the same credentials.
            UpgCredentials credentials = new UpgCredentials(accountType);
            this.rateSecurity = new WeltaZo.Carriers.Uhs.Proxy.DALSALORSecurity {
                ServiceAccessToken = new WeltaZo.Carriers.Uhs.Proxy.DALSALORSecurityServiceAccessToken {
                    AccessLicenseNumber = credentials.AccessLicenseNumber
                },
                UsernameToken = new WeltaZo.Carriers.Uhs.Proxy.DALSALORSecurityUsernameToken {
                    Username = credentials.Username,
                    Password = credentials.Password
                }
            };
            this.shipSecurity = new WeltaZo.Carriers.Uhs.Proxy.DALSALORSecurity {
                ServiceAccessToken = new WeltaZo.Carriers.Uhs.Proxy.DALSALORSecurityServiceAccessToken {
                    AccessLicenseNumber = credentials.AccessLicenseNumber
                },
                UsernameToken = new WeltaZo.Carriers.Uhs.Proxy.DALSALORSecurityUsernameToken {
                    Username = credentials.Username,
                    Password = credentials.Password
                }
            };
            // The OR adds TLS 1.2 and 1.3 to the process-wide ServicePointManager protocols while
            // keeping whatever was already enabled, so the setting affects every later HTTP
            // connection in the process.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            // Transport security sends the messages over HTTPS. Credentials travel in the
            // DALSALORSecurity header, so no HTTP client credential is set.
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            // Both size limits are set to int.MaxValue together, because with the default buffered
            // transfer mode WCF requires MaxBufferSize to equal MaxReceivedMessageSize.
            binding.MaxReceivedMessageSize = 0x7fffffffL;
            binding.MaxBufferSize = 0x7fffffff;
            binding.SendTimeout = UpgEndpoints.GetTimeout();
            // The same binding instance serves both clients; only the endpoint addresses and log
            // delegates differ.
            this.rateClient = new WeltaZo.Carriers.Upg.FreightRate.FreightRatePortTypeClient(binding, new EndpointAddress(UpgEndpoints.GetRateEndpoint(accountType)));
            this.rateClient.Endpoint.Behaviors.Add(new MessageLoggingBehavior(new MessageLoggingInspector.LogMessageDelegate(UpgMessageLog.LogRate)));
            // Both clients are opened right away and stay open until Dispose or finalization.
            this.rateClient.Open();
            this.shipClient = new WeltaZo.Carriers.Upg.FreightShip.FreightShipPortTypeClient(binding, new EndpointAddress(UpgEndpoints.GetShipEndpoint(accountType)));
            this.shipClient.Endpoint.Behaviors.Add(new MessageLoggingBehavior(new MessageLoggingInspector.LogMessageDelegate(UpgMessageLog.LogShip)));
            this.shipClient.Open();
        }

        public aFd da(WeltaZo.Core.Shipment shipment)
        {
            // Ships without the rate pre-check.
            return this.da(shipment, false);
        }

        public aFd da(WeltaZo.Core.Shipment shipment, bool doPreshipValidaton)
        {
            if (doPreshipValidaton)
            {
                // The rate check runs first and throws on rejection, so a shipment that fails
                // rating is never sent to the ship service.
                this.aFc(shipment);
            }
            WeltaZo.Carriers.Upg.FreightShip.FreightShipRequest request = new aFE(shipment).aEF();
            try
            {
                WeltaZo.Carriers.Upg.FreightShip.FreightShipResponse response = this.shipClient.ProcessShipment(this.shipSecurity, request);
                if (response == null)
                {
                    throw new UpgNoResponseException();
                }
                // A response with neither a Response header nor ShipmentResults counts as no
                // response at all, while a response with only one of them passes this check.
                if ((response.Response == null) && (response.ShipmentResults == null))
                {
                    throw new UpgNoResponseException();
                }
                // Status code "1" is the only accepted value, and a missing ResponseStatus is not
                // treated as an error.
                if (((response.Response != null) && (response.Response.ResponseStatus != null)) && (response.Response.ResponseStatus.Code != "1"))
                {
                    throw new UpgRuleException(response.Response.ResponseStatus.Description);
                }
                // The result's accessorial lookup is built from ShipmentInfo alone, without the
                // package that aFE used when building the request.
                return new aFd(response.ShipmentResults, new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo));
            }
            catch (FaultException exception)
            {
                // The fault detail is read as an array of ErrorDetail, and each primary error
                // description goes on its own line, so two errors give a two-line message.
                ErrorDetail[] details = exception.CreateMessageFault().GetDetail<ErrorDetail[]>();
                StringBuilder builder = new StringBuilder();
                foreach (ErrorDetail detail in details)
                {
                    builder.AppendLine(detail.PrimaryErrorCode.Description);
                }
                throw new UpgRuleException(builder.ToString());
            }
            catch (SoapException soapException)
            {
                WeltaZo.Carriers.Upg.Errors errors = this.DeserializeErrors(soapException.Detail.InnerXml);
                // The carrier's SOAP error detail is deserialized as the Errors type, and " (DALSALOR)"
                // is appended to the message.
                throw new UpgFaultException(string.Format("{0} (DALSALOR)", errors.ErrorDetail.PrimaryErrorCode.Description));
            }
        }

        public void aFc(WeltaZo.Core.Shipment shipment)
        {
            // The rate request comes from FreightRateRequestBuilder. Its response is discarded,
            // since only its status matters here.
            WeltaZo.Carriers.Upg.FreightRate.FreightRateRequest request = new FreightRateRequestBuilder(shipment).Build();
            try
            {
                WeltaZo.Carriers.Upg.FreightRate.FreightRateResponse response = this.rateClient.ProcessFreightRate(this.rateSecurity, request);
                if (response == null)
                {
                    throw new UpgNoResponseException();
                }
                if (((response.Response != null) && (response.Response.ResponseStatus != null)) && (response.Response.ResponseStatus.Code != "1"))
                {
                    throw new UpgRuleException(response.Response.ResponseStatus.Description);
                }
            }
            catch (FaultException exception)
            {
                ErrorDetail[] details = exception.CreateMessageFault().GetDetail<ErrorDetail[]>();
                StringBuilder builder = new StringBuilder();
                foreach (ErrorDetail detail in details)
                {
                    builder.AppendLine(detail.PrimaryErrorCode.Description);
                }
                throw new UpgRuleException(builder.ToString());
            }
            catch (SoapException soapException)
            {
                // Errors are parsed as in da, but the description is thrown without the "
                // (DALSALOR)" suffix.
                throw new UpgFaultException(this.DeserializeErrors(soapException.Detail.InnerXml).ErrorDetail.PrimaryErrorCode.Description);
            }
        }

        private WeltaZo.Carriers.Upg.Errors DeserializeErrors(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(WeltaZo.Carriers.Upg.Errors));
            // The XML is the inner content of the SOAP fault detail, deserialized directly as the
            // Errors root type.
            return (WeltaZo.Carriers.Upg.Errors) serializer.Deserialize(new StringReader(xml));
        }

        public void Dispose()
        {
            this.Ai(true);
        }

        public void Ai(bool dispose)
        {
            if (dispose)
            {
                try
                {
                    // The empty using blocks only dispose each client, and any exception raised
                    // while closing is swallowed so that disposal itself never throws.
                    using (this.rateClient)
                    {
                    }
                    using (this.shipClient)
                    {
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        ~aEX()
        {
            // The finalizer disposes the clients the same way Dispose does.
            this.Ai(true);
        }
    }
}
