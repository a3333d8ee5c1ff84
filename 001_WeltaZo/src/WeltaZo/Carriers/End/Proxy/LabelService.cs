namespace WeltaZo.Carriers.End.Proxy {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class PostageRatesRequest : DataValidator {
        
        private string mailClassField;
        
        private double weightOzField;
        
        private string mailpieceShapeField;
        
        private Dimensions mailpieceDimensionsField;
        
        private string machinableField;
        
        private SpecialServices servicesField;
        
        private double cODAmountField;
        
        private double insuredValueField;

        private double registeredMailValueField;

        private string fromPostalCodeField;
        
        private string toPostalCodeField;
        
        private string toCountryField;
        
        private string toCountryCodeField;
        
        private int dateAdvanceField = 0;
        
        private string extensionField;
        
        private string deliveryTimeDaysField;
        
        private string estimatedDeliveryDateField;
        
        private string contentsTypeField;
        
        private string carrierField;
        
        private string noWeekendDeliveryField;
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        private string fromNameField;
        
        private string fromCompanyField;
        
        private string returnAddress1Field;
        
        private string returnAddress2Field;
        
        private string returnAddress3Field;
        
        private string returnAddress4Field;
        
        private string fromCityField;
        
        private string fromStateField;
        
        private string fromZIP4Field;
        
        private string fromCountryCodeField;
        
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
        
        private string toZIP4Field;
        
        private string toDeliveryPointField;
        
        private string toPhoneField;
        
        private string toEMailField;
        
        private RespVersion responseVersionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string MailClass {
            get {
                return this.mailClassField;
            }
            set {
                this.mailClassField = value;
                this.RaisePropertyChanged("MailClass");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public double WeightOz {
            get {
                return this.weightOzField;
            }
            set {
                this.weightOzField = value;
                this.RaisePropertyChanged("WeightOz");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string MailpieceShape {
            get {
                return this.mailpieceShapeField;
            }
            set {
                this.mailpieceShapeField = value;
                this.RaisePropertyChanged("MailpieceShape");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Dimensions MailpieceDimensions {
            get {
                return this.mailpieceDimensionsField;
            }
            set {
                this.mailpieceDimensionsField = value;
                this.RaisePropertyChanged("MailpieceDimensions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Machinable {
            get {
                return this.machinableField;
            }
            set {
                this.machinableField = value;
                this.RaisePropertyChanged("Machinable");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public SpecialServices Services {
            get {
                return this.servicesField;
            }
            set {
                this.servicesField = value;
                this.RaisePropertyChanged("Services");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public double CODAmount {
            get {
                return this.cODAmountField;
            }
            set {
                this.cODAmountField = value;
                this.RaisePropertyChanged("CODAmount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public double InsuredValue {
            get {
                return this.insuredValueField;
            }
            set {
                this.insuredValueField = value;
                this.RaisePropertyChanged("InsuredValue");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public double RegisteredMailValue {
            get {
                return this.registeredMailValueField;
            }
            set {
                this.registeredMailValueField = value;
                this.RaisePropertyChanged("RegisteredMailValue");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string FromPostalCode {
            get {
                return this.fromPostalCodeField;
            }
            set {
                this.fromPostalCodeField = value;
                this.RaisePropertyChanged("FromPostalCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string ToPostalCode {
            get {
                return this.toPostalCodeField;
            }
            set {
                this.toPostalCodeField = value;
                this.RaisePropertyChanged("ToPostalCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string ToCountry {
            get {
                return this.toCountryField;
            }
            set {
                this.toCountryField = value;
                this.RaisePropertyChanged("ToCountry");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string ToCountryCode {
            get {
                return this.toCountryCodeField;
            }
            set {
                this.toCountryCodeField = value;
                this.RaisePropertyChanged("ToCountryCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int DateAdvance {
            get {
                return this.dateAdvanceField;
            }
            set {
                this.dateAdvanceField = value;
                this.RaisePropertyChanged("DateAdvance");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
                this.RaisePropertyChanged("Extension");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string DeliveryTimeDays {
            get {
                return this.deliveryTimeDaysField;
            }
            set {
                this.deliveryTimeDaysField = value;
                this.RaisePropertyChanged("DeliveryTimeDays");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string EstimatedDeliveryDate {
            get {
                return this.estimatedDeliveryDateField;
            }
            set {
                this.estimatedDeliveryDateField = value;
                this.RaisePropertyChanged("EstimatedDeliveryDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string ContentsType {
            get {
                return this.contentsTypeField;
            }
            set {
                this.contentsTypeField = value;
                this.RaisePropertyChanged("ContentsType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string Carrier {
            get {
                return this.carrierField;
            }
            set {
                this.carrierField = value;
                this.RaisePropertyChanged("Carrier");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string NoWeekendDelivery {
            get {
                return this.noWeekendDeliveryField;
            }
            set {
                this.noWeekendDeliveryField = value;
                this.RaisePropertyChanged("NoWeekendDelivery");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string FromName {
            get {
                return this.fromNameField;
            }
            set {
                this.fromNameField = value;
                this.RaisePropertyChanged("FromName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string FromCompany {
            get {
                return this.fromCompanyField;
            }
            set {
                this.fromCompanyField = value;
                this.RaisePropertyChanged("FromCompany");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string ReturnAddress1 {
            get {
                return this.returnAddress1Field;
            }
            set {
                this.returnAddress1Field = value;
                this.RaisePropertyChanged("ReturnAddress1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string ReturnAddress2 {
            get {
                return this.returnAddress2Field;
            }
            set {
                this.returnAddress2Field = value;
                this.RaisePropertyChanged("ReturnAddress2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string ReturnAddress3 {
            get {
                return this.returnAddress3Field;
            }
            set {
                this.returnAddress3Field = value;
                this.RaisePropertyChanged("ReturnAddress3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string ReturnAddress4 {
            get {
                return this.returnAddress4Field;
            }
            set {
                this.returnAddress4Field = value;
                this.RaisePropertyChanged("ReturnAddress4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string FromCity {
            get {
                return this.fromCityField;
            }
            set {
                this.fromCityField = value;
                this.RaisePropertyChanged("FromCity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string FromState {
            get {
                return this.fromStateField;
            }
            set {
                this.fromStateField = value;
                this.RaisePropertyChanged("FromState");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string FromZIP4 {
            get {
                return this.fromZIP4Field;
            }
            set {
                this.fromZIP4Field = value;
                this.RaisePropertyChanged("FromZIP4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string FromCountryCode {
            get {
                return this.fromCountryCodeField;
            }
            set {
                this.fromCountryCodeField = value;
                this.RaisePropertyChanged("FromCountryCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string FromPhone {
            get {
                return this.fromPhoneField;
            }
            set {
                this.fromPhoneField = value;
                this.RaisePropertyChanged("FromPhone");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string FromEMail {
            get {
                return this.fromEMailField;
            }
            set {
                this.fromEMailField = value;
                this.RaisePropertyChanged("FromEMail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string ToName {
            get {
                return this.toNameField;
            }
            set {
                this.toNameField = value;
                this.RaisePropertyChanged("ToName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string ToCompany {
            get {
                return this.toCompanyField;
            }
            set {
                this.toCompanyField = value;
                this.RaisePropertyChanged("ToCompany");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string ToAddress1 {
            get {
                return this.toAddress1Field;
            }
            set {
                this.toAddress1Field = value;
                this.RaisePropertyChanged("ToAddress1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string ToAddress2 {
            get {
                return this.toAddress2Field;
            }
            set {
                this.toAddress2Field = value;
                this.RaisePropertyChanged("ToAddress2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string ToAddress3 {
            get {
                return this.toAddress3Field;
            }
            set {
                this.toAddress3Field = value;
                this.RaisePropertyChanged("ToAddress3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string ToAddress4 {
            get {
                return this.toAddress4Field;
            }
            set {
                this.toAddress4Field = value;
                this.RaisePropertyChanged("ToAddress4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public string ToCity {
            get {
                return this.toCityField;
            }
            set {
                this.toCityField = value;
                this.RaisePropertyChanged("ToCity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public string ToState {
            get {
                return this.toStateField;
            }
            set {
                this.toStateField = value;
                this.RaisePropertyChanged("ToState");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string ToZIP4 {
            get {
                return this.toZIP4Field;
            }
            set {
                this.toZIP4Field = value;
                this.RaisePropertyChanged("ToZIP4");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public string ToDeliveryPoint {
            get {
                return this.toDeliveryPointField;
            }
            set {
                this.toDeliveryPointField = value;
                this.RaisePropertyChanged("ToDeliveryPoint");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public string ToPhone {
            get {
                return this.toPhoneField;
            }
            set {
                this.toPhoneField = value;
                this.RaisePropertyChanged("ToPhone");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public string ToEMail {
            get {
                return this.toEMailField;
            }
            set {
                this.toEMailField = value;
                this.RaisePropertyChanged("ToEMail");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RespVersion ResponseVersion {
            get {
                return this.responseVersionField;
            }
            set {
                this.responseVersionField = value;
                this.RaisePropertyChanged("ResponseVersion");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class ChangePassPhraseRequest : DataValidator {
        
        private string requestIDField;
        
        private string newPassPhraseField;
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        private bool tokenRequestedField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string NewPassPhrase {
            get {
                return this.newPassPhraseField;
            }
            set {
                this.newPassPhraseField = value;
                this.RaisePropertyChanged("NewPassPhrase");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool TokenRequested {
            get {
                return this.tokenRequestedField;
            }
            set {
                this.tokenRequestedField = value;
                this.RaisePropertyChanged("TokenRequested");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class UpdatePaymentInfoRequest : DataValidator {
        
        private string requestIDField;
        
        private UpdateCreditCardInformation updateCreditCardInfoField;
        
        private UpdateACHInformation updateACHInfoField;
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        private string responseVersionField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public UpdateCreditCardInformation UpdateCreditCardInfo {
            get {
                return this.updateCreditCardInfoField;
            }
            set {
                this.updateCreditCardInfoField = value;
                this.RaisePropertyChanged("UpdateCreditCardInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public UpdateACHInformation UpdateACHInfo {
            get {
                return this.updateACHInfoField;
            }
            set {
                this.updateACHInfoField = value;
                this.RaisePropertyChanged("UpdateACHInfo");
            }
        }
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class SetAccountFeatureOptInRequest : DataValidator {
        
        private string featureCodeField;
        
        private bool enableField;
        
        private bool acceptTermsAndConditionsField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string FeatureCode {
            get {
                return this.featureCodeField;
            }
            set {
                this.featureCodeField = value;
                this.RaisePropertyChanged("FeatureCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
                this.RaisePropertyChanged("Enable");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool AcceptTermsAndConditions {
            get {
                return this.acceptTermsAndConditionsField;
            }
            set {
                this.acceptTermsAndConditionsField = value;
                this.RaisePropertyChanged("AcceptTermsAndConditions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class PackagePickupListRequest : DataValidator {
        
        private string requestIDField;
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class CreateBrandingRequest : DataValidator {
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        private BrandingProperties brandingPropertiesField;
        
        private string referenceField;
        
        private bool setAsDefaultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BrandingProperties BrandingProperties {
            get {
                return this.brandingPropertiesField;
            }
            set {
                this.brandingPropertiesField = value;
                this.RaisePropertyChanged("BrandingProperties");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
                this.RaisePropertyChanged("Reference");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool SetAsDefault {
            get {
                return this.setAsDefaultField;
            }
            set {
                this.setAsDefaultField = value;
                this.RaisePropertyChanged("SetAsDefault");
            }
        }
    }

}
