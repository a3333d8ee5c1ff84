/*
 * Endpoint behavior that, when applied to a client, adds a MessageLoggingInspector carrying the
 * given logger to the client runtime. The server-side and binding members do nothing.
 * FreightRateService attaches it with UpgMessageLog.LogRate.
 */
using System.ServiceModel.Description;

namespace aDE {
internal class MessageLoggingBehavior : IEndpointBehavior {
    private MessageLoggingInspector.LogMessageDelegate logger;

    public MessageLoggingBehavior(MessageLoggingInspector.LogMessageDelegate logger){
        this.logger = logger;
    }

    public void AddBindingParameters(
        System.ServiceModel.Description.ServiceEndpoint serviceEndpoint,
        System.ServiceModel.Channels.BindingParameterCollection bindingParameters){
    }

    public void ApplyClientBehavior(
        System.ServiceModel.Description.ServiceEndpoint serviceEndpoint,
        System.ServiceModel.Dispatcher.ClientRuntime behavior){
        // Each time the behavior is applied it adds a new inspector, so each message on that
        // client reaches the logger.
        behavior.MessageInspectors.Add(new MessageLoggingInspector(logger));
    }

    public void ApplyDispatchBehavior(
        System.ServiceModel.Description.ServiceEndpoint serviceEndpoint,
        System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher){
    }

    public void Validate(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint){
    }
}
}
