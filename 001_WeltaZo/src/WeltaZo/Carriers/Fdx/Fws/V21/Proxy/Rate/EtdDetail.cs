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
    public class EtdDetail {
        
        private EtdAttributeType[] attributesField;
        
        private RequestedShippingDocumentType[] requestedDocumentCopiesField;
        
        private UploadDocumentReferenceDetail[] documentReferencesField;
        
        [XmlElementAttribute("Attributes", Order=0)]
        public EtdAttributeType[] Attributes {
            get {
                return this.attributesField;
            }
            set {
                this.attributesField = value;
            }
        }
        
        [XmlElementAttribute("RequestedDocumentCopies", Order=1)]
        public RequestedShippingDocumentType[] RequestedDocumentCopies {
            get {
                return this.requestedDocumentCopiesField;
            }
            set {
                this.requestedDocumentCopiesField = value;
            }
        }
        
        [XmlElementAttribute("DocumentReferences", Order=2)]
        public UploadDocumentReferenceDetail[] DocumentReferences {
            get {
                return this.documentReferencesField;
            }
            set {
                this.documentReferencesField = value;
            }
        }
    }
}
