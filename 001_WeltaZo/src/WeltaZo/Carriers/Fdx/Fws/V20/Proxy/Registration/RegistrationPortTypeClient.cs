namespace WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RegistrationPortTypeClient : System.ServiceModel.ClientBase<IRegistrationPortType>, IRegistrationPortType {
        
        public RegistrationPortTypeClient() {
        }
        
        public RegistrationPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RegistrationPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RegistrationPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RegistrationPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.registerWebUserResponse WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.IRegistrationPortType.registerWebUser(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.registerWebUserRequest1 request) {
            return base.Channel.registerWebUser(request);
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.RegisterWebUserReply registerWebUser(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.RegisterWebUserRequest RegisterWebUserRequest) {
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.registerWebUserRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.registerWebUserRequest1();
            inValue.RegisterWebUserRequest = RegisterWebUserRequest;
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.registerWebUserResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.IRegistrationPortType)(this)).registerWebUser(inValue);
            return retVal.RegisterWebUserReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.versionCaptureResponse WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.IRegistrationPortType.versionCapture(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.versionCaptureRequest1 request) {
            return base.Channel.versionCapture(request);
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.VersionCaptureReply versionCapture(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.VersionCaptureRequest VersionCaptureRequest) {
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.versionCaptureRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.versionCaptureRequest1();
            inValue.VersionCaptureRequest = VersionCaptureRequest;
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.versionCaptureResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.IRegistrationPortType)(this)).versionCapture(inValue);
            return retVal.VersionCaptureReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.subscriptionResponse WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.IRegistrationPortType.subscription(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.subscriptionRequest1 request) {
            return base.Channel.subscription(request);
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.SubscriptionReply subscription(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.SubscriptionRequest SubscriptionRequest) {
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.subscriptionRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.subscriptionRequest1();
            inValue.SubscriptionRequest = SubscriptionRequest;
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.subscriptionResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Registration.IRegistrationPortType)(this)).subscription(inValue);
            return retVal.SubscriptionReply;
        }
    }
}
