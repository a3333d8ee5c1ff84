namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/uploaddocument/v19")]
    public class Party
    {

        private string accountNumberField;

        private TaxpayerIdentification[] tinsField;

        private Contact contactField;

        private Address addressField;

        [XmlElementAttribute(Order = 0)]
        public string AccountNumber
        {
            get
            {
                return this.accountNumberField;
            }
            set
            {
                this.accountNumberField = value;
            }
        }

        [XmlElementAttribute("Tins", Order = 1)]
        public TaxpayerIdentification[] Tins
        {
            get
            {
                return this.tinsField;
            }
            set
            {
                this.tinsField = value;
            }
        }

        [XmlElementAttribute(Order = 2)]
        public Contact Contact
        {
            get
            {
                return this.contactField;
            }
            set
            {
                this.contactField = value;
            }
        }

        [XmlElementAttribute(Order = 3)]
        public Address Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }
    }
}
