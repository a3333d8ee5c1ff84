using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.ComponentModel;
using System.Web.Services;

namespace WeltaZo.Carriers.Fdx.Fws.V21.Proxy.Rate {
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [Serializable()]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/rate/v31")]
    public class ReturnEMailDetail {
        
        private string merchantPhoneNumberField;
        
        private ReturnEMailAllowedSpecialServiceType[] allowedSpecialServicesField;
        
        [XmlElementAttribute(Order=0)]
        public string MerchantPhoneNumber {
            get {
                return this.merchantPhoneNumberField;
            }
            set {
                this.merchantPhoneNumberField = value;
            }
        }
        
        [XmlElementAttribute("AllowedSpecialServices", Order=1)]
        public ReturnEMailAllowedSpecialServiceType[] AllowedSpecialServices {
            get {
                return this.allowedSpecialServicesField;
            }
            set {
                this.allowedSpecialServicesField = value;
            }
        }
    }
}
