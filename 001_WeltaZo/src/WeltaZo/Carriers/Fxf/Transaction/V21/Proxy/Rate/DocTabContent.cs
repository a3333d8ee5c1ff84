using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class DocTabContent
    {
        private DocTabContentType docTabContentTypeField;
        private bool docTabContentTypeFieldSpecified;
        private DocTabZoneSpecification[] zone001Field;
        private DocTabContentBarcoded barcodedField;
        [XmlElement(Order = 0)]
        public DocTabContentType DocTabContentType
        {
            get => docTabContentTypeField;
            set => docTabContentTypeField = value;
        }
        [XmlIgnore]
        public bool DocTabContentTypeSpecified
        {
            get => docTabContentTypeFieldSpecified;
            set => docTabContentTypeFieldSpecified = value;
        }
        [XmlArray(Order = 1)]
        [XmlArrayItem("DocTabZoneSpecifications", IsNullable = false)]
        public DocTabZoneSpecification[] Zone001
        {
            get => zone001Field;
            set => zone001Field = value;
        }
        [XmlElement(Order = 2)]
        public DocTabContentBarcoded Barcoded
        {
            get => barcodedField;
            set => barcodedField = value;
        }
    }
}
