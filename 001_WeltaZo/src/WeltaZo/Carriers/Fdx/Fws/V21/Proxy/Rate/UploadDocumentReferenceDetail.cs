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
    public class UploadDocumentReferenceDetail {
        
        private string lineNumberField;
        
        private string customerReferenceField;
        
        private string descriptionField;
        
        private UploadDocumentProducerType documentProducerField;
        
        private bool documentProducerFieldSpecified;
        
        private UploadDocumentType documentTypeField;
        
        private bool documentTypeFieldSpecified;
        
        private string documentIdField;
        
        private UploadDocumentIdProducer documentIdProducerField;
        
        private bool documentIdProducerFieldSpecified;
        
        [XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string LineNumber {
            get {
                return this.lineNumberField;
            }
            set {
                this.lineNumberField = value;
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public string CustomerReference {
            get {
                return this.customerReferenceField;
            }
            set {
                this.customerReferenceField = value;
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public UploadDocumentProducerType DocumentProducer {
            get {
                return this.documentProducerField;
            }
            set {
                this.documentProducerField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool DocumentProducerSpecified {
            get {
                return this.documentProducerFieldSpecified;
            }
            set {
                this.documentProducerFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(Order=4)]
        public UploadDocumentType DocumentType {
            get {
                return this.documentTypeField;
            }
            set {
                this.documentTypeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool DocumentTypeSpecified {
            get {
                return this.documentTypeFieldSpecified;
            }
            set {
                this.documentTypeFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(Order=5)]
        public string DocumentId {
            get {
                return this.documentIdField;
            }
            set {
                this.documentIdField = value;
            }
        }
        
        [XmlElementAttribute(Order=6)]
        public UploadDocumentIdProducer DocumentIdProducer {
            get {
                return this.documentIdProducerField;
            }
            set {
                this.documentIdProducerField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool DocumentIdProducerSpecified {
            get {
                return this.documentIdProducerFieldSpecified;
            }
            set {
                this.documentIdProducerFieldSpecified = value;
            }
        }
    }
}
