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
    public class TaxpayerIdentification
    {
        private TinType tinTypeField;

        private string numberField;

        private string usageField;

        private System.DateTime effectiveDateField;

        private bool effectiveDateFieldSpecified;

        private System.DateTime expirationDateField;

        private bool expirationDateFieldSpecified;

        [XmlElementAttribute(Order = 0)]
        public TinType TinType
        {
            get { return tinTypeField; }
            set { tinTypeField = value; }
        }

        [XmlElementAttribute(Order = 1)]
        public string Number
        {
            get { return numberField; }
            set { numberField = value; }
        }

        [XmlElementAttribute(Order = 2)]
        public string Usage
        {
            get { return usageField; }
            set { usageField = value; }
        }

        [XmlElementAttribute(Order = 3)]
        public System.DateTime EffectiveDate
        {
            get { return effectiveDateField; }
            set { effectiveDateField = value; }
        }

        [XmlIgnoreAttribute()]
        public bool EffectiveDateSpecified
        {
            get { return effectiveDateFieldSpecified; }
            set { effectiveDateFieldSpecified = value; }
        }

        [XmlElementAttribute(Order = 4)]
        public System.DateTime ExpirationDate
        {
            get { return expirationDateField; }
            set { expirationDateField = value; }
        }

        [XmlIgnoreAttribute()]
        public bool ExpirationDateSpecified
        {
            get { return expirationDateFieldSpecified; }
            set { expirationDateFieldSpecified = value; }
        }
    }
}
