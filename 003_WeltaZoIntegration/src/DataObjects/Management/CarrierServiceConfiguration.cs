namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("carrierServiceConfiguration", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class CarrierServiceConfiguration {
        
        private CarrierServiceParameter[] carrierServiceParametersField;

        [System.Xml.Serialization.XmlElementAttribute("CarrierServiceParameters")]
        public CarrierServiceParameter[] CarrierServiceParameters {
            get {
                return this.carrierServiceParametersField;
            }
            set {
                this.carrierServiceParametersField = value;
            }
        }
    }
}
