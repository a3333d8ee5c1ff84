/*
 * Wraps one client message inspector as a WCF endpoint behavior. Adding an instance to an
 * endpoint's Behaviors lets that inspector see each outgoing request and incoming reply on
 * channels built from the endpoint.
 */
using System.IO.Compression;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WeltaZo.Carriers.Fxf.FDX
{
    internal class ClientEndpointBehavior : IEndpointBehavior
    {
        #region Fields (1) 

        private IClientMessageInspector messageInspector;

        #endregion Fields 

        #region Constructors (1) 

        public ClientEndpointBehavior(IClientMessageInspector inspector)
        {
            messageInspector = inspector;
        }

        #endregion Constructors 

        #region Methods (4) 

        // Public Methods (4) 

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {

        }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            // WCF calls this while building the client runtime, so the behavior must be on the
            // endpoint before the channel is created.
            behavior.MessageInspectors.Add(messageInspector);
        }

        /// <summary>
        /// Left empty because the behavior only hooks the client side; it adds no binding
        /// parameters and performs no validation.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {

        }

        public void Validate(ServiceEndpoint serviceEndpoint)
        {
            
        }

        #endregion Methods 
    }


}
