namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("genAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class GenAccountProperties {
        
        private bool? ratedField;
        
        private string proNumberBeginField;
        
        private string proNumberCurrentField;
        
        private string proNumberEndField;
        
        private bool? proNumberRequiredField;
        
        private bool? proNumberRolloverField;
        
        private System.Nullable<bool> freightRateActiveField;
        
        private string freightCompanyField;
        
        private System.Nullable<decimal> freightDiscountField;
        
        private ProNumberAssignmentOption proNumberLevelField;
        
        private string proNumberFixedPrefixField;
        
        private string proNumberFixedSuffixField;
        
        private string proNumberLengthField;
        
        private string proNumberIncrementField;
        
        private ProNumerCheckDigitOption proNumerCheckDigitField;
        
        private CloseDataOption closeDataOptionField;

        private TransmissionType transmissionTypeField;
        
        private string meterNumberField;
        
        private string ftpUrlField;
        
        private string ftpUserNameField;
        
        private string ftpPasswordField;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;
        
        private string qRReferenceFieldField;
        
        private LabelTemplateOption labelTemplateOptionField;
        
        private TrackingNumberTypeOption trackingNumberTypeField;
        
        private string trackingNumberPrefixField;
        
        private TrackingNumberFormOption trackingNumberFormField;
        
        private PackageRateWeightBreakOption packageRateWeightBreakField;
        
        public GenAccountProperties() {
            this.freightDiscountField = new System.Nullable<decimal>(((decimal)(0)));
            this.proNumberLevelField = ProNumberAssignmentOption.PerPackage;
            this.proNumberLengthField = "0";
            this.proNumberIncrementField = "1";
            this.proNumerCheckDigitField = ProNumerCheckDigitOption.A006;
            this.closeDataOptionField = CloseDataOption.None;
            this.transmissionTypeField = TransmissionType.None;
            this.labelTemplateOptionField = LabelTemplateOption.Standard;
            this.trackingNumberTypeField = TrackingNumberTypeOption.None;
            this.trackingNumberFormField = TrackingNumberFormOption.Form001;
            this.packageRateWeightBreakField = PackageRateWeightBreakOption.RateSheet;
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? Rated {
            get {
                return this.ratedField;
            }
            set {
                this.ratedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberBegin {
            get {
                return this.proNumberBeginField;
            }
            set {
                this.proNumberBeginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberCurrent {
            get {
                return this.proNumberCurrentField;
            }
            set {
                this.proNumberCurrentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberEnd {
            get {
                return this.proNumberEndField;
            }
            set {
                this.proNumberEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? ProNumberRequired {
            get {
                return this.proNumberRequiredField;
            }
            set {
                this.proNumberRequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? ProNumberRollover {
            get {
                return this.proNumberRolloverField;
            }
            set {
                this.proNumberRolloverField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> FreightRateActive {
            get {
                return this.freightRateActiveField;
            }
            set {
                this.freightRateActiveField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FreightCompany {
            get {
                return this.freightCompanyField;
            }
            set {
                this.freightCompanyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> FreightDiscount {
            get {
                return this.freightDiscountField;
            }
            set {
                this.freightDiscountField = value;
            }
        }
        
        public ProNumberAssignmentOption ProNumberLevel {
            get {
                return this.proNumberLevelField;
            }
            set {
                this.proNumberLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberFixedPrefix {
            get {
                return this.proNumberFixedPrefixField;
            }
            set {
                this.proNumberFixedPrefixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberFixedSuffix {
            get {
                return this.proNumberFixedSuffixField;
            }
            set {
                this.proNumberFixedSuffixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", IsNullable=true)]
        public string ProNumberLength {
            get {
                return this.proNumberLengthField;
            }
            set {
                this.proNumberLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ProNumberIncrement {
            get {
                return this.proNumberIncrementField;
            }
            set {
                this.proNumberIncrementField = value;
            }
        }
        
        public ProNumerCheckDigitOption ProNumerCheckDigit {
            get {
                return this.proNumerCheckDigitField;
            }
            set {
                this.proNumerCheckDigitField = value;
            }
        }
        
        public CloseDataOption CloseDataOption {
            get {
                return this.closeDataOptionField;
            }
            set {
                this.closeDataOptionField = value;
            }
        }
        
        public TransmissionType TransmissionType {
            get {
                return this.transmissionTypeField;
            }
            set {
                this.transmissionTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MeterNumber {
            get {
                return this.meterNumberField;
            }
            set {
                this.meterNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FtpUrl {
            get {
                return this.ftpUrlField;
            }
            set {
                this.ftpUrlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FtpUserName {
            get {
                return this.ftpUserNameField;
            }
            set {
                this.ftpUserNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FtpPassword {
            get {
                return this.ftpPasswordField;
            }
            set {
                this.ftpPasswordField = value;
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string QRReferenceField {
            get {
                return this.qRReferenceFieldField;
            }
            set {
                this.qRReferenceFieldField = value;
            }
        }
        
        public LabelTemplateOption LabelTemplateOption {
            get {
                return this.labelTemplateOptionField;
            }
            set {
                this.labelTemplateOptionField = value;
            }
        }
        
        public TrackingNumberTypeOption TrackingNumberType {
            get {
                return this.trackingNumberTypeField;
            }
            set {
                this.trackingNumberTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TrackingNumberPrefix {
            get {
                return this.trackingNumberPrefixField;
            }
            set {
                this.trackingNumberPrefixField = value;
            }
        }
        
        public TrackingNumberFormOption TrackingNumberForm {
            get {
                return this.trackingNumberFormField;
            }
            set {
                this.trackingNumberFormField = value;
            }
        }
        
        public PackageRateWeightBreakOption PackageRateWeightBreak {
            get {
                return this.packageRateWeightBreakField;
            }
            set {
                this.packageRateWeightBreakField = value;
            }
        }

    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("ggiAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class GgiAccountProperties {
        
        private string ggiApiKeyField;
        
        private string ggiLoginNameField;
        
        private string ggiPasswordField;
        
        private GgiTransactionMode transactionModeField;

        private string billingAccountNumberField;

        private string billingAccountZipCodeField;

        private string billTypeField;

        private string addlPackageReference1Field;

        private string addlPackageReference2Field;

        private string addlPackageReference3Field;

        private string addlPackageReference4Field;

        private string addlPackageReference5Field;

        private string addlPackageReference6Field;

        private string addlPackageReference7Field;

        private string addlPackageReference8Field;

        public GgiAccountProperties() {
            this.transactionModeField = GgiTransactionMode.Production;
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GgiApiKey {
            get {
                return this.ggiApiKeyField;
            }
            set {
                this.ggiApiKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GgiLoginName {
            get {
                return this.ggiLoginNameField;
            }
            set {
                this.ggiLoginNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GgiPassword {
            get {
                return this.ggiPasswordField;
            }
            set {
                this.ggiPasswordField = value;
            }
        }
        
        public GgiTransactionMode TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BillingAccountNumber {
            get {
                return this.billingAccountNumberField;
            }
            set {
                this.billingAccountNumberField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BillingAccountZipCode {
            get {
                return this.billingAccountZipCodeField;
            }
            set {
                this.billingAccountZipCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BillType {
            get {
                return this.billTypeField;
            }
            set {
                this.billTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AddlPackageReference1 {
            get {
                return this.addlPackageReference1Field;
            }
            set {
                this.addlPackageReference1Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AddlPackageReference2 {
            get {
                return this.addlPackageReference2Field;
            }
            set {
                this.addlPackageReference2Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string AddlPackageReference3 {
            get {
                return this.addlPackageReference3Field;
            }
            set {
                this.addlPackageReference3Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string AddlPackageReference4 {
            get {
                return this.addlPackageReference4Field;
            }
            set {
                this.addlPackageReference4Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string AddlPackageReference5 {
            get {
                return this.addlPackageReference5Field;
            }
            set {
                this.addlPackageReference5Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string AddlPackageReference6 {
            get {
                return this.addlPackageReference6Field;
            }
            set {
                this.addlPackageReference6Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string AddlPackageReference7 {
            get {
                return this.addlPackageReference7Field;
            }
            set {
                this.addlPackageReference7Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string AddlPackageReference8 {
            get {
                return this.addlPackageReference8Field;
            }
            set {
                this.addlPackageReference8Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("gsoAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class GsoAccountProperties {
        
        private string gsoUserNameField;
        
        private string gsoUserPasswordField;
        
        private string billingAccountNumberField;
        
        private string shipmentReferenceField;
        
        private string addnShipperReferenceField;
        
        private string addnShipperReference2Field;
        
        private string notificationMessageField;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GsoUserName {
            get {
                return this.gsoUserNameField;
            }
            set {
                this.gsoUserNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GsoUserPassword {
            get {
                return this.gsoUserPasswordField;
            }
            set {
                this.gsoUserPasswordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BillingAccountNumber {
            get {
                return this.billingAccountNumberField;
            }
            set {
                this.billingAccountNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipmentReference {
            get {
                return this.shipmentReferenceField;
            }
            set {
                this.shipmentReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AddnShipperReference {
            get {
                return this.addnShipperReferenceField;
            }
            set {
                this.addnShipperReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AddnShipperReference2 {
            get {
                return this.addnShipperReference2Field;
            }
            set {
                this.addnShipperReference2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NotificationMessage {
            get {
                return this.notificationMessageField;
            }
            set {
                this.notificationMessageField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("irdAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class IrdAccountProperties {
        
        private string userNameField;
        
        private string passwordField;
        
        private IrdTransactionMode transactionModeField;
        
        private AutoSelectMode autoSelectModeField;
        
        private string customerPORefFieldField;
        
        private string invoiceNumberRefFieldField;
        
        private string billingNumberRefFieldField;
        
        private string proNumberBeginField;
        
        private string proNumberCurrentField;
        
        private string proNumberEndField;
        
        private bool? proNumberRequiredField;
        
        private string proNumberFixedPrefixField;
        
        private string proNumberFixedSuffixField;
        
        private string proNumberLengthField;
        
        private string proNumberIncrementField;
        
        private ProNumerCheckDigitOption proNumerCheckDigitField;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;
        
        public IrdAccountProperties() {
            this.transactionModeField = IrdTransactionMode.Production;
            this.autoSelectModeField = AutoSelectMode.LeastCost;
            this.proNumberLengthField = "0";
            this.proNumberIncrementField = "1";
            this.proNumerCheckDigitField = ProNumerCheckDigitOption.A006;
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public IrdTransactionMode TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }
        
        public AutoSelectMode AutoSelectMode {
            get {
                return this.autoSelectModeField;
            }
            set {
                this.autoSelectModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CustomerPORefField {
            get {
                return this.customerPORefFieldField;
            }
            set {
                this.customerPORefFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InvoiceNumberRefField {
            get {
                return this.invoiceNumberRefFieldField;
            }
            set {
                this.invoiceNumberRefFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BillingNumberRefField {
            get {
                return this.billingNumberRefFieldField;
            }
            set {
                this.billingNumberRefFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberBegin {
            get {
                return this.proNumberBeginField;
            }
            set {
                this.proNumberBeginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberCurrent {
            get {
                return this.proNumberCurrentField;
            }
            set {
                this.proNumberCurrentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberEnd {
            get {
                return this.proNumberEndField;
            }
            set {
                this.proNumberEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? ProNumberRequired {
            get {
                return this.proNumberRequiredField;
            }
            set {
                this.proNumberRequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberFixedPrefix {
            get {
                return this.proNumberFixedPrefixField;
            }
            set {
                this.proNumberFixedPrefixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProNumberFixedSuffix {
            get {
                return this.proNumberFixedSuffixField;
            }
            set {
                this.proNumberFixedSuffixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", IsNullable=true)]
        public string ProNumberLength {
            get {
                return this.proNumberLengthField;
            }
            set {
                this.proNumberLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ProNumberIncrement {
            get {
                return this.proNumberIncrementField;
            }
            set {
                this.proNumberIncrementField = value;
            }
        }
        
        public ProNumerCheckDigitOption ProNumerCheckDigit {
            get {
                return this.proNumerCheckDigitField;
            }
            set {
                this.proNumerCheckDigitField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("miretoAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class MiretoAccountProperties {
        
        private MiretoTransactionMode transactionModeField;
        
        private MiretoApiVersion apiVersionField;
        
        private string storeNumberField;
        
        private string defaultShipmentTitleField;
        
        private string shipmentTitlePrefixField;
        
        private string shipmentTitleReferenceField;
        
        private string latestReadyTimeField;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;
        
        public MiretoAccountProperties() {
            this.transactionModeField = MiretoTransactionMode.Production;
            this.apiVersionField = MiretoApiVersion.GeodisZipline;
        }
        
        public MiretoTransactionMode TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }
        
        public MiretoApiVersion ApiVersion {
            get {
                return this.apiVersionField;
            }
            set {
                this.apiVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string StoreNumber {
            get {
                return this.storeNumberField;
            }
            set {
                this.storeNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DefaultShipmentTitle {
            get {
                return this.defaultShipmentTitleField;
            }
            set {
                this.defaultShipmentTitleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipmentTitlePrefix {
            get {
                return this.shipmentTitlePrefixField;
            }
            set {
                this.shipmentTitlePrefixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipmentTitleReference {
            get {
                return this.shipmentTitleReferenceField;
            }
            set {
                this.shipmentTitleReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LatestReadyTime {
            get {
                return this.latestReadyTimeField;
            }
            set {
                this.latestReadyTimeField = value;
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
