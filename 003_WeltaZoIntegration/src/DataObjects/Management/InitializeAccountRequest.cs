#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("initializeAccountRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class InitializeAccountRequest {
        
        private CarrierAccountIdentifier carrierAccountIdentifierField;
        
        private System.Nullable<bool> resetField;
        
        private AccountType accountTypeField;
        
        public InitializeAccountRequest() {
            this.accountTypeField = WeltaZo.Integration.DataObjects.Management.AccountType.Production;
        }
        
        public CarrierAccountIdentifier CarrierAccountIdentifier {
            get {
                return this.carrierAccountIdentifierField;
            }
            set {
                this.carrierAccountIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> Reset {
            get {
                return this.resetField;
            }
            set {
                this.resetField = value;
            }
        }
        
        public AccountType AccountType {
            get {
                return this.accountTypeField;
            }
            set {
                this.accountTypeField = value;
            }
        }
    }
}

#pragma warning restore 1591
