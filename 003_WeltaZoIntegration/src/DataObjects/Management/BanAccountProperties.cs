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
    [System.Xml.Serialization.XmlRootAttribute("banAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class BanAccountProperties {
        
        private string userNameField;
        
        private string passwordField;
        
        private BanTransactionMode transactionModeField;
        
        private WeltaZo.Integration.DataObjects.Management.AutoSelectMode autoSelectModeField;
        
        private string customerPORefFieldField;
        
        private string invoiceNumberRefFieldField;
        
        private string billingNumberRefFieldField;
        
        private string proNumberBeginField;
        
        private string proNumberCurrentField;
        
        private string proNumberEndField;
        
        private System.Nullable<bool> proNumberRequiredField;
        
        private string proNumberFixedPrefixField;
        
        private string proNumberFixedSuffixField;
        
        private string proNumberLengthField;
        
        private string proNumberIncrementField;
        
        private ProNumerCheckDigitOption proNumerCheckDigitField;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;
        
        public BanAccountProperties() {
            this.transactionModeField = BanTransactionMode.Production;
            this.autoSelectModeField = WeltaZo.Integration.DataObjects.Management.AutoSelectMode.LeastCost;
            this.proNumberLengthField = "0";
            this.proNumberIncrementField = "1";
            this.proNumerCheckDigitField = ProNumerCheckDigitOption.A006;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public BanTransactionMode TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }
        
        public WeltaZo.Integration.DataObjects.Management.AutoSelectMode AutoSelectMode {
            get {
                return this.autoSelectModeField;
            }
            set {
                this.autoSelectModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CustomerPORefField {
            get {
                return this.customerPORefFieldField;
            }
            set {
                this.customerPORefFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InvoiceNumberRefField {
            get {
                return this.invoiceNumberRefFieldField;
            }
            set {
                this.invoiceNumberRefFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BillingNumberRefField {
            get {
                return this.billingNumberRefFieldField;
            }
            set {
                this.billingNumberRefFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberBegin {
            get {
                return this.proNumberBeginField;
            }
            set {
                this.proNumberBeginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberCurrent {
            get {
                return this.proNumberCurrentField;
            }
            set {
                this.proNumberCurrentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberEnd {
            get {
                return this.proNumberEndField;
            }
            set {
                this.proNumberEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> ProNumberRequired {
            get {
                return this.proNumberRequiredField;
            }
            set {
                this.proNumberRequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberFixedPrefix {
            get {
                return this.proNumberFixedPrefixField;
            }
            set {
                this.proNumberFixedPrefixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberFixedSuffix {
            get {
                return this.proNumberFixedSuffixField;
            }
            set {
                this.proNumberFixedSuffixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", IsNullable=true)]
        public string ProNumberLength {
            get {
                return this.proNumberLengthField;
            }
            set {
                this.proNumberLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ProNumberIncrement {
            get {
                return this.proNumberIncrementField;
            }
            set {
                this.proNumberIncrementField = value;
            }
        }
        
        public ProNumerCheckDigitOption ProNumerCheckDigit {
            get {
                return this.proNumerCheckDigitField;
            }
            set {
                this.proNumerCheckDigitField = value;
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
