namespace WeltaZo.Integration.DataObjects.Shipping {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class ShipmentExportCommercialInvoice {
        
        private string additionalCommentsField;
        
        private string declarationStatementField;
        
        private string destControlStatementField;
        
        private System.Nullable<decimal> discountRebateField;
        
        private System.Nullable<decimal> freightChargeField;
        
        private System.Nullable<FreightChargeType> freightChargeTypeField;
        
        private System.Nullable<decimal> insuranceChargeField;
        
        private System.Nullable<FreightChargeType> insuranceChargeTypeField;
        
        private string miscChargeField;
        
        private string invoiceNumberField;
        
        private System.Nullable<decimal> otherChargeField;
        
        private System.Nullable<int> numberOfTransactionsField;
        
        private System.Nullable<CommercialInvoiceType> invoiceTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AdditionalComments {
            get {
                return this.additionalCommentsField;
            }
            set {
                this.additionalCommentsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DeclarationStatement {
            get {
                return this.declarationStatementField;
            }
            set {
                this.declarationStatementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DestControlStatement {
            get {
                return this.destControlStatementField;
            }
            set {
                this.destControlStatementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> DiscountRebate {
            get {
                return this.discountRebateField;
            }
            set {
                this.discountRebateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> FreightCharge {
            get {
                return this.freightChargeField;
            }
            set {
                this.freightChargeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<FreightChargeType> FreightChargeType {
            get {
                return this.freightChargeTypeField;
            }
            set {
                this.freightChargeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> InsuranceCharge {
            get {
                return this.insuranceChargeField;
            }
            set {
                this.insuranceChargeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<FreightChargeType> InsuranceChargeType {
            get {
                return this.insuranceChargeTypeField;
            }
            set {
                this.insuranceChargeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MiscCharge {
            get {
                return this.miscChargeField;
            }
            set {
                this.miscChargeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InvoiceNumber {
            get {
                return this.invoiceNumberField;
            }
            set {
                this.invoiceNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> OtherCharge {
            get {
                return this.otherChargeField;
            }
            set {
                this.otherChargeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> NumberOfTransactions {
            get {
                return this.numberOfTransactionsField;
            }
            set {
                this.numberOfTransactionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<CommercialInvoiceType> InvoiceType {
            get {
                return this.invoiceTypeField;
            }
            set {
                this.invoiceTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("identificationNumber", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class IdentificationNumber {
        
        private string numberField;
        
        private IdentificationNumberType typeField;
        
        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        public IdentificationNumberType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("specialService", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class SpecialService {
        
        private string siteNameField;
        
        private SiteService siteServiceField;
        
        private string specialServiceNameField;
        
        private SpecialServiceOption[] specialServiceOptionsField;
        
        private SpecialServiceType specialServiceTypeField;
        
        private decimal pubChargeField;
        
        private System.Nullable<decimal> negChargeField;
        
        private bool isActiveField;
        
        private bool isRequiredField;
        
        private bool requiresParameterField;
        
        private string referenceAddressRuleField;
        
        private string referenceAddressDescriptionField;
        
        public string SiteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
            }
        }
        
        public SiteService SiteService {
            get {
                return this.siteServiceField;
            }
            set {
                this.siteServiceField = value;
            }
        }
        
        public string SpecialServiceName {
            get {
                return this.specialServiceNameField;
            }
            set {
                this.specialServiceNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SpecialServiceOptions")]
        public SpecialServiceOption[] SpecialServiceOptions {
            get {
                return this.specialServiceOptionsField;
            }
            set {
                this.specialServiceOptionsField = value;
            }
        }
        
        public SpecialServiceType SpecialServiceType {
            get {
                return this.specialServiceTypeField;
            }
            set {
                this.specialServiceTypeField = value;
            }
        }
        
        public decimal PubCharge {
            get {
                return this.pubChargeField;
            }
            set {
                this.pubChargeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> NegCharge {
            get {
                return this.negChargeField;
            }
            set {
                this.negChargeField = value;
            }
        }
        
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        public bool IsRequired {
            get {
                return this.isRequiredField;
            }
            set {
                this.isRequiredField = value;
            }
        }
        
        public bool RequiresParameter {
            get {
                return this.requiresParameterField;
            }
            set {
                this.requiresParameterField = value;
            }
        }
        
        public string ReferenceAddressRule {
            get {
                return this.referenceAddressRuleField;
            }
            set {
                this.referenceAddressRuleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceAddressDescription {
            get {
                return this.referenceAddressDescriptionField;
            }
            set {
                this.referenceAddressDescriptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("package", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class Package {
        
        private PackageIdentifier packageIdentifierField;
        
        private PackageHazmat[] packageHazmatListField;
        
        private PackageCommodity[] packageCommodityListField;
        
        private SpecialService[] specialServicesField;
        
        private SwogOrder[] swogOrdersField;
        
        private PackageShipDateTime shipDateTimeField;
        
        private decimal actualWeightField;
        
        private string dimUOMField;
        
        private int dimWeightFactorField;
        
        private string freightClassField;
        
        private int heightField;
        
        private int lengthField;
        
        private decimal packageHandlingChargeField;
        
        private PackageStatus statusField;
        
        private WeightUnitOfMeasure weightUOMField;
        
        private int widthField;
        
        private int internalIdentifierField;
        
        private PackageReference referenceField;
        
        private PackageShipResult shipResultField;
        
        public Package() {
            this.dimWeightFactorField = 0;
            this.packageHandlingChargeField = ((decimal)(0M));
            this.statusField = PackageStatus.Open;
            this.weightUOMField = WeightUnitOfMeasure.LBS;
            this.internalIdentifierField = 0;
        }
        
        public PackageIdentifier PackageIdentifier {
            get {
                return this.packageIdentifierField;
            }
            set {
                this.packageIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PackageHazmatList")]
        public PackageHazmat[] PackageHazmatList {
            get {
                return this.packageHazmatListField;
            }
            set {
                this.packageHazmatListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PackageCommodityList")]
        public PackageCommodity[] PackageCommodityList {
            get {
                return this.packageCommodityListField;
            }
            set {
                this.packageCommodityListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SpecialServices")]
        public SpecialService[] SpecialServices {
            get {
                return this.specialServicesField;
            }
            set {
                this.specialServicesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SwogOrders")]
        public SwogOrder[] SwogOrders {
            get {
                return this.swogOrdersField;
            }
            set {
                this.swogOrdersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PackageShipDateTime ShipDateTime {
            get {
                return this.shipDateTimeField;
            }
            set {
                this.shipDateTimeField = value;
            }
        }
        
        public decimal ActualWeight {
            get {
                return this.actualWeightField;
            }
            set {
                this.actualWeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DimUOM {
            get {
                return this.dimUOMField;
            }
            set {
                this.dimUOMField = value;
            }
        }
        
        public int DimWeightFactor {
            get {
                return this.dimWeightFactorField;
            }
            set {
                this.dimWeightFactorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FreightClass {
            get {
                return this.freightClassField;
            }
            set {
                this.freightClassField = value;
            }
        }
        
        public int Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        public int Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        public decimal PackageHandlingCharge {
            get {
                return this.packageHandlingChargeField;
            }
            set {
                this.packageHandlingChargeField = value;
            }
        }
        
        public PackageStatus Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public WeightUnitOfMeasure WeightUOM {
            get {
                return this.weightUOMField;
            }
            set {
                this.weightUOMField = value;
            }
        }
        
        public int Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        public int InternalIdentifier {
            get {
                return this.internalIdentifierField;
            }
            set {
                this.internalIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PackageReference Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PackageShipResult ShipResult {
            get {
                return this.shipResultField;
            }
            set {
                this.shipResultField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("packageIdentifier", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class PackageIdentifier {
        
        private string siteNameField;
        
        private string orderNumberField;
        
        private string shipmentNumberField;
        
        private int packageNumberField;
        
        public string SiteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
            }
        }
        
        public string OrderNumber {
            get {
                return this.orderNumberField;
            }
            set {
                this.orderNumberField = value;
            }
        }
        
        public string ShipmentNumber {
            get {
                return this.shipmentNumberField;
            }
            set {
                this.shipmentNumberField = value;
            }
        }
        
        public int PackageNumber {
            get {
                return this.packageNumberField;
            }
            set {
                this.packageNumberField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("packageHazmat", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class PackageHazmat {
        
        private bool a81FlagField;
        
        private string aDRItemNumberField;
        
        private bool allPackedInOneFlagField;
        
        private string authorizedContactNameField;
        
        private string authorizedContactTitleField;
        
        private bool cargoAircraftOnlyFlagField;
        
        private string chemicalFormFormulaField;
        
        private string classDivisionNumberField;
        
        private int concentrationPercentField;
        
        private string consignOfOverpacksField;
        
        private string dGAuthorizationField;
        
        private int dGPackageHeightField;
        
        private int dGPackageLengthField;
        
        private int dGPackagesInShipmentField;
        
        private int dGPackageWidthField;
        
        private string dimUnitsField;
        
        private string emergencyPhoneField;
        
        private string emergencyPhoneContactField;
        
        private string handlingInformationField;
        
        private string infectiousPhoneField;
        
        private string labelsRequiredField;
        
        private int numberOfOverpacksField;
        
        private string outerContPackingTypeField;
        
        private System.Nullable<bool> overpackFlagField;
        
        private string packagingTypeField;
        
        private int packagingTypeQuantityField;
        
        private string regulatoryQuantityCodeField;
        
        private string packingGroupField;
        
        private string packingInstructionsField;
        
        private string packingTypeField;
        
        private string physicalFormField;
        
        private string placeOfSignatureField;
        
        private string properShippingNameField;
        
        private decimal quantityField;
        
        private System.Nullable<decimal> qValueField;
        
        private string rAActivityField;
        
        private string rAActivityMeasurementField;
        
        private string rAMaterialsIndicatorField;
        
        private string rARadionuclideNameField;
        
        private System.Nullable<RegulationIndicator> regulationIndicatorField;
        
        private string reportableQuantityField;
        
        private string responsiblePartyField;
        
        private string subriskClassField;
        
        private string surfaceReadingField;
        
        private string technicalNameField;
        
        private string transportationModeField;
        
        private string transportIndexField;
        
        private string uNIDNumberField;
        
        private string unitOfMeasureField;
        
        public PackageHazmat() {
            this.qValueField = new System.Nullable<decimal>(((decimal)(0M)));
        }
        
        public bool A81Flag {
            get {
                return this.a81FlagField;
            }
            set {
                this.a81FlagField = value;
            }
        }
        
        public string ADRItemNumber {
            get {
                return this.aDRItemNumberField;
            }
            set {
                this.aDRItemNumberField = value;
            }
        }
        
        public bool AllPackedInOneFlag {
            get {
                return this.allPackedInOneFlagField;
            }
            set {
                this.allPackedInOneFlagField = value;
            }
        }
        
        public string AuthorizedContactName {
            get {
                return this.authorizedContactNameField;
            }
            set {
                this.authorizedContactNameField = value;
            }
        }
        
        public string AuthorizedContactTitle {
            get {
                return this.authorizedContactTitleField;
            }
            set {
                this.authorizedContactTitleField = value;
            }
        }
        
        public bool CargoAircraftOnlyFlag {
            get {
                return this.cargoAircraftOnlyFlagField;
            }
            set {
                this.cargoAircraftOnlyFlagField = value;
            }
        }
        
        public string ChemicalFormFormula {
            get {
                return this.chemicalFormFormulaField;
            }
            set {
                this.chemicalFormFormulaField = value;
            }
        }
        
        public string ClassDivisionNumber {
            get {
                return this.classDivisionNumberField;
            }
            set {
                this.classDivisionNumberField = value;
            }
        }
        
        public int ConcentrationPercent {
            get {
                return this.concentrationPercentField;
            }
            set {
                this.concentrationPercentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ConsignOfOverpacks {
            get {
                return this.consignOfOverpacksField;
            }
            set {
                this.consignOfOverpacksField = value;
            }
        }
        
        public string DGAuthorization {
            get {
                return this.dGAuthorizationField;
            }
            set {
                this.dGAuthorizationField = value;
            }
        }
        
        public int DGPackageHeight {
            get {
                return this.dGPackageHeightField;
            }
            set {
                this.dGPackageHeightField = value;
            }
        }
        
        public int DGPackageLength {
            get {
                return this.dGPackageLengthField;
            }
            set {
                this.dGPackageLengthField = value;
            }
        }
        
        public int DGPackagesInShipment {
            get {
                return this.dGPackagesInShipmentField;
            }
            set {
                this.dGPackagesInShipmentField = value;
            }
        }
        
        public int DGPackageWidth {
            get {
                return this.dGPackageWidthField;
            }
            set {
                this.dGPackageWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DimUnits {
            get {
                return this.dimUnitsField;
            }
            set {
                this.dimUnitsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EmergencyPhone {
            get {
                return this.emergencyPhoneField;
            }
            set {
                this.emergencyPhoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EmergencyPhoneContact {
            get {
                return this.emergencyPhoneContactField;
            }
            set {
                this.emergencyPhoneContactField = value;
            }
        }
        
        public string HandlingInformation {
            get {
                return this.handlingInformationField;
            }
            set {
                this.handlingInformationField = value;
            }
        }
        
        public string InfectiousPhone {
            get {
                return this.infectiousPhoneField;
            }
            set {
                this.infectiousPhoneField = value;
            }
        }
        
        public string LabelsRequired {
            get {
                return this.labelsRequiredField;
            }
            set {
                this.labelsRequiredField = value;
            }
        }
        
        public int NumberOfOverpacks {
            get {
                return this.numberOfOverpacksField;
            }
            set {
                this.numberOfOverpacksField = value;
            }
        }
        
        public string OuterContPackingType {
            get {
                return this.outerContPackingTypeField;
            }
            set {
                this.outerContPackingTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> OverpackFlag {
            get {
                return this.overpackFlagField;
            }
            set {
                this.overpackFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PackagingType {
            get {
                return this.packagingTypeField;
            }
            set {
                this.packagingTypeField = value;
            }
        }
        
        public int PackagingTypeQuantity {
            get {
                return this.packagingTypeQuantityField;
            }
            set {
                this.packagingTypeQuantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RegulatoryQuantityCode {
            get {
                return this.regulatoryQuantityCodeField;
            }
            set {
                this.regulatoryQuantityCodeField = value;
            }
        }
        
        public string PackingGroup {
            get {
                return this.packingGroupField;
            }
            set {
                this.packingGroupField = value;
            }
        }
        
        public string PackingInstructions {
            get {
                return this.packingInstructionsField;
            }
            set {
                this.packingInstructionsField = value;
            }
        }
        
        public string PackingType {
            get {
                return this.packingTypeField;
            }
            set {
                this.packingTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PhysicalForm {
            get {
                return this.physicalFormField;
            }
            set {
                this.physicalFormField = value;
            }
        }
        
        public string PlaceOfSignature {
            get {
                return this.placeOfSignatureField;
            }
            set {
                this.placeOfSignatureField = value;
            }
        }
        
        public string ProperShippingName {
            get {
                return this.properShippingNameField;
            }
            set {
                this.properShippingNameField = value;
            }
        }
        
        public decimal Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> QValue {
            get {
                return this.qValueField;
            }
            set {
                this.qValueField = value;
            }
        }
        
        public string RAActivity {
            get {
                return this.rAActivityField;
            }
            set {
                this.rAActivityField = value;
            }
        }
        
        public string RAActivityMeasurement {
            get {
                return this.rAActivityMeasurementField;
            }
            set {
                this.rAActivityMeasurementField = value;
            }
        }
        
        public string RAMaterialsIndicator {
            get {
                return this.rAMaterialsIndicatorField;
            }
            set {
                this.rAMaterialsIndicatorField = value;
            }
        }
        
        public string RARadionuclideName {
            get {
                return this.rARadionuclideNameField;
            }
            set {
                this.rARadionuclideNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<RegulationIndicator> RegulationIndicator {
            get {
                return this.regulationIndicatorField;
            }
            set {
                this.regulationIndicatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReportableQuantity {
            get {
                return this.reportableQuantityField;
            }
            set {
                this.reportableQuantityField = value;
            }
        }
        
        public string ResponsibleParty {
            get {
                return this.responsiblePartyField;
            }
            set {
                this.responsiblePartyField = value;
            }
        }
        
        public string SubriskClass {
            get {
                return this.subriskClassField;
            }
            set {
                this.subriskClassField = value;
            }
        }
        
        public string SurfaceReading {
            get {
                return this.surfaceReadingField;
            }
            set {
                this.surfaceReadingField = value;
            }
        }
        
        public string TechnicalName {
            get {
                return this.technicalNameField;
            }
            set {
                this.technicalNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TransportationMode {
            get {
                return this.transportationModeField;
            }
            set {
                this.transportationModeField = value;
            }
        }
        
        public string TransportIndex {
            get {
                return this.transportIndexField;
            }
            set {
                this.transportIndexField = value;
            }
        }
        
        public string UNIDNumber {
            get {
                return this.uNIDNumberField;
            }
            set {
                this.uNIDNumberField = value;
            }
        }
        
        public string UnitOfMeasure {
            get {
                return this.unitOfMeasureField;
            }
            set {
                this.unitOfMeasureField = value;
            }
        }
    }
}
