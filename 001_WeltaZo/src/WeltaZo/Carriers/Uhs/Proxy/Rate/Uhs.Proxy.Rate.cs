namespace WeltaZo.Carriers.Uhs.Proxy.Rate {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class RateResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1", Order=0)]
        public WeltaZo.Carriers.Uhs.Proxy.Rate.RateResponse RateResponse;
        
        public RateResponse1() {
        }
        
        public RateResponse1(WeltaZo.Carriers.Uhs.Proxy.Rate.RateResponse RateResponse) {
            this.RateResponse = RateResponse;
        }
    }
}
