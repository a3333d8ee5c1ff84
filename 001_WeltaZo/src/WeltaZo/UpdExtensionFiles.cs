using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo
{
    /// <summary>
    /// Upg Message Inspector
    /// </summary>
    internal class UPGMessageInspector : IClientMessageInspector
    {
        public delegate void LogMessageDelegate(string message);
        private LogMessageDelegate logger;
        /// <summary>
        /// Every request and reply is handed to the logger as text, so the logger must not be null.
        /// </summary>
        public UPGMessageInspector(LogMessageDelegate logger)
        {
            this.logger = logger;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // WARNING: Do not log any text that contains sensitive information that should never be logged.
            // Credentials, password, account license, etc...
            logger(reply.ToString());            
        }

        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            // WARNING: Do not log any text that contains sensitive information that should never be logged.
            // Credentials, password, account license, etc...
            logger(request.ToString());           
            // No correlation state is needed, because each reply is logged on its own without
            // reference to its request.
            return null;
        }
    }
    /// <summary>
    /// Upg Endpoint Behavior
    /// </summary>
	internal class UPGEndpointBehavior : IEndpointBehavior
	{
        UPGMessageInspector.LogMessageDelegate logger;
        public UPGEndpointBehavior(UPGMessageInspector.LogMessageDelegate logger)
        {
            this.logger = logger;
        }

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            // Only client proxies get the inspector; dispatch, binding and validation steps are
            // left as no-ops.
            behavior.MessageInspectors.Add(new UPGMessageInspector(logger));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher) { }
        public void Validate(ServiceEndpoint serviceEndpoint) { }
    }
}
