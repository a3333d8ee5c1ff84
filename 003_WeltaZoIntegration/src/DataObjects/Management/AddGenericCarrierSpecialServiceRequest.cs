namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addGenericCarrierSpecialServiceRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddGenericCarrierSpecialServiceRequest {
        
        private string carrierAbbreviationField;

        private CarrierSpecialService carrierSpecialServiceField;

        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }

        public CarrierSpecialService CarrierSpecialService {
            get {
                return this.carrierSpecialServiceField;
            }
            set {
                this.carrierSpecialServiceField = value;
            }
        }
    }
}
