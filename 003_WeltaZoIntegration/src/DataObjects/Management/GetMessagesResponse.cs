#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getMessagesResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class GetMessagesResponse {
        
        private MessageProperties[] messagesField;
        
        private ManagementResponse managementResponseField;
        
        [System.Xml.Serialization.XmlElementAttribute("Messages")]
        public MessageProperties[] Messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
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
