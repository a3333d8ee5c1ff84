/*
 * WCF endpoint behavior that adds call timing to a client: ApplyClientBehavior adds one
 * TimingInspector, built from the stored client name and logger, to the client runtime. The other
 * interface methods do nothing.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace App.Fws.Logging {
    internal class LoggingEndpointBehavior : IEndpointBehavior {
        readonly TimingInspector.LogMessageDelegate logger;
        readonly string fwsClient;

        /// <summary>
        /// The client name labels each timing line, and the logger receives the lines;
        /// TimeTakenLogger.WriteLogLine fits this delegate.
        /// </summary>
        public LoggingEndpointBehavior(string fwsClient, TimingInspector.LogMessageDelegate logger) {
            this.logger = logger;
            this.fwsClient = fwsClient;
        }

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, BindingParameterCollection bindingParameters) {
        }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior) {
            behavior.MessageInspectors.Add(new TimingInspector(fwsClient, logger));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher) {
        }

        public void Validate(ServiceEndpoint serviceEndpoint) {
        }
    }
}
