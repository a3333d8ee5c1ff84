using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class Weight
    {
        private WeightUnits unitsField;

        private decimal valueField;

        [XmlElementAttribute(Order = 0)]
        public WeightUnits Units
        {
            get { return unitsField; }
            set { unitsField = value; }
        }

        [XmlElementAttribute(Order = 1)]
        public decimal Value
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }
}
