/*
 * Hooks message logging into a client endpoint: when WCF applies it to a client runtime, it
 * registers a MessageLoggingInspector carrying the delegate given at construction. The dispatch,
 * binding-parameter and validation hooks do nothing, so it has no effect on a hosted service.
 */
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;

namespace WeltaZo.End.Logging
{
    internal class MessageLoggingBehavior : IEndpointBehavior
    {
        private MessageLoggingInspector.LogMessageDelegate logger;
        public MessageLoggingBehavior(MessageLoggingInspector.LogMessageDelegate logger)
        {
            this.logger = logger;
        }

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            behavior.MessageInspectors.Add(new MessageLoggingInspector(this.logger));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint serviceEndpoint)
        {
        }
    }
}
