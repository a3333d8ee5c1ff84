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
    public class HomeDeliveryPremiumDetail {
        
        private HomeDeliveryPremiumType homeDeliveryPremiumTypeField;
        
        private bool homeDeliveryPremiumTypeFieldSpecified;
        
        private System.DateTime dateField;
        
        private bool dateFieldSpecified;
        
        private string phoneNumberField;
        
        [XmlElementAttribute(Order=0)]
        public HomeDeliveryPremiumType HomeDeliveryPremiumType {
            get {
                return this.homeDeliveryPremiumTypeField;
            }
            set {
                this.homeDeliveryPremiumTypeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool HomeDeliveryPremiumTypeSpecified {
            get {
                return this.homeDeliveryPremiumTypeFieldSpecified;
            }
            set {
                this.homeDeliveryPremiumTypeFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool DateSpecified {
            get {
                return this.dateFieldSpecified;
            }
            set {
                this.dateFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public string PhoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
            }
        }
    }
}
