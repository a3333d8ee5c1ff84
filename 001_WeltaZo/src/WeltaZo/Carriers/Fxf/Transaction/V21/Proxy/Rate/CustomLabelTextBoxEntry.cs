using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [Serializable]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class CustomLabelTextBoxEntry
    {
        private CustomLabelPosition topLeftCornerField;
        private CustomLabelPosition bottomRightCornerField;
        private CustomLabelPosition positionField;
        private string formatField;
        private string[] dataFieldsField;
        private string thermalFontIdField;
        private string fontNameField;
        private string fontSizeField;
        private RotationType rotationField;
        private bool rotationFieldSpecified;
        [XmlElement(Order = 0)]
        public CustomLabelPosition TopLeftCorner
        {
            get => topLeftCornerField;
            set => topLeftCornerField = value;
        }
        [XmlElement(Order = 1)]
        public CustomLabelPosition BottomRightCorner
        {
            get => bottomRightCornerField;
            set => bottomRightCornerField = value;
        }
        [XmlElement(Order = 2)]
        public CustomLabelPosition Position
        {
            get => positionField;
            set => positionField = value;
        }
        [XmlElement(Order = 3)]
        public string Format
        {
            get => formatField;
            set => formatField = value;
        }
        [XmlElement("DataFields", Order = 4)]
        public string[] DataFields
        {
            get => dataFieldsField;
            set => dataFieldsField = value;
        }
        [XmlElement(Order = 5)]
        public string ThermalFontId
        {
            get => thermalFontIdField;
            set => thermalFontIdField = value;
        }
        [XmlElement(Order = 6)]
        public string FontName
        {
            get => fontNameField;
            set => fontNameField = value;
        }
        [XmlElement(Order = 7, DataType = "positiveInteger")]
        public string FontSize
        {
            get => fontSizeField;
            set => fontSizeField = value;
        }
        [XmlElement(Order = 8)]
        public RotationType Rotation
        {
            get => rotationField;
            set => rotationField = value;
        }
        [XmlIgnore]
        public bool RotationSpecified
        {
            get => rotationFieldSpecified;
            set => rotationFieldSpecified = value;
        }
    }
}
