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
    public class Money
    {
        private string currencyField;

        private decimal amountField;

        [XmlElementAttribute(Order = 0)]
        public string Currency
        {
            get { return currencyField; }
            set { currencyField = value; }
        }

        [XmlElementAttribute(Order = 1)]
        public decimal Amount
        {
            get { return amountField; }
            set { amountField = value; }
        }
    }
}
