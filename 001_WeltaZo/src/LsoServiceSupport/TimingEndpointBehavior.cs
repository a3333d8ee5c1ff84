/*
 * Attaches response-time measurement to WCF client endpoints. Each client runtime it is applied to
 * gets a TimingMessageInspector built from the stored client label and logging delegate, and the
 * other interface members do nothing.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;

namespace LsoServiceSupport
{
    class TimingEndpointBehavior : IEndpointBehavior
    {
        private readonly TimingMessageInspector.LogMessageDelegate logMessage;
        /// <summary>
        /// Label written into each timing entry; a null value is written as Unknown.
        /// </summary>
        private readonly string client;

        public TimingEndpointBehavior(string client, TimingMessageInspector.LogMessageDelegate logger)
        {
            logMessage = logger;
            this.client = client;
        }

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, BindingParameterCollection bindingParameters)
        { }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            behavior.MessageInspectors.Add(new TimingMessageInspector(client, logMessage));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        { }

        public void Validate(ServiceEndpoint serviceEndpoint)
        { }
    }
}
