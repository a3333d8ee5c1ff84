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
    public class FreightGuaranteeDetail {
        
        private FreightGuaranteeType typeField;
        
        private bool typeFieldSpecified;
        
        private System.DateTime dateField;
        
        private bool dateFieldSpecified;
        
        [XmlElementAttribute(Order=0)]
        public FreightGuaranteeType Type {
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
    }
}
