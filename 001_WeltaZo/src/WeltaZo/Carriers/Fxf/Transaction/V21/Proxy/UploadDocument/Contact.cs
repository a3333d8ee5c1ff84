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
    public class Contact
    {

        private string contactIdField;

        private string personNameField;

        private string titleField;

        private string companyNameField;

        private string phoneNumberField;

        private string phoneExtensionField;

        private string tollFreePhoneNumberField;

        private string pagerNumberField;

        private string faxNumberField;

        private string eMailAddressField;

        [XmlElementAttribute(Order = 0)]
        public string ContactId
        {
            get
            {
                return this.contactIdField;
            }
            set
            {
                this.contactIdField = value;
            }
        }

        [XmlElementAttribute(Order = 1)]
        public string PersonName
        {
            get
            {
                return this.personNameField;
            }
            set
            {
                this.personNameField = value;
            }
        }

        [XmlElementAttribute(Order = 2)]
        public string Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        [XmlElementAttribute(Order = 3)]
        public string CompanyName
        {
            get
            {
                return this.companyNameField;
            }
            set
            {
                this.companyNameField = value;
            }
        }

        [XmlElementAttribute(Order = 4)]
        public string PhoneNumber
        {
            get
            {
                return this.phoneNumberField;
            }
            set
            {
                this.phoneNumberField = value;
            }
        }

        [XmlElementAttribute(Order = 5)]
        public string PhoneExtension
        {
            get
            {
                return this.phoneExtensionField;
            }
            set
            {
                this.phoneExtensionField = value;
            }
        }

        [XmlElementAttribute(Order = 6)]
        public string TollFreePhoneNumber
        {
            get
            {
                return this.tollFreePhoneNumberField;
            }
            set
            {
                this.tollFreePhoneNumberField = value;
            }
        }

        [XmlElementAttribute(Order = 7)]
        public string PagerNumber
        {
            get
            {
                return this.pagerNumberField;
            }
            set
            {
                this.pagerNumberField = value;
            }
        }

        [XmlElementAttribute(Order = 8)]
        public string FaxNumber
        {
            get
            {
                return this.faxNumberField;
            }
            set
            {
                this.faxNumberField = value;
            }
        }

        [XmlElementAttribute(Order = 9)]
        public string EMailAddress
        {
            get
            {
                return this.eMailAddressField;
            }
            set
            {
                this.eMailAddressField = value;
            }
        }
    }
}
