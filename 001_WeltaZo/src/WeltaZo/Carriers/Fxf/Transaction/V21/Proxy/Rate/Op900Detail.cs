using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [Serializable]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class Op900Detail
    {
        private ShippingDocumentFormat formatField;
        private CustomerReferenceType referenceField;
        private bool referenceFieldSpecified;
        private CustomerImageUsage[] customerImageUsagesField;
        private string signatureNameField;
        [XmlElement(Order = 0)]
        public ShippingDocumentFormat Format
        {
            get => formatField;
            set => formatField = value;
        }
        [XmlElement(Order = 1)]
        public CustomerReferenceType Reference
        {
            get => referenceField;
            set => referenceField = value;
        }
        [XmlIgnore]
        public bool ReferenceSpecified
        {
            get => referenceFieldSpecified;
            set => referenceFieldSpecified = value;
        }
        [XmlElement("CustomerImageUsages", Order = 2)]
        public CustomerImageUsage[] CustomerImageUsages
        {
            get => customerImageUsagesField;
            set => customerImageUsagesField = value;
        }
        [XmlElement(Order = 3)]
        public string SignatureName
        {
            get => signatureNameField;
            set => signatureNameField = value;
        }
    }
}
