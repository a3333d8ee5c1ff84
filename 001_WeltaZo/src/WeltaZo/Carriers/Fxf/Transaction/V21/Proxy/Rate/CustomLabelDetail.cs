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
    public class CustomLabelDetail
    {
        private CustomLabelCoordinateUnits coordinateUnitsField;
        private bool coordinateUnitsFieldSpecified;
        private CustomLabelTextEntry[] textEntriesField;
        private CustomLabelGraphicEntry[] graphicEntriesField;
        private CustomLabelBoxEntry[] boxEntriesField;
        private CustomLabelTextBoxEntry[] textBoxEntriesField;
        private CustomLabelBarcodeEntry[] barcodeEntriesField;
        [XmlElement(Order = 0)]
        public CustomLabelCoordinateUnits CoordinateUnits
        {
            get => coordinateUnitsField;
            set => coordinateUnitsField = value;
        }
        [XmlIgnore]
        public bool CoordinateUnitsSpecified
        {
            get => coordinateUnitsFieldSpecified;
            set => coordinateUnitsFieldSpecified = value;
        }
        [XmlElement("TextEntries", Order = 1)]
        public CustomLabelTextEntry[] TextEntries
        {
            get => textEntriesField;
            set => textEntriesField = value;
        }
        [XmlElement("GraphicEntries", Order = 2)]
        public CustomLabelGraphicEntry[] GraphicEntries
        {
            get => graphicEntriesField;
            set => graphicEntriesField = value;
        }
        [XmlElement("BoxEntries", Order = 3)]
        public CustomLabelBoxEntry[] BoxEntries
        {
            get => boxEntriesField;
            set => boxEntriesField = value;
        }
        [XmlElement("TextBoxEntries", Order = 4)]
        public CustomLabelTextBoxEntry[] TextBoxEntries
        {
            get => textBoxEntriesField;
            set => textBoxEntriesField = value;
        }
        [XmlElement("BarcodeEntries", Order = 5)]
        public CustomLabelBarcodeEntry[] BarcodeEntries
        {
            get => barcodeEntriesField;
            set => barcodeEntriesField = value;
        }
    }
}
