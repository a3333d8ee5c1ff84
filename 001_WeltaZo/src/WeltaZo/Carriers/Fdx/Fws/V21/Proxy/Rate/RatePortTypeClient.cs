namespace WeltaZo.Carriers.Fdx.Fws.V21.Proxy.Rate {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RatePortTypeClient : System.ServiceModel.ClientBase<RatePortType>, RatePortType {
        
        public RatePortTypeClient() {
        }
        
        public RatePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RatePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RatePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RatePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getRatesResponse RatePortType.getRates(getRatesRequest request) {
            return base.Channel.getRates(request);
        }
        
        public RateReply getRates(RateRequest RateRequest) {
            getRatesRequest inValue = new getRatesRequest();
            inValue.RateRequest = RateRequest;
            getRatesResponse retVal = ((RatePortType)(this)).getRates(inValue);
            return retVal.RateReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getRatesResponse> RatePortType.getRatesAsync(getRatesRequest request) {
            return base.Channel.getRatesAsync(request);
        }
        
        public System.Threading.Tasks.Task<getRatesResponse> getRatesAsync(RateRequest RateRequest) {
            getRatesRequest inValue = new getRatesRequest();
            inValue.RateRequest = RateRequest;
            return ((RatePortType)(this)).getRatesAsync(inValue);
        }
    }
}
