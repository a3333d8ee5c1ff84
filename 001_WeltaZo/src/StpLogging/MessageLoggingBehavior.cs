/*
 * Hooks message logging into a WCF client. When the endpoint is applied on the client side, it
 * adds an inspector that passes each message to the given delegate. The service-side, validation
 * and binding hooks do nothing.
 */
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;

namespace StpLogging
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
			behavior.MessageInspectors.Add(new MessageLoggingInspector(logger));
		}
		public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
		{
		}
		public void Validate(ServiceEndpoint serviceEndpoint)
		{
		}
	}
}
