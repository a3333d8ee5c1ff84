namespace WeltaZo.Carriers.End.Proxy {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PicNumberRequest))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public abstract class LabelNumberRequest : DataValidator {
        
        private string labelNumberSourceField;
        
        private string accountIDField;
        
        private string passPhraseField;
        
        private string clientMailerIDField;
        
        private string pTSActionCodeField;
        
        private string labelDateField;
        
        private string mailClassField;
        
        private decimal postageField;
        
        private decimal feesField;
        
        private decimal weightField;
        
        private int zoneField;
        
        private string pricingField;
        
        private string priceTierField;
        
        private string containerField;
        
        private bool machinableField;
        
        private string sortTypeField;
        
        private decimal declaredValueField;
        
        private bool cODField;
        
        private decimal cODFeeField;
        
        private decimal cODAmountField;
        
        private string fromNameField;
        
        private string fromCompanyField;
        
        private string fromAddress1Field;
        
        private string fromAddress2Field;
        
        private string fromCityField;
        
        private string fromStateField;
        
        private string fromZip5Field;
        
        private string fromZip4Field;
        
        private string fromPhoneField;
        
        private string fromEmailField;
        
        private string entryFacilityField;
        
        private string toNameField;
        
        private string toCompanyField;
        
        private string toAddress1Field;
        
        private string toAddress2Field;
        
        private string toCityField;
        
        private string toStateField;
        
        private string toPostalCodeField;
        
        private string toCountryCodeField;
        
        private string toPhoneField;
        
        private string toFaxField;
        
        private string toEmailField;
        
        private bool toPOBoxField;
        
        private string destinationFacilityField;
        
        private string referenceIDField;
        
        private string surchargeTypeField;
        
        private decimal surchargeAmountField;
        
        private string surchargeDescriptionField;
        
        private CustomsInfo1 customsInfoField;
        
        private bool computeRDCField;
        
        private bool returnServiceField;
        
        private bool reShipmentField;

        private bool adultSignatureField;
        
        private bool adultSignatureRestrictedField;
        
        private bool expressMailMerchandiseInsuranceField;
        
        private bool parcelAirliftField;
        
        private bool specialHandlingField;
        
        private bool holdForPickupField;
        
        private bool openAndDistributeField;
        
        private bool certifiedMailField;
        
        private bool deliveryConfirmationField;
        
        private bool signatureConfirmationField;
        
        private bool registeredMailField;
        
        private bool passiveEnrouteScanField;
        
        private bool restrictedDeliveryField;
        
        private bool expressMailField;
        
        private bool expeditedReturnField;
        
        private bool merchandiseReturnField;
        
        private bool merchandiseReturnWithDeliveryConfirmationField;
        
        private bool dayCertainDeliveryField;
        
        private bool newFormatField;
        
        private string sMSEmailField;
        
        private string sMSPhoneField;
        
        private decimal certifiedMailFeeField;
        
        private decimal deliveryConfirmationFeeField;
        
        private decimal merchandiseReturnFeeField;
        
        private decimal dayCertainDeliveryFeeField;

        private decimal merchandiseReturnWithDeliveryConfirmationFeeField;
        
        private decimal openAndDistributeFeeField;
        
        private decimal passiveEnrouteScanFeeField;
        
        private decimal registeredMailFeeField;
        
        private decimal signatureConfirmationFeeField;
        
        private decimal signatureServiceFeeField;
        
        private decimal expressMailFeeField;
        
        private decimal expeditedReturnFeeField;
        
        private decimal adultSignatureFeeField;
        
        private decimal adultSignatureRestrictedFeeField;
        
        private decimal groupedExtraServicesFeeField;
        
        private bool isConsolidatorField;
        
        private bool isEvsField;

        private int consolidatorPrefIdField;
        
        private decimal chargedFeeField;
        
        private string internationalPicnumberPrefixField;
        
        private bool scanBasedPaymentField;
        
        private bool outboundScanBasedPaymentField;
        
        private bool signatureServiceField;
        
        private decimal lengthField;
        
        private decimal widthField;
        
        private decimal heightField;
        
        private float valueField;
        
        private bool flagGenerateField;
        
        private string toCarrierRouteField;
        
        private string specialContentsField;
        
        private decimal liveAnimalSurchargeField;
        
        private decimal fragileHandlingSurchargeField;
        
        private string permitNumberField;
        
        private bool sbpUseCommercialConstructField;
        
        private string picMailerIDField;
        
        private string fromDeliveryPointField;
        
        private string toDeliveryPointField;
        
        private bool isBalloonRateField;
        
        private uint softwareIDField;
        
        private bool isTerritoriesField;
        
        private bool isBarcodeZIP4EnabledField;
        
        private string pOZipCodeField;
        
        private bool returnsField;
        
        private int consolidatorAccountIdField;
        
        private bool isDimWeightedField;
        
        private System.Nullable<byte> marketPlacePartnerIDField;
        
        private bool testField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string LabelNumberSource {
            get {
                return this.labelNumberSourceField;
            }
            set {
                this.labelNumberSourceField = value;
                RaisePropertyChanged("LabelNumberSource");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string PassPhrase {
            get {
                return this.passPhraseField;
            }
            set {
                this.passPhraseField = value;
                RaisePropertyChanged("PassPhrase");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ClientMailerID {
            get {
                return this.clientMailerIDField;
            }
            set {
                this.clientMailerIDField = value;
                RaisePropertyChanged("ClientMailerID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string PTSActionCode {
            get {
                return this.pTSActionCodeField;
            }
            set {
                this.pTSActionCodeField = value;
                RaisePropertyChanged("PTSActionCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string LabelDate {
            get {
                return this.labelDateField;
            }
            set {
                this.labelDateField = value;
                RaisePropertyChanged("LabelDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal Postage {
            get {
                return this.postageField;
            }
            set {
                this.postageField = value;
                RaisePropertyChanged("Postage");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public decimal Fees {
            get {
                return this.feesField;
            }
            set {
                this.feesField = value;
                RaisePropertyChanged("Fees");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public decimal Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
                RaisePropertyChanged("Weight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int Zone {
            get {
                return this.zoneField;
            }
            set {
                this.zoneField = value;
                RaisePropertyChanged("Zone");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string PriceTier {
            get {
                return this.priceTierField;
            }
            set {
                this.priceTierField = value;
                RaisePropertyChanged("PriceTier");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string Container {
            get {
                return this.containerField;
            }
            set {
                this.containerField = value;
                RaisePropertyChanged("Container");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public bool Machinable {
            get {
                return this.machinableField;
            }
            set {
                this.machinableField = value;
                RaisePropertyChanged("Machinable");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string SortType {
            get {
                return this.sortTypeField;
            }
            set {
                this.sortTypeField = value;
                RaisePropertyChanged("SortType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public decimal DeclaredValue {
            get {
                return this.declaredValueField;
            }
            set {
                this.declaredValueField = value;
                RaisePropertyChanged("DeclaredValue");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool COD {
            get {
                return this.cODField;
            }
            set {
                this.cODField = value;
                RaisePropertyChanged("COD");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public decimal CODFee {
            get {
                return this.cODFeeField;
            }
            set {
                this.cODFeeField = value;
                RaisePropertyChanged("CODFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public decimal CODAmount {
            get {
                return this.cODAmountField;
            }
            set {
                this.cODAmountField = value;
                RaisePropertyChanged("CODAmount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string FromName {
            get {
                return this.fromNameField;
            }
            set {
                this.fromNameField = value;
                RaisePropertyChanged("FromName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string FromCompany {
            get {
                return this.fromCompanyField;
            }
            set {
                this.fromCompanyField = value;
                RaisePropertyChanged("FromCompany");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string FromAddress1 {
            get {
                return this.fromAddress1Field;
            }
            set {
                this.fromAddress1Field = value;
                RaisePropertyChanged("FromAddress1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string FromAddress2 {
            get {
                return this.fromAddress2Field;
            }
            set {
                this.fromAddress2Field = value;
                RaisePropertyChanged("FromAddress2");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string FromCity {
            get {
                return this.fromCityField;
            }
            set {
                this.fromCityField = value;
                RaisePropertyChanged("FromCity");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string FromState {
            get {
                return this.fromStateField;
            }
            set {
                this.fromStateField = value;
                RaisePropertyChanged("FromState");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string FromZip5 {
            get {
                return this.fromZip5Field;
            }
            set {
                this.fromZip5Field = value;
                RaisePropertyChanged("FromZip5");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string FromZip4 {
            get {
                return this.fromZip4Field;
            }
            set {
                this.fromZip4Field = value;
                RaisePropertyChanged("FromZip4");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string FromPhone {
            get {
                return this.fromPhoneField;
            }
            set {
                this.fromPhoneField = value;
                RaisePropertyChanged("FromPhone");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string FromEmail {
            get {
                return this.fromEmailField;
            }
            set {
                this.fromEmailField = value;
                RaisePropertyChanged("FromEmail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string EntryFacility {
            get {
                return this.entryFacilityField;
            }
            set {
                this.entryFacilityField = value;
                RaisePropertyChanged("EntryFacility");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string ToName {
            get {
                return this.toNameField;
            }
            set {
                this.toNameField = value;
                RaisePropertyChanged("ToName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string ToCompany {
            get {
                return this.toCompanyField;
            }
            set {
                this.toCompanyField = value;
                RaisePropertyChanged("ToCompany");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string ToAddress1 {
            get {
                return this.toAddress1Field;
            }
            set {
                this.toAddress1Field = value;
                RaisePropertyChanged("ToAddress1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string ToAddress2 {
            get {
                return this.toAddress2Field;
            }
            set {
                this.toAddress2Field = value;
                RaisePropertyChanged("ToAddress2");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string ToCity {
            get {
                return this.toCityField;
            }
            set {
                this.toCityField = value;
                RaisePropertyChanged("ToCity");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string ToState {
            get {
                return this.toStateField;
            }
            set {
                this.toStateField = value;
                RaisePropertyChanged("ToState");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string ToPostalCode {
            get {
                return this.toPostalCodeField;
            }
            set {
                this.toPostalCodeField = value;
                RaisePropertyChanged("ToPostalCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string ToCountryCode {
            get {
                return this.toCountryCodeField;
            }
            set {
                this.toCountryCodeField = value;
                RaisePropertyChanged("ToCountryCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string ToPhone {
            get {
                return this.toPhoneField;
            }
            set {
                this.toPhoneField = value;
                RaisePropertyChanged("ToPhone");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public string ToFax {
            get {
                return this.toFaxField;
            }
            set {
                this.toFaxField = value;
                RaisePropertyChanged("ToFax");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public string ToEmail {
            get {
                return this.toEmailField;
            }
            set {
                this.toEmailField = value;
                RaisePropertyChanged("ToEmail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public bool ToPOBox {
            get {
                return this.toPOBoxField;
            }
            set {
                this.toPOBoxField = value;
                RaisePropertyChanged("ToPOBox");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public string DestinationFacility {
            get {
                return this.destinationFacilityField;
            }
            set {
                this.destinationFacilityField = value;
                RaisePropertyChanged("DestinationFacility");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public string ReferenceID {
            get {
                return this.referenceIDField;
            }
            set {
                this.referenceIDField = value;
                RaisePropertyChanged("ReferenceID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public string SurchargeType {
            get {
                return this.surchargeTypeField;
            }
            set {
                this.surchargeTypeField = value;
                RaisePropertyChanged("SurchargeType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public decimal SurchargeAmount {
            get {
                return this.surchargeAmountField;
            }
            set {
                this.surchargeAmountField = value;
                RaisePropertyChanged("SurchargeAmount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public string SurchargeDescription {
            get {
                return this.surchargeDescriptionField;
            }
            set {
                this.surchargeDescriptionField = value;
                RaisePropertyChanged("SurchargeDescription");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="LabelNumberService.Core", Order=48)]
        public CustomsInfo1 CustomsInfo {
            get {
                return this.customsInfoField;
            }
            set {
                this.customsInfoField = value;
                RaisePropertyChanged("CustomsInfo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=49)]
        public bool ComputeRDC {
            get {
                return this.computeRDCField;
            }
            set {
                this.computeRDCField = value;
                RaisePropertyChanged("ComputeRDC");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=50)]
        public bool ReturnService {
            get {
                return this.returnServiceField;
            }
            set {
                this.returnServiceField = value;
                RaisePropertyChanged("ReturnService");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=51)]
        public bool ReShipment {
            get {
                return this.reShipmentField;
            }
            set {
                this.reShipmentField = value;
                RaisePropertyChanged("ReShipment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=52)]
        public bool AdultSignature {
            get {
                return this.adultSignatureField;
            }
            set {
                this.adultSignatureField = value;
                RaisePropertyChanged("AdultSignature");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=53)]
        public bool AdultSignatureRestricted {
            get {
                return this.adultSignatureRestrictedField;
            }
            set {
                this.adultSignatureRestrictedField = value;
                RaisePropertyChanged("AdultSignatureRestricted");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=54)]
        public bool ExpressMailMerchandiseInsurance {
            get {
                return this.expressMailMerchandiseInsuranceField;
            }
            set {
                this.expressMailMerchandiseInsuranceField = value;
                RaisePropertyChanged("ExpressMailMerchandiseInsurance");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=55)]
        public bool ParcelAirlift {
            get {
                return this.parcelAirliftField;
            }
            set {
                this.parcelAirliftField = value;
                RaisePropertyChanged("ParcelAirlift");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=56)]
        public bool SpecialHandling {
            get {
                return this.specialHandlingField;
            }
            set {
                this.specialHandlingField = value;
                RaisePropertyChanged("SpecialHandling");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=57)]
        public bool HoldForPickup {
            get {
                return this.holdForPickupField;
            }
            set {
                this.holdForPickupField = value;
                RaisePropertyChanged("HoldForPickup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=58)]
        public bool OpenAndDistribute {
            get {
                return this.openAndDistributeField;
            }
            set {
                this.openAndDistributeField = value;
                RaisePropertyChanged("OpenAndDistribute");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=59)]
        public bool CertifiedMail {
            get {
                return this.certifiedMailField;
            }
            set {
                this.certifiedMailField = value;
                RaisePropertyChanged("CertifiedMail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=60)]
        public bool DeliveryConfirmation {
            get {
                return this.deliveryConfirmationField;
            }
            set {
                this.deliveryConfirmationField = value;
                RaisePropertyChanged("DeliveryConfirmation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=61)]
        public bool SignatureConfirmation {
            get {
                return this.signatureConfirmationField;
            }
            set {
                this.signatureConfirmationField = value;
                RaisePropertyChanged("SignatureConfirmation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=62)]
        public bool RegisteredMail {
            get {
                return this.registeredMailField;
            }
            set {
                this.registeredMailField = value;
                RaisePropertyChanged("RegisteredMail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=63)]
        public bool PassiveEnrouteScan {
            get {
                return this.passiveEnrouteScanField;
            }
            set {
                this.passiveEnrouteScanField = value;
                RaisePropertyChanged("PassiveEnrouteScan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=64)]
        public bool RestrictedDelivery {
            get {
                return this.restrictedDeliveryField;
            }
            set {
                this.restrictedDeliveryField = value;
                RaisePropertyChanged("RestrictedDelivery");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=65)]
        public bool ExpressMail {
            get {
                return this.expressMailField;
            }
            set {
                this.expressMailField = value;
                RaisePropertyChanged("ExpressMail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=66)]
        public bool ExpeditedReturn {
            get {
                return this.expeditedReturnField;
            }
            set {
                this.expeditedReturnField = value;
                RaisePropertyChanged("ExpeditedReturn");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=67)]
        public bool MerchandiseReturn {
            get {
                return this.merchandiseReturnField;
            }
            set {
                this.merchandiseReturnField = value;
                RaisePropertyChanged("MerchandiseReturn");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=68)]
        public bool MerchandiseReturnWithDeliveryConfirmation {
            get {
                return this.merchandiseReturnWithDeliveryConfirmationField;
            }
            set {
                this.merchandiseReturnWithDeliveryConfirmationField = value;
                RaisePropertyChanged("MerchandiseReturnWithDeliveryConfirmation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=69)]
        public bool DayCertainDelivery {
            get {
                return this.dayCertainDeliveryField;
            }
            set {
                this.dayCertainDeliveryField = value;
                RaisePropertyChanged("DayCertainDelivery");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=70)]
        public bool NewFormat {
            get {
                return this.newFormatField;
            }
            set {
                this.newFormatField = value;
                RaisePropertyChanged("NewFormat");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=71)]
        public string SMSEmail {
            get {
                return this.sMSEmailField;
            }
            set {
                this.sMSEmailField = value;
                RaisePropertyChanged("SMSEmail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=72)]
        public string SMSPhone {
            get {
                return this.sMSPhoneField;
            }
            set {
                this.sMSPhoneField = value;
                RaisePropertyChanged("SMSPhone");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=73)]
        public decimal CertifiedMailFee {
            get {
                return this.certifiedMailFeeField;
            }
            set {
                this.certifiedMailFeeField = value;
                RaisePropertyChanged("CertifiedMailFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=74)]
        public decimal DeliveryConfirmationFee {
            get {
                return this.deliveryConfirmationFeeField;
            }
            set {
                this.deliveryConfirmationFeeField = value;
                RaisePropertyChanged("DeliveryConfirmationFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=75)]
        public decimal MerchandiseReturnFee {
            get {
                return this.merchandiseReturnFeeField;
            }
            set {
                this.merchandiseReturnFeeField = value;
                RaisePropertyChanged("MerchandiseReturnFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=76)]
        public decimal DayCertainDeliveryFee {
            get {
                return this.dayCertainDeliveryFeeField;
            }
            set {
                this.dayCertainDeliveryFeeField = value;
                RaisePropertyChanged("DayCertainDeliveryFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=77)]
        public decimal MerchandiseReturnWithDeliveryConfirmationFee {
            get {
                return this.merchandiseReturnWithDeliveryConfirmationFeeField;
            }
            set {
                this.merchandiseReturnWithDeliveryConfirmationFeeField = value;
                RaisePropertyChanged("MerchandiseReturnWithDeliveryConfirmationFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=78)]
        public decimal OpenAndDistributeFee {
            get {
                return this.openAndDistributeFeeField;
            }
            set {
                this.openAndDistributeFeeField = value;
                RaisePropertyChanged("OpenAndDistributeFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=79)]
        public decimal PassiveEnrouteScanFee {
            get {
                return this.passiveEnrouteScanFeeField;
            }
            set {
                this.passiveEnrouteScanFeeField = value;
                RaisePropertyChanged("PassiveEnrouteScanFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=80)]
        public decimal RegisteredMailFee {
            get {
                return this.registeredMailFeeField;
            }
            set {
                this.registeredMailFeeField = value;
                RaisePropertyChanged("RegisteredMailFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=81)]
        public decimal SignatureConfirmationFee {
            get {
                return this.signatureConfirmationFeeField;
            }
            set {
                this.signatureConfirmationFeeField = value;
                RaisePropertyChanged("SignatureConfirmationFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=82)]
        public decimal SignatureServiceFee {
            get {
                return this.signatureServiceFeeField;
            }
            set {
                this.signatureServiceFeeField = value;
                RaisePropertyChanged("SignatureServiceFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=83)]
        public decimal ExpressMailFee {
            get {
                return this.expressMailFeeField;
            }
            set {
                this.expressMailFeeField = value;
                RaisePropertyChanged("ExpressMailFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=84)]
        public decimal ExpeditedReturnFee {
            get {
                return this.expeditedReturnFeeField;
            }
            set {
                this.expeditedReturnFeeField = value;
                RaisePropertyChanged("ExpeditedReturnFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=85)]
        public decimal AdultSignatureFee {
            get {
                return this.adultSignatureFeeField;
            }
            set {
                this.adultSignatureFeeField = value;
                RaisePropertyChanged("AdultSignatureFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=86)]
        public decimal AdultSignatureRestrictedFee {
            get {
                return this.adultSignatureRestrictedFeeField;
            }
            set {
                this.adultSignatureRestrictedFeeField = value;
                RaisePropertyChanged("AdultSignatureRestrictedFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=87)]
        public decimal GroupedExtraServicesFee {
            get {
                return this.groupedExtraServicesFeeField;
            }
            set {
                this.groupedExtraServicesFeeField = value;
                RaisePropertyChanged("GroupedExtraServicesFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=88)]
        public bool IsConsolidator {
            get {
                return this.isConsolidatorField;
            }
            set {
                this.isConsolidatorField = value;
                RaisePropertyChanged("IsConsolidator");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=89)]
        public bool IsEvs {
            get {
                return this.isEvsField;
            }
            set {
                this.isEvsField = value;
                RaisePropertyChanged("IsEvs");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=90)]
        public int ConsolidatorPrefId {
            get {
                return this.consolidatorPrefIdField;
            }
            set {
                this.consolidatorPrefIdField = value;
                RaisePropertyChanged("ConsolidatorPrefId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=91)]
        public decimal ChargedFee {
            get {
                return this.chargedFeeField;
            }
            set {
                this.chargedFeeField = value;
                RaisePropertyChanged("ChargedFee");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=92)]
        public string InternationalPicnumberPrefix {
            get {
                return this.internationalPicnumberPrefixField;
            }
            set {
                this.internationalPicnumberPrefixField = value;
                RaisePropertyChanged("InternationalPicnumberPrefix");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=93)]
        public bool ScanBasedPayment {
            get {
                return this.scanBasedPaymentField;
            }
            set {
                this.scanBasedPaymentField = value;
                RaisePropertyChanged("ScanBasedPayment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=94)]
        public bool OutboundScanBasedPayment {
            get {
                return this.outboundScanBasedPaymentField;
            }
            set {
                this.outboundScanBasedPaymentField = value;
                RaisePropertyChanged("OutboundScanBasedPayment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=95)]
        public bool SignatureService {
            get {
                return this.signatureServiceField;
            }
            set {
                this.signatureServiceField = value;
                RaisePropertyChanged("SignatureService");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=96)]
        public decimal Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
                RaisePropertyChanged("Length");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=97)]
        public decimal Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
                RaisePropertyChanged("Width");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=98)]
        public decimal Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
                RaisePropertyChanged("Height");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=99)]
        public float Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                RaisePropertyChanged("Value");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=100)]
        public bool FlagGenerate {
            get {
                return this.flagGenerateField;
            }
            set {
                this.flagGenerateField = value;
                RaisePropertyChanged("FlagGenerate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=101)]
        public string ToCarrierRoute {
            get {
                return this.toCarrierRouteField;
            }
            set {
                this.toCarrierRouteField = value;
                RaisePropertyChanged("ToCarrierRoute");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=102)]
        public string SpecialContents {
            get {
                return this.specialContentsField;
            }
            set {
                this.specialContentsField = value;
                RaisePropertyChanged("SpecialContents");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=103)]
        public decimal LiveAnimalSurcharge {
            get {
                return this.liveAnimalSurchargeField;
            }
            set {
                this.liveAnimalSurchargeField = value;
                RaisePropertyChanged("LiveAnimalSurcharge");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=104)]
        public decimal FragileHandlingSurcharge {
            get {
                return this.fragileHandlingSurchargeField;
            }
            set {
                this.fragileHandlingSurchargeField = value;
                RaisePropertyChanged("FragileHandlingSurcharge");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=105)]
        public string PermitNumber {
            get {
                return this.permitNumberField;
            }
            set {
                this.permitNumberField = value;
                RaisePropertyChanged("PermitNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=106)]
        public bool SbpUseCommercialConstruct {
            get {
                return this.sbpUseCommercialConstructField;
            }
            set {
                this.sbpUseCommercialConstructField = value;
                RaisePropertyChanged("SbpUseCommercialConstruct");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=107)]
        public string PicMailerID {
            get {
                return this.picMailerIDField;
            }
            set {
                this.picMailerIDField = value;
                RaisePropertyChanged("PicMailerID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=108)]
        public string FromDeliveryPoint {
            get {
                return this.fromDeliveryPointField;
            }
            set {
                this.fromDeliveryPointField = value;
                RaisePropertyChanged("FromDeliveryPoint");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=109)]
        public string ToDeliveryPoint {
            get {
                return this.toDeliveryPointField;
            }
            set {
                this.toDeliveryPointField = value;
                RaisePropertyChanged("ToDeliveryPoint");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=110)]
        public bool IsBalloonRate {
            get {
                return this.isBalloonRateField;
            }
            set {
                this.isBalloonRateField = value;
                RaisePropertyChanged("IsBalloonRate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=111)]
        public uint SoftwareID {
            get {
                return this.softwareIDField;
            }
            set {
                this.softwareIDField = value;
                RaisePropertyChanged("SoftwareID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=112)]
        public bool IsTerritories {
            get {
                return this.isTerritoriesField;
            }
            set {
                this.isTerritoriesField = value;
                RaisePropertyChanged("IsTerritories");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=113)]
        public bool IsBarcodeZIP4Enabled {
            get {
                return this.isBarcodeZIP4EnabledField;
            }
            set {
                this.isBarcodeZIP4EnabledField = value;
                RaisePropertyChanged("IsBarcodeZIP4Enabled");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=114)]
        public string POZipCode {
            get {
                return this.pOZipCodeField;
            }
            set {
                this.pOZipCodeField = value;
                RaisePropertyChanged("POZipCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=115)]
        public bool Returns {
            get {
                return this.returnsField;
            }
            set {
                this.returnsField = value;
                RaisePropertyChanged("Returns");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=116)]
        public int ConsolidatorAccountId {
            get {
                return this.consolidatorAccountIdField;
            }
            set {
                this.consolidatorAccountIdField = value;
                RaisePropertyChanged("ConsolidatorAccountId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=117)]
        public bool IsDimWeighted {
            get {
                return this.isDimWeightedField;
            }
            set {
                this.isDimWeightedField = value;
                RaisePropertyChanged("IsDimWeighted");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=118)]
        public System.Nullable<byte> MarketPlacePartnerID {
            get {
                return this.marketPlacePartnerIDField;
            }
            set {
                this.marketPlacePartnerIDField = value;
                RaisePropertyChanged("MarketPlacePartnerID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Test {
            get {
                return this.testField;
            }
            set {
                this.testField = value;
                RaisePropertyChanged("Test");
            }
        }
    }

}
