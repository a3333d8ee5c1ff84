namespace WeltaZo.Integration.DataObjects.Management {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class MexAccountProperties {
        
        private string customerIdField;

        private string sortCodeVersionField;

        private string mailerIdField;

        private string ftpServerNameField;

        private string ftpLoginField;

        private string ftpPasswordField;

        private string dTFtpServerNameField;

        private string dTFtpLoginField;

        private string dTFtpPasswordField;

        private string trackingNumberBeginField;

        private string trackingNumberCurrentField;

        private string trackingNumberEndField;

        private string referenceFieldField;

        private string messageField;

        private TransmissionType ediTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CustomerId {
            get {
                return this.customerIdField;
            }
            set {
                this.customerIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SortCodeVersion {
            get {
                return this.sortCodeVersionField;
            }
            set {
                this.sortCodeVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MailerId {
            get {
                return this.mailerIdField;
            }
            set {
                this.mailerIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FtpServerName {
            get {
                return this.ftpServerNameField;
            }
            set {
                this.ftpServerNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FtpLogin {
            get {
                return this.ftpLoginField;
            }
            set {
                this.ftpLoginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FtpPassword {
            get {
                return this.ftpPasswordField;
            }
            set {
                this.ftpPasswordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DTFtpServerName {
            get {
                return this.dTFtpServerNameField;
            }
            set {
                this.dTFtpServerNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DTFtpLogin {
            get {
                return this.dTFtpLoginField;
            }
            set {
                this.dTFtpLoginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DTFtpPassword {
            get {
                return this.dTFtpPasswordField;
            }
            set {
                this.dTFtpPasswordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TrackingNumberBegin {
            get {
                return this.trackingNumberBeginField;
            }
            set {
                this.trackingNumberBeginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TrackingNumberCurrent {
            get {
                return this.trackingNumberCurrentField;
            }
            set {
                this.trackingNumberCurrentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TrackingNumberEnd {
            get {
                return this.trackingNumberEndField;
            }
            set {
                this.trackingNumberEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceField {
            get {
                return this.referenceFieldField;
            }
            set {
                this.referenceFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public TransmissionType EdiType {
            get {
                return this.ediTypeField;
            }
            set {
                this.ediTypeField = value;
            }
        }
    }
}
