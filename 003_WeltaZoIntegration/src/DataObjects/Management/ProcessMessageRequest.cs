#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("processMessageRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ProcessMessageRequest {
        
        private CarrierAccountIdentifier carrierAccountIdentifierField;
        
        private string messageTypeField;
        
        private string messageDescriptionField;
        
        private string messageKeyField;
        
        public CarrierAccountIdentifier CarrierAccountIdentifier {
            get {
                return this.carrierAccountIdentifierField;
            }
            set {
                this.carrierAccountIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MessageType {
            get {
                return this.messageTypeField;
            }
            set {
                this.messageTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MessageDescription {
            get {
                return this.messageDescriptionField;
            }
            set {
                this.messageDescriptionField = value;
            }
        }
        
        public string MessageKey {
            get {
                return this.messageKeyField;
            }
            set {
                this.messageKeyField = value;
            }
        }
    }
}

#pragma warning restore 1591
