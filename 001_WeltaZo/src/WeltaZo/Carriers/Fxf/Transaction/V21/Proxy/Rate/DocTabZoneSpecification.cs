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
    public class DocTabZoneSpecification
    {
        private string zoneNumberField;
        private string headerField;
        private string dataFieldField;
        private string literalValueField;
        private DocTabZoneJustificationType justificationField;
        private bool justificationFieldSpecified;
        [XmlElement(Order = 0, DataType = "positiveInteger")]
        public string ZoneNumber
        {
            get => zoneNumberField;
            set => zoneNumberField = value;
        }
        [XmlElement(Order = 1)]
        public string Header
        {
            get => headerField;
            set => headerField = value;
        }
        [XmlElement(Order = 2)]
        public string DataField
        {
            get => dataFieldField;
            set => dataFieldField = value;
        }
        [XmlElement(Order = 3)]
        public string LiteralValue
        {
            get => literalValueField;
            set => literalValueField = value;
        }
        [XmlElement(Order = 4)]
        public DocTabZoneJustificationType Justification
        {
            get => justificationField;
            set => justificationField = value;
        }
        [XmlIgnore]
        public bool JustificationSpecified
        {
            get => justificationFieldSpecified;
            set => justificationFieldSpecified = value;
        }
    }
}
