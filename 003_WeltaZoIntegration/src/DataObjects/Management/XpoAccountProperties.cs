#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("xpoAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class XpoAccountProperties {
        
        private string shipperNumberField;
        
        private AccountType transactionModeField;
        
        private XpoLabelFormat labelFormatField;
        
        private string shipperReferenceFieldField;
        
        private string purchaseOrderNumberReferenceFieldField;
        
        private string additionalReference1FieldField;
        
        private string additionalReference1CodeField;
        
        private string additionalReference2FieldField;
        
        private string additionalReference2CodeField;
        
        private string additionalReference3FieldField;
        
        private string additionalReference3CodeField;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;
        
        public XpoAccountProperties() {
            this.transactionModeField = AccountType.Test;
            this.labelFormatField = XpoLabelFormat.LBL01;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipperNumber {
            get {
                return this.shipperNumberField;
            }
            set {
                this.shipperNumberField = value;
            }
        }
        
        public AccountType TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }
        
        public XpoLabelFormat LabelFormat {
            get {
                return this.labelFormatField;
            }
            set {
                this.labelFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipperReferenceField {
            get {
                return this.shipperReferenceFieldField;
            }
            set {
                this.shipperReferenceFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PurchaseOrderNumberReferenceField {
            get {
                return this.purchaseOrderNumberReferenceFieldField;
            }
            set {
                this.purchaseOrderNumberReferenceFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AdditionalReference1Field {
            get {
                return this.additionalReference1FieldField;
            }
            set {
                this.additionalReference1FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AdditionalReference1Code {
            get {
                return this.additionalReference1CodeField;
            }
            set {
                this.additionalReference1CodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AdditionalReference2Field {
            get {
                return this.additionalReference2FieldField;
            }
            set {
                this.additionalReference2FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AdditionalReference2Code {
            get {
                return this.additionalReference2CodeField;
            }
            set {
                this.additionalReference2CodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AdditionalReference3Field {
            get {
                return this.additionalReference3FieldField;
            }
            set {
                this.additionalReference3FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AdditionalReference3Code {
            get {
                return this.additionalReference3CodeField;
            }
            set {
                this.additionalReference3CodeField = value;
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

#pragma warning restore 1591
