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
    public class EMailDetail {
        
        private string emailAddressField;
        
        private string nameField;
        
        [XmlElementAttribute(Order=0)]
        public string EmailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
}
