#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("checkAccountStatusResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class CheckAccountStatusResponse {
        
        private AccountInitializationStatus accountInitializationStatusField;
        
        private ManagementResponse managementResponseField;
        
        public AccountInitializationStatus AccountInitializationStatus {
            get {
                return this.accountInitializationStatusField;
            }
            set {
                this.accountInitializationStatusField = value;
            }
        }
        
        public ManagementResponse ManagementResponse {
            get {
                return this.managementResponseField;
            }
            set {
                this.managementResponseField = value;
            }
        }
    }
}

#pragma warning restore 1591
