#pragma warning disable 1591

namespace WeltaZo.Carriers.End.Proxy {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.CodeDom.Compiler;





    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PackagePickupAvailabilityRequest : DataValidator
    {
        
        private string requestIDField;
        
        private string useAddressOnFileField;
        
        private PhysicalPickupAddress physicalPickupAddressField;
        
        private string carrierField;
        
        private System.DateTime pickupDateField;
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
                this.RaisePropertyChanged("RequestID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string UseAddressOnFile {
            get {
                return this.useAddressOnFileField;
            }
            set {
                this.useAddressOnFileField = value;
                this.RaisePropertyChanged("UseAddressOnFile");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public PhysicalPickupAddress PhysicalPickupAddress {
            get {
                return this.physicalPickupAddressField;
            }
            set {
                this.physicalPickupAddressField = value;
                this.RaisePropertyChanged("PhysicalPickupAddress");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Carrier {
            get {
                return this.carrierField;
            }
            set {
                this.carrierField = value;
                this.RaisePropertyChanged("Carrier");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime PickupDate {
            get {
                return this.pickupDateField;
            }
            set {
                this.pickupDateField = value;
                this.RaisePropertyChanged("PickupDate");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PackagePickupChangeRequest))]
    public class PackagePickupRequest : DataValidator {
        
        private string requestIDField;
        
        private string useAddressOnFileField;
        
        private PhysicalPickupAddress physicalPickupAddressField;
        
        private int expressMailCountField;
        
        private int priorityMailCountField;
        
        private int firstClassPackageCountField;
        
        private int returnsCountField;
        
        private int internationalCountField;
        
        private int otherPackagesCountField;
        
        private double estimatedWeightLbField;
        
        private string packageLocationField;
        
        private string specialInstructionsField;
        
        private string costCenterField;
        
        private string carrierPickupTypeField;
        
        private string carrierField;
        
        private string pickupTimeEarliestField;
        
        private string pickupTimeLatestField;
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        private string testField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
                this.RaisePropertyChanged("RequestID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string UseAddressOnFile {
            get {
                return this.useAddressOnFileField;
            }
            set {
                this.useAddressOnFileField = value;
                this.RaisePropertyChanged("UseAddressOnFile");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public PhysicalPickupAddress PhysicalPickupAddress {
            get {
                return this.physicalPickupAddressField;
            }
            set {
                this.physicalPickupAddressField = value;
                this.RaisePropertyChanged("PhysicalPickupAddress");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int ExpressMailCount {
            get {
                return this.expressMailCountField;
            }
            set {
                this.expressMailCountField = value;
                this.RaisePropertyChanged("ExpressMailCount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int PriorityMailCount {
            get {
                return this.priorityMailCountField;
            }
            set {
                this.priorityMailCountField = value;
                this.RaisePropertyChanged("PriorityMailCount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int FirstClassPackageCount {
            get {
                return this.firstClassPackageCountField;
            }
            set {
                this.firstClassPackageCountField = value;
                this.RaisePropertyChanged("FirstClassPackageCount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int ReturnsCount {
            get {
                return this.returnsCountField;
            }
            set {
                this.returnsCountField = value;
                this.RaisePropertyChanged("ReturnsCount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int InternationalCount {
            get {
                return this.internationalCountField;
            }
            set {
                this.internationalCountField = value;
                this.RaisePropertyChanged("InternationalCount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int OtherPackagesCount {
            get {
                return this.otherPackagesCountField;
            }
            set {
                this.otherPackagesCountField = value;
                this.RaisePropertyChanged("OtherPackagesCount");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public double EstimatedWeightLb {
            get {
                return this.estimatedWeightLbField;
            }
            set {
                this.estimatedWeightLbField = value;
                this.RaisePropertyChanged("EstimatedWeightLb");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string PackageLocation {
            get {
                return this.packageLocationField;
            }
            set {
                this.packageLocationField = value;
                this.RaisePropertyChanged("PackageLocation");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string SpecialInstructions {
            get {
                return this.specialInstructionsField;
            }
            set {
                this.specialInstructionsField = value;
                this.RaisePropertyChanged("SpecialInstructions");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string CostCenter {
            get {
                return this.costCenterField;
            }
            set {
                this.costCenterField = value;
                this.RaisePropertyChanged("CostCenter");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string CarrierPickupType {
            get {
                return this.carrierPickupTypeField;
            }
            set {
                this.carrierPickupTypeField = value;
                this.RaisePropertyChanged("CarrierPickupType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string Carrier {
            get {
                return this.carrierField;
            }
            set {
                this.carrierField = value;
                this.RaisePropertyChanged("Carrier");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string PickupTimeEarliest {
            get {
                return this.pickupTimeEarliestField;
            }
            set {
                this.pickupTimeEarliestField = value;
                this.RaisePropertyChanged("PickupTimeEarliest");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string PickupTimeLatest {
            get {
                return this.pickupTimeLatestField;
            }
            set {
                this.pickupTimeLatestField = value;
                this.RaisePropertyChanged("PickupTimeLatest");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Test {
            get {
                return this.testField;
            }
            set {
                this.testField = value;
                this.RaisePropertyChanged("Test");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class PackagePickupChangeRequest : PackagePickupRequest {
        
        private string confirmationNumberField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ConfirmationNumber {
            get {
                return this.confirmationNumberField;
            }
            set {
                this.confirmationNumberField = value;
                this.RaisePropertyChanged("ConfirmationNumber");
            }
        }
    }





    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class GetTransactionsListingRequest : DataValidator {
        
        private string requestIDField;
        
        private TransactionListingsRequestOptions requestOptionsField;
        
        private string[] picNumbersField;
        
        private string[] pieceIDsField;
        
        private string[] transactionIDsField;
        
        private string[] costCentersField;
        
        private string includeTrackingField;
        
        private string includeFromAddressField;
        
        private string includeAdjustmentDetailsField;
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
                this.RaisePropertyChanged("RequestID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TransactionListingsRequestOptions RequestOptions {
            get {
                return this.requestOptionsField;
            }
            set {
                this.requestOptionsField = value;
                this.RaisePropertyChanged("RequestOptions");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("PIC")]
        public string[] PicNumbers {
            get {
                return this.picNumbersField;
            }
            set {
                this.picNumbersField = value;
                this.RaisePropertyChanged("PicNumbers");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("PieceID")]
        public string[] PieceIDs {
            get {
                return this.pieceIDsField;
            }
            set {
                this.pieceIDsField = value;
                this.RaisePropertyChanged("PieceIDs");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TransactionID")]
        public string[] TransactionIDs {
            get {
                return this.transactionIDsField;
            }
            set {
                this.transactionIDsField = value;
                this.RaisePropertyChanged("TransactionIDs");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CostCenterID")]
        public string[] CostCenters {
            get {
                return this.costCentersField;
            }
            set {
                this.costCentersField = value;
                this.RaisePropertyChanged("CostCenters");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string IncludeTracking {
            get {
                return this.includeTrackingField;
            }
            set {
                this.includeTrackingField = value;
                this.RaisePropertyChanged("IncludeTracking");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string IncludeFromAddress {
            get {
                return this.includeFromAddressField;
            }
            set {
                this.includeFromAddressField = value;
                this.RaisePropertyChanged("IncludeFromAddress");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string IncludeAdjustmentDetails {
            get {
                return this.includeAdjustmentDetailsField;
            }
            set {
                this.includeAdjustmentDetailsField = value;
                this.RaisePropertyChanged("IncludeAdjustmentDetails");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class RetailAccountsRequest : DataValidator {
        
        private string accountIDField;
        
        private string passPhraseField;
        
        private string startDateTimeField;
        
        private string endDateTimeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
                this.RaisePropertyChanged("AccountID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string PassPhrase {
            get {
                return this.passPhraseField;
            }
            set {
                this.passPhraseField = value;
                this.RaisePropertyChanged("PassPhrase");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string StartDateTime {
            get {
                return this.startDateTimeField;
            }
            set {
                this.startDateTimeField = value;
                this.RaisePropertyChanged("StartDateTime");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string EndDateTime {
            get {
                return this.endDateTimeField;
            }
            set {
                this.endDateTimeField = value;
                this.RaisePropertyChanged("EndDateTime");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class PackageStatusRequest : DataValidator {
        
        private string requestIDField;
        
        private PackageStatusRequestOptions requestOptionsField;
        
        private string[] picNumbersField;
        
        private string[] pieceNumbersField;
        
        private string[] transactionIdsField;
        
        private string[] referenceIdsField;
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        private string carrierField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
                this.RaisePropertyChanged("RequestID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public PackageStatusRequestOptions RequestOptions {
            get {
                return this.requestOptionsField;
            }
            set {
                this.requestOptionsField = value;
                this.RaisePropertyChanged("RequestOptions");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("PicNumber")]
        public string[] PicNumbers {
            get {
                return this.picNumbersField;
            }
            set {
                this.picNumbersField = value;
                this.RaisePropertyChanged("PicNumbers");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("PieceNumber")]
        public string[] PieceNumbers {
            get {
                return this.pieceNumbersField;
            }
            set {
                this.pieceNumbersField = value;
                this.RaisePropertyChanged("PieceNumbers");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TransactionId")]
        public string[] TransactionIds {
            get {
                return this.transactionIdsField;
            }
            set {
                this.transactionIdsField = value;
                this.RaisePropertyChanged("TransactionIds");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ReferenceId")]
        public string[] ReferenceIds {
            get {
                return this.referenceIdsField;
            }
            set {
                this.referenceIdsField = value;
                this.RaisePropertyChanged("ReferenceIds");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Carrier {
            get {
                return this.carrierField;
            }
            set {
                this.carrierField = value;
                this.RaisePropertyChanged("Carrier");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class CreateDhlgmManifestRequest : DataValidator {
        
        private CertifiedIntermediary certifiedIntermediaryField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class CloseAccountRequest : DataValidator {
        
        private string requestIDField;
        
        private CloseAccountReasons reasonsForClosingField;
        
        private string descriptiveReasonField;
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        private string responseVersionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
                this.RaisePropertyChanged("RequestID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CloseAccountReasons ReasonsForClosing {
            get {
                return this.reasonsForClosingField;
            }
            set {
                this.reasonsForClosingField = value;
                this.RaisePropertyChanged("ReasonsForClosing");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string DescriptiveReason {
            get {
                return this.descriptiveReasonField;
            }
            set {
                this.descriptiveReasonField = value;
                this.RaisePropertyChanged("DescriptiveReason");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ResponseVersion {
            get {
                return this.responseVersionField;
            }
            set {
                this.responseVersionField = value;
                this.RaisePropertyChanged("ResponseVersion");
            }
        }
    }
}

#pragma warning restore 1591
