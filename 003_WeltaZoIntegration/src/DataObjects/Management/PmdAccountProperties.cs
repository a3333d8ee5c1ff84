namespace WeltaZo.Integration.DataObjects.Management {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class PmdAccountProperties {
        
        private string billingAccountNumberField;

        private string productDescriptionField;

        private string productDescriptionRefFieldField;

        private string referenceField1Field;

        private PmdUploadTransmissionType uploadTransmissionTypeField;

        private string uploadServerField;

        private string uploadUserNameField;

        private string uploadPasswordField;

        private string uploadPrivateKeyFileField;

        private string labelRef1TextField;

        private string labelRef1FieldField;

        private string labelRef2TextField;

        private string labelRef2FieldField;

        private string labelRef3TextField;

        private string labelRef3FieldField;
        
        public PmdAccountProperties() {
            this.uploadTransmissionTypeField = PmdUploadTransmissionType.None;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BillingAccountNumber {
            get {
                return this.billingAccountNumberField;
            }
            set {
                this.billingAccountNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProductDescription {
            get {
                return this.productDescriptionField;
            }
            set {
                this.productDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProductDescriptionRefField {
            get {
                return this.productDescriptionRefFieldField;
            }
            set {
                this.productDescriptionRefFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceField1 {
            get {
                return this.referenceField1Field;
            }
            set {
                this.referenceField1Field = value;
            }
        }
        
        public PmdUploadTransmissionType UploadTransmissionType {
            get {
                return this.uploadTransmissionTypeField;
            }
            set {
                this.uploadTransmissionTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UploadServer {
            get {
                return this.uploadServerField;
            }
            set {
                this.uploadServerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UploadUserName {
            get {
                return this.uploadUserNameField;
            }
            set {
                this.uploadUserNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UploadPassword {
            get {
                return this.uploadPasswordField;
            }
            set {
                this.uploadPasswordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UploadPrivateKeyFile {
            get {
                return this.uploadPrivateKeyFileField;
            }
            set {
                this.uploadPrivateKeyFileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Text {
            get {
                return this.labelRef1TextField;
            }
            set {
                this.labelRef1TextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Field {
            get {
                return this.labelRef1FieldField;
            }
            set {
                this.labelRef1FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Text {
            get {
                return this.labelRef2TextField;
            }
            set {
                this.labelRef2TextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Field {
            get {
                return this.labelRef2FieldField;
            }
            set {
                this.labelRef2FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef3Text {
            get {
                return this.labelRef3TextField;
            }
            set {
                this.labelRef3TextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef3Field {
            get {
                return this.labelRef3FieldField;
            }
            set {
                this.labelRef3FieldField = value;
            }
        }
    }
}
