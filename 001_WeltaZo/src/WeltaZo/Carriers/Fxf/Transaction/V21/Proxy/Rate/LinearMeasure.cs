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
    public class LinearMeasure
    {
        private decimal valueField;
        private bool valueFieldSpecified;
        private LinearUnits unitsField;
        private bool unitsFieldSpecified;
        [XmlElement(Order = 0)]
        public decimal Value
        {
            get => valueField;
            set => valueField = value;
        }
        [XmlIgnore]
        public bool ValueSpecified
        {
            get => valueFieldSpecified;
            set => valueFieldSpecified = value;
        }
        [XmlElement(Order = 1)]
        public LinearUnits Units
        {
            get => unitsField;
            set => unitsField = value;
        }
        [XmlIgnore]
        public bool UnitsSpecified
        {
            get => unitsFieldSpecified;
            set => unitsFieldSpecified = value;
        }
    }
}
