namespace WeltaZo.Integration.DataObjects.Management {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("lsoAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class LsoAccountProperties {
        
        private LsoMode lsoModeField;

        private LsoLabelType lsoLabelTypeField;

        private bool enablePublishRateRequestField;

        private string customerNumberField;

        private string billingReference1Field;

        private string billingReference2Field;

        private string billingReference3Field;

        private string billingReference4Field;

        private string trackingNumberBeginField;

        private string trackingNumberCurrentField;

        private string trackingNumberEndField;

        private string ftpServerNameField;

        private string ftpLoginField;

        private string ftpPasswordField;

        private string labelRef1TextField;

        private string labelRef1FieldField;

        private string labelRef2TextField;

        private string labelRef2FieldField;

        private string labelRef3TextField;

        private string labelRef3FieldField;

        private bool? mexicoServiceEnabledField;

        private bool? plusServiceEnabledField;

        private bool? noonServiceEnabledField;

        private bool? isSimpleField;

        private bool? isVerifiedField;

        private string billingAccountNumberField;
        
        public LsoAccountProperties() {
            this.lsoModeField = LsoMode.Legacy;
            this.lsoLabelTypeField = LsoLabelType.Legacy;
        }
        
        public LsoMode LsoMode {
            get {
                return this.lsoModeField;
            }
            set {
                this.lsoModeField = value;
            }
        }
        
        public LsoLabelType LsoLabelType {
            get {
                return this.lsoLabelTypeField;
            }
            set {
                this.lsoLabelTypeField = value;
            }
        }
        
        public bool EnablePublishRateRequest {
            get {
                return this.enablePublishRateRequestField;
            }
            set {
                this.enablePublishRateRequestField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CustomerNumber {
            get {
                return this.customerNumberField;
            }
            set {
                this.customerNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BillingReference1 {
            get {
                return this.billingReference1Field;
            }
            set {
                this.billingReference1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BillingReference2 {
            get {
                return this.billingReference2Field;
            }
            set {
                this.billingReference2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BillingReference3 {
            get {
                return this.billingReference3Field;
            }
            set {
                this.billingReference3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BillingReference4 {
            get {
                return this.billingReference4Field;
            }
            set {
                this.billingReference4Field = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? MexicoServiceEnabled {
            get {
                return this.mexicoServiceEnabledField;
            }
            set {
                this.mexicoServiceEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? PlusServiceEnabled {
            get {
                return this.plusServiceEnabledField;
            }
            set {
                this.plusServiceEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? NoonServiceEnabled {
            get {
                return this.noonServiceEnabledField;
            }
            set {
                this.noonServiceEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? IsSimple {
            get {
                return this.isSimpleField;
            }
            set {
                this.isSimpleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? IsVerified {
            get {
                return this.isVerifiedField;
            }
            set {
                this.isVerifiedField = value;
            }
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
    }
}
