namespace WeltaZo.Carriers.Stp.Proxy
{
    using System.Xml;
    using System;
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class LabelRecipientInfo {
        
        private string emailAddressField;
        
        private string nameField;
        
        private string noteField;
        
        private bool copyToOriginatorField;
        
        public LabelRecipientInfo() {
            this.noteField = "";
            this.copyToOriginatorField = false;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string EmailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool CopyToOriginator {
            get {
                return this.copyToOriginatorField;
            }
            set {
                this.copyToOriginatorField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class ShipmentNotification {
        
        private string emailField;
        
        private bool useCompanyNameInFromLineField;
        
        private bool useCompanyNameInSubjectField;
        
        public ShipmentNotification() {
            this.useCompanyNameInFromLineField = false;
            this.useCompanyNameInSubjectField = false;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool UseCompanyNameInFromLine {
            get {
                return this.useCompanyNameInFromLineField;
            }
            set {
                this.useCompanyNameInFromLineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool UseCompanyNameInSubject {
            get {
                return this.useCompanyNameInSubjectField;
            }
            set {
                this.useCompanyNameInSubjectField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class CustomsLine {
        
        private string descriptionField;

        private double quantityField;

        private decimal valueField;
            
        private double weightLbField;
        
        private double weightOzField;

        private string hSTariffNumberField;

        private string countryOfOriginField;

        private string skuField;
        
        public CustomsLine() {
            this.weightLbField = 0D;
            this.weightOzField = 0D;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public double Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.ComponentModel.DefaultValueAttribute(0D)]
        public double WeightLb {
            get {
                return this.weightLbField;
            }
            set {
                this.weightLbField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        [System.ComponentModel.DefaultValueAttribute(0D)]
        public double WeightOz {
            get {
                return this.weightOzField;
            }
            set {
                this.weightOzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string HSTariffNumber {
            get {
                return this.hSTariffNumberField;
            }
            set {
                this.hSTariffNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string CountryOfOrigin {
            get {
                return this.countryOfOriginField;
            }
            set {
                this.countryOfOriginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string sku {
            get {
                return this.skuField;
            }
            set {
                this.skuField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class CustomsV7 {
        private ContentTypeV2 contentTypeField;

        private string commentsField;

        private string licenseNumberField;
        
        private string certificateNumberField;
        
        private string invoiceNumberField;
        
        private string otherDescribeField;
        
        private CustomsLine[] customsLinesField;
        
        private string customsSignerField;
        
        private string passportNumberField;
        
        private System.DateTime passportIssueDateField;
        
        private System.DateTime passportExpiryDateField;
        
        private string importLicenseNumberField;
        
        private string sendersCustomsReferenceField;
        
        public CustomsV7() {
            this.passportIssueDateField = new System.DateTime(1, 1, 1);
            this.passportExpiryDateField = new System.DateTime(1, 1, 1);
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ContentTypeV2 ContentType {
            get {
                return this.contentTypeField;
            }
            set {
                this.contentTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string LicenseNumber {
            get {
                return this.licenseNumberField;
            }
            set {
                this.licenseNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string CertificateNumber {
            get {
                return this.certificateNumberField;
            }
            set {
                this.certificateNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string InvoiceNumber {
            get {
                return this.invoiceNumberField;
            }
            set {
                this.invoiceNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string OtherDescribe {
            get {
                return this.otherDescribeField;
            }
            set {
                this.otherDescribeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        public CustomsLine[] CustomsLines {
            get {
                return this.customsLinesField;
            }
            set {
                this.customsLinesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string CustomsSigner {
            get {
                return this.customsSignerField;
            }
            set {
                this.customsSignerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string PassportNumber {
            get {
                return this.passportNumberField;
            }
            set {
                this.passportNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=9)]
        [System.ComponentModel.DefaultValueAttribute(typeof(System.DateTime), "0001-01-01")]
        public System.DateTime PassportIssueDate {
            get {
                return this.passportIssueDateField;
            }
            set {
                this.passportIssueDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=10)]
        [System.ComponentModel.DefaultValueAttribute(typeof(System.DateTime), "0001-01-01")]
        public System.DateTime PassportExpiryDate {
            get {
                return this.passportExpiryDateField;
            }
            set {
                this.passportExpiryDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string ImportLicenseNumber {
            get {
                return this.importLicenseNumberField;
            }
            set {
                this.importLicenseNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string SendersCustomsReference {
            get {
                return this.sendersCustomsReferenceField;
            }
            set {
                this.sendersCustomsReferenceField = value;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class ExtendedPostageInfoV1 {
        
        private bool eRefundAllowedField;
        
        private string orderIDField;
        
        private string storeProfileNameField;
        
        private string storeProfileIDField;
        
        private string formattedOrderDetailsField;
        
        private int mediaIDField;
        
        private int printerIDField;
        
        private string netstampSerialNumberField;
        
        private string mcatTrackingField;
        
        private string bridgeProfileTypeField;
        
        private string clientVersionField;
        
        public ExtendedPostageInfoV1() {
            this.eRefundAllowedField = false;
            this.mediaIDField = 0;
            this.printerIDField = 0;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool eRefundAllowed {
            get {
                return this.eRefundAllowedField;
            }
            set {
                this.eRefundAllowedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string orderID {
            get {
                return this.orderIDField;
            }
            set {
                this.orderIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string storeProfileName {
            get {
                return this.storeProfileNameField;
            }
            set {
                this.storeProfileNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string storeProfileID {
            get {
                return this.storeProfileIDField;
            }
            set {
                this.storeProfileIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string formattedOrderDetails {
            get {
                return this.formattedOrderDetailsField;
            }
            set {
                this.formattedOrderDetailsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int mediaID {
            get {
                return this.mediaIDField;
            }
            set {
                this.mediaIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int printerID {
            get {
                return this.printerIDField;
            }
            set {
                this.printerIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string netstampSerialNumber {
            get {
                return this.netstampSerialNumberField;
            }
            set {
                this.netstampSerialNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string mcatTracking {
            get {
                return this.mcatTrackingField;
            }
            set {
                this.mcatTrackingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string bridgeProfileType {
            get {
                return this.bridgeProfileTypeField;
            }
            set {
                this.bridgeProfileTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string clientVersion {
            get {
                return this.clientVersionField;
            }
            set {
                this.clientVersionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRates", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class GetRatesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        public object Item;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public RateV42 Rate;
        
        [System.ComponentModel.DefaultValueAttribute(Proxy.Carrier.All)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public Carrier Carrier;
        
        public GetRatesRequest() {
        }
        
        public GetRatesRequest(object Item, RateV42 Rate, Carrier Carrier) {
            this.Item = Item;
            this.Rate = Rate;
            this.Carrier = Carrier;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRatesResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class GetRatesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Rate")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public RateV42[] Rates;
        
        public GetRatesResponse() {
        }
        
        public GetRatesResponse(string Authenticator, RateV42[] Rates) {
            this.Authenticator = Authenticator;
            this.Rates = Rates;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateIndicium", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class CreateIndiciumRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        public object Item;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public string IntegratorTxID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string TrackingNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        public RateV42 Rate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
        public Address ReturnTo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
        public string CustomerID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
        public CustomsV7 Customs;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=7)]
        public bool SampleOnly;
        
        [System.ComponentModel.DefaultValueAttribute(Proxy.PostageMode.Normal)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=8)]
        public Proxy.PostageMode PostageMode;
        
        [System.ComponentModel.DefaultValueAttribute(Proxy.ImageType.Auto)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=9)]
        public Proxy.ImageType ImageType;
        
        [System.ComponentModel.DefaultValueAttribute(Proxy.EltronPrinterDPIType.Default)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=10)]
        public Proxy.EltronPrinterDPIType EltronPrinterDPIType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=11)]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string memo;
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=12)]
        public int cost_code_id;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=13)]
        public bool deliveryNotification;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=14)]
        public ShipmentNotification ShipmentNotification;
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=15)]
        public int rotationDegrees;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=16)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> horizontalOffset;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=17)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> verticalOffset;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=18)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> printDensity;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=19)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> printMemo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=20)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> printInstructions;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=21)]
        public bool requestPostageHash;
        
        [System.ComponentModel.DefaultValueAttribute(Proxy.NonDeliveryOption.Undefined)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=22)]
        public Proxy.NonDeliveryOption nonDeliveryOption;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=23)]
        public Address RedirectTo;
        
        [System.ComponentModel.DefaultValueAttribute("")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=24)]
        public string OutboundTransactionID;
        
        [System.ComponentModel.DefaultValueAttribute("")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=25)]
        public string OriginalPostageHash;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=26)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> ReturnImageData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=27)]
        public string InternalTransactionNumber;
        
        [System.ComponentModel.DefaultValueAttribute(Proxy.PaperSizeV1.Default)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=28)]
        public Proxy.PaperSizeV1 PaperSize;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=29)]
        public LabelRecipientInfo EmailLabelTo;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=30)]
        public bool PayOnPrint;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=31)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> ReturnLabelExpirationDays;
        
        [System.ComponentModel.DefaultValueAttribute(Proxy.ImageDpi.ImageDpiDefault)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=32)]
        public Proxy.ImageDpi ImageDpi;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=33)]
        public string RateToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=34)]
        public string OrderId;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=35)]
        public bool BypassCleanseAddress;
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=36)]
        public int ImageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=37)]
        public string Reference1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=38)]
        public string Reference2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=39)]
        public string Reference3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=40)]
        public string Reference4;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=41)]
        public bool ReturnIndiciumData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=42)]
        public ExtendedPostageInfoV1 ExtendedPostageInfo;
        
        [System.ComponentModel.DefaultValueAttribute(Proxy.EnclosedServiceType.Unknown)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=43)]
        public Proxy.EnclosedServiceType EnclosedServiceType;
        
        [System.ComponentModel.DefaultValueAttribute(Proxy.EnclosedPackageType.Unknown)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=44)]
        public Proxy.EnclosedPackageType EnclosedPackageType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=45)]
        public OrderDetails OrderDetails;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=46)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.Guid> BrandingId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=47)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.Guid> NotificationSettingId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=48)]
        public string GroupCode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=49)]
        public string Description;

        public CreateIndiciumRequest() {
        }
        
        public CreateIndiciumRequest(object Item, string IntegratorTxID, string TrackingNumber, RateV42 Rate, Address ReturnTo, string CustomerID, CustomsV7 Customs, bool SampleOnly, Proxy.PostageMode PostageMode, Proxy.ImageType ImageType, Proxy.EltronPrinterDPIType EltronPrinterDPIType, string memo, int cost_code_id, bool deliveryNotification, ShipmentNotification ShipmentNotification, int rotationDegrees, System.Nullable<int> horizontalOffset, System.Nullable<int> verticalOffset, System.Nullable<int> printDensity, System.Nullable<bool> printMemo, System.Nullable<bool> printInstructions, bool requestPostageHash, Proxy.NonDeliveryOption nonDeliveryOption, Address RedirectTo, string OutboundTransactionID, string OriginalPostageHash, System.Nullable<bool> ReturnImageData, string InternalTransactionNumber, Proxy.PaperSizeV1 PaperSize, LabelRecipientInfo EmailLabelTo, bool PayOnPrint, System.Nullable<int> ReturnLabelExpirationDays, Proxy.ImageDpi ImageDpi, string RateToken, string OrderId, bool BypassCleanseAddress, int ImageId, string Reference1, string Reference2, string Reference3, string Reference4, bool ReturnIndiciumData, ExtendedPostageInfoV1 ExtendedPostageInfo, Proxy.EnclosedServiceType EnclosedServiceType, Proxy.EnclosedPackageType EnclosedPackageType, OrderDetails OrderDetails, System.Nullable<System.Guid> BrandingId, System.Nullable<System.Guid> NotificationSettingId, string GroupCode, string Description) {
            this.Item = Item;
            this.IntegratorTxID = IntegratorTxID;
            this.TrackingNumber = TrackingNumber;
            this.Rate = Rate;
            this.ReturnTo = ReturnTo;
            this.CustomerID = CustomerID;
            this.Customs = Customs;
            this.SampleOnly = SampleOnly;
            this.PostageMode = PostageMode;
            this.ImageType = ImageType;
            this.EltronPrinterDPIType = EltronPrinterDPIType;
            this.memo = memo;
            this.cost_code_id = cost_code_id;
            this.deliveryNotification = deliveryNotification;
            this.ShipmentNotification = ShipmentNotification;
            this.rotationDegrees = rotationDegrees;
            this.horizontalOffset = horizontalOffset;
            this.verticalOffset = verticalOffset;
            this.printDensity = printDensity;
            this.printMemo = printMemo;
            this.printInstructions = printInstructions;
            this.requestPostageHash = requestPostageHash;
            this.nonDeliveryOption = nonDeliveryOption;
            this.RedirectTo = RedirectTo;
            this.OutboundTransactionID = OutboundTransactionID;
            this.OriginalPostageHash = OriginalPostageHash;
            this.ReturnImageData = ReturnImageData;
            this.InternalTransactionNumber = InternalTransactionNumber;
            this.PaperSize = PaperSize;
            this.EmailLabelTo = EmailLabelTo;
            this.PayOnPrint = PayOnPrint;
            this.ReturnLabelExpirationDays = ReturnLabelExpirationDays;
            this.ImageDpi = ImageDpi;
            this.RateToken = RateToken;
            this.OrderId = OrderId;
            this.BypassCleanseAddress = BypassCleanseAddress;
            this.ImageId = ImageId;
            this.Reference1 = Reference1;
            this.Reference2 = Reference2;
            this.Reference3 = Reference3;
            this.Reference4 = Reference4;
            this.ReturnIndiciumData = ReturnIndiciumData;
            this.ExtendedPostageInfo = ExtendedPostageInfo;
            this.EnclosedServiceType = EnclosedServiceType;
            this.EnclosedPackageType = EnclosedPackageType;
            this.OrderDetails = OrderDetails;
            this.BrandingId = BrandingId;
            this.NotificationSettingId = NotificationSettingId;
            this.GroupCode = GroupCode;
            this.Description = Description;
        }
    }
}
