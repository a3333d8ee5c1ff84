namespace WeltaZo.Integration.DataObjects.Rating.SolmerenRating {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/SolmerenRating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addressInfo", Namespace="http://WeltaZo.com/SolmerenRating.xsd", IsNullable=false)]
    public class AddressInfo {
        
        private string cityField;
        
        private string stateField;
        
        private string zipField;
        
        private string countryField;
        
        private CountryIsoType countryIsoTypeField;
        
        private System.Nullable<bool> isResidentialField;
        
        private System.Nullable<bool> isSaturdayDeliveryField;
        
        /// <remarks/>
        public AddressInfo() {
            this.countryField = "United States";
            this.countryIsoTypeField = CountryIsoType.IsoCountryName;
            this.isResidentialField = false;
            this.isSaturdayDeliveryField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public string Zip {
            get {
                return this.zipField;
            }
            set {
                this.zipField = value;
            }
        }
        
        /// <remarks/>
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        /// <remarks/>
        public CountryIsoType CountryIsoType {
            get {
                return this.countryIsoTypeField;
            }
            set {
                this.countryIsoTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsResidential {
            get {
                return this.isResidentialField;
            }
            set {
                this.isResidentialField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsSaturdayDelivery {
            get {
                return this.isSaturdayDeliveryField;
            }
            set {
                this.isSaturdayDeliveryField = value;
            }
        }
    }
}
