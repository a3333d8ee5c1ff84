namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getSpecialServiceRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class GetSpecialServiceRequest {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private string siteServiceCodeField;
        
        private string specialServiceNameField;
        
        /// <remarks/>
        public string SiteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
            }
        }
        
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
        public string SiteServiceCode {
            get {
                return this.siteServiceCodeField;
            }
            set {
                this.siteServiceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string SpecialServiceName {
            get {
                return this.specialServiceNameField;
            }
            set {
                this.specialServiceNameField = value;
            }
        }
    }
}
