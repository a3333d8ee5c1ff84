#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("carrierAccountIdentifier", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class CarrierAccountIdentifier {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private string siteAccountNameField;
        
        private string siteAccountNumberField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SiteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SiteAccountName {
            get {
                return this.siteAccountNameField;
            }
            set {
                this.siteAccountNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SiteAccountNumber {
            get {
                return this.siteAccountNumberField;
            }
            set {
                this.siteAccountNumberField = value;
            }
        }
    }
}

#pragma warning restore 1591
