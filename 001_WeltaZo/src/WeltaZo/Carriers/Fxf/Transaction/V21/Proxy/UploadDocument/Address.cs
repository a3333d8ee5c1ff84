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
    public class Address
    {

        private string[] streetLinesField;

        private string cityField;

        private string stateOrProvinceCodeField;

        private string postalCodeField;

        private string urbanizationCodeField;

        private string countryCodeField;

        private string countryNameField;

        private bool residentialField;

        private bool residentialFieldSpecified;

        private string geographicCoordinatesField;

        [XmlElementAttribute("StreetLines", Order = 0)]
        public string[] StreetLines
        {
            get
            {
                return this.streetLinesField;
            }
            set
            {
                this.streetLinesField = value;
            }
        }

        [XmlElementAttribute(Order = 1)]
        public string City
        {
            get
            {
                return this.cityField;
            }
            set
            {
                this.cityField = value;
            }
        }

        [XmlElementAttribute(Order = 2)]
        public string StateOrProvinceCode
        {
            get
            {
                return this.stateOrProvinceCodeField;
            }
            set
            {
                this.stateOrProvinceCodeField = value;
            }
        }

        [XmlElementAttribute(Order = 3)]
        public string PostalCode
        {
            get
            {
                return this.postalCodeField;
            }
            set
            {
                this.postalCodeField = value;
            }
        }

        [XmlElementAttribute(Order = 4)]
        public string UrbanizationCode
        {
            get
            {
                return this.urbanizationCodeField;
            }
            set
            {
                this.urbanizationCodeField = value;
            }
        }

        [XmlElementAttribute(Order = 5)]
        public string CountryCode
        {
            get
            {
                return this.countryCodeField;
            }
            set
            {
                this.countryCodeField = value;
            }
        }

        [XmlElementAttribute(Order = 6)]
        public string CountryName
        {
            get
            {
                return this.countryNameField;
            }
            set
            {
                this.countryNameField = value;
            }
        }

        [XmlElementAttribute(Order = 7)]
        public bool Residential
        {
            get
            {
                return this.residentialField;
            }
            set
            {
                this.residentialField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ResidentialSpecified
        {
            get
            {
                return this.residentialFieldSpecified;
            }
            set
            {
                this.residentialFieldSpecified = value;
            }
        }

        [XmlElementAttribute(Order = 8)]
        public string GeographicCoordinates
        {
            get
            {
                return this.geographicCoordinatesField;
            }
            set
            {
                this.geographicCoordinatesField = value;
            }
        }
    }
}
