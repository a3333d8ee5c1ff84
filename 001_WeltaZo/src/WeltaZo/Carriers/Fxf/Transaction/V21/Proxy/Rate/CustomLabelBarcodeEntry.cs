using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DebuggerStepThrough]
    public class CustomLabelBarcodeEntry
    {
        private CustomLabelPosition positionField;
        private string formatField;
        private string[] dataFieldsField;
        private int barHeightField;
        private bool barHeightFieldSpecified;
        private int thinBarWidthField;
        private bool thinBarWidthFieldSpecified;
        private BarcodeSymbologyType barcodeSymbologyField;
        private bool barcodeSymbologyFieldSpecified;
        [XmlElement(Order = 0)]
        public CustomLabelPosition Position
        {
            get => positionField;
            set => positionField = value;
        }
        [XmlElement(Order = 1)]
        public string Format
        {
            get => formatField;
            set => formatField = value;
        }
        [XmlElement("DataFields", Order = 2)]
        public string[] DataFields
        {
            get => dataFieldsField;
            set => dataFieldsField = value;
        }
        [XmlElement(Order = 3)]
        public int BarHeight
        {
            get => barHeightField;
            set => barHeightField = value;
        }
        [XmlIgnore]
        public bool BarHeightSpecified
        {
            get => barHeightFieldSpecified;
            set => barHeightFieldSpecified = value;
        }
        [XmlElement(Order = 4)]
        public int ThinBarWidth
        {
            get => thinBarWidthField;
            set => thinBarWidthField = value;
        }
        [XmlIgnore]
        public bool ThinBarWidthSpecified
        {
            get => thinBarWidthFieldSpecified;
            set => thinBarWidthFieldSpecified = value;
        }
        [XmlElement(Order = 5)]
        public BarcodeSymbologyType BarcodeSymbology
        {
            get => barcodeSymbologyField;
            set => barcodeSymbologyField = value;
        }
        [XmlIgnore]
        public bool BarcodeSymbologySpecified
        {
            get => barcodeSymbologyFieldSpecified;
            set => barcodeSymbologyFieldSpecified = value;
        }
    }
}
