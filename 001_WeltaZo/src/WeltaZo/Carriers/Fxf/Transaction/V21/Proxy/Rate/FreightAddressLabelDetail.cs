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
    public class FreightAddressLabelDetail
    {
        private ShippingDocumentFormat formatField;
        private string copiesField;
        private PageQuadrantType startingPositionField;
        private bool startingPositionFieldSpecified;
        private DocTabContent docTabContentField;
        private RelativeVerticalPositionType customContentPositionField;
        private bool customContentPositionFieldSpecified;
        private CustomLabelDetail customContentField;
        [XmlElement(Order = 0)]
        public ShippingDocumentFormat Format
        {
            get => formatField;
            set => formatField = value;
        }
        [XmlElement(Order = 1, DataType = "nonNegativeInteger")]
        public string Copies
        {
            get => copiesField;
            set => copiesField = value;
        }
        [XmlElement(Order = 2)]
        public PageQuadrantType StartingPosition
        {
            get => startingPositionField;
            set => startingPositionField = value;
        }
        [XmlIgnore]
        public bool StartingPositionSpecified
        {
            get => startingPositionFieldSpecified;
            set => startingPositionFieldSpecified = value;
        }
        [XmlElement(Order = 3)]
        public DocTabContent DocTabContent
        {
            get => docTabContentField;
            set => docTabContentField = value;
        }
        [XmlElement(Order = 4)]
        public RelativeVerticalPositionType CustomContentPosition
        {
            get => customContentPositionField;
            set => customContentPositionField = value;
        }
        [XmlIgnore]
        public bool CustomContentPositionSpecified
        {
            get => customContentPositionFieldSpecified;
            set => customContentPositionFieldSpecified = value;
        }
        [XmlElement(Order = 5)]
        public CustomLabelDetail CustomContent
        {
            get => customContentField;
            set => customContentField = value;
        }
    }
}
