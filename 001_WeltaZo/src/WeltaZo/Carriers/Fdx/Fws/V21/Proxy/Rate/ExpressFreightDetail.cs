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
    public class ExpressFreightDetail {
        
        private bool packingListEnclosedField;
        
        private bool packingListEnclosedFieldSpecified;
        
        private string shippersLoadAndCountField;
        
        private string bookingConfirmationNumberField;
        
        private bool referenceLabelRequestedField;
        
        private bool referenceLabelRequestedFieldSpecified;
        
        private ExpressFreightDetailContact beforeDeliveryContactField;

        private ExpressFreightDetailContact undeliverableContactField;

        [XmlElementAttribute(Order=0)]
        public bool PackingListEnclosed {
            get {
                return this.packingListEnclosedField;
            }
            set {
                this.packingListEnclosedField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool PackingListEnclosedSpecified {
            get {
                return this.packingListEnclosedFieldSpecified;
            }
            set {
                this.packingListEnclosedFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(DataType="positiveInteger", Order=1)]
        public string ShippersLoadAndCount {
            get {
                return this.shippersLoadAndCountField;
            }
            set {
                this.shippersLoadAndCountField = value;
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public string BookingConfirmationNumber {
            get {
                return this.bookingConfirmationNumberField;
            }
            set {
                this.bookingConfirmationNumberField = value;
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public bool ReferenceLabelRequested {
            get {
                return this.referenceLabelRequestedField;
            }
            set {
                this.referenceLabelRequestedField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool ReferenceLabelRequestedSpecified {
            get {
                return this.referenceLabelRequestedFieldSpecified;
            }
            set {
                this.referenceLabelRequestedFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(Order=4)]
        public ExpressFreightDetailContact BeforeDeliveryContact {
            get {
                return this.beforeDeliveryContactField;
            }
            set {
                this.beforeDeliveryContactField = value;
            }
        }
        
        [XmlElementAttribute(Order=5)]
        public ExpressFreightDetailContact UndeliverableContact {
            get {
                return this.undeliverableContactField;
            }
            set {
                this.undeliverableContactField = value;
            }
        }
    }
}
