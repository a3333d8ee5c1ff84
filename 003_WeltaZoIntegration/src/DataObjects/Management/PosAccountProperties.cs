namespace WeltaZo.Integration.DataObjects.Management {

  [System.Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://WeltaZo.com/Management.xsd")]
  [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://WeltaZo.com/Management.xsd", IsNullable = false)]
  public class PosAccountProperties {

    private string permitCompanyField;

    private string permitAddressField;

    private string permitCityField;

    private string permitStateField;

    private string permitZipField;

    private string permitPhoneField;

    private string permitEmailField;

    private string entryContactNameField;

    private string entryCompanyNameField;

    private string entryAddressField;

    private string entryCityField;

    private string entryStateField;

    private string entryZipField;

    private string ftpServerNameField;

    private string ftpLoginField;

    private string ftpPasswordField;

    private bool? manifestedField;

    private bool? printLandscapeLabelField;

    private bool? printPostageOnLabelField;

    private bool? electronicDCRField;

    private string dUNSNumberField;

    private string sequenceNumberBeginField;

    private string sequenceNumberCurrentField;

    private string sequenceNumberEndField;

    private string referenceFieldField;

    private string invoiceBeginField;

    private string invoiceCurrentField;

    private string invoiceEndField;

    private string iDCodeField;

    private string versionField;

    private string customerRegistrationIDField;

    private string agentCRIDField;

    private string agentPhoneField;

    private string agentAddressField;

    private string agentCompanyField;

    private string agentCityField;

    private string agentStateField;

    private string agentZipField;

    private string preparedForCRIDField;

    private string preparedForPhoneField;

    private string preparedForAddressField;

    private string preparedForCompanyField;

    private string preparedForCityField;

    private string preparedForStateField;

    private string preparedForZipField;

    private string labelRef1TextField;

    private string labelRef1FieldField;

    private string labelRef2TextField;

    private string labelRef2FieldField;

    private string labelRef3TextField;

    private string labelRef3FieldField;

    private UspsTrackingNumberMode trackingNumberModeField;

    private string costCenterRefFieldField;

    private UspsPostageType postageTypeField;

    private string customizedRateContractNumberField;

    private UspsPdxMode pdxModeField;

    private string customerRef2FieldField;

    private string masterMailerIDField;

    private UspsBarcodeConstruct barcodeConstructField;

    private PosAccountApiPaymentInfo[] apiPaymentAccountsField;

    private UspsConfigurationMode configurationModeField;

    private bool? ignoreBadAddressField;

    private AccountType transactionModeField;

    private bool? overwriteMailDateField;

    private UspsDestinationEntryFacilityType destinationEntryFacilityTypeField;

    public PosAccountProperties() {
      this.invoiceBeginField = "0";
      this.invoiceCurrentField = "0";
      this.invoiceEndField = "0";
      this.trackingNumberModeField = UspsTrackingNumberMode.IMpb;
      this.postageTypeField = UspsPostageType.Commercial;
      this.pdxModeField = UspsPdxMode.PROD;
      this.barcodeConstructField = UspsBarcodeConstruct.C02;
      this.apiPaymentAccountsField = new PosAccountApiPaymentInfo[0];
      this.ignoreBadAddressField = true;
      this.transactionModeField = AccountType.Production;
      this.overwriteMailDateField = false;
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PermitCompany {
      get {
        return this.permitCompanyField;
      } set {
        this.permitCompanyField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PermitAddress {
      get {
        return this.permitAddressField;
      } set {
        this.permitAddressField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PermitCity {
      get {
        return this.permitCityField;
      } set {
        this.permitCityField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PermitState {
      get {
        return this.permitStateField;
      } set {
        this.permitStateField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PermitZip {
      get {
        return this.permitZipField;
      } set {
        this.permitZipField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PermitPhone {
      get {
        return this.permitPhoneField;
      } set {
        this.permitPhoneField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PermitEmail {
      get {
        return this.permitEmailField;
      } set {
        this.permitEmailField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string EntryContactName {
      get {
        return this.entryContactNameField;
      } set {
        this.entryContactNameField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string EntryCompanyName {
      get {
        return this.entryCompanyNameField;
      } set {
        this.entryCompanyNameField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string EntryAddress {
      get {
        return this.entryAddressField;
      } set {
        this.entryAddressField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string EntryCity {
      get {
        return this.entryCityField;
      } set {
        this.entryCityField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string EntryState {
      get {
        return this.entryStateField;
      } set {
        this.entryStateField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string EntryZip {
      get {
        return this.entryZipField;
      } set {
        this.entryZipField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string FtpServerName {
      get {
        return this.ftpServerNameField;
      } set {
        this.ftpServerNameField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string FtpLogin {
      get {
        return this.ftpLoginField;
      } set {
        this.ftpLoginField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string FtpPassword {
      get {
        return this.ftpPasswordField;
      } set {
        this.ftpPasswordField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public bool? Manifested {
      get {
        return this.manifestedField;
      } set {
        this.manifestedField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public bool? PrintLandscapeLabel {
      get {
        return this.printLandscapeLabelField;
      } set {
        this.printLandscapeLabelField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public bool? PrintPostageOnLabel {
      get {
        return this.printPostageOnLabelField;
      } set {
        this.printPostageOnLabelField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public bool? ElectronicDCR {
      get {
        return this.electronicDCRField;
      } set {
        this.electronicDCRField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string DUNSNumber {
      get {
        return this.dUNSNumberField;
      } set {
        this.dUNSNumberField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string SequenceNumberBegin {
      get {
        return this.sequenceNumberBeginField;
      } set {
        this.sequenceNumberBeginField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string SequenceNumberCurrent {
      get {
        return this.sequenceNumberCurrentField;
      } set {
        this.sequenceNumberCurrentField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string SequenceNumberEnd {
      get {
        return this.sequenceNumberEndField;
      } set {
        this.sequenceNumberEndField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string ReferenceField {
      get {
        return this.referenceFieldField;
      } set {
        this.referenceFieldField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType = "integer", IsNullable = true)]
    public string InvoiceBegin {
      get {
        return this.invoiceBeginField;
      } set {
        this.invoiceBeginField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType = "integer", IsNullable = true)]
    public string InvoiceCurrent {
      get {
        return this.invoiceCurrentField;
      } set {
        this.invoiceCurrentField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType = "integer", IsNullable = true)]
    public string InvoiceEnd {
      get {
        return this.invoiceEndField;
      } set {
        this.invoiceEndField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string IDCode {
      get {
        return this.iDCodeField;
      } set {
        this.iDCodeField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string Version {
      get {
        return this.versionField;
      } set {
        this.versionField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string CustomerRegistrationID {
      get {
        return this.customerRegistrationIDField;
      } set {
        this.customerRegistrationIDField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string AgentCRID {
      get {
        return this.agentCRIDField;
      } set {
        this.agentCRIDField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string AgentPhone {
      get {
        return this.agentPhoneField;
      } set {
        this.agentPhoneField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string AgentAddress {
      get {
        return this.agentAddressField;
      } set {
        this.agentAddressField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string AgentCompany {
      get {
        return this.agentCompanyField;
      } set {
        this.agentCompanyField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string AgentCity {
      get {
        return this.agentCityField;
      } set {
        this.agentCityField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string AgentState {
      get {
        return this.agentStateField;
      } set {
        this.agentStateField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string AgentZip {
      get {
        return this.agentZipField;
      } set {
        this.agentZipField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PreparedForCRID {
      get {
        return this.preparedForCRIDField;
      } set {
        this.preparedForCRIDField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PreparedForPhone {
      get {
        return this.preparedForPhoneField;
      } set {
        this.preparedForPhoneField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PreparedForAddress {
      get {
        return this.preparedForAddressField;
      } set {
        this.preparedForAddressField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PreparedForCompany {
      get {
        return this.preparedForCompanyField;
      } set {
        this.preparedForCompanyField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PreparedForCity {
      get {
        return this.preparedForCityField;
      } set {
        this.preparedForCityField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PreparedForState {
      get {
        return this.preparedForStateField;
      } set {
        this.preparedForStateField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string PreparedForZip {
      get {
        return this.preparedForZipField;
      } set {
        this.preparedForZipField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string LabelRef1Text {
      get {
        return this.labelRef1TextField;
      } set {
        this.labelRef1TextField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string LabelRef1Field {
      get {
        return this.labelRef1FieldField;
      } set {
        this.labelRef1FieldField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string LabelRef2Text {
      get {
        return this.labelRef2TextField;
      } set {
        this.labelRef2TextField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string LabelRef2Field {
      get {
        return this.labelRef2FieldField;
      } set {
        this.labelRef2FieldField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string LabelRef3Text {
      get {
        return this.labelRef3TextField;
      } set {
        this.labelRef3TextField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string LabelRef3Field {
      get {
        return this.labelRef3FieldField;
      } set {
        this.labelRef3FieldField = value;
      }
    }

    public UspsTrackingNumberMode TrackingNumberMode {
      get {
        return this.trackingNumberModeField;
      } set {
        this.trackingNumberModeField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string CostCenterRefField {
      get {
        return this.costCenterRefFieldField;
      } set {
        this.costCenterRefFieldField = value;
      }
    }

    public UspsPostageType PostageType {
      get {
        return this.postageTypeField;
      } set {
        this.postageTypeField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string CustomizedRateContractNumber {
      get {
        return this.customizedRateContractNumberField;
      } set {
        this.customizedRateContractNumberField = value;
      }
    }

    public UspsPdxMode PdxMode {
      get {
        return this.pdxModeField;
      } set {
        this.pdxModeField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string CustomerRef2Field {
      get {
        return this.customerRef2FieldField;
      } set {
        this.customerRef2FieldField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string MasterMailerID {
      get {
        return this.masterMailerIDField;
      } set {
        this.masterMailerIDField = value;
      }
    }

    public UspsBarcodeConstruct BarcodeConstruct {
      get {
        return this.barcodeConstructField;
      } set {
        this.barcodeConstructField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public PosAccountApiPaymentInfo[] ApiPaymentAccounts {
      get {
        return this.apiPaymentAccountsField;
      } set {
        this.apiPaymentAccountsField = value;
      }
    }

    public UspsConfigurationMode ConfigurationMode {
      get {
        return this.configurationModeField;
      } set {
        this.configurationModeField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public bool? IgnoreBadAddress {
      get {
        return this.ignoreBadAddressField;
      } set {
        this.ignoreBadAddressField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public AccountType TransactionMode {
      get {
        return this.transactionModeField;
      } set {
        this.transactionModeField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public bool? OverwriteMailDate {
      get {
        return this.overwriteMailDateField;
      } set {
        this.overwriteMailDateField = value;
      }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public UspsDestinationEntryFacilityType DestinationEntryFacilityType {
      get {
        return this.destinationEntryFacilityTypeField;
      } set {
        this.destinationEntryFacilityTypeField = value;
      }
    }
  }
}
