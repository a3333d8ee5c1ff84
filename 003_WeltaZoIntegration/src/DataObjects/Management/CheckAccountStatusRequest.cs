#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("checkAccountStatusRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class CheckAccountStatusRequest {
        
        private CarrierAccountIdentifier carrierAccountIdentifierField;
        
        public CarrierAccountIdentifier CarrierAccountIdentifier {
            get {
                return this.carrierAccountIdentifierField;
            }
            set {
                this.carrierAccountIdentifierField = value;
            }
        }
    }
}

#pragma warning restore 1591
