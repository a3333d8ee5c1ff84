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
    public class DocTabContentBarcoded
    {
        private BarcodeSymbologyType symbologyField;
        private bool symbologyFieldSpecified;
        private DocTabZoneSpecification specificationField;
        [XmlElement(Order = 0)]
        public BarcodeSymbologyType Symbology
        {
            get => symbologyField;
            set => symbologyField = value;
        }
        [XmlIgnore]
        public bool SymbologySpecified
        {
            get => symbologyFieldSpecified;
            set => symbologyFieldSpecified = value;
        }
        [XmlElement(Order = 1)]
        public DocTabZoneSpecification Specification
        {
            get => specificationField;
            set => specificationField = value;
        }
    }
}
