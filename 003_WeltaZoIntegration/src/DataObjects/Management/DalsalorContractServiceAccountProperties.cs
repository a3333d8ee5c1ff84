#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("DalsalorBasicAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class DalsalorContractServiceAccountProperties {
        
        private System.Nullable<bool> enabledField;
        
        private string mailerIDField;
        
        private string sequenceNumberBeginField;
        
        private string sequenceNumberCurrentField;
        
        private string sequenceNumberEndField;
        
        private string basicTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MailerID {
            get {
                return this.mailerIDField;
            }
            set {
                this.mailerIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SequenceNumberBegin {
            get {
                return this.sequenceNumberBeginField;
            }
            set {
                this.sequenceNumberBeginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SequenceNumberCurrent {
            get {
                return this.sequenceNumberCurrentField;
            }
            set {
                this.sequenceNumberCurrentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SequenceNumberEnd {
            get {
                return this.sequenceNumberEndField;
            }
            set {
                this.sequenceNumberEndField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string BasicType
        {
            get
            {
                return this.basicTypeField;
            }
            set
            {
                this.basicTypeField = value;
            }
        }

    }
}

#pragma warning restore 1591
