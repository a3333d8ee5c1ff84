namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addServiceCodeRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddServiceCodeRequest {
        
        private string carrierAbbreviationField;

        private string carrierServiceCodeField;

        private string newServiceCodeField;

        private string newServiceDescriptionField;

        private System.Nullable<bool> addToAllSitesField;
        
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }

        public string CarrierServiceCode {
            get {
                return this.carrierServiceCodeField;
            }
            set {
                this.carrierServiceCodeField = value;
            }
        }

        public string NewServiceCode {
            get {
                return this.newServiceCodeField;
            }
            set {
                this.newServiceCodeField = value;
            }
        }

        public string NewServiceDescription {
            get {
                return this.newServiceDescriptionField;
            }
            set {
                this.newServiceDescriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> AddToAllSites {
            get {
                return this.addToAllSitesField;
            }
            set {
                this.addToAllSitesField = value;
            }
        }
    }
}
