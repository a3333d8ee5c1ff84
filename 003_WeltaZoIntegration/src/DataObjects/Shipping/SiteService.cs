namespace WeltaZo.Integration.DataObjects.Shipping {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("siteService", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class SiteService {
        
        private string carrierAbbreviationField;
        
        private string carrierServiceCodeField;
        
        private string carrierServiceDescriptionField;
        
        private string siteServiceCodeField;
        
        private string siteServiceDescriptionField;
        
        private string serviceTypeField;
        
        private string serviceTypeCodeField;
        
        private string serviceLevelField;
        
        /// <remarks/>
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CarrierServiceCode {
            get {
                return this.carrierServiceCodeField;
            }
            set {
                this.carrierServiceCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CarrierServiceDescription {
            get {
                return this.carrierServiceDescriptionField;
            }
            set {
                this.carrierServiceDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public string SiteServiceCode {
            get {
                return this.siteServiceCodeField;
            }
            set {
                this.siteServiceCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SiteServiceDescription {
            get {
                return this.siteServiceDescriptionField;
            }
            set {
                this.siteServiceDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ServiceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ServiceTypeCode {
            get {
                return this.serviceTypeCodeField;
            }
            set {
                this.serviceTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ServiceLevel {
            get {
                return this.serviceLevelField;
            }
            set {
                this.serviceLevelField = value;
            }
        }
    }
}
