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
    public class CustomDeliveryWindowDetail {
        
        private CustomDeliveryWindowType typeField;
        
        private bool typeFieldSpecified;
        
        private System.DateTime requestTimeField;
        
        private bool requestTimeFieldSpecified;
        
        private DateRange requestRangeField;

        private System.DateTime requestDateField;
        
        private bool requestDateFieldSpecified;

        [XmlElementAttribute(Order=0)]
        public CustomDeliveryWindowType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(DataType="time", Order=1)]
        public System.DateTime RequestTime {
            get {
                return this.requestTimeField;
            }
            set {
                this.requestTimeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool RequestTimeSpecified {
            get {
                return this.requestTimeFieldSpecified;
            }
            set {
                this.requestTimeFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public DateRange RequestRange {
            get {
                return this.requestRangeField;
            }
            set {
                this.requestRangeField = value;
            }
        }
        
        [XmlElementAttribute(DataType="date", Order=3)]
        public System.DateTime RequestDate {
            get {
                return this.requestDateField;
            }
            set {
                this.requestDateField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool RequestDateSpecified {
            get {
                return this.requestDateFieldSpecified;
            }
            set {
                this.requestDateFieldSpecified = value;
            }
        }
    }
}
