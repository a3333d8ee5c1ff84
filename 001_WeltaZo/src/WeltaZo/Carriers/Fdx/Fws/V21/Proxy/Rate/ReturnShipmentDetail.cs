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
    public class ReturnShipmentDetail {
        
        private ReturnType returnTypeField;
        
        private bool returnTypeFieldSpecified;
        
        private Rma rmaField;
        
        private ReturnEMailDetail returnEMailDetailField;

        private ReturnAssociationDetail returnAssociationField;

        [XmlElementAttribute(Order=0)]
        public ReturnType ReturnType {
            get {
                return this.returnTypeField;
            }
            set {
                this.returnTypeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool ReturnTypeSpecified {
            get {
                return this.returnTypeFieldSpecified;
            }
            set {
                this.returnTypeFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public Rma Rma {
            get {
                return this.rmaField;
            }
            set {
                this.rmaField = value;
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public ReturnEMailDetail ReturnEMailDetail {
            get {
                return this.returnEMailDetailField;
            }
            set {
                this.returnEMailDetailField = value;
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public ReturnAssociationDetail ReturnAssociation {
            get {
                return this.returnAssociationField;
            }
            set {
                this.returnAssociationField = value;
            }
        }
    }
}
