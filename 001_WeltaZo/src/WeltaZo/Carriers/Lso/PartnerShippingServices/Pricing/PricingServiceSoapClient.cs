namespace WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PricingServiceSoapClient : System.ServiceModel.ClientBase<IPricingServiceSoap>, IPricingServiceSoap {
        
        public PricingServiceSoapClient() {
        }
        
        public PricingServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PricingServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PricingServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PricingServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing.EstimatePriceResponse EstimatePrice(WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing.EstimatePriceRequest request) {
            return base.Channel.EstimatePrice(request);
        }
        
        public WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing.EstimateMultiplePriceResponse EstimateMultiplePrices(WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing.EstimateMultiplePriceRequest request) {
            return base.Channel.EstimateMultiplePrices(request);
        }
    }
}
