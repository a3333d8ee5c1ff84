#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("dalsalorAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class DalsalorAccountProperties {
        
        private string shipperNumberField;
        
        private string bookNumberCurrentField;
        
        private string pageNumberCurrentField;
        
        private string tracking1ZCurrentField;
        
        private string trackingPTNCurrentField;
        
        private string quantumViewSubjectCodeField;
        
        private string refType1Field;
        
        private string refField1Field;
        
        private string refType2Field;
        
        private string refField2Field;
        
        private string refType3Field;
        
        private string refField3Field;
        
        private string refType4Field;
        
        private string refField4Field;
        
        private string refType5Field;
        
        private string refField5Field;
        
        private string refType6Field;
        
        private string refField6Field;
        
        private string refType7Field;
        
        private string refField7Field;
        
        private string commissionStatusField;
        
        private CwtConsolidationMode cwtConsolidationModeField;
        
        private CwtConsolidationType cwtConsolidationTypeField;
        
        private DalsalorContractServiceAccountProperties contractServiceAccountPropertiesField;
        
        private string rateTypeField;
        
        private string rFAMailerIDField;
        
        private string rFAStartSeqNumField;
        
        private string rFAEndSeqNumField;
        
        private string rFACurrentSeqNumField;
        
        private string surePostSeqRefreshCountField;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;
        
        private string umiSeqRefreshCountField;
        
        private DalsalorBagProperty[] dalsalorPropertiesBagField;
        
        public DalsalorAccountProperties() {
            this.bookNumberCurrentField = "0";
            this.pageNumberCurrentField = "0";
            this.cwtConsolidationModeField = WeltaZo.Integration.DataObjects.Management.CwtConsolidationMode.None;
            this.cwtConsolidationTypeField = WeltaZo.Integration.DataObjects.Management.CwtConsolidationType.CWS;
            this.surePostSeqRefreshCountField = "1";
            this.umiSeqRefreshCountField = "1";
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", IsNullable=true)]
        public string BookNumberCurrent {
            get {
                return this.bookNumberCurrentField;
            }
            set {
                this.bookNumberCurrentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", IsNullable=true)]
        public string PageNumberCurrent {
            get {
                return this.pageNumberCurrentField;
            }
            set {
                this.pageNumberCurrentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Tracking1ZCurrent {
            get {
                return this.tracking1ZCurrentField;
            }
            set {
                this.tracking1ZCurrentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TrackingPTNCurrent {
            get {
                return this.trackingPTNCurrentField;
            }
            set {
                this.trackingPTNCurrentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string QuantumViewSubjectCode {
            get {
                return this.quantumViewSubjectCodeField;
            }
            set {
                this.quantumViewSubjectCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefType1 {
            get {
                return this.refType1Field;
            }
            set {
                this.refType1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField1 {
            get {
                return this.refField1Field;
            }
            set {
                this.refField1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefType2 {
            get {
                return this.refType2Field;
            }
            set {
                this.refType2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField2 {
            get {
                return this.refField2Field;
            }
            set {
                this.refField2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefType3 {
            get {
                return this.refType3Field;
            }
            set {
                this.refType3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField3 {
            get {
                return this.refField3Field;
            }
            set {
                this.refField3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefType4 {
            get {
                return this.refType4Field;
            }
            set {
                this.refType4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField4 {
            get {
                return this.refField4Field;
            }
            set {
                this.refField4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefType5 {
            get {
                return this.refType5Field;
            }
            set {
                this.refType5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField5 {
            get {
                return this.refField5Field;
            }
            set {
                this.refField5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefType6 {
            get {
                return this.refType6Field;
            }
            set {
                this.refType6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField6 {
            get {
                return this.refField6Field;
            }
            set {
                this.refField6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefType7 {
            get {
                return this.refType7Field;
            }
            set {
                this.refType7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField7 {
            get {
                return this.refField7Field;
            }
            set {
                this.refField7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CommissionStatus {
            get {
                return this.commissionStatusField;
            }
            set {
                this.commissionStatusField = value;
            }
        }
        
        public CwtConsolidationMode CwtConsolidationMode {
            get {
                return this.cwtConsolidationModeField;
            }
            set {
                this.cwtConsolidationModeField = value;
            }
        }
        
        public CwtConsolidationType CwtConsolidationType {
            get {
                return this.cwtConsolidationTypeField;
            }
            set {
                this.cwtConsolidationTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DalsalorContractServiceAccountProperties ContractServiceAccountProperties {
            get {
                return this.contractServiceAccountPropertiesField;
            }
            set {
                this.contractServiceAccountPropertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RateType {
            get {
                return this.rateTypeField;
            }
            set {
                this.rateTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RFAMailerID {
            get {
                return this.rFAMailerIDField;
            }
            set {
                this.rFAMailerIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RFAStartSeqNum {
            get {
                return this.rFAStartSeqNumField;
            }
            set {
                this.rFAStartSeqNumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RFAEndSeqNum {
            get {
                return this.rFAEndSeqNumField;
            }
            set {
                this.rFAEndSeqNumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RFACurrentSeqNum {
            get {
                return this.rFACurrentSeqNumField;
            }
            set {
                this.rFACurrentSeqNumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", IsNullable=true)]
        public string SurePostSeqRefreshCount {
            get {
                return this.surePostSeqRefreshCountField;
            }
            set {
                this.surePostSeqRefreshCountField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", IsNullable=true)]
        public string UmiSeqRefreshCount {
            get {
                return this.umiSeqRefreshCountField;
            }
            set {
                this.umiSeqRefreshCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DalsalorPropertiesBag", IsNullable=true)]
        public DalsalorBagProperty[] DalsalorPropertiesBag {
            get {
                return this.dalsalorPropertiesBagField;
            }
            set {
                this.dalsalorPropertiesBagField = value;
            }
        }
    }
}

#pragma warning restore 1591
