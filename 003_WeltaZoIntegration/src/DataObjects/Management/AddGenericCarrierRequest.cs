namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addGenericCarrierRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddGenericCarrierRequest {
        
        private Carrier genericCarrierField;

        public Carrier GenericCarrier {
            get {
                return this.genericCarrierField;
            }
            set {
                this.genericCarrierField = value;
            }
        }
    }
}
