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
    public class CustomLabelGraphicEntry
    {
        private CustomLabelPosition positionField;
        private string printerGraphicIdField;
        private string fileGraphicFullNameField;
        [XmlElement(Order = 0)]
        public CustomLabelPosition Position
        {
            get => positionField;
            set => positionField = value;
        }
        [XmlElement(Order = 1)]
        public string PrinterGraphicId
        {
            get => printerGraphicIdField;
            set => printerGraphicIdField = value;
        }
        [XmlElement(Order = 2)]
        public string FileGraphicFullName
        {
            get => fileGraphicFullNameField;
            set => fileGraphicFullNameField = value;
        }
    }
}
