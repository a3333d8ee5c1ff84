namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("setGenericCarrierServiceConfigurationRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SetGenericCarrierServiceConfigurationRequest {
        
        private Account accountField;

        private string serviceCodeField;

        private CarrierServiceParameter[] carrierServiceConfigurationField;

        public Account Account {
            get {
                return this.accountField;
            }
            set {
                this.accountField = value;
            }
        }

        public string ServiceCode {
            get {
                return this.serviceCodeField;
            }
            set {
                this.serviceCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("CarrierServiceParameters", IsNullable=false)]
        public CarrierServiceParameter[] CarrierServiceConfiguration {
            get {
                return this.carrierServiceConfigurationField;
            }
            set {
                this.carrierServiceConfigurationField = value;
            }
        }
    }
}
