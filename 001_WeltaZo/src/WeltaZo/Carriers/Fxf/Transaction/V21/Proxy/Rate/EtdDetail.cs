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
    public class EtdDetail
    {
        private EtdAttributeType[] attributesField;

        private RequestedShippingDocumentType[] requestedDocumentCopiesField;

        private UploadDocumentReferenceDetail[] documentReferencesField;

        [XmlElement("Attributes", Order = 0)]
        public EtdAttributeType[] Attributes
        {
            get
            {
                return this.attributesField;
            }
            set
            {
                this.attributesField = value;
            }
        }

        [XmlElement("RequestedDocumentCopies", Order = 1)]
        public RequestedShippingDocumentType[] RequestedDocumentCopies
        {
            get
            {
                return this.requestedDocumentCopiesField;
            }
            set
            {
                this.requestedDocumentCopiesField = value;
            }
        }

        [XmlElement("DocumentReferences", Order = 2)]
        public UploadDocumentReferenceDetail[] DocumentReferences
        {
            get
            {
                return this.documentReferencesField;
            }
            set
            {
                this.documentReferencesField = value;
            }
        }
    }
}
