/*
 * Provides two WCF endpoint behaviours that add client message inspectors to a client runtime,
 * leaving binding parameters, dispatch and validation untouched. MessageLoggingBehavior adds a
 * MessageLoggingInspector, which passes each outgoing request and incoming reply as text to a
 * caller-supplied delegate after FwsApiLog.MaskCredentials has replaced the contents of Key and
 * Password elements. MessageInspectorBehavior adds whatever inspector it was given.
 */
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;

namespace cwp
{
    internal class MessageLoggingBehavior : IEndpointBehavior
    {
        private readonly MessageLoggingInspector.LogMessageDelegate logger;

        public MessageLoggingBehavior(MessageLoggingInspector.LogMessageDelegate logger)
        {
            this.logger = logger;
        }

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            // Every application of the behaviour adds a new inspector, and all of them share the
            // one delegate.
            behavior.MessageInspectors.Add(new MessageLoggingInspector(this.logger));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint serviceEndpoint)
        {
        }
    }


    internal class MessageLoggingInspector : IClientMessageInspector
    {
        private readonly LogMessageDelegate logger;

        public MessageLoggingInspector(LogMessageDelegate logger)
        {
            this.logger = logger;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // The constructor does not check the delegate, so a null logger only fails here and in
            // BeforeSendRequest, with NullReferenceException.
            this.logger(FwsApiLog.MaskCredentials(reply.ToString()));
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            this.logger(FwsApiLog.MaskCredentials(request.ToString()));
            // Returning null gives AfterReceiveReply no correlation state, and it uses none.
            return null;
        }

        public delegate void LogMessageDelegate(string message);
    }

    internal class MessageInspectorBehavior : IEndpointBehavior
    {
        private readonly IClientMessageInspector inspector;

        public MessageInspectorBehavior(IClientMessageInspector inspector)
        {
            this.inspector = inspector;
        }

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint,
                                         System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            // The same inspector instance is added to every endpoint this behaviour is applied to.
            behavior.MessageInspectors.Add(this.inspector);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint serviceEndpoint)
        {
        }
    }
}
