using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace WeltaZo.Integration.DataObjects.Rating
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addressInfo", Namespace = "http://WeltaZo.com/Rating.xsd", IsNullable = false)]
    public partial class AddressInfo
    {
        public AddressInfo()
        {
            this.countryField = "United States";
            this.countryIsoTypeField = CountryIsoType.IsoCountryName;
            this.isResidentialField = false;
            this.isSaturdayDeliveryField = false;
        }
        private string streetAddressField;

        private string cityField;

        private string stateField;

        private string zipField;

        private string countryField;

        private CountryIsoType countryIsoTypeField;

        private System.Nullable<bool> isResidentialField;

        private System.Nullable<bool> isSaturdayDeliveryField;


        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string StreetAddress
        {
            get
            {
                return this.streetAddressField;
            }
            set
            {
                this.streetAddressField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string State
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        public string Zip
        {
            get
            {
                return this.zipField;
            }
            set
            {
                this.zipField = value;
            }
        }

        public string Country
        {
            get
            {
                return this.countryField;
            }
            set
            {
                this.countryField = value;
            }
        }

        public CountryIsoType CountryIsoType
        {
            get
            {
                return this.countryIsoTypeField;
            }
            set
            {
                this.countryIsoTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<bool> IsResidential
        {
            get
            {
                return this.isResidentialField;
            }
            set
            {
                this.isResidentialField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<bool> IsSaturdayDelivery
        {
            get
            {
                return this.isSaturdayDeliveryField;
            }
            set
            {
                this.isSaturdayDeliveryField = value;
            }
        }
    }
}
