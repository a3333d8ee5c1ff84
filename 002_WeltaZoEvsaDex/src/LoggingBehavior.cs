/*
 * Client-side WCF endpoint behavior that installs a LoggingMessageInspector, which passes each
 * outgoing request and incoming reply to the supplied logging delegate. The binding, dispatch and
 * validation hooks do nothing.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WeltaZo.EvsaDex
{
    public class LoggingBehavior : IEndpointBehavior
    {
        private LoggingMessageInspector.LogMessageDelegate logger;

        public LoggingBehavior(LoggingMessageInspector.LogMessageDelegate logger)
        {
            this.logger = logger;
        }

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            // Each client runtime this behavior is applied to gets its own inspector, and all of
            // them share the same delegate.
            behavior.MessageInspectors.Add(
                new LoggingMessageInspector(this.logger)
            );
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint serviceEndpoint)
        {
        }
    }
}
