namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addSpecialServiceToCompanyServiceRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddSpecialServiceToCompanyServiceRequest {
        
        private string carrierAbbreviationField;

        private string companyServiceCodeField;

        private string specialServiceNameField;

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
