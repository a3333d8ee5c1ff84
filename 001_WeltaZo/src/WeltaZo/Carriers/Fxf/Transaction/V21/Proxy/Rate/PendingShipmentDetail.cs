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
    public class PendingShipmentDetail
    {
        private PendingShipmentType typeField;

        private bool typeFieldSpecified;

        private System.DateTime expirationDateField;

        private bool expirationDateFieldSpecified;

        private PendingShipmentProcessingOptionType[] processingOptionsField;

        private RecommendedDocumentType[] recommendedDocumentSpecificationField;

        [XmlElement(Order = 0)]
        public PendingShipmentType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlIgnore]
        public bool TypeSpecified
        {
            get
            {
                return this.typeFieldSpecified;
            }
            set
            {
                this.typeFieldSpecified = value;
            }
        }

        [XmlElement(DataType = "date", Order = 1)]
        public System.DateTime ExpirationDate
        {
            get
            {
                return this.expirationDateField;
            }
            set
            {
                this.expirationDateField = value;
            }
        }

        [XmlIgnore]
        public bool ExpirationDateSpecified
        {
            get
            {
                return this.expirationDateFieldSpecified;
            }
            set
            {
                this.expirationDateFieldSpecified = value;
            }
        }

        [XmlArray(Order = 2)]
        [XmlArrayItem("Options", IsNullable = false)]
        public PendingShipmentProcessingOptionType[] ProcessingOptions
        {
            get
            {
                return this.processingOptionsField;
            }
            set
            {
                this.processingOptionsField = value;
            }
        }

        [XmlArray(Order = 3)]
        [XmlArrayItem("Types", IsNullable = false)]
        public RecommendedDocumentType[] RecommendedDocumentSpecification
        {
            get
            {
                return this.recommendedDocumentSpecificationField;
            }
            set
            {
                this.recommendedDocumentSpecificationField = value;
            }
        }
    }
}
