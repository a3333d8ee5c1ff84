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
    public class Party
    {
        private string accountNumberField;

        private TaxpayerIdentification[] tinsField;

        private Contact contactField;

        private Address addressField;

        [XmlElementAttribute(Order = 0)]
        public string AccountNumber
        {
            get { return accountNumberField; }
            set { accountNumberField = value; }
        }

        [XmlElementAttribute("Tins", Order = 1)]
        public TaxpayerIdentification[] Tins
        {
            get { return tinsField; }
            set { tinsField = value; }
        }

        [XmlElementAttribute(Order = 2)]
        public Contact Contact
        {
            get { return contactField; }
            set { contactField = value; }
        }

        [XmlElementAttribute(Order = 3)]
        public Address Address
        {
            get { return addressField; }
            set { addressField = value; }
        }
    }
}
