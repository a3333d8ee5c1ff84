namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("editGenericCarrierRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class EditGenericCarrierRequest {
        
        private string carrierAbbreviationField;

        private string newCarrierAbbreviationField;

        private string newCarrierDescriptionField;

        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }

        public string NewCarrierAbbreviation {
            get {
                return this.newCarrierAbbreviationField;
            }
            set {
                this.newCarrierAbbreviationField = value;
            }
        }

        public string NewCarrierDescription {
            get {
                return this.newCarrierDescriptionField;
            }
            set {
                this.newCarrierDescriptionField = value;
            }
        }
    }
}
