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
    public class ClientDetail
    {

        private string accountNumberField;

        private string meterNumberField;

        private string integratorIdField;

        private Localization localizationField;

        [XmlElementAttribute(Order = 0)]
        public string AccountNumber
        {
            get { return accountNumberField; }
            set { accountNumberField = value; }
        }

        [XmlElementAttribute(Order = 1)]
        public string MeterNumber
        {
            get { return meterNumberField; }
            set { meterNumberField = value; }
        }

        [XmlElementAttribute(Order = 2)]
        public string IntegratorId
        {
            get { return integratorIdField; }
            set { integratorIdField = value; }
        }

        [XmlElementAttribute(Order = 3)]
        public Localization Localization
        {
            get { return localizationField; }
            set { localizationField = value; }
        }
    }
}
