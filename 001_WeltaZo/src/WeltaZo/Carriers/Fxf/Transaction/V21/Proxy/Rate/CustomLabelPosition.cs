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
    public class CustomLabelPosition
    {
        private string xField;
        private int yField;
        private bool yFieldSpecified;
        [XmlElement(Order = 0, DataType = "nonNegativeInteger")]
        public string X
        {
            get => xField;
            set => xField = value;
        }
        [XmlElement(Order = 1)]
        public int Y
        {
            get => yField;
            set => yField = value;
        }
        [XmlIgnore]
        public bool YSpecified
        {
            get => yFieldSpecified;
            set => yFieldSpecified = value;
        }
    }
}
