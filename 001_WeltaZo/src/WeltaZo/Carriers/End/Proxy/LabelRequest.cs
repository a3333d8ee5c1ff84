namespace WeltaZo.Carriers.End.Proxy {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LabelRequest : CommonLabelRequestAndPostageRateRequest {
        
        private string passPhraseField;
        
        private string automationRateField;
        
        private string machinableField;
        
        private string serviceLevelField;
        
        private string sortTypeField;
        
        private string includePostageField;
        
        private string replyPostageField;
        
        private string showReturnAddressField;
        
        private string stealthField;
        
        private string validateAddressField;
        
        private string signatureWaiverField;
        
        private string noWeekendDeliveryField;
        
        private SpecialServices servicesField;
        
        private int costCenterField;
        
        private float valueField;
        
        private double cODAmountField;
        
        private double registeredMailValueField;
        
        private string descriptionField;
        
        private string integratedFormTypeField;
        
        private string customsFormTypeField;
        
        private string customsFormImageFormatField;
        
        private string customsFormImageResolutionField;
        
        private string originCountryField;
        
        private string contentsTypeField;
        
        private string contentsExplanationField;
        
        private string nonDeliveryOptionField;
        
        private string referenceIDField;
        
        private string referenceID2Field;
        
        private string referenceID3Field;
        
        private string referenceID4Field;
        
        private string partnerCustomerIDField;
        
        private string partnerTransactionIDField;
        
        private string bpodClientDunsNumberField;
        
        private string rubberStamp1Field;
        
        private string rubberStamp2Field;
        
        private string rubberStamp3Field;

        private string entryFacilityField;

        private string pOZipCodeField;

        private string shipDateField;

	    private string shipTimeField;
        
        private CustomsInfo customsInfoField;
        
        private string customsCertifyField;
        
        private string customsSignerField;
        
        private string hfpEmailAddressField;
        
        private string hfpSMSField;
        
        private string hfpFacilityIDField;
        
        private string mRSPermitNoField;
        
        private string mRSPermitCityStateZIPField;
        
        private string mRSPermitFirmField;
        
        private string mRSPermitStreetField;
        
        private string mRSRMANumberField;
        
        private string openAndDistributeFacilityTypeField;
        
        private string openAndDistributeFacilityNameField;
        
        private string openAndDistributeTrayField;
        
        private string openAndDistributeMailClassEnclosedField;
        
        private string openAndDistributeMailClassOtherField;
        
        private string gXGFedexTrackingNumberField;
        
        private string gXGUSPSTrackingNumberField;
        
        private string printConsolidatorLabelField;
        
        private ResponseOptions responseOptionsField;
        
        private string tokenField;

	    private string customsSendersCopyField;

	    private string noDateField;
        
        private string merchantIDField;
        
        private string printScanBasedPaymentLabelField;
        
        private string specialContentsField;
        
        private eVSOptions eVSOptionsField;
        
        private Cod3816 cOD3816Field;
        
        private string emailMiscNotesField;
        
        private string estimatedDeliveryDateField;
        
        private string ancillaryServiceEndorsementField;
        
        private string requesterIDField;
        
        private string accountIDField;
        
        private string insuredValueField;
        
        private string profileTypeField;
        
        private string addressCleansedHashField;
        
        private string fullAddressField;
        
        private string fromNameField;
        
        private string fromCompanyField;
        
        private string returnAddress1Field;
        
        private string returnAddress2Field;
        
        private string returnAddress3Field;
        
        private string returnAddress4Field;
        
        private string fromCityField;
        
        private string fromStateField;
        
        private string fromPostalCodeField;
        
        private string fromZIP4Field;
        
        private string fromCountryField;
        
        private string fromPhoneField;
        
        private string fromEMailField;
        
        private string toNameField;
        
        private string toCompanyField;
        
        private string toAddress1Field;
        
        private string toAddress2Field;
        
        private string toAddress3Field;
        
        private string toAddress4Field;
        
        private string toCityField;
        
        private string toStateField;
        
        private string toPostalCodeField;
        
        private string toZIP4Field;
        
        private string toDeliveryPointField;
        
        private string toCountryField;
        
        private string toCountryCodeField;
        
        private string toPhoneField;
        
        private string toEMailField;
        
        private string customsCountry1Field;
        
        private string customsDescription1Field;
        
        private uint customsQuantity1Field;
        
        private bool customsQuantity1FieldSpecified;
        
        private float customsValue1Field;
        
        private bool customsValue1FieldSpecified;
        
        private uint customsWeight1Field;
        
        private bool customsWeight1FieldSpecified;
        
        private string customsCountry2Field;
        
        private string customsDescription2Field;
        
        private uint customsQuantity2Field;
        
        private bool customsQuantity2FieldSpecified;
        
        private float customsValue2Field;
        
        private bool customsValue2FieldSpecified;
        
        private uint customsWeight2Field;
        
        private bool customsWeight2FieldSpecified;
        
        private string customsCountry3Field;
        
        private string customsDescription3Field;
        
        private uint customsQuantity3Field;
        
        private bool customsQuantity3FieldSpecified;
        
        private float customsValue3Field;
        
        private bool customsValue3FieldSpecified;
        
        private uint customsWeight3Field;
        
        private bool customsWeight3FieldSpecified;
        
        private string customsCountry4Field;
        
        private string customsDescription4Field;
        
        private uint customsQuantity4Field;
        
        private bool customsQuantity4FieldSpecified;
        
        private float customsValue4Field;
        
        private bool customsValue4FieldSpecified;

	    private uint customsWeight4Field;
        
        private bool customsWeight4FieldSpecified;
        
        private string customsCountry5Field;
        
        private string customsDescription5Field;
        
        private uint customsQuantity5Field;
        
        private bool customsQuantity5FieldSpecified;
        
        private float customsValue5Field;
        
        private bool customsValue5FieldSpecified;
        
        private uint customsWeight5Field;
        
        private bool customsWeight5FieldSpecified;
        
        private string eelPfcField;
        
        private string hfpFacilityNameField;
        
        private string hfpFacilityAddress1Field;
        
        private string hfpFacilityCityField;
        
        private string hfpFacilityStateField;
        
        private string hfpFacilityPostalCodeField;
        
        private string hfpFacilityZIP4Field;
        
        private string costCenterAlphaNumericField;
        
        private string toCarrierRouteField;
        
        private HazMat hazardousMaterialField;
        
        private string fromCountryCodeField;
        
        private string outboundTransactionIDField;
        
        private OrderDetails orderDetailsField;
        
        private string brandingIDField;
        
        private string notificationSettingIDField;
        
        private string returnToNameField;
        
        private string returnToCompanyField;
        
        private string returnToAddress1Field;
        
        private string returnToAddress2Field;
        
        private string returnToAddress3Field;
        
        private string returnToAddress4Field;
        
        private string returnToCityField;
        
        private string returnToStateField;
        
        private string returnToPostalCodeField;
        
        private string returnToZIP4Field;
        
        private string returnToCountryCodeField;
        
        private string returnToPhoneField;
        
        private string returnToEMailField;
        
        private string testField;
        
        private string labelTypeField;
        
        private string labelSubtypeField;
        
        private string labelSizeField;
        
        private string imageFormatField;
        
        private string imageResolutionField;
        
        private string imageRotationField;
        
        private string labelTemplateField;
        
        public LabelRequest() {
            this.cODAmountField = 0D;
            this.registeredMailValueField = 0D;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string PassPhrase {
            get {
                return this.passPhraseField;
            }
            set {
                this.passPhraseField = value;
                this.RaisePropertyChanged("PassPhrase");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string AutomationRate {
            get {
                return this.automationRateField;
            }
            set {
                this.automationRateField = value;
                this.RaisePropertyChanged("AutomationRate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Machinable {
            get {
                return this.machinableField;
            }
            set {
                this.machinableField = value;
                this.RaisePropertyChanged("Machinable");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ServiceLevel {
            get {
                return this.serviceLevelField;
            }
            set {
                this.serviceLevelField = value;
                this.RaisePropertyChanged("ServiceLevel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string SortType {
            get {
                return this.sortTypeField;
            }
            set {
                this.sortTypeField = value;
                this.RaisePropertyChanged("SortType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string IncludePostage {
            get {
                return this.includePostageField;
            }
            set {
                this.includePostageField = value;
                this.RaisePropertyChanged("IncludePostage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string ReplyPostage {
            get {
                return this.replyPostageField;
            }
            set {
                this.replyPostageField = value;
                this.RaisePropertyChanged("ReplyPostage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string ShowReturnAddress {
            get {
                return this.showReturnAddressField;
            }
            set {
                this.showReturnAddressField = value;
                this.RaisePropertyChanged("ShowReturnAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Stealth {
            get {
                return this.stealthField;
            }
            set {
                this.stealthField = value;
                this.RaisePropertyChanged("Stealth");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string ValidateAddress {
            get {
                return this.validateAddressField;
            }
            set {
                this.validateAddressField = value;
                this.RaisePropertyChanged("ValidateAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string SignatureWaiver {
            get {
                return this.signatureWaiverField;
            }
            set {
                this.signatureWaiverField = value;
                this.RaisePropertyChanged("SignatureWaiver");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string NoWeekendDelivery {
            get {
                return this.noWeekendDeliveryField;
            }
            set {
                this.noWeekendDeliveryField = value;
                this.RaisePropertyChanged("NoWeekendDelivery");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public SpecialServices Services {
            get {
                return this.servicesField;
            }
            set {
                this.servicesField = value;
                this.RaisePropertyChanged("Services");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public int CostCenter {
            get {
                return this.costCenterField;
            }
            set {
                this.costCenterField = value;
                this.RaisePropertyChanged("CostCenter");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public float Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        [System.ComponentModel.DefaultValueAttribute(0D)]
        public double CODAmount {
            get {
                return this.cODAmountField;
            }
            set {
                this.cODAmountField = value;
                this.RaisePropertyChanged("CODAmount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        [System.ComponentModel.DefaultValueAttribute(0D)]
        public double RegisteredMailValue {
            get {
                return this.registeredMailValueField;
            }
            set {
                this.registeredMailValueField = value;
                this.RaisePropertyChanged("RegisteredMailValue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string IntegratedFormType {
            get {
                return this.integratedFormTypeField;
            }
            set {
                this.integratedFormTypeField = value;
                this.RaisePropertyChanged("IntegratedFormType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string CustomsFormType {
            get {
                return this.customsFormTypeField;
            }
            set {
                this.customsFormTypeField = value;
                this.RaisePropertyChanged("CustomsFormType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string CustomsFormImageFormat {
            get {
                return this.customsFormImageFormatField;
            }
            set {
                this.customsFormImageFormatField = value;
                this.RaisePropertyChanged("CustomsFormImageFormat");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string CustomsFormImageResolution {
            get {
                return this.customsFormImageResolutionField;
            }
            set {
                this.customsFormImageResolutionField = value;
                this.RaisePropertyChanged("CustomsFormImageResolution");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string OriginCountry {
            get {
                return this.originCountryField;
            }
            set {
                this.originCountryField = value;
                this.RaisePropertyChanged("OriginCountry");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string ContentsType {
            get {
                return this.contentsTypeField;
            }
            set {
                this.contentsTypeField = value;
                this.RaisePropertyChanged("ContentsType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string ContentsExplanation {
            get {
                return this.contentsExplanationField;
            }
            set {
                this.contentsExplanationField = value;
                this.RaisePropertyChanged("ContentsExplanation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string NonDeliveryOption {
            get {
                return this.nonDeliveryOptionField;
            }
            set {
                this.nonDeliveryOptionField = value;
                this.RaisePropertyChanged("NonDeliveryOption");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string ReferenceID {
            get {
                return this.referenceIDField;
            }
            set {
                this.referenceIDField = value;
                this.RaisePropertyChanged("ReferenceID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string ReferenceID2 {
            get {
                return this.referenceID2Field;
            }
            set {
                this.referenceID2Field = value;
                this.RaisePropertyChanged("ReferenceID2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string ReferenceID3 {
            get {
                return this.referenceID3Field;
            }
            set {
                this.referenceID3Field = value;
                this.RaisePropertyChanged("ReferenceID3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string ReferenceID4 {
            get {
                return this.referenceID4Field;
            }
            set {
                this.referenceID4Field = value;
                this.RaisePropertyChanged("ReferenceID4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string PartnerCustomerID {
            get {
                return this.partnerCustomerIDField;
            }
            set {
                this.partnerCustomerIDField = value;
                this.RaisePropertyChanged("PartnerCustomerID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string PartnerTransactionID {
            get {
                return this.partnerTransactionIDField;
            }
            set {
                this.partnerTransactionIDField = value;
                this.RaisePropertyChanged("PartnerTransactionID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string BpodClientDunsNumber {
            get {
                return this.bpodClientDunsNumberField;
            }
            set {
                this.bpodClientDunsNumberField = value;
                this.RaisePropertyChanged("BpodClientDunsNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string RubberStamp1 {
            get {
                return this.rubberStamp1Field;
            }
            set {
                this.rubberStamp1Field = value;
                this.RaisePropertyChanged("RubberStamp1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string RubberStamp2 {
            get {
                return this.rubberStamp2Field;
            }
            set {
                this.rubberStamp2Field = value;
                this.RaisePropertyChanged("RubberStamp2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string RubberStamp3 {
            get {
                return this.rubberStamp3Field;
            }
            set {
                this.rubberStamp3Field = value;
                this.RaisePropertyChanged("RubberStamp3");
            }
        }

		[System.Xml.Serialization.XmlElementAttribute(Order = 36)]
		public string EntryFacility {
			get {
				return this.entryFacilityField;
			}
			set {
				this.entryFacilityField = value;
				this.RaisePropertyChanged("EntryFacility");
			}
		}

        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string POZipCode {
            get {
                return this.pOZipCodeField;
            }
            set {
                this.pOZipCodeField = value;
                this.RaisePropertyChanged("POZipCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string ShipDate {
            get {
                return this.shipDateField;
            }
            set {
                this.shipDateField = value;
                this.RaisePropertyChanged("ShipDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string ShipTime {
            get {
                return this.shipTimeField;
            }
            set {
                this.shipTimeField = value;
                this.RaisePropertyChanged("ShipTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public CustomsInfo CustomsInfo {
            get {
                return this.customsInfoField;
            }
            set {
                this.customsInfoField = value;
                this.RaisePropertyChanged("CustomsInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public string CustomsCertify {
            get {
                return this.customsCertifyField;
            }
            set {
                this.customsCertifyField = value;
                this.RaisePropertyChanged("CustomsCertify");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string CustomsSigner {
            get {
                return this.customsSignerField;
            }
            set {
                this.customsSignerField = value;
                this.RaisePropertyChanged("CustomsSigner");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public string HfpEmailAddress {
            get {
                return this.hfpEmailAddressField;
            }
            set {
                this.hfpEmailAddressField = value;
                this.RaisePropertyChanged("HfpEmailAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public string HfpSMS {
            get {
                return this.hfpSMSField;
            }
            set {
                this.hfpSMSField = value;
                this.RaisePropertyChanged("HfpSMS");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public string HfpFacilityID {
            get {
                return this.hfpFacilityIDField;
            }
            set {
                this.hfpFacilityIDField = value;
                this.RaisePropertyChanged("HfpFacilityID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public string MRSPermitNo {
            get {
                return this.mRSPermitNoField;
            }
            set {
                this.mRSPermitNoField = value;
                this.RaisePropertyChanged("MRSPermitNo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public string MRSPermitCityStateZIP {
            get {
                return this.mRSPermitCityStateZIPField;
            }
            set {
                this.mRSPermitCityStateZIPField = value;
                this.RaisePropertyChanged("MRSPermitCityStateZIP");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=48)]
        public string MRSPermitFirm {
            get {
                return this.mRSPermitFirmField;
            }
            set {
                this.mRSPermitFirmField = value;
                this.RaisePropertyChanged("MRSPermitFirm");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=49)]
        public string MRSPermitStreet {
            get {
                return this.mRSPermitStreetField;
            }
            set {
                this.mRSPermitStreetField = value;
                this.RaisePropertyChanged("MRSPermitStreet");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=50)]
        public string MRSRMANumber {
            get {
                return this.mRSRMANumberField;
            }
            set {
                this.mRSRMANumberField = value;
                this.RaisePropertyChanged("MRSRMANumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=51)]
        public string OpenAndDistributeFacilityType {
            get {
                return this.openAndDistributeFacilityTypeField;
            }
            set {
                this.openAndDistributeFacilityTypeField = value;
                this.RaisePropertyChanged("OpenAndDistributeFacilityType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=52)]
        public string OpenAndDistributeFacilityName {
            get {
                return this.openAndDistributeFacilityNameField;
            }
            set {
                this.openAndDistributeFacilityNameField = value;
                this.RaisePropertyChanged("OpenAndDistributeFacilityName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=53)]
        public string OpenAndDistributeTray {
            get {
                return this.openAndDistributeTrayField;
            }
            set {
                this.openAndDistributeTrayField = value;
                this.RaisePropertyChanged("OpenAndDistributeTray");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=54)]
        public string OpenAndDistributeMailClassEnclosed {
            get {
                return this.openAndDistributeMailClassEnclosedField;
            }
            set {
                this.openAndDistributeMailClassEnclosedField = value;
                this.RaisePropertyChanged("OpenAndDistributeMailClassEnclosed");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=55)]
        public string OpenAndDistributeMailClassOther {
            get {
                return this.openAndDistributeMailClassOtherField;
            }
            set {
                this.openAndDistributeMailClassOtherField = value;
                this.RaisePropertyChanged("OpenAndDistributeMailClassOther");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=56)]
        public string GXGFedexTrackingNumber {
            get {
                return this.gXGFedexTrackingNumberField;
            }
            set {
                this.gXGFedexTrackingNumberField = value;
                this.RaisePropertyChanged("GXGFedexTrackingNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=57)]
        public string GXGUSPSTrackingNumber {
            get {
                return this.gXGUSPSTrackingNumberField;
            }
            set {
                this.gXGUSPSTrackingNumberField = value;
                this.RaisePropertyChanged("GXGUSPSTrackingNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=58)]
        public string PrintConsolidatorLabel {
            get {
                return this.printConsolidatorLabelField;
            }
            set {
                this.printConsolidatorLabelField = value;
                this.RaisePropertyChanged("PrintConsolidatorLabel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=59)]
        public ResponseOptions ResponseOptions {
            get {
                return this.responseOptionsField;
            }
            set {
                this.responseOptionsField = value;
                this.RaisePropertyChanged("ResponseOptions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=60)]
        public string Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
                this.RaisePropertyChanged("Token");
            }
        }

	    [System.Xml.Serialization.XmlElementAttribute(Order=61)]
	    public string CustomsSendersCopy {
		    get {
			    return this.customsSendersCopyField;
		    }
		    set {
			    this.customsSendersCopyField = value;
			    this.RaisePropertyChanged("CustomsSendersCopy");
		    }
	    }

	    [System.Xml.Serialization.XmlElementAttribute(Order=62)]
		public string NoDate {
		    get {
			    return this.noDateField;
		    }
		    set {
			    this.noDateField = value;
			    this.RaisePropertyChanged("NoDate");
		    }
	    }

        [System.Xml.Serialization.XmlElementAttribute(Order=63)]
        public string MerchantID {
            get {
                return this.merchantIDField;
            }
            set {
                this.merchantIDField = value;
                this.RaisePropertyChanged("MerchantID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=64)]
        public string PrintScanBasedPaymentLabel {
            get {
                return this.printScanBasedPaymentLabelField;
            }
            set {
                this.printScanBasedPaymentLabelField = value;
                this.RaisePropertyChanged("PrintScanBasedPaymentLabel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=65)]
        public string SpecialContents {
            get {
                return this.specialContentsField;
            }
            set {
                this.specialContentsField = value;
                this.RaisePropertyChanged("SpecialContents");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=66)]
        public eVSOptions eVSOptions {
            get {
                return this.eVSOptionsField;
            }
            set {
                this.eVSOptionsField = value;
                this.RaisePropertyChanged("eVSOptions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=67)]
        public Cod3816 COD3816 {
            get {
                return this.cOD3816Field;
            }
            set {
                this.cOD3816Field = value;
                this.RaisePropertyChanged("COD3816");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=68)]
        public string EmailMiscNotes {
            get {
                return this.emailMiscNotesField;
            }
            set {
                this.emailMiscNotesField = value;
                this.RaisePropertyChanged("EmailMiscNotes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=69)]
        public string EstimatedDeliveryDate {
            get {
                return this.estimatedDeliveryDateField;
            }
            set {
                this.estimatedDeliveryDateField = value;
                this.RaisePropertyChanged("EstimatedDeliveryDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=70)]
        public string AncillaryServiceEndorsement {
            get {
                return this.ancillaryServiceEndorsementField;
            }
            set {
                this.ancillaryServiceEndorsementField = value;
                this.RaisePropertyChanged("AncillaryServiceEndorsement");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=71)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=72)]
        public string AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
                this.RaisePropertyChanged("AccountID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=73)]
        public string InsuredValue {
            get {
                return this.insuredValueField;
            }
            set {
                this.insuredValueField = value;
                this.RaisePropertyChanged("InsuredValue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=74)]
        public string ProfileType {
            get {
                return this.profileTypeField;
            }
            set {
                this.profileTypeField = value;
                this.RaisePropertyChanged("ProfileType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=75)]
        public string AddressCleansedHash {
            get {
                return this.addressCleansedHashField;
            }
            set {
                this.addressCleansedHashField = value;
                this.RaisePropertyChanged("AddressCleansedHash");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=76)]
        public string FullAddress {
            get {
                return this.fullAddressField;
            }
            set {
                this.fullAddressField = value;
                this.RaisePropertyChanged("FullAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=77)]
        public string FromName {
            get {
                return this.fromNameField;
            }
            set {
                this.fromNameField = value;
                this.RaisePropertyChanged("FromName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=78)]
        public string FromCompany {
            get {
                return this.fromCompanyField;
            }
            set {
                this.fromCompanyField = value;
                this.RaisePropertyChanged("FromCompany");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=79)]
        public string ReturnAddress1 {
            get {
                return this.returnAddress1Field;
            }
            set {
                this.returnAddress1Field = value;
                this.RaisePropertyChanged("ReturnAddress1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=80)]
        public string ReturnAddress2 {
            get {
                return this.returnAddress2Field;
            }
            set {
                this.returnAddress2Field = value;
                this.RaisePropertyChanged("ReturnAddress2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=81)]
        public string ReturnAddress3 {
            get {
                return this.returnAddress3Field;
            }
            set {
                this.returnAddress3Field = value;
                this.RaisePropertyChanged("ReturnAddress3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=82)]
        public string ReturnAddress4 {
            get {
                return this.returnAddress4Field;
            }
            set {
                this.returnAddress4Field = value;
                this.RaisePropertyChanged("ReturnAddress4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=83)]
        public string FromCity {
            get {
                return this.fromCityField;
            }
            set {
                this.fromCityField = value;
                this.RaisePropertyChanged("FromCity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=84)]
        public string FromState {
            get {
                return this.fromStateField;
            }
            set {
                this.fromStateField = value;
                this.RaisePropertyChanged("FromState");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=85)]
        public string FromPostalCode {
            get {
                return this.fromPostalCodeField;
            }
            set {
                this.fromPostalCodeField = value;
                this.RaisePropertyChanged("FromPostalCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=86)]
        public string FromZIP4 {
            get {
                return this.fromZIP4Field;
            }
            set {
                this.fromZIP4Field = value;
                this.RaisePropertyChanged("FromZIP4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=87)]
        public string FromCountry {
            get {
                return this.fromCountryField;
            }
            set {
                this.fromCountryField = value;
                this.RaisePropertyChanged("FromCountry");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=88)]
        public string FromPhone {
            get {
                return this.fromPhoneField;
            }
            set {
                this.fromPhoneField = value;
                this.RaisePropertyChanged("FromPhone");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=89)]
        public string FromEMail {
            get {
                return this.fromEMailField;
            }
            set {
                this.fromEMailField = value;
                this.RaisePropertyChanged("FromEMail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=90)]
        public string ToName {
            get {
                return this.toNameField;
            }
            set {
                this.toNameField = value;
                this.RaisePropertyChanged("ToName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=91)]
        public string ToCompany {
            get {
                return this.toCompanyField;
            }
            set {
                this.toCompanyField = value;
                this.RaisePropertyChanged("ToCompany");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=92)]
        public string ToAddress1 {
            get {
                return this.toAddress1Field;
            }
            set {
                this.toAddress1Field = value;
                this.RaisePropertyChanged("ToAddress1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=93)]
        public string ToAddress2 {
            get {
                return this.toAddress2Field;
            }
            set {
                this.toAddress2Field = value;
                this.RaisePropertyChanged("ToAddress2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=94)]
        public string ToAddress3 {
            get {
                return this.toAddress3Field;
            }
            set {
                this.toAddress3Field = value;
                this.RaisePropertyChanged("ToAddress3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=95)]
        public string ToAddress4 {
            get {
                return this.toAddress4Field;
            }
            set {
                this.toAddress4Field = value;
                this.RaisePropertyChanged("ToAddress4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=96)]
        public string ToCity {
            get {
                return this.toCityField;
            }
            set {
                this.toCityField = value;
                this.RaisePropertyChanged("ToCity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=97)]
        public string ToState {
            get {
                return this.toStateField;
            }
            set {
                this.toStateField = value;
                this.RaisePropertyChanged("ToState");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=98)]
        public string ToPostalCode {
            get {
                return this.toPostalCodeField;
            }
            set {
                this.toPostalCodeField = value;
                this.RaisePropertyChanged("ToPostalCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=99)]
        public string ToZIP4 {
            get {
                return this.toZIP4Field;
            }
            set {
                this.toZIP4Field = value;
                this.RaisePropertyChanged("ToZIP4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public string ToDeliveryPoint {
            get {
                return this.toDeliveryPointField;
            }
            set {
                this.toDeliveryPointField = value;
                this.RaisePropertyChanged("ToDeliveryPoint");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string ToCountry {
            get {
                return this.toCountryField;
            }
            set {
                this.toCountryField = value;
                this.RaisePropertyChanged("ToCountry");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public string ToCountryCode {
            get {
                return this.toCountryCodeField;
            }
            set {
                this.toCountryCodeField = value;
                this.RaisePropertyChanged("ToCountryCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=103)]
        public string ToPhone {
            get {
                return this.toPhoneField;
            }
            set {
                this.toPhoneField = value;
                this.RaisePropertyChanged("ToPhone");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=104)]
        public string ToEMail {
            get {
                return this.toEMailField;
            }
            set {
                this.toEMailField = value;
                this.RaisePropertyChanged("ToEMail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=105)]
        public string CustomsCountry1 {
            get {
                return this.customsCountry1Field;
            }
            set {
                this.customsCountry1Field = value;
                this.RaisePropertyChanged("CustomsCountry1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=106)]
        public string CustomsDescription1 {
            get {
                return this.customsDescription1Field;
            }
            set {
                this.customsDescription1Field = value;
                this.RaisePropertyChanged("CustomsDescription1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=107)]
        public uint CustomsQuantity1 {
            get {
                return this.customsQuantity1Field;
            }
            set {
                this.customsQuantity1Field = value;
                this.RaisePropertyChanged("CustomsQuantity1");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsQuantity1Specified {
            get {
                return this.customsQuantity1FieldSpecified;
            }
            set {
                this.customsQuantity1FieldSpecified = value;
                this.RaisePropertyChanged("CustomsQuantity1Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=108)]
        public float CustomsValue1 {
            get {
                return this.customsValue1Field;
            }
            set {
                this.customsValue1Field = value;
                this.RaisePropertyChanged("CustomsValue1");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsValue1Specified {
            get {
                return this.customsValue1FieldSpecified;
            }
            set {
                this.customsValue1FieldSpecified = value;
                this.RaisePropertyChanged("CustomsValue1Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=109)]
        public uint CustomsWeight1 {
            get {
                return this.customsWeight1Field;
            }
            set {
                this.customsWeight1Field = value;
                this.RaisePropertyChanged("CustomsWeight1");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsWeight1Specified {
            get {
                return this.customsWeight1FieldSpecified;
            }
            set {
                this.customsWeight1FieldSpecified = value;
                this.RaisePropertyChanged("CustomsWeight1Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=110)]
        public string CustomsCountry2 {
            get {
                return this.customsCountry2Field;
            }
            set {
                this.customsCountry2Field = value;
                this.RaisePropertyChanged("CustomsCountry2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=111)]
        public string CustomsDescription2 {
            get {
                return this.customsDescription2Field;
            }
            set {
                this.customsDescription2Field = value;
                this.RaisePropertyChanged("CustomsDescription2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=112)]
        public uint CustomsQuantity2 {
            get {
                return this.customsQuantity2Field;
            }
            set {
                this.customsQuantity2Field = value;
                this.RaisePropertyChanged("CustomsQuantity2");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsQuantity2Specified {
            get {
                return this.customsQuantity2FieldSpecified;
            }
            set {
                this.customsQuantity2FieldSpecified = value;
                this.RaisePropertyChanged("CustomsQuantity2Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=113)]
        public float CustomsValue2 {
            get {
                return this.customsValue2Field;
            }
            set {
                this.customsValue2Field = value;
                this.RaisePropertyChanged("CustomsValue2");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsValue2Specified {
            get {
                return this.customsValue2FieldSpecified;
            }
            set {
                this.customsValue2FieldSpecified = value;
                this.RaisePropertyChanged("CustomsValue2Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=114)]
        public uint CustomsWeight2 {
            get {
                return this.customsWeight2Field;
            }
            set {
                this.customsWeight2Field = value;
                this.RaisePropertyChanged("CustomsWeight2");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsWeight2Specified {
            get {
                return this.customsWeight2FieldSpecified;
            }
            set {
                this.customsWeight2FieldSpecified = value;
                this.RaisePropertyChanged("CustomsWeight2Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=115)]
        public string CustomsCountry3 {
            get {
                return this.customsCountry3Field;
            }
            set {
                this.customsCountry3Field = value;
                this.RaisePropertyChanged("CustomsCountry3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=116)]
        public string CustomsDescription3 {
            get {
                return this.customsDescription3Field;
            }
            set {
                this.customsDescription3Field = value;
                this.RaisePropertyChanged("CustomsDescription3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=117)]
        public uint CustomsQuantity3 {
            get {
                return this.customsQuantity3Field;
            }
            set {
                this.customsQuantity3Field = value;
                this.RaisePropertyChanged("CustomsQuantity3");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsQuantity3Specified {
            get {
                return this.customsQuantity3FieldSpecified;
            }
            set {
                this.customsQuantity3FieldSpecified = value;
                this.RaisePropertyChanged("CustomsQuantity3Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=118)]
        public float CustomsValue3 {
            get {
                return this.customsValue3Field;
            }
            set {
                this.customsValue3Field = value;
                this.RaisePropertyChanged("CustomsValue3");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsValue3Specified {
            get {
                return this.customsValue3FieldSpecified;
            }
            set {
                this.customsValue3FieldSpecified = value;
                this.RaisePropertyChanged("CustomsValue3Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=119)]
        public uint CustomsWeight3 {
            get {
                return this.customsWeight3Field;
            }
            set {
                this.customsWeight3Field = value;
                this.RaisePropertyChanged("CustomsWeight3");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsWeight3Specified {
            get {
                return this.customsWeight3FieldSpecified;
            }
            set {
                this.customsWeight3FieldSpecified = value;
                this.RaisePropertyChanged("CustomsWeight3Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=120)]
        public string CustomsCountry4 {
            get {
                return this.customsCountry4Field;
            }
            set {
                this.customsCountry4Field = value;
                this.RaisePropertyChanged("CustomsCountry4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=121)]
        public string CustomsDescription4 {
            get {
                return this.customsDescription4Field;
            }
            set {
                this.customsDescription4Field = value;
                this.RaisePropertyChanged("CustomsDescription4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=122)]
        public uint CustomsQuantity4 {
            get {
                return this.customsQuantity4Field;
            }
            set {
                this.customsQuantity4Field = value;
                this.RaisePropertyChanged("CustomsQuantity4");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsQuantity4Specified {
            get {
                return this.customsQuantity4FieldSpecified;
            }
            set {
                this.customsQuantity4FieldSpecified = value;
                this.RaisePropertyChanged("CustomsQuantity4Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=123)]
        public float CustomsValue4 {
            get {
                return this.customsValue4Field;
            }
            set {
                this.customsValue4Field = value;
                this.RaisePropertyChanged("CustomsValue4");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsValue4Specified {
            get {
                return this.customsValue4FieldSpecified;
            }
            set {
                this.customsValue4FieldSpecified = value;
                this.RaisePropertyChanged("CustomsValue4Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=124)]
        public uint CustomsWeight4 {
            get {
                return this.customsWeight4Field;
            }
            set {
                this.customsWeight4Field = value;
                this.RaisePropertyChanged("CustomsWeight4");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsWeight4Specified {
            get {
                return this.customsWeight4FieldSpecified;
            }
            set {
                this.customsWeight4FieldSpecified = value;
                this.RaisePropertyChanged("CustomsWeight4Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=125)]
        public string CustomsCountry5 {
            get {
                return this.customsCountry5Field;
            }
            set {
                this.customsCountry5Field = value;
                this.RaisePropertyChanged("CustomsCountry5");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=126)]
        public string CustomsDescription5 {
            get {
                return this.customsDescription5Field;
            }
            set {
                this.customsDescription5Field = value;
                this.RaisePropertyChanged("CustomsDescription5");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=127)]
        public uint CustomsQuantity5 {
            get {
                return this.customsQuantity5Field;
            }
            set {
                this.customsQuantity5Field = value;
                this.RaisePropertyChanged("CustomsQuantity5");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsQuantity5Specified {
            get {
                return this.customsQuantity5FieldSpecified;
            }
            set {
                this.customsQuantity5FieldSpecified = value;
                this.RaisePropertyChanged("CustomsQuantity5Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=128)]
        public float CustomsValue5 {
            get {
                return this.customsValue5Field;
            }
            set {
                this.customsValue5Field = value;
                this.RaisePropertyChanged("CustomsValue5");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsValue5Specified {
            get {
                return this.customsValue5FieldSpecified;
            }
            set {
                this.customsValue5FieldSpecified = value;
                this.RaisePropertyChanged("CustomsValue5Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=129)]
        public uint CustomsWeight5 {
            get {
                return this.customsWeight5Field;
            }
            set {
                this.customsWeight5Field = value;
                this.RaisePropertyChanged("CustomsWeight5");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomsWeight5Specified {
            get {
                return this.customsWeight5FieldSpecified;
            }
            set {
                this.customsWeight5FieldSpecified = value;
                this.RaisePropertyChanged("CustomsWeight5Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=130)]
        public string EelPfc {
            get {
                return this.eelPfcField;
            }
            set {
                this.eelPfcField = value;
                this.RaisePropertyChanged("EelPfc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=131)]
        public string HfpFacilityName {
            get {
                return this.hfpFacilityNameField;
            }
            set {
                this.hfpFacilityNameField = value;
                this.RaisePropertyChanged("HfpFacilityName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=132)]
        public string HfpFacilityAddress1 {
            get {
                return this.hfpFacilityAddress1Field;
            }
            set {
                this.hfpFacilityAddress1Field = value;
                this.RaisePropertyChanged("HfpFacilityAddress1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=133)]
        public string HfpFacilityCity {
            get {
                return this.hfpFacilityCityField;
            }
            set {
                this.hfpFacilityCityField = value;
                this.RaisePropertyChanged("HfpFacilityCity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=134)]
        public string HfpFacilityState {
            get {
                return this.hfpFacilityStateField;
            }
            set {
                this.hfpFacilityStateField = value;
                this.RaisePropertyChanged("HfpFacilityState");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=135)]
        public string HfpFacilityPostalCode {
            get {
                return this.hfpFacilityPostalCodeField;
            }
            set {
                this.hfpFacilityPostalCodeField = value;
                this.RaisePropertyChanged("HfpFacilityPostalCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=136)]
        public string HfpFacilityZIP4 {
            get {
                return this.hfpFacilityZIP4Field;
            }
            set {
                this.hfpFacilityZIP4Field = value;
                this.RaisePropertyChanged("HfpFacilityZIP4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=137)]
        public string CostCenterAlphaNumeric {
            get {
                return this.costCenterAlphaNumericField;
            }
            set {
                this.costCenterAlphaNumericField = value;
                this.RaisePropertyChanged("CostCenterAlphaNumeric");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=138)]
        public string ToCarrierRoute {
            get {
                return this.toCarrierRouteField;
            }
            set {
                this.toCarrierRouteField = value;
                this.RaisePropertyChanged("ToCarrierRoute");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=139)]
        public HazMat HazardousMaterial {
            get {
                return this.hazardousMaterialField;
            }
            set {
                this.hazardousMaterialField = value;
                this.RaisePropertyChanged("HazardousMaterial");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=140)]
        public string FromCountryCode {
            get {
                return this.fromCountryCodeField;
            }
            set {
                this.fromCountryCodeField = value;
                this.RaisePropertyChanged("FromCountryCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=141)]
        public string OutboundTransactionID {
            get {
                return this.outboundTransactionIDField;
            }
            set {
                this.outboundTransactionIDField = value;
                this.RaisePropertyChanged("OutboundTransactionID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=142)]
        public OrderDetails OrderDetails {
            get {
                return this.orderDetailsField;
            }
            set {
                this.orderDetailsField = value;
                this.RaisePropertyChanged("OrderDetails");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=143)]
        public string BrandingID {
            get {
                return this.brandingIDField;
            }
            set {
                this.brandingIDField = value;
                this.RaisePropertyChanged("BrandingID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=144)]
        public string NotificationSettingID {
            get {
                return this.notificationSettingIDField;
            }
            set {
                this.notificationSettingIDField = value;
                this.RaisePropertyChanged("NotificationSettingID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=145)]
        public string ReturnToName {
            get {
                return this.returnToNameField;
            }
            set {
                this.returnToNameField = value;
                this.RaisePropertyChanged("ReturnToName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=146)]
        public string ReturnToCompany {
            get {
                return this.returnToCompanyField;
            }
            set {
                this.returnToCompanyField = value;
                this.RaisePropertyChanged("ReturnToCompany");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=147)]
        public string ReturnToAddress1 {
            get {
                return this.returnToAddress1Field;
            }
            set {
                this.returnToAddress1Field = value;
                this.RaisePropertyChanged("ReturnToAddress1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=148)]
        public string ReturnToAddress2 {
            get {
                return this.returnToAddress2Field;
            }
            set {
                this.returnToAddress2Field = value;
                this.RaisePropertyChanged("ReturnToAddress2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=149)]
        public string ReturnToAddress3 {
            get {
                return this.returnToAddress3Field;
            }
            set {
                this.returnToAddress3Field = value;
                this.RaisePropertyChanged("ReturnToAddress3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=150)]
        public string ReturnToAddress4 {
            get {
                return this.returnToAddress4Field;
            }
            set {
                this.returnToAddress4Field = value;
                this.RaisePropertyChanged("ReturnToAddress4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=151)]
        public string ReturnToCity {
            get {
                return this.returnToCityField;
            }
            set {
                this.returnToCityField = value;
                this.RaisePropertyChanged("ReturnToCity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=152)]
        public string ReturnToState {
            get {
                return this.returnToStateField;
            }
            set {
                this.returnToStateField = value;
                this.RaisePropertyChanged("ReturnToState");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=153)]
        public string ReturnToPostalCode {
            get {
                return this.returnToPostalCodeField;
            }
            set {
                this.returnToPostalCodeField = value;
                this.RaisePropertyChanged("ReturnToPostalCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=154)]
        public string ReturnToZIP4 {
            get {
                return this.returnToZIP4Field;
            }
            set {
                this.returnToZIP4Field = value;
                this.RaisePropertyChanged("ReturnToZIP4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=155)]
        public string ReturnToCountryCode {
            get {
                return this.returnToCountryCodeField;
            }
            set {
                this.returnToCountryCodeField = value;
                this.RaisePropertyChanged("ReturnToCountryCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=156)]
        public string ReturnToPhone {
            get {
                return this.returnToPhoneField;
            }
            set {
                this.returnToPhoneField = value;
                this.RaisePropertyChanged("ReturnToPhone");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=157)]
        public string ReturnToEMail {
            get {
                return this.returnToEMailField;
            }
            set {
                this.returnToEMailField = value;
                this.RaisePropertyChanged("ReturnToEMail");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LabelType {
            get {
                return this.labelTypeField;
            }
            set {
                this.labelTypeField = value;
                this.RaisePropertyChanged("LabelType");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LabelSubtype {
            get {
                return this.labelSubtypeField;
            }
            set {
                this.labelSubtypeField = value;
                this.RaisePropertyChanged("LabelSubtype");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LabelSize {
            get {
                return this.labelSizeField;
            }
            set {
                this.labelSizeField = value;
                this.RaisePropertyChanged("LabelSize");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ImageFormat {
            get {
                return this.imageFormatField;
            }
            set {
                this.imageFormatField = value;
                this.RaisePropertyChanged("ImageFormat");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ImageResolution {
            get {
                return this.imageResolutionField;
            }
            set {
                this.imageResolutionField = value;
                this.RaisePropertyChanged("ImageResolution");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ImageRotation {
            get {
                return this.imageRotationField;
            }
            set {
                this.imageRotationField = value;
                this.RaisePropertyChanged("ImageRotation");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LabelTemplate {
            get {
                return this.labelTemplateField;
            }
            set {
                this.labelTemplateField = value;
                this.RaisePropertyChanged("LabelTemplate");
            }
        }
    }
}
