namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("rsdAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class RsdAccountProperties {
        
        private AccountType transactionModeField;
        
        private string storeNumberField;
        
        private string defaultShipmentDescriptionField;
        
        private string defaultPickupContactNameField;
        
        private string defaultPickupContactPhoneField;
        
        private System.Nullable<bool> setRecipientNotificationsField;
        
        private string pickupReadyEarliestField;
        
        private string pickupReadyLatestField;
        
        private string deliverBetweenEarliestField;
        
        private string deliverBetweenLatestField;
        
        private System.Nullable<bool> includeShipmentNumberInIDField;
        
        private string alternateIdentifier1Field;
        
        private string alternateIdentifier2Field;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;
        
        private string labelBarcodeFormatField;
        
        public RsdAccountProperties() {
            this.transactionModeField = AccountType.Test;
            this.setRecipientNotificationsField = ((bool)(false));
            this.includeShipmentNumberInIDField = ((bool)(false));
        }
        
        /// <remarks/>
        public AccountType TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string StoreNumber {
            get {
                return this.storeNumberField;
            }
            set {
                this.storeNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DefaultShipmentDescription {
            get {
                return this.defaultShipmentDescriptionField;
            }
            set {
                this.defaultShipmentDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DefaultPickupContactName {
            get {
                return this.defaultPickupContactNameField;
            }
            set {
                this.defaultPickupContactNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DefaultPickupContactPhone {
            get {
                return this.defaultPickupContactPhoneField;
            }
            set {
                this.defaultPickupContactPhoneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> SetRecipientNotifications {
            get {
                return this.setRecipientNotificationsField;
            }
            set {
                this.setRecipientNotificationsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PickupReadyEarliest {
            get {
                return this.pickupReadyEarliestField;
            }
            set {
                this.pickupReadyEarliestField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PickupReadyLatest {
            get {
                return this.pickupReadyLatestField;
            }
            set {
                this.pickupReadyLatestField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DeliverBetweenEarliest {
            get {
                return this.deliverBetweenEarliestField;
            }
            set {
                this.deliverBetweenEarliestField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DeliverBetweenLatest {
            get {
                return this.deliverBetweenLatestField;
            }
            set {
                this.deliverBetweenLatestField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IncludeShipmentNumberInID {
            get {
                return this.includeShipmentNumberInIDField;
            }
            set {
                this.includeShipmentNumberInIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AlternateIdentifier1 {
            get {
                return this.alternateIdentifier1Field;
            }
            set {
                this.alternateIdentifier1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AlternateIdentifier2 {
            get {
                return this.alternateIdentifier2Field;
            }
            set {
                this.alternateIdentifier2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Text {
            get {
                return this.labelRef1TextField;
            }
            set {
                this.labelRef1TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Field {
            get {
                return this.labelRef1FieldField;
            }
            set {
                this.labelRef1FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Text {
            get {
                return this.labelRef2TextField;
            }
            set {
                this.labelRef2TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Field {
            get {
                return this.labelRef2FieldField;
            }
            set {
                this.labelRef2FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef3Text {
            get {
                return this.labelRef3TextField;
            }
            set {
                this.labelRef3TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef3Field {
            get {
                return this.labelRef3FieldField;
            }
            set {
                this.labelRef3FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelBarcodeFormat {
            get {
                return this.labelBarcodeFormatField;
            }
            set {
                this.labelBarcodeFormatField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("sddAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class SddAccountProperties {
        
        private string trackingNumberBeginField;
        
        private string trackingNumberCurrentField;
        
        private string trackingNumberEndField;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string ftpServerField;
        
        private string ftpUserNameField;
        
        private string ftpPasswordField;
        
        private string ediRef1FieldField;
        
        private string ediRef2FieldField;
        
        private string ediRef3FieldField;
        
        private string ediRef4FieldField;
        
        private System.Nullable<bool> isInductionAddressField;
        
        private TransmissionType transmissionTypeField;
        
        private string inductionCompanyNameField;
        
        private string inductionContactNameField;
        
        private string inductionAddress1Field;
        
        private string inductionAddress2Field;
        
        private string inductionAddress3Field;
        
        private string inductionPhoneField;
        
        private string inductionCityField;
        
        private string inductionZipField;
        
        private string inductionStateField;
        
        private string inductionCountryField;
        
        private System.Nullable<bool> allowEZRField;
        
        public SddAccountProperties() {
            this.isInductionAddressField = ((bool)(false));
            this.allowEZRField = ((bool)(false));
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TrackingNumberBegin {
            get {
                return this.trackingNumberBeginField;
            }
            set {
                this.trackingNumberBeginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TrackingNumberCurrent {
            get {
                return this.trackingNumberCurrentField;
            }
            set {
                this.trackingNumberCurrentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TrackingNumberEnd {
            get {
                return this.trackingNumberEndField;
            }
            set {
                this.trackingNumberEndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Text {
            get {
                return this.labelRef1TextField;
            }
            set {
                this.labelRef1TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Field {
            get {
                return this.labelRef1FieldField;
            }
            set {
                this.labelRef1FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Text {
            get {
                return this.labelRef2TextField;
            }
            set {
                this.labelRef2TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Field {
            get {
                return this.labelRef2FieldField;
            }
            set {
                this.labelRef2FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FtpServer {
            get {
                return this.ftpServerField;
            }
            set {
                this.ftpServerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FtpUserName {
            get {
                return this.ftpUserNameField;
            }
            set {
                this.ftpUserNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FtpPassword {
            get {
                return this.ftpPasswordField;
            }
            set {
                this.ftpPasswordField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EdiRef1Field {
            get {
                return this.ediRef1FieldField;
            }
            set {
                this.ediRef1FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EdiRef2Field {
            get {
                return this.ediRef2FieldField;
            }
            set {
                this.ediRef2FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EdiRef3Field {
            get {
                return this.ediRef3FieldField;
            }
            set {
                this.ediRef3FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EdiRef4Field {
            get {
                return this.ediRef4FieldField;
            }
            set {
                this.ediRef4FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsInductionAddress {
            get {
                return this.isInductionAddressField;
            }
            set {
                this.isInductionAddressField = value;
            }
        }
        
        /// <remarks/>
        public TransmissionType TransmissionType {
            get {
                return this.transmissionTypeField;
            }
            set {
                this.transmissionTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InductionCompanyName {
            get {
                return this.inductionCompanyNameField;
            }
            set {
                this.inductionCompanyNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InductionContactName {
            get {
                return this.inductionContactNameField;
            }
            set {
                this.inductionContactNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InductionAddress1 {
            get {
                return this.inductionAddress1Field;
            }
            set {
                this.inductionAddress1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InductionAddress2 {
            get {
                return this.inductionAddress2Field;
            }
            set {
                this.inductionAddress2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InductionAddress3 {
            get {
                return this.inductionAddress3Field;
            }
            set {
                this.inductionAddress3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InductionPhone {
            get {
                return this.inductionPhoneField;
            }
            set {
                this.inductionPhoneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InductionCity {
            get {
                return this.inductionCityField;
            }
            set {
                this.inductionCityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InductionZip {
            get {
                return this.inductionZipField;
            }
            set {
                this.inductionZipField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InductionState {
            get {
                return this.inductionStateField;
            }
            set {
                this.inductionStateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InductionCountry {
            get {
                return this.inductionCountryField;
            }
            set {
                this.inductionCountryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> AllowEZR {
            get {
                return this.allowEZRField;
            }
            set {
                this.allowEZRField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("sdsAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class SdsAccountProperties {
        
        private AccountType transactionModeField;
        
        private string storeNumberField;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;
        
        private string acountTypeCodeField;
        
        public SdsAccountProperties() {
            this.transactionModeField = AccountType.Test;
            this.acountTypeCodeField = "STD";
        }
        
        /// <remarks/>
        public AccountType  TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string StoreNumber {
            get {
                return this.storeNumberField;
            }
            set {
                this.storeNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Text {
            get {
                return this.labelRef1TextField;
            }
            set {
                this.labelRef1TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Field {
            get {
                return this.labelRef1FieldField;
            }
            set {
                this.labelRef1FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Text {
            get {
                return this.labelRef2TextField;
            }
            set {
                this.labelRef2TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Field {
            get {
                return this.labelRef2FieldField;
            }
            set {
                this.labelRef2FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef3Text {
            get {
                return this.labelRef3TextField;
            }
            set {
                this.labelRef3TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef3Field {
            get {
                return this.labelRef3FieldField;
            }
            set {
                this.labelRef3FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AccountTypeCode {
            get {
                return this.acountTypeCodeField;
            }
            set {
                this.acountTypeCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("stpAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class StpAccountProperties {
        
        private string usernameField;
        
        private string passwordField;
        
        private string referenceFieldField;
        
        private string costCodeFieldField;

        private bool sampleOnlyField;
        
        private string signupEndPointField;

        private FromAddressMode fromAddressModeField;

        public StpAccountProperties() {
            this.sampleOnlyField = true;
            this.fromAddressModeField = WeltaZo.Integration.DataObjects.Management.FromAddressMode.DropShipping;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceField {
            get {
                return this.referenceFieldField;
            }
            set {
                this.referenceFieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CostCodeField {
            get {
                return this.costCodeFieldField;
            }
            set {
                this.costCodeFieldField = value;
            }
        }
        
        /// <remarks/>
        public bool SampleOnly {
            get {
                return this.sampleOnlyField;
            }
            set {
                this.sampleOnlyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SignupEndPoint {
            get {
                return this.signupEndPointField;
            }
            set {
                this.signupEndPointField = value;
            }
        }

        public FromAddressMode FromAddressMode {
            get {
                return fromAddressModeField;
            }
            set {
                fromAddressModeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("uhsAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class UhsAccountProperties {
        
        private AccountType transactionModeField;
        
        private string shipperNumberField;
        
        private bool simpleRateField;
        
        private string refField1CodeField;
        
        private string refField1FieldField;
        
        private string refField2CodeField;
        
        private string refField2FieldField;
        
        private string refField3CodeField;
        
        private string refField3FieldField;
        
        private string refField4CodeField;
        
        private string refField4FieldField;
        
        private string refField5CodeField;
        
        private string refField5FieldField;
        
        private string qVSubjectCodeField;
        
        public UhsAccountProperties() {
            this.transactionModeField = AccountType.Test;
            this.simpleRateField = false;
        }
        
        /// <remarks/>
        public AccountType TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipperNumber {
            get {
                return this.shipperNumberField;
            }
            set {
                this.shipperNumberField = value;
            }
        }
        
        /// <remarks/>
        public bool SimpleRate {
            get {
                return this.simpleRateField;
            }
            set {
                this.simpleRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField1Code {
            get {
                return this.refField1CodeField;
            }
            set {
                this.refField1CodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField1Field {
            get {
                return this.refField1FieldField;
            }
            set {
                this.refField1FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField2Code {
            get {
                return this.refField2CodeField;
            }
            set {
                this.refField2CodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField2Field {
            get {
                return this.refField2FieldField;
            }
            set {
                this.refField2FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField3Code {
            get {
                return this.refField3CodeField;
            }
            set {
                this.refField3CodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField3Field {
            get {
                return this.refField3FieldField;
            }
            set {
                this.refField3FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField4Code {
            get {
                return this.refField4CodeField;
            }
            set {
                this.refField4CodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField4Field {
            get {
                return this.refField4FieldField;
            }
            set {
                this.refField4FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField5Code {
            get {
                return this.refField5CodeField;
            }
            set {
                this.refField5CodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RefField5Field {
            get {
                return this.refField5FieldField;
            }
            set {
                this.refField5FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string QVSubjectCode {
            get {
                return this.qVSubjectCodeField;
            }
            set {
                this.qVSubjectCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("umiAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class UmiAccountProperties {
        
        private string mailerIdField;
        
        private string trackingNumberBeginField;
        
        private string trackingNumberCurrentField;
        
        private string trackingNumberEndField;
        
        private string referencePrefixField;
        
        private string referenceFieldField;
        
        private TransmissionType ediTypeField;
        
        private string ftpServerNameField;
        
        private string ftpLoginField;
        
        private string ftpPasswordField;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;
        
        private UspsTrackingNumberMode trackingNumberModeField;
        
        private UmiTransactionMode transactionModeField;
        
        private string dalsalorReadyAccountNumberField;
        
        private string costCenterValFieldField;
        
        private string costCenterRefFieldField;
        
        private string mailerAlphaCodeField;
        
        public UmiAccountProperties() {
            this.trackingNumberModeField = UspsTrackingNumberMode.IMpb;
            this.transactionModeField = UmiTransactionMode.Legacy;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MailerId {
            get {
                return this.mailerIdField;
            }
            set {
                this.mailerIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TrackingNumberBegin {
            get {
                return this.trackingNumberBeginField;
            }
            set {
                this.trackingNumberBeginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TrackingNumberCurrent {
            get {
                return this.trackingNumberCurrentField;
            }
            set {
                this.trackingNumberCurrentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TrackingNumberEnd {
            get {
                return this.trackingNumberEndField;
            }
            set {
                this.trackingNumberEndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferencePrefix {
            get {
                return this.referencePrefixField;
            }
            set {
                this.referencePrefixField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceField {
            get {
                return this.referenceFieldField;
            }
            set {
                this.referenceFieldField = value;
            }
        }
        
        /// <remarks/>
        public TransmissionType EdiType {
            get {
                return this.ediTypeField;
            }
            set {
                this.ediTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FtpServerName {
            get {
                return this.ftpServerNameField;
            }
            set {
                this.ftpServerNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FtpLogin {
            get {
                return this.ftpLoginField;
            }
            set {
                this.ftpLoginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FtpPassword {
            get {
                return this.ftpPasswordField;
            }
            set {
                this.ftpPasswordField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Text {
            get {
                return this.labelRef1TextField;
            }
            set {
                this.labelRef1TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Field {
            get {
                return this.labelRef1FieldField;
            }
            set {
                this.labelRef1FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Text {
            get {
                return this.labelRef2TextField;
            }
            set {
                this.labelRef2TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Field {
            get {
                return this.labelRef2FieldField;
            }
            set {
                this.labelRef2FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef3Text {
            get {
                return this.labelRef3TextField;
            }
            set {
                this.labelRef3TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef3Field {
            get {
                return this.labelRef3FieldField;
            }
            set {
                this.labelRef3FieldField = value;
            }
        }
        
        /// <remarks/>
        public UspsTrackingNumberMode TrackingNumberMode {
            get {
                return this.trackingNumberModeField;
            }
            set {
                this.trackingNumberModeField = value;
            }
        }
        
        /// <remarks/>
        public UmiTransactionMode TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DalsalorReadyAccountNumber {
            get {
                return this.dalsalorReadyAccountNumberField;
            }
            set {
                this.dalsalorReadyAccountNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CostCenterValField {
            get {
                return this.costCenterValFieldField;
            }
            set {
                this.costCenterValFieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CostCenterRefField {
            get {
                return this.costCenterRefFieldField;
            }
            set {
                this.costCenterRefFieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MailerAlphaCode {
            get {
                return this.mailerAlphaCodeField;
            }
            set {
                this.mailerAlphaCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("upgAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class UpgAccountProperties {
        
        private string shipperNumberField;
        
        private AccountType transactionModeField;
        
        private UpgBOLFormat bOLFormatField;
        
        private string shipperReferenceFieldField;
        
        private string consigneeReferenceFieldField;
        
        private string emailNotificationSubjectField;
        
        private string emailNotificationUndeliverableAddressField;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;

        public UpgAccountProperties() {
            this.transactionModeField = AccountType.Test;
            this.bOLFormatField = UpgBOLFormat.DALSALOR;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipperNumber {
            get {
                return this.shipperNumberField;
            }
            set {
                this.shipperNumberField = value;
            }
        }
        
        /// <remarks/>
        public AccountType TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }
        
        /// <remarks/>
        public UpgBOLFormat BOLFormat {
            get {
                return this.bOLFormatField;
            }
            set {
                this.bOLFormatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipperReferenceField {
            get {
                return this.shipperReferenceFieldField;
            }
            set {
                this.shipperReferenceFieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ConsigneeReferenceField {
            get {
                return this.consigneeReferenceFieldField;
            }
            set {
                this.consigneeReferenceFieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EmailNotificationSubject {
            get {
                return this.emailNotificationSubjectField;
            }
            set {
                this.emailNotificationSubjectField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EmailNotificationUndeliverableAddress {
            get {
                return this.emailNotificationUndeliverableAddressField;
            }
            set {
                this.emailNotificationUndeliverableAddressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Text {
            get {
                return this.labelRef1TextField;
            }
            set {
                this.labelRef1TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Field {
            get {
                return this.labelRef1FieldField;
            }
            set {
                this.labelRef1FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Text {
            get {
                return this.labelRef2TextField;
            }
            set {
                this.labelRef2TextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Field {
            get {
                return this.labelRef2FieldField;
            }
            set {
                this.labelRef2FieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef3Text {
            get {
                return this.labelRef3TextField;
            }
            set {
                this.labelRef3TextField = value;
            }
        }
        
        /// <remarks/>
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
