using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace WeltaZo.Integration.DataObjects.Management
{
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("calAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class CalAccountProperties {
        
        private string sequenceNumberField;
        
        private string trackingNumberBeginField;
        
        private string trackingNumberCurrentField;
        
        private string trackingNumberEndField;
        
        private string referenceFieldField;
        
        private string ftpServerNameField;
        
        private string ftpLoginField;
        
        private string ftpPasswordField;
        
        private string ftpUploadPrefixField;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;
        
        private CalLabelType labelTypeField;
        
        private CalAccountMode accountModeField;
        
        private WeltaZo.Integration.DataObjects.Management.AccountType accountTypeField;
        
        private string owsAccountNumberField;
        
        private string owsAccountPasswordField;
        
        private string customerReference1Field;
        
        private string customerReference2Field;
        
        private string customerReference3Field;
        
        public CalAccountProperties() {
            this.labelTypeField = CalLabelType.Legacy;
            this.accountModeField = CalAccountMode.Legacy;
            this.accountTypeField = WeltaZo.Integration.DataObjects.Management.AccountType.Production;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SequenceNumber {
            get {
                return this.sequenceNumberField;
            }
            set {
                this.sequenceNumberField = value;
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
        public string FtpUploadPrefix {
            get {
                return this.ftpUploadPrefixField;
            }
            set {
                this.ftpUploadPrefixField = value;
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
        
        public CalLabelType LabelType {
            get {
                return this.labelTypeField;
            }
            set {
                this.labelTypeField = value;
            }
        }
        
        public CalAccountMode AccountMode {
            get {
                return this.accountModeField;
            }
            set {
                this.accountModeField = value;
            }
        }
        
        public WeltaZo.Integration.DataObjects.Management.AccountType AccountType {
            get {
                return this.accountTypeField;
            }
            set {
                this.accountTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OwsAccountNumber {
            get {
                return this.owsAccountNumberField;
            }
            set {
                this.owsAccountNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OwsAccountPassword {
            get {
                return this.owsAccountPasswordField;
            }
            set {
                this.owsAccountPasswordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CustomerReference1 {
            get {
                return this.customerReference1Field;
            }
            set {
                this.customerReference1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CustomerReference2 {
            get {
                return this.customerReference2Field;
            }
            set {
                this.customerReference2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CustomerReference3 {
            get {
                return this.customerReference3Field;
            }
            set {
                this.customerReference3Field = value;
            }
        }
    }
}
