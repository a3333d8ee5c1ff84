namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("setGenericCarrierStatusRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SetGenericCarrierStatusRequest {
        
        private string[] siteNamesField;

        private string carrierAbbreviationField;

        private bool isActiveField;

        [System.Xml.Serialization.XmlElementAttribute("SiteNames")]
        public string[] SiteNames {
            get {
                return this.siteNamesField;
            }
            set {
                this.siteNamesField = value;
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

        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
    }
}
