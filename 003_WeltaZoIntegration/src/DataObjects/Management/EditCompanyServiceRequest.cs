namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("editCompanyServiceRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class EditCompanyServiceRequest {
        
        private string carrierAbbreviationField;

        private string companyServiceCodeField;

        private string newCompanyServiceCodeField;

        private string newCompanyServiceDescriptionField;

        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }

        public string CompanyServiceCode {
            get {
                return this.companyServiceCodeField;
            }
            set {
                this.companyServiceCodeField = value;
            }
        }

        public string NewCompanyServiceCode {
            get {
                return this.newCompanyServiceCodeField;
            }
            set {
                this.newCompanyServiceCodeField = value;
            }
        }

        public string NewCompanyServiceDescription {
            get {
                return this.newCompanyServiceDescriptionField;
            }
            set {
                this.newCompanyServiceDescriptionField = value;
            }
        }
    }
}
