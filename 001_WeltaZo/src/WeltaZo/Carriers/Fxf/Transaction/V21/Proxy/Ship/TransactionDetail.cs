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
    public class TransactionDetail
    {

        private string customerTransactionIdField;

        private Localization localizationField;

        [XmlElementAttribute(Order = 0)]
        public string CustomerTransactionId
        {
            get { return customerTransactionIdField; }
            set { customerTransactionIdField = value; }
        }

        [XmlElementAttribute(Order = 1)]
        public Localization Localization
        {
            get { return localizationField; }
            set { localizationField = value; }
        }
    }
}
