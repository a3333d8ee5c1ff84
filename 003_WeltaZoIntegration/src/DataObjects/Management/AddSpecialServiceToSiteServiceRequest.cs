namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addSpecialServiceToSiteServiceRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddSpecialServiceToSiteServiceRequest {
        
        private string siteNameField;

        private string carrierAbbreviationField;

        private string siteServiceCodeField;

        private string specialServiceNameField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SiteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
            }
        }

        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }

        public string SiteServiceCode {
            get {
                return this.siteServiceCodeField;
            }
            set {
                this.siteServiceCodeField = value;
            }
        }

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
