namespace WeltaZo.Carriers.End.Proxy {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class AccountStatusRequest : DataValidator {
        
        private string requestIDField;
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        private RespVersion responseVersionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
                RaisePropertyChanged("RequestID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RespVersion ResponseVersion {
            get {
                return this.responseVersionField;
            }
            set {
                this.responseVersionField = value;
                RaisePropertyChanged("ResponseVersion");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class ChallengeQuestionRequest : DataValidator {
        
        private string requestIDField;
        
        private string eMailField;
        
        private string requesterIDField;
        
        private string accountIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
                RaisePropertyChanged("RequestID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string EMail {
            get {
                return this.eMailField;
            }
            set {
                this.eMailField = value;
                RaisePropertyChanged("EMail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
                RaisePropertyChanged("AccountID");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class ResetSuspendedAccountRequest : DataValidator {
        
        private string requestIDField;
        
        private string challengeAnswerField;
        
        private string newPassPhraseField;
        
        private string requesterIDField;
        
        private string accountIDField;
        
        private bool tokenRequestedField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
                RaisePropertyChanged("RequestID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ChallengeAnswer {
            get {
                return this.challengeAnswerField;
            }
            set {
                this.challengeAnswerField = value;
                RaisePropertyChanged("ChallengeAnswer");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string NewPassPhrase {
            get {
                return this.newPassPhraseField;
            }
            set {
                this.newPassPhraseField = value;
                RaisePropertyChanged("NewPassPhrase");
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
                RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
                RaisePropertyChanged("AccountID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool TokenRequested {
            get {
                return this.tokenRequestedField;
            }
            set {
                this.tokenRequestedField = value;
                RaisePropertyChanged("TokenRequested");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class RefundRequest : DataValidator {
        
        private string requestIDField;
        
        private string[] picNumbersField;
        
        private long[] transactionIdsField;
        
        private int[] pieceNumbersField;
        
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
                RaisePropertyChanged("RequestID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PicNumber")]
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        public string[] PicNumbers {
            get {
                return this.picNumbersField;
            }
            set {
                this.picNumbersField = value;
                RaisePropertyChanged("PicNumbers");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("TransactionId", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        public long[] TransactionIds {
            get {
                return this.transactionIdsField;
            }
            set {
                this.transactionIdsField = value;
                RaisePropertyChanged("TransactionIds");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PieceNumber", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        public int[] PieceNumbers {
            get {
                return this.pieceNumbersField;
            }
            set {
                this.pieceNumbersField = value;
                RaisePropertyChanged("PieceNumbers");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                RaisePropertyChanged("CertifiedIntermediary");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class SCANRequest : DataValidator {
        
        private string requestIDField;
        
        private GetSCANParameters getSCANRequestParametersField;
        
        private string[] picNumbersField;
        
        private string[] transactionIdsField;
        
        private string[] pieceNumbersField;
        
        private ManifestType manifestTypeField;

        private bool manifestTypeFieldSpecified;
        
        private int numberOfContainerLabelsField;

        private bool numberOfContainerLabelsFieldSpecified;
        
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
                RaisePropertyChanged("RequestID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public GetSCANParameters GetSCANRequestParameters {
            get {
                return this.getSCANRequestParametersField;
            }
            set {
                this.getSCANRequestParametersField = value;
                RaisePropertyChanged("GetSCANRequestParameters");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PicNumber")]
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        public string[] PicNumbers {
            get {
                return this.picNumbersField;
            }
            set {
                this.picNumbersField = value;
                RaisePropertyChanged("PicNumbers");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("TransactionId")]
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        public string[] TransactionIds {
            get {
                return this.transactionIdsField;
            }
            set {
                this.transactionIdsField = value;
                RaisePropertyChanged("TransactionIds");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PieceNumber")]
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        public string[] PieceNumbers {
            get {
                return this.pieceNumbersField;
            }
            set {
                this.pieceNumbersField = value;
                RaisePropertyChanged("PieceNumbers");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public ManifestType ManifestType {
            get {
                return this.manifestTypeField;
            }
            set {
                this.manifestTypeField = value;
                RaisePropertyChanged("ManifestType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ManifestTypeSpecified {
            get {
                return this.manifestTypeFieldSpecified;
            }
            set {
                this.manifestTypeFieldSpecified = value;
                RaisePropertyChanged("ManifestTypeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int NumberOfContainerLabels {
            get {
                return this.numberOfContainerLabelsField;
            }
            set {
                this.numberOfContainerLabelsField = value;
                RaisePropertyChanged("NumberOfContainerLabels");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfContainerLabelsSpecified {
            get {
                return this.numberOfContainerLabelsFieldSpecified;
            }
            set {
                this.numberOfContainerLabelsFieldSpecified = value;
                RaisePropertyChanged("NumberOfContainerLabelsSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                RaisePropertyChanged("CertifiedIntermediary");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class CustomsInfo : DataValidator {
        
        private string contentsTypeField;
        
        private string contentsExplanationField;
        
        private string restrictionTypeField;
        
        private string restrictionCommentsField;
        
        private string sendersCustomsReferenceField;
        
        private string importersCustomsReferenceField;
        
        private string licenseNumberField;
        
        private string certificateNumberField;
        
        private string invoiceNumberField;
        
        private string nonDeliveryOptionField;
        
        private string insuredNumberField;
        
        private string eelPfcField;
        
        private CustomsItem[] customsItemsField;
        
        private string recipientTaxIDField;
        
        private string dDPPayerField;
        
        private string dDPNonPaymentOptionField;
        
        private string passportNumberField;
        
        private string passportIssueDateField;
        
        private string passportExpiryDateField;
        
        private string importLicenseNumberField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ContentsType {
            get {
                return this.contentsTypeField;
            }
            set {
                this.contentsTypeField = value;
                RaisePropertyChanged("ContentsType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ContentsExplanation {
            get {
                return this.contentsExplanationField;
            }
            set {
                this.contentsExplanationField = value;
                RaisePropertyChanged("ContentsExplanation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string RestrictionType {
            get {
                return this.restrictionTypeField;
            }
            set {
                this.restrictionTypeField = value;
                RaisePropertyChanged("RestrictionType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string RestrictionComments {
            get {
                return this.restrictionCommentsField;
            }
            set {
                this.restrictionCommentsField = value;
                RaisePropertyChanged("RestrictionComments");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string SendersCustomsReference {
            get {
                return this.sendersCustomsReferenceField;
            }
            set {
                this.sendersCustomsReferenceField = value;
                RaisePropertyChanged("SendersCustomsReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ImportersCustomsReference {
            get {
                return this.importersCustomsReferenceField;
            }
            set {
                this.importersCustomsReferenceField = value;
                RaisePropertyChanged("ImportersCustomsReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string LicenseNumber {
            get {
                return this.licenseNumberField;
            }
            set {
                this.licenseNumberField = value;
                RaisePropertyChanged("LicenseNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string CertificateNumber {
            get {
                return this.certificateNumberField;
            }
            set {
                this.certificateNumberField = value;
                RaisePropertyChanged("CertificateNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string InvoiceNumber {
            get {
                return this.invoiceNumberField;
            }
            set {
                this.invoiceNumberField = value;
                RaisePropertyChanged("InvoiceNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string NonDeliveryOption {
            get {
                return this.nonDeliveryOptionField;
            }
            set {
                this.nonDeliveryOptionField = value;
                RaisePropertyChanged("NonDeliveryOption");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string InsuredNumber {
            get {
                return this.insuredNumberField;
            }
            set {
                this.insuredNumberField = value;
                RaisePropertyChanged("InsuredNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string EelPfc {
            get {
                return this.eelPfcField;
            }
            set {
                this.eelPfcField = value;
                RaisePropertyChanged("EelPfc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=12)]
        public CustomsItem[] CustomsItems {
            get {
                return this.customsItemsField;
            }
            set {
                this.customsItemsField = value;
                RaisePropertyChanged("CustomsItems");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string RecipientTaxID {
            get {
                return this.recipientTaxIDField;
            }
            set {
                this.recipientTaxIDField = value;
                RaisePropertyChanged("RecipientTaxID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string DDPPayer {
            get {
                return this.dDPPayerField;
            }
            set {
                this.dDPPayerField = value;
                RaisePropertyChanged("DDPPayer");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string DDPNonPaymentOption {
            get {
                return this.dDPNonPaymentOptionField;
            }
            set {
                this.dDPNonPaymentOptionField = value;
                RaisePropertyChanged("DDPNonPaymentOption");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string PassportNumber {
            get {
                return this.passportNumberField;
            }
            set {
                this.passportNumberField = value;
                RaisePropertyChanged("PassportNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string PassportIssueDate {
            get {
                return this.passportIssueDateField;
            }
            set {
                this.passportIssueDateField = value;
                RaisePropertyChanged("PassportIssueDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string PassportExpiryDate {
            get {
                return this.passportExpiryDateField;
            }
            set {
                this.passportExpiryDateField = value;
                RaisePropertyChanged("PassportExpiryDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string ImportLicenseNumber {
            get {
                return this.importLicenseNumberField;
            }
            set {
                this.importLicenseNumberField = value;
                RaisePropertyChanged("ImportLicenseNumber");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LabelRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PostageRateRequest))]
    public abstract class CommonLabelRequestAndPostageRateRequest : DataValidator {
        
        private string mailpieceShapeField;
        
        private string mailClassField;
        
        private double weightOzField;
        
        private string packageTypeIndicatorField;
        
        private int dateAdvanceField
        = 0;
        
        private string pricingField;
        
        private string sundayHolidayDeliveryField;
        
        private string liveAnimalSurchargeField;
        
        private string extensionField;
        
        private Dimensions mailpieceDimensionsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string MailpieceShape {
            get {
                return this.mailpieceShapeField;
            }
            set {
                this.mailpieceShapeField = value;
                RaisePropertyChanged("MailpieceShape");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string MailClass {
            get {
                return this.mailClassField;
            }
            set {
                this.mailClassField = value;
                RaisePropertyChanged("MailClass");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public double WeightOz {
            get {
                return this.weightOzField;
            }
            set {
                this.weightOzField = value;
                RaisePropertyChanged("WeightOz");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string PackageTypeIndicator {
            get {
                return this.packageTypeIndicatorField;
            }
            set {
                this.packageTypeIndicatorField = value;
                RaisePropertyChanged("PackageTypeIndicator");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int DateAdvance {
            get {
                return this.dateAdvanceField;
            }
            set {
                this.dateAdvanceField = value;
                RaisePropertyChanged("DateAdvance");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Pricing {
            get {
                return this.pricingField;
            }
            set {
                this.pricingField = value;
                RaisePropertyChanged("Pricing");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string SundayHolidayDelivery {
            get {
                return this.sundayHolidayDeliveryField;
            }
            set {
                this.sundayHolidayDeliveryField = value;
                RaisePropertyChanged("SundayHolidayDelivery");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string LiveAnimalSurcharge {
            get {
                return this.liveAnimalSurchargeField;
            }
            set {
                this.liveAnimalSurchargeField = value;
                RaisePropertyChanged("LiveAnimalSurcharge");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
                RaisePropertyChanged("Extension");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public Dimensions MailpieceDimensions {
            get {
                return this.mailpieceDimensionsField;
            }
            set {
                this.mailpieceDimensionsField = value;
                RaisePropertyChanged("MailpieceDimensions");
            }
        }
    }
}
