namespace WeltaZo.Carriers.Stp.Proxy {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class DisputeInfoV1 {
        
        private DisputeStatus disputeStatusField;
        
        private System.DateTime disputeCreateDateField;
        
        private System.DateTime disputeLastUpdateDateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DisputeStatus DisputeStatus {
            get {
                return this.disputeStatusField;
            }
            set {
                this.disputeStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime DisputeCreateDate {
            get {
                return this.disputeCreateDateField;
            }
            set {
                this.disputeCreateDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime DisputeLastUpdateDate {
            get {
                return this.disputeLastUpdateDateField;
            }
            set {
                this.disputeLastUpdateDateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class ActualPackageInfo {
        
        private PackageTypeV11 actualPackageTypeField;
        
        private decimal actualWeightField;
        
        private decimal actualLengthField;
        
        private decimal actualWidthField;
        
        private decimal actualHeightField;
        
        public ActualPackageInfo() {
            this.actualWeightField = 0.0M;
            this.actualLengthField = 0.0M;
            this.actualWidthField = 0.0M;
            this.actualHeightField = 0.0M;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PackageTypeV11 ActualPackageType {
            get {
                return this.actualPackageTypeField;
            }
            set {
                this.actualPackageTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0.0")]
        public decimal ActualWeight {
            get {
                return this.actualWeightField;
            }
            set {
                this.actualWeightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0.0")]
        public decimal ActualLength {
            get {
                return this.actualLengthField;
            }
            set {
                this.actualLengthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0.0")]
        public decimal ActualWidth {
            get {
                return this.actualWidthField;
            }
            set {
                this.actualWidthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0.0")]
        public decimal ActualHeight {
            get {
                return this.actualHeightField;
            }
            set {
                this.actualHeightField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class ActualService {
        
        private ServiceType actualServiceTypeField;
        
        private decimal adjustedAmountField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ServiceType ActualServiceType {
            get {
                return this.actualServiceTypeField;
            }
            set {
                this.actualServiceTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal AdjustedAmount {
            get {
                return this.adjustedAmountField;
            }
            set {
                this.adjustedAmountField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class AdjustmentDetails {
        
        private AdjustmentStatus adjustmentStatusField;
        
        private System.Nullable<System.DateTime> dateAdjustmentProcessedField;
        
        private bool dateAdjustmentProcessedFieldSpecified;
        
        private System.Nullable<System.DateTime> dateRecordedField;
        
        private bool dateRecordedFieldSpecified;
        
        private string actualTrackingNumberField;
        
        private string actualFromZIPCodeField;
        
        private string actualToCountryField;
        
        private string actualToZipField;
        
        private ActualService actualServiceField;
        
        private AddOnV18[] actualAddOnsField;
        
        private ActualPackageInfo actualPackageInfoField;
        
        private DisputeInfoV1 disputeField;
        
        private string actualFromCountryField;
        
        private string actualFromCityField;
        
        private string actualToCityField;
        
        private SurchargeV3[] actualSurchargesField;
        
        private System.Nullable<decimal> otherSurchargeAmountsField;
        
        private bool otherSurchargeAmountsFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AdjustmentStatus AdjustmentStatus {
            get {
                return this.adjustmentStatusField;
            }
            set {
                this.adjustmentStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public System.Nullable<System.DateTime> DateAdjustmentProcessed {
            get {
                return this.dateAdjustmentProcessedField;
            }
            set {
                this.dateAdjustmentProcessedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateAdjustmentProcessedSpecified {
            get {
                return this.dateAdjustmentProcessedFieldSpecified;
            }
            set {
                this.dateAdjustmentProcessedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public System.Nullable<System.DateTime> DateRecorded {
            get {
                return this.dateRecordedField;
            }
            set {
                this.dateRecordedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateRecordedSpecified {
            get {
                return this.dateRecordedFieldSpecified;
            }
            set {
                this.dateRecordedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ActualTrackingNumber {
            get {
                return this.actualTrackingNumberField;
            }
            set {
                this.actualTrackingNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ActualFromZIPCode {
            get {
                return this.actualFromZIPCodeField;
            }
            set {
                this.actualFromZIPCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ActualToCountry {
            get {
                return this.actualToCountryField;
            }
            set {
                this.actualToCountryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string ActualToZip {
            get {
                return this.actualToZipField;
            }
            set {
                this.actualToZipField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public ActualService ActualService {
            get {
                return this.actualServiceField;
            }
            set {
                this.actualServiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=8)]
        public AddOnV18[] ActualAddOns {
            get {
                return this.actualAddOnsField;
            }
            set {
                this.actualAddOnsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public ActualPackageInfo ActualPackageInfo {
            get {
                return this.actualPackageInfoField;
            }
            set {
                this.actualPackageInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public DisputeInfoV1 Dispute {
            get {
                return this.disputeField;
            }
            set {
                this.disputeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string ActualFromCountry {
            get {
                return this.actualFromCountryField;
            }
            set {
                this.actualFromCountryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string ActualFromCity {
            get {
                return this.actualFromCityField;
            }
            set {
                this.actualFromCityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string ActualToCity {
            get {
                return this.actualToCityField;
            }
            set {
                this.actualToCityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=14)]
        public SurchargeV3[] ActualSurcharges {
            get {
                return this.actualSurchargesField;
            }
            set {
                this.actualSurchargesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=15)]
        public System.Nullable<decimal> OtherSurchargeAmounts {
            get {
                return this.otherSurchargeAmountsField;
            }
            set {
                this.otherSurchargeAmountsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherSurchargeAmountsSpecified {
            get {
                return this.otherSurchargeAmountsFieldSpecified;
            }
            set {
                this.otherSurchargeAmountsFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class AddOnV18 {
        
        private decimal amountField;
        
        private AddOnTypeV18 addOnTypeField;
        
        private string addOnDescriptionField;

        private AddOnTypeV18[][] requiresAllOfField;
        
        private AddOnTypeV18[] prohibitedWithAnyOfField;
        
        private string missingDataField;
        
        public AddOnV18() {
            this.amountField = 0.0M;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0.0")]
        public decimal Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AddOnTypeV18 AddOnType {
            get {
                return this.addOnTypeField;
            }
            set {
                this.addOnTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string AddOnDescription {
            get {
                return this.addOnDescriptionField;
            }
            set {
                this.addOnDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArray(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("RequiresOneOf")]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false, NestingLevel=1)]
        public AddOnTypeV18[][] RequiresAllOf {
            get {
                return this.requiresAllOfField;
            }
            set {
                this.requiresAllOfField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        public AddOnTypeV18[] ProhibitedWithAnyOf {
            get {
                return this.prohibitedWithAnyOfField;
            }
            set {
                this.prohibitedWithAnyOfField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string MissingData {
            get {
                return this.missingDataField;
            }
            set {
                this.missingDataField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class SurchargeV3 {
        
        private decimal amountField;
        
        private SurchargeTypeV3 surchargeTypeField;
        
        public SurchargeV3() {
            this.amountField = 0.0M;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0.0")]
        public decimal Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public SurchargeTypeV3 SurchargeType {
            get {
                return this.surchargeTypeField;
            }
            set {
                this.surchargeTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class RefundStatusV1 {
        
        private string postageRefundIdField;
        
        private System.Nullable<int> claimNumberField;
        
        private System.DateTime requestDateField;
        
        private PostageRefundStatusV1 postageRefundStatusField;
        
        private System.Nullable<System.DateTime> estimatedPostageRefundCompletionDateField;
        
        private bool estimatedPostageRefundCompletionDateFieldSpecified;
        
        private decimal postageAmountRequestedField;
        
        private decimal postageAmountApprovedField;
        
        private string postageRefundResultField;
        
        private System.Nullable<PostageRefundStatusV1> insuranceRefundStatusField;
        
        private bool insuranceRefundStatusFieldSpecified;
        
        private System.Nullable<System.DateTime> estimatedInsuranceRefundCompletionDateField;
        
        private bool estimatedInsuranceRefundCompletionDateFieldSpecified;
        
        private System.Nullable<decimal> insuranceAmountRequestedField;
        
        private bool insuranceAmountRequestedFieldSpecified;
        
        private System.Nullable<decimal> insuranceAmountApprovedField;
        
        private bool insuranceAmountApprovedFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string PostageRefundId {
            get {
                return this.postageRefundIdField;
            }
            set {
                this.postageRefundIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public System.Nullable<int> ClaimNumber {
            get {
                return this.claimNumberField;
            }
            set {
                this.claimNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime RequestDate {
            get {
                return this.requestDateField;
            }
            set {
                this.requestDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public PostageRefundStatusV1 PostageRefundStatus {
            get {
                return this.postageRefundStatusField;
            }
            set {
                this.postageRefundStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<System.DateTime> EstimatedPostageRefundCompletionDate {
            get {
                return this.estimatedPostageRefundCompletionDateField;
            }
            set {
                this.estimatedPostageRefundCompletionDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EstimatedPostageRefundCompletionDateSpecified {
            get {
                return this.estimatedPostageRefundCompletionDateFieldSpecified;
            }
            set {
                this.estimatedPostageRefundCompletionDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal PostageAmountRequested {
            get {
                return this.postageAmountRequestedField;
            }
            set {
                this.postageAmountRequestedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal PostageAmountApproved {
            get {
                return this.postageAmountApprovedField;
            }
            set {
                this.postageAmountApprovedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string PostageRefundResult {
            get {
                return this.postageRefundResultField;
            }
            set {
                this.postageRefundResultField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public System.Nullable<PostageRefundStatusV1> InsuranceRefundStatus {
            get {
                return this.insuranceRefundStatusField;
            }
            set {
                this.insuranceRefundStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InsuranceRefundStatusSpecified {
            get {
                return this.insuranceRefundStatusFieldSpecified;
            }
            set {
                this.insuranceRefundStatusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public System.Nullable<System.DateTime> EstimatedInsuranceRefundCompletionDate {
            get {
                return this.estimatedInsuranceRefundCompletionDateField;
            }
            set {
                this.estimatedInsuranceRefundCompletionDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EstimatedInsuranceRefundCompletionDateSpecified {
            get {
                return this.estimatedInsuranceRefundCompletionDateFieldSpecified;
            }
            set {
                this.estimatedInsuranceRefundCompletionDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public System.Nullable<decimal> InsuranceAmountRequested {
            get {
                return this.insuranceAmountRequestedField;
            }
            set {
                this.insuranceAmountRequestedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InsuranceAmountRequestedSpecified {
            get {
                return this.insuranceAmountRequestedFieldSpecified;
            }
            set {
                this.insuranceAmountRequestedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public System.Nullable<decimal> InsuranceAmountApproved {
            get {
                return this.insuranceAmountApprovedField;
            }
            set {
                this.insuranceAmountApprovedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InsuranceAmountApprovedSpecified {
            get {
                return this.insuranceAmountApprovedFieldSpecified;
            }
            set {
                this.insuranceAmountApprovedFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class ReferencesV3 {
        
        private string userNameField;
        
        private string costCodeField;
        
        private string memoField;
        
        private string orderIdField;
        
        private string reference1Field;
        
        private string reference2Field;
        
        private string reference3Field;
        
        private string reference4Field;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string CostCode {
            get {
                return this.costCodeField;
            }
            set {
                this.costCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Memo {
            get {
                return this.memoField;
            }
            set {
                this.memoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string OrderId {
            get {
                return this.orderIdField;
            }
            set {
                this.orderIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Reference1 {
            get {
                return this.reference1Field;
            }
            set {
                this.reference1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Reference2 {
            get {
                return this.reference2Field;
            }
            set {
                this.reference2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Reference3 {
            get {
                return this.reference3Field;
            }
            set {
                this.reference3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string Reference4 {
            get {
                return this.reference4Field;
            }
            set {
                this.reference4Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class PackageInfoV6 {
        
        private PackageTypeV11 packageTypeField;
        
        private int numberOfLabelsField;
        
        private double weightLbField;
        
        private double weightOzField;
        
        private System.Nullable<EntryFacilityV1> entryFacilityField;
        
        private bool entryFacilityFieldSpecified;
        
        private System.Nullable<SortTypeV1> sortTypeField;
        
        private bool sortTypeFieldSpecified;
        
        private System.Nullable<EnclosedServiceType> enclosedServiceTypeField;
        
        private bool enclosedServiceTypeFieldSpecified;
        
        private System.Nullable<EnclosedPackageType> enclosedPackageTypeField;
        
        private bool enclosedPackageTypeFieldSpecified;
        
        public PackageInfoV6() {
            this.weightLbField = 0D;
            this.weightOzField = 0D;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PackageTypeV11 PackageType {
            get {
                return this.packageTypeField;
            }
            set {
                this.packageTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int NumberOfLabels {
            get {
                return this.numberOfLabelsField;
            }
            set {
                this.numberOfLabelsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.ComponentModel.DefaultValueAttribute(0D)]
        public double WeightLb {
            get {
                return this.weightLbField;
            }
            set {
                this.weightLbField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.ComponentModel.DefaultValueAttribute(0D)]
        public double WeightOz {
            get {
                return this.weightOzField;
            }
            set {
                this.weightOzField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<EntryFacilityV1> EntryFacility {
            get {
                return this.entryFacilityField;
            }
            set {
                this.entryFacilityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EntryFacilitySpecified {
            get {
                return this.entryFacilityFieldSpecified;
            }
            set {
                this.entryFacilityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public System.Nullable<SortTypeV1> SortType {
            get {
                return this.sortTypeField;
            }
            set {
                this.sortTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SortTypeSpecified {
            get {
                return this.sortTypeFieldSpecified;
            }
            set {
                this.sortTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public System.Nullable<EnclosedServiceType> EnclosedServiceType {
            get {
                return this.enclosedServiceTypeField;
            }
            set {
                this.enclosedServiceTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnclosedServiceTypeSpecified {
            get {
                return this.enclosedServiceTypeFieldSpecified;
            }
            set {
                this.enclosedServiceTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public System.Nullable<EnclosedPackageType> EnclosedPackageType {
            get {
                return this.enclosedPackageTypeField;
            }
            set {
                this.enclosedPackageTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnclosedPackageTypeSpecified {
            get {
                return this.enclosedPackageTypeFieldSpecified;
            }
            set {
                this.enclosedPackageTypeFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class ServicesV18 {
        
        private ServiceType serviceTypeField;
        
        private decimal amountField;
        
        private int cubicPricingTierField;
        
        private bool isMetroRateField;
        
        private Carrier carrierField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ServiceType ServiceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int CubicPricingTier {
            get {
                return this.cubicPricingTierField;
            }
            set {
                this.cubicPricingTierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool IsMetroRate {
            get {
                return this.isMetroRateField;
            }
            set {
                this.isMetroRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Carrier Carrier {
            get {
                return this.carrierField;
            }
            set {
                this.carrierField = value;
            }
        }
    }
}
