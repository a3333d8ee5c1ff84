using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using WeltaZo.Carriers.Uhs.Proxy;
using WeltaZo.Carriers.Uhs.Proxy.Void;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources.Logging;

namespace aGK
{
    /// <summary>
    /// The credentials the UHS services are called with, from the application settings
    /// (UhsAccessLicense, UhsUsername, UhsPassword; a Test account reads them with the "Test" prefix,
    /// e.g. TestUhsAccessLicense).
    /// </summary>
    internal class UhsEnvironment
    {
        public UhsEnvironment(AccountType transactionMode)
        {
            string prefix = transactionMode == AccountType.Test ? "Test" : string.Empty;
            this.AccessLicence = ConfigurationManager.AppSettings[prefix + "UhsAccessLicense"];
            this.Username = ConfigurationManager.AppSettings[prefix + "UhsUsername"];
            this.Password = ConfigurationManager.AppSettings[prefix + "UhsPassword"];
        }

        public string AccessLicence { get; private set; }

        public string Username { get; private set; }

        public string Password { get; private set; }
    }

    /// <summary>
    /// Adds the message logging inspector (DalsalorConnector.WebMethodWrapper) to a UHS client.
    /// </summary>
    internal class CustomInspectorBehavior : IEndpointBehavior
    {
        private readonly DalsalorConnector.WebMethodWrapper.LogMessageDelegate logger;

        public CustomInspectorBehavior(DalsalorConnector.WebMethodWrapper.LogMessageDelegate logger)
        {
            this.logger = logger;
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(new DalsalorConnector.WebMethodWrapper(this.logger));
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

        public void Validate(ServiceEndpoint endpoint) { }
    }

    /// <summary>
    /// Hands the headers of each outgoing request of a UHS service (Rate, Ship or Void) to the
    /// transaction log.
    /// </summary>
    internal class OutgoingSoapHeaderBehavior : IEndpointBehavior, IClientMessageInspector
    {
        private readonly string service;

        private readonly Action<string, string> log;

        public OutgoingSoapHeaderBehavior(string service, Action<string, string> log)
        {
            this.service = service;
            this.log = log;
        }

        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel)
        {
            this.log(this.service, request.Headers.Action + " " + request.Headers.Count + " headers");
            return null;
        }

        public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(this);
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

        public void Validate(ServiceEndpoint endpoint) { }
    }

    /// <summary>
    /// The UHS transaction logs, written when the UhsLogTransactions setting is true.
    /// </summary>
    internal static class Logging
    {
        public static void TransactionLogEntry(string message)
        {
            LogHelper.LogTransaction("Rate", message);
        }

        public static void ShipTransactionLogEntry(string message)
        {
            LogHelper.LogTransaction("Ship", message);
        }

        public static void VoidTransactionLogEntry(string message)
        {
            LogHelper.LogTransaction("Void", message);
        }
    }

    internal static class LogHelper
    {
        public static void LogTransaction(string service, string message)
        {
            bool enabled;
            if (bool.TryParse(ConfigurationManager.AppSettings["UhsLogTransactions"], out enabled) && enabled)
            {
                new SimpleLogging().Log("UHS " + service + ": " + message);
            }
        }
    }

    /// <summary>
    /// Voids a UHS shipment by its shipment identification number (the master tracking number).
    /// </summary>
    internal class DalsalorVoidClient : IDisposable
    {
        private readonly VoidPortTypeClient client;

        private readonly DALSALORSecurity security;

        public DalsalorVoidClient(UhsAccountProperties uhsAccountProperties)
        {
            UhsEnvironment uhsEnv = new UhsEnvironment(uhsAccountProperties.TransactionMode);
            this.security = new DALSALORSecurity
            {
                ServiceAccessToken = new DALSALORSecurityServiceAccessToken { AccessLicenseNumber = uhsEnv.AccessLicence },
                UsernameToken = new DALSALORSecurityUsernameToken { Username = uhsEnv.Username, Password = uhsEnv.Password }
            };
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            binding.SendTimeout = DalsalorConnector.WorkflowHelper.GetServiceTimeout();
            this.client = new VoidPortTypeClient(binding, new EndpointAddress(DalsalorConnector.WorkflowHelper.GetVoidUrl(uhsAccountProperties.TransactionMode)));
            this.client.Endpoint.Behaviors.Add(new CustomInspectorBehavior(new DalsalorConnector.WebMethodWrapper.LogMessageDelegate(Logging.VoidTransactionLogEntry)));
        }

        public void Void(string shipmentIdentificationNumber)
        {
            VoidShipmentResponse response;
            try
            {
                response = this.client.ProcessVoid(this.security, new VoidShipmentRequest
                {
                    Request = new RequestType { RequestOption = new string[] { "1" } },
                    VoidShipment = new VoidShipmentType { ShipmentIdentificationNumber = shipmentIdentificationNumber }
                });
            }
            catch (FaultException fault)
            {
                var message = new System.Text.StringBuilder();
                foreach (var detail in fault.CreateMessageFault().GetDetail<WeltaZo.Carriers.Uhs.Proxy.ErrorDetail[]>())
                {
                    message.AppendLine(detail.PrimaryErrorCode.Description);
                }
                throw new UhsRequestException(message.ToString());
            }
            if (response == null || response.Response == null)
            {
                throw new UhsRequestFailedException();
            }
            if (response.Response.ResponseStatus != null && response.Response.ResponseStatus.Code != "1")
            {
                throw new UhsRequestException(response.Response.ResponseStatus.Description);
            }
        }

        public void Dispose()
        {
            if (this.client.State == CommunicationState.Faulted)
            {
                this.client.Abort();
            }
            else if (this.client.State == CommunicationState.Opened)
            {
                this.client.Close();
            }
        }
    }
}
