/*
 * Endpoint behavior that attaches a logging message inspector, carrying the given delegate and
 * context label, to a client endpoint. The service-side, binding and validation hooks do nothing.
 */
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WeltaZo.Plugins.Services.DalsalorDangerousGoods
{
	internal class LinearizeLoggingBehaviour : IEndpointBehavior
	{
		private LinearizeLoggingMessageInspector.LogMessageDelegate logger;
		private readonly string context;

		public LinearizeLoggingBehaviour(LinearizeLoggingMessageInspector.LogMessageDelegate logger, string context)
		{
			this.logger = logger;
			this.context = context;
		}

		public void AddBindingParameters(ServiceEndpoint serviceEndpoint,
			System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
		{
		}

		public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
		{
			// Runs when the client's channel is built, so this behavior must be added to the
			// endpoint before the client is opened.
			behavior.MessageInspectors.Add(new LinearizeLoggingMessageInspector(logger, context));
		}

		public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
		{
		}

		public void Validate(ServiceEndpoint serviceEndpoint)
		{
		}
	}
}
