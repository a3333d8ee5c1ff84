namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addGenericCarrierServiceRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddGenericCarrierServiceRequest {
        
        private string carrierAbbreviationField;

        private CarrierService carrierServiceField;

        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }

        public CarrierService CarrierService {
            get {
                return this.carrierServiceField;
            }
            set {
                this.carrierServiceField = value;
            }
        }
    }
}
