using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    public class UploadDocumentReferenceDetail
    {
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

        [XmlElement(DataType = "nonNegativeInteger", Order = 0)]
        public string LineNumber
        {
            get
            {
                return this.lineNumberField;
            }
            set
            {
                this.lineNumberField = value;
            }
        }

        [XmlElement(Order = 1)]
        public string CustomerReference
        {
            get
            {
                return this.customerReferenceField;
            }
            set
            {
                this.customerReferenceField = value;
            }
        }

        [XmlElement(Order = 2)]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [XmlElement(Order = 3)]
        public UploadDocumentProducerType DocumentProducer
        {
            get
            {
                return this.documentProducerField;
            }
            set
            {
                this.documentProducerField = value;
            }
        }

        [XmlIgnore]
        public bool DocumentProducerSpecified
        {
            get
            {
                return this.documentProducerFieldSpecified;
            }
            set
            {
                this.documentProducerFieldSpecified = value;
            }
        }

        [XmlElement(Order = 4)]
        public UploadDocumentType DocumentType
        {
            get
            {
                return this.documentTypeField;
            }
            set
            {
                this.documentTypeField = value;
            }
        }

        [XmlIgnore]
        public bool DocumentTypeSpecified
        {
            get
            {
                return this.documentTypeFieldSpecified;
            }
            set
            {
                this.documentTypeFieldSpecified = value;
            }
        }

        [XmlElement(Order = 5)]
        public string DocumentId
        {
            get
            {
                return this.documentIdField;
            }
            set
            {
                this.documentIdField = value;
            }
        }

        [XmlElement(Order = 6)]
        public UploadDocumentIdProducer DocumentIdProducer
        {
            get
            {
                return this.documentIdProducerField;
            }
            set
            {
                this.documentIdProducerField = value;
            }
        }

        [XmlIgnore]
        public bool DocumentIdProducerSpecified
        {
            get
            {
                return this.documentIdProducerFieldSpecified;
            }
            set
            {
                this.documentIdProducerFieldSpecified = value;
            }
        }
    }
}
