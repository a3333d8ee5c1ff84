using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [Serializable]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class UsmcaCertificationOfOriginDetail
    {
        private ShippingDocumentFormat formatField;
        private DateRange blanketPeriodField;
        private UsmcaCertifierSpecificationType certifierSpecificationField;
        private bool certifierSpecificationFieldSpecified;
        private UsmcaImporterSpecificationType importerSpecificationField;
        private bool importerSpecificationFieldSpecified;
        private UsmcaProducerSpecificationType producerSpecificationField;
        private bool producerSpecificationFieldSpecified;
        private Party producerField;
        private CustomerImageUsage[] customerImageUsagesField;
        [XmlElement(Order = 0)]
        public ShippingDocumentFormat Format
        {
            get => formatField;
            set => formatField = value;
        }
        [XmlElement(Order = 1)]
        public DateRange BlanketPeriod
        {
            get => blanketPeriodField;
            set => blanketPeriodField = value;
        }
        [XmlElement(Order = 2)]
        public UsmcaCertifierSpecificationType CertifierSpecification
        {
            get => certifierSpecificationField;
            set => certifierSpecificationField = value;
        }
        [XmlIgnore]
        public bool CertifierSpecificationSpecified
        {
            get => certifierSpecificationFieldSpecified;
            set => certifierSpecificationFieldSpecified = value;
        }
        [XmlElement(Order = 3)]
        public UsmcaImporterSpecificationType ImporterSpecification
        {
            get => importerSpecificationField;
            set => importerSpecificationField = value;
        }
        [XmlIgnore]
        public bool ImporterSpecificationSpecified
        {
            get => importerSpecificationFieldSpecified;
            set => importerSpecificationFieldSpecified = value;
        }
        [XmlElement(Order = 4)]
        public UsmcaProducerSpecificationType ProducerSpecification
        {
            get => producerSpecificationField;
            set => producerSpecificationField = value;
        }
        [XmlIgnore]
        public bool ProducerSpecificationSpecified
        {
            get => producerSpecificationFieldSpecified;
            set => producerSpecificationFieldSpecified = value;
        }
        [XmlElement(Order = 5)]
        public Party Producer
        {
            get => producerField;
            set => producerField = value;
        }
        [XmlElement("CustomerImageUsages", Order = 6)]
        public CustomerImageUsage[] CustomerImageUsages
        {
            get => customerImageUsagesField;
            set => customerImageUsagesField = value;
        }
    }
}
