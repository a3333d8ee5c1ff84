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
    [System.Xml.Serialization.XmlRootAttribute("dhlAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class DhlAccountProperties {
        
        private string shipperAccountNumberField;
        
        private string userNameField;
        
        private string passwordField;
        
        private System.Nullable<bool> alwaysPdfLabelsField;
        
        private DhlTransactionMode transactionModeField;
        
        private string reference1CodeField;
        
        private string reference1FieldField;
        
        private string reference2CodeField;
        
        private string reference2FieldField;
        
        private string reference3CodeField;
        
        private string reference3FieldField;
        
        private string labelReferenceCodeField;
        
        private string labelReferenceFieldField;
        
        private DhlAccountType accountTypeField;
        
        private string ecsPickupNumberField;
        
        private string ecsDistributionCenterField;
        
        private string ecsBillingReference1Field;
        
        private string ecsBillingReference2Field;
        
        private string ecsOrderSourceField;
        
        private string ecsMerchantIdField;
        
        private string ecsCustomLabelText1Field;
        
        private string ecsCustomLabelText2Field;
        
        private string ecsPackageDescriptionField;
        
        private string ecsPackageReferenceField;
        
        private string ecsPackageIdField;
        
        private string ecsDefaultServiceEndorsementField;
        
        public DhlAccountProperties() {
            this.alwaysPdfLabelsField = false;
            this.transactionModeField = DhlTransactionMode.Production;
            this.accountTypeField = DhlAccountType.Express;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipperAccountNumber {
            get {
                return this.shipperAccountNumberField;
            }
            set {
                this.shipperAccountNumberField = value;
            }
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> AlwaysPdfLabels {
            get {
                return this.alwaysPdfLabelsField;
            }
            set {
                this.alwaysPdfLabelsField = value;
            }
        }
        
        public DhlTransactionMode TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Reference1Code {
            get {
                return this.reference1CodeField;
            }
            set {
                this.reference1CodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Reference1Field {
            get {
                return this.reference1FieldField;
            }
            set {
                this.reference1FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Reference2Code {
            get {
                return this.reference2CodeField;
            }
            set {
                this.reference2CodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Reference2Field {
            get {
                return this.reference2FieldField;
            }
            set {
                this.reference2FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Reference3Code {
            get {
                return this.reference3CodeField;
            }
            set {
                this.reference3CodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Reference3Field {
            get {
                return this.reference3FieldField;
            }
            set {
                this.reference3FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelReferenceCode {
            get {
                return this.labelReferenceCodeField;
            }
            set {
                this.labelReferenceCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelReferenceField {
            get {
                return this.labelReferenceFieldField;
            }
            set {
                this.labelReferenceFieldField = value;
            }
        }
        
        public DhlAccountType AccountType {
            get {
                return this.accountTypeField;
            }
            set {
                this.accountTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EcsPickupNumber {
            get {
                return this.ecsPickupNumberField;
            }
            set {
                this.ecsPickupNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EcsDistributionCenter {
            get {
                return this.ecsDistributionCenterField;
            }
            set {
                this.ecsDistributionCenterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EcsBillingReference1 {
            get {
                return this.ecsBillingReference1Field;
            }
            set {
                this.ecsBillingReference1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EcsBillingReference2 {
            get {
                return this.ecsBillingReference2Field;
            }
            set {
                this.ecsBillingReference2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EcsOrderSource {
            get {
                return this.ecsOrderSourceField;
            }
            set {
                this.ecsOrderSourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EcsMerchantId {
            get {
                return this.ecsMerchantIdField;
            }
            set {
                this.ecsMerchantIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EcsCustomLabelText1 {
            get {
                return this.ecsCustomLabelText1Field;
            }
            set {
                this.ecsCustomLabelText1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EcsCustomLabelText2 {
            get {
                return this.ecsCustomLabelText2Field;
            }
            set {
                this.ecsCustomLabelText2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EcsPackageDescription {
            get {
                return this.ecsPackageDescriptionField;
            }
            set {
                this.ecsPackageDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EcsPackageReference {
            get {
                return this.ecsPackageReferenceField;
            }
            set {
                this.ecsPackageReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EcsPackageId {
            get {
                return this.ecsPackageIdField;
            }
            set {
                this.ecsPackageIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EcsDefaultServiceEndorsement {
            get {
                return this.ecsDefaultServiceEndorsementField;
            }
            set {
                this.ecsDefaultServiceEndorsementField = value;
            }
        }
    }
}
