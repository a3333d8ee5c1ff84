/*
 * Attaches message logging to WCF client endpoints. When a client runtime is built, it adds a
 * LogMessageInspector that carries the logging delegate given at construction.
 */
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace LsoServiceSupport
{
    class LogEndpointBehavior : IEndpointBehavior
    {
        private LogMessageInspector.LogMessageDelegate logMessage;

        public LogEndpointBehavior(LogMessageInspector.LogMessageDelegate logger)
        {
            logMessage = logger;
        }

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, BindingParameterCollection bindingParameters)
        { }

        /// <summary>
        /// Only the client side is hooked. The other interface members do nothing, so service-side
        /// dispatch is left alone.
        /// </summary>
        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            behavior.MessageInspectors.Add(new LogMessageInspector(logMessage));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        { }

        public void Validate(ServiceEndpoint serviceEndpoint)
        { }
    }
}
