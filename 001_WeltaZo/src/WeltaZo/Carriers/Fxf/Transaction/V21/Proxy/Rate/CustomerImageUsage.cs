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
    public class CustomerImageUsage
    {
        private CustomerImageUsageType typeField;
        private bool typeFieldSpecified;
        private ImageId idField;
        private bool idFieldSpecified;
        [XmlElement(Order = 0)]
        public CustomerImageUsageType Type
        {
            get => typeField;
            set => typeField = value;
        }
        [XmlIgnore]
        public bool TypeSpecified
        {
            get => typeFieldSpecified;
            set => typeFieldSpecified = value;
        }
        [XmlElement(Order = 1)]
        public ImageId Id
        {
            get => idField;
            set => idField = value;
        }
        [XmlIgnore]
        public bool IdSpecified
        {
            get => idFieldSpecified;
            set => idFieldSpecified = value;
        }
    }
}
