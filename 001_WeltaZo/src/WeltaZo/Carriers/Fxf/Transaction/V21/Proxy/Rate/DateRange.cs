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
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class DateRange
    {
        private DateTime beginsField;
        private bool beginsFieldSpecified;
        private DateTime endsField;
        private bool endsFieldSpecified;
        [XmlElement(Order = 0, DataType = "date")]
        public DateTime Begins
        {
            get => beginsField;
            set => beginsField = value;
        }
        [XmlIgnore]
        public bool BeginsSpecified
        {
            get => beginsFieldSpecified;
            set => beginsFieldSpecified = value;
        }
        [XmlElement(Order = 1, DataType = "date")]
        public DateTime Ends
        {
            get => endsField;
            set => endsField = value;
        }
        [XmlIgnore]
        public bool EndsSpecified
        {
            get => endsFieldSpecified;
            set => endsFieldSpecified = value;
        }
    }
}
