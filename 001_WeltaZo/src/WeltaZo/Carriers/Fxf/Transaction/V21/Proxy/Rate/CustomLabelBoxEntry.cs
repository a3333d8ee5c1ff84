using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [Serializable]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    [DebuggerStepThrough]
    public class CustomLabelBoxEntry
    {
        private CustomLabelPosition topLeftCornerField;
        private CustomLabelPosition bottomRightCornerField;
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
    }
}
