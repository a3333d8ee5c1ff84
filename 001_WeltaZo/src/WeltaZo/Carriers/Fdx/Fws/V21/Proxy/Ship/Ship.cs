using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class CommercialInvoice {
        
        private string[] commentsField;
        
        private Money freightChargeField;
        
        private Money taxesOrMiscellaneousChargeField;
        
        private TaxesOrMiscellaneousChargeType taxesOrMiscellaneousChargeTypeField;
        
        private bool taxesOrMiscellaneousChargeTypeFieldSpecified;
        
        private Money packingCostsField;
        
        private Money handlingCostsField;
        
        private string specialInstructionsField;
        
        private string declarationStatementField;
        
        private string paymentTermsField;
        
        private PurposeOfShipmentType purposeField;
        
        private bool purposeFieldSpecified;
        
        private CustomerReference[] customerReferencesField;
        
        private string originatorNameField;
        
        private string termsOfSaleField;
        
        /// <remarks/>
        [XmlElementAttribute("Comments", Order=0)]
        public string[] Comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public Money FreightCharge {
            get {
                return this.freightChargeField;
            }
            set {
                this.freightChargeField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2)]
        public Money TaxesOrMiscellaneousCharge {
            get {
                return this.taxesOrMiscellaneousChargeField;
            }
            set {
                this.taxesOrMiscellaneousChargeField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=3)]
        public TaxesOrMiscellaneousChargeType TaxesOrMiscellaneousChargeType {
            get {
                return this.taxesOrMiscellaneousChargeTypeField;
            }
            set {
                this.taxesOrMiscellaneousChargeTypeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool TaxesOrMiscellaneousChargeTypeSpecified {
            get {
                return this.taxesOrMiscellaneousChargeTypeFieldSpecified;
            }
            set {
                this.taxesOrMiscellaneousChargeTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=4)]
        public Money PackingCosts {
            get {
                return this.packingCostsField;
            }
            set {
                this.packingCostsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=5)]
        public Money HandlingCosts {
            get {
                return this.handlingCostsField;
            }
            set {
                this.handlingCostsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=6)]
        public string SpecialInstructions {
            get {
                return this.specialInstructionsField;
            }
            set {
                this.specialInstructionsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=7)]
        public string DeclarationStatement {
            get {
                return this.declarationStatementField;
            }
            set {
                this.declarationStatementField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=8)]
        public string PaymentTerms {
            get {
                return this.paymentTermsField;
            }
            set {
                this.paymentTermsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=9)]
        public PurposeOfShipmentType Purpose {
            get {
                return this.purposeField;
            }
            set {
                this.purposeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool PurposeSpecified {
            get {
                return this.purposeFieldSpecified;
            }
            set {
                this.purposeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("CustomerReferences", Order=10)]
        public CustomerReference[] CustomerReferences {
            get {
                return this.customerReferencesField;
            }
            set {
                this.customerReferencesField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=11)]
        public string OriginatorName {
            get {
                return this.originatorNameField;
            }
            set {
                this.originatorNameField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=12)]
        public string TermsOfSale {
            get {
                return this.termsOfSaleField;
            }
            set {
                this.termsOfSaleField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class CustomerReference {
        
        private CustomerReferenceType customerReferenceTypeField;
        
        private string valueField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public CustomerReferenceType CustomerReferenceType {
            get {
                return this.customerReferenceTypeField;
            }
            set {
                this.customerReferenceTypeField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class Commodity {
        
        private string nameField;
        
        private string numberOfPiecesField;
        
        private string descriptionField;
        
        private CommodityPurposeType purposeField;
        
        private bool purposeFieldSpecified;
        
        private string countryOfManufactureField;
        
        private string harmonizedCodeField;
        
        private Weight weightField;
        
        private decimal quantityField;
        
        private bool quantityFieldSpecified;
        
        private string quantityUnitsField;
        
        private Measure[] additionalMeasuresField;
        
        private Money unitPriceField;
        
        private Money customsValueField;
        
        private EdtExciseCondition[] exciseConditionsField;
        
        private string exportLicenseNumberField;
        
        private System.DateTime exportLicenseExpirationDateField;
        
        private bool exportLicenseExpirationDateFieldSpecified;
        
        private string cIMarksAndNumbersField;
        
        private string partNumberField;
        
        private UsmcaCommodityDetail usmcaDetailField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string NumberOfPieces {
            get {
                return this.numberOfPiecesField;
            }
            set {
                this.numberOfPiecesField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=3)]
        public CommodityPurposeType Purpose {
            get {
                return this.purposeField;
            }
            set {
                this.purposeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool PurposeSpecified {
            get {
                return this.purposeFieldSpecified;
            }
            set {
                this.purposeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=4)]
        public string CountryOfManufacture {
            get {
                return this.countryOfManufactureField;
            }
            set {
                this.countryOfManufactureField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=5)]
        public string HarmonizedCode {
            get {
                return this.harmonizedCodeField;
            }
            set {
                this.harmonizedCodeField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=6)]
        public Weight Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=7)]
        public decimal Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool QuantitySpecified {
            get {
                return this.quantityFieldSpecified;
            }
            set {
                this.quantityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=8)]
        public string QuantityUnits {
            get {
                return this.quantityUnitsField;
            }
            set {
                this.quantityUnitsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("AdditionalMeasures", Order=9)]
        public Measure[] AdditionalMeasures {
            get {
                return this.additionalMeasuresField;
            }
            set {
                this.additionalMeasuresField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=10)]
        public Money UnitPrice {
            get {
                return this.unitPriceField;
            }
            set {
                this.unitPriceField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=11)]
        public Money CustomsValue {
            get {
                return this.customsValueField;
            }
            set {
                this.customsValueField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute("ExciseConditions", Order=12)]
        public EdtExciseCondition[] ExciseConditions {
            get {
                return this.exciseConditionsField;
            }
            set {
                this.exciseConditionsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=13)]
        public string ExportLicenseNumber {
            get {
                return this.exportLicenseNumberField;
            }
            set {
                this.exportLicenseNumberField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(DataType="date", Order=14)]
        public System.DateTime ExportLicenseExpirationDate {
            get {
                return this.exportLicenseExpirationDateField;
            }
            set {
                this.exportLicenseExpirationDateField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ExportLicenseExpirationDateSpecified {
            get {
                return this.exportLicenseExpirationDateFieldSpecified;
            }
            set {
                this.exportLicenseExpirationDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=15)]
        public string CIMarksAndNumbers {
            get {
                return this.cIMarksAndNumbersField;
            }
            set {
                this.cIMarksAndNumbersField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=16)]
        public string PartNumber {
            get {
                return this.partNumberField;
            }
            set {
                this.partNumberField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=17)]
        public UsmcaCommodityDetail UsmcaDetail {
            get {
                return this.usmcaDetailField;
            }
            set {
                this.usmcaDetailField = value;
            }
        }

        [XmlElementAttribute(Order = 18)]
        public NaftaCommodityDetail NaftaDetail { get; set; }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class Measure {
        
        private decimal quantityField;
        
        private bool quantityFieldSpecified;
        
        private string unitsField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public decimal Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool QuantitySpecified {
            get {
                return this.quantityFieldSpecified;
            }
            set {
                this.quantityFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public string Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class EdtExciseCondition {
        
        private string categoryField;
        
        private string valueField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class UsmcaCommodityDetail {
        
        private UsmcaOriginCriterionCode originCriterionField;
        
        private bool originCriterionFieldSpecified;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public UsmcaOriginCriterionCode OriginCriterion {
            get {
                return this.originCriterionField;
            }
            set {
                this.originCriterionField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool OriginCriterionSpecified {
            get {
                return this.originCriterionFieldSpecified;
            }
            set {
                this.originCriterionFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class ExportDetail {
        
        private B13AFilingOptionType b13AFilingOptionField;
        
        private bool b13AFilingOptionFieldSpecified;
        
        private string exportComplianceStatementField;
        
        private string permitNumberField;
        
        private DestinationControlDetail destinationControlDetailField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public B13AFilingOptionType B13AFilingOption {
            get {
                return this.b13AFilingOptionField;
            }
            set {
                this.b13AFilingOptionField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool B13AFilingOptionSpecified {
            get {
                return this.b13AFilingOptionFieldSpecified;
            }
            set {
                this.b13AFilingOptionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public string ExportComplianceStatement {
            get {
                return this.exportComplianceStatementField;
            }
            set {
                this.exportComplianceStatementField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2)]
        public string PermitNumber {
            get {
                return this.permitNumberField;
            }
            set {
                this.permitNumberField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=3)]
        public DestinationControlDetail DestinationControlDetail {
            get {
                return this.destinationControlDetailField;
            }
            set {
                this.destinationControlDetailField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class DestinationControlDetail {
        
        private DestinationControlStatementType[] statementTypesField;
        
        private string destinationCountriesField;
        
        private string endUserField;
        
        /// <remarks/>
        [XmlElementAttribute("StatementTypes", Order=0)]
        public DestinationControlStatementType[] StatementTypes {
            get {
                return this.statementTypesField;
            }
            set {
                this.statementTypesField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public string DestinationCountries {
            get {
                return this.destinationCountriesField;
            }
            set {
                this.destinationCountriesField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2)]
        public string EndUser {
            get {
                return this.endUserField;
            }
            set {
                this.endUserField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class PickupDetail {
        
        private System.DateTime readyDateTimeField;
        
        private bool readyDateTimeFieldSpecified;
        
        private System.DateTime latestPickupDateTimeField;
        
        private bool latestPickupDateTimeFieldSpecified;
        
        private string courierInstructionsField;
        
        private PickupRequestType requestTypeField;
        
        private bool requestTypeFieldSpecified;
        
        private PickupRequestSourceType requestSourceField;
        
        private bool requestSourceFieldSpecified;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public System.DateTime ReadyDateTime {
            get {
                return this.readyDateTimeField;
            }
            set {
                this.readyDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ReadyDateTimeSpecified {
            get {
                return this.readyDateTimeFieldSpecified;
            }
            set {
                this.readyDateTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public System.DateTime LatestPickupDateTime {
            get {
                return this.latestPickupDateTimeField;
            }
            set {
                this.latestPickupDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool LatestPickupDateTimeSpecified {
            get {
                return this.latestPickupDateTimeFieldSpecified;
            }
            set {
                this.latestPickupDateTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2)]
        public string CourierInstructions {
            get {
                return this.courierInstructionsField;
            }
            set {
                this.courierInstructionsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=3)]
        public PickupRequestType RequestType {
            get {
                return this.requestTypeField;
            }
            set {
                this.requestTypeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool RequestTypeSpecified {
            get {
                return this.requestTypeFieldSpecified;
            }
            set {
                this.requestTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=4)]
        public PickupRequestSourceType RequestSource {
            get {
                return this.requestSourceField;
            }
            set {
                this.requestSourceField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool RequestSourceSpecified {
            get {
                return this.requestSourceFieldSpecified;
            }
            set {
                this.requestSourceFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class SmartPostShipmentDetail {
        
        private SmartPostShipmentProcessingOptionType[] processingOptionsRequestedField;
        
        private SmartPostIndiciaType indiciaField;
        
        private bool indiciaFieldSpecified;
        
        private SmartPostAncillaryEndorsementType ancillaryEndorsementField;
        
        private bool ancillaryEndorsementFieldSpecified;
        
        private string hubIdField;
        
        private string customerManifestIdField;
        
        /// <remarks/>
        [XmlArrayAttribute(Order=0)]
        [XmlArrayItemAttribute("Options", IsNullable=false)]
        public SmartPostShipmentProcessingOptionType[] ProcessingOptionsRequested {
            get {
                return this.processingOptionsRequestedField;
            }
            set {
                this.processingOptionsRequestedField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public SmartPostIndiciaType Indicia {
            get {
                return this.indiciaField;
            }
            set {
                this.indiciaField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool IndiciaSpecified {
            get {
                return this.indiciaFieldSpecified;
            }
            set {
                this.indiciaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2)]
        public SmartPostAncillaryEndorsementType AncillaryEndorsement {
            get {
                return this.ancillaryEndorsementField;
            }
            set {
                this.ancillaryEndorsementField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool AncillaryEndorsementSpecified {
            get {
                return this.ancillaryEndorsementFieldSpecified;
            }
            set {
                this.ancillaryEndorsementFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=3)]
        public string HubId {
            get {
                return this.hubIdField;
            }
            set {
                this.hubIdField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=4)]
        public string CustomerManifestId {
            get {
                return this.customerManifestIdField;
            }
            set {
                this.customerManifestIdField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class LabelSpecification {
        
        private ShippingDocumentDispositionDetail[] dispositionsField;
        
        private LabelFormatType labelFormatTypeField;
        
        private ShippingDocumentImageType imageTypeField;
        
        private bool imageTypeFieldSpecified;
        
        private LabelStockType labelStockTypeField;
        
        private bool labelStockTypeFieldSpecified;
        
        private LabelPrintingOrientationType labelPrintingOrientationField;
        
        private bool labelPrintingOrientationFieldSpecified;
        
        private LabelOrderType labelOrderField;
        
        private bool labelOrderFieldSpecified;
        
        private ContactAndAddress printedLabelOriginField;
        
        private CustomerSpecifiedLabelDetail customerSpecifiedDetailField;
        
        /// <remarks/>
        [XmlElementAttribute("Dispositions", Order=0)]
        public ShippingDocumentDispositionDetail[] Dispositions {
            get {
                return this.dispositionsField;
            }
            set {
                this.dispositionsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public LabelFormatType LabelFormatType {
            get {
                return this.labelFormatTypeField;
            }
            set {
                this.labelFormatTypeField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2)]
        public ShippingDocumentImageType ImageType {
            get {
                return this.imageTypeField;
            }
            set {
                this.imageTypeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool ImageTypeSpecified {
            get {
                return this.imageTypeFieldSpecified;
            }
            set {
                this.imageTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=3)]
        public LabelStockType LabelStockType {
            get {
                return this.labelStockTypeField;
            }
            set {
                this.labelStockTypeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool LabelStockTypeSpecified {
            get {
                return this.labelStockTypeFieldSpecified;
            }
            set {
                this.labelStockTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=4)]
        public LabelPrintingOrientationType LabelPrintingOrientation {
            get {
                return this.labelPrintingOrientationField;
            }
            set {
                this.labelPrintingOrientationField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool LabelPrintingOrientationSpecified {
            get {
                return this.labelPrintingOrientationFieldSpecified;
            }
            set {
                this.labelPrintingOrientationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=5)]
        public LabelOrderType LabelOrder {
            get {
                return this.labelOrderField;
            }
            set {
                this.labelOrderField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool LabelOrderSpecified {
            get {
                return this.labelOrderFieldSpecified;
            }
            set {
                this.labelOrderFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=6)]
        public ContactAndAddress PrintedLabelOrigin {
            get {
                return this.printedLabelOriginField;
            }
            set {
                this.printedLabelOriginField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=7)]
        public CustomerSpecifiedLabelDetail CustomerSpecifiedDetail {
            get {
                return this.customerSpecifiedDetailField;
            }
            set {
                this.customerSpecifiedDetailField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class ShippingDocumentDispositionDetail {
        
        private ShippingDocumentDispositionType dispositionTypeField;
        
        private bool dispositionTypeFieldSpecified;
        
        private ShippingDocumentGroupingType groupingField;
        
        private bool groupingFieldSpecified;
        
        private ShippingDocumentStorageDetail storageDetailField;
        
        private ShippingDocumentEMailDetail eMailDetailField;
        
        private ShippingDocumentPrintDetail printDetailField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public ShippingDocumentDispositionType DispositionType {
            get {
                return this.dispositionTypeField;
            }
            set {
                this.dispositionTypeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool DispositionTypeSpecified {
            get {
                return this.dispositionTypeFieldSpecified;
            }
            set {
                this.dispositionTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public ShippingDocumentGroupingType Grouping {
            get {
                return this.groupingField;
            }
            set {
                this.groupingField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool GroupingSpecified {
            get {
                return this.groupingFieldSpecified;
            }
            set {
                this.groupingFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2)]
        public ShippingDocumentStorageDetail StorageDetail {
            get {
                return this.storageDetailField;
            }
            set {
                this.storageDetailField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=3)]
        public ShippingDocumentEMailDetail EMailDetail {
            get {
                return this.eMailDetailField;
            }
            set {
                this.eMailDetailField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=4)]
        public ShippingDocumentPrintDetail PrintDetail {
            get {
                return this.printDetailField;
            }
            set {
                this.printDetailField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class ShippingDocumentStorageDetail {
        
        private ShippingDocumentStorageDetailType typeField;
        
        private bool typeFieldSpecified;
        
        private string filePathField;
        
        private ShippingDocumentNamingType fileNamingField;
        
        private bool fileNamingFieldSpecified;
        
        private string fileSuffixField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public ShippingDocumentStorageDetailType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public string FilePath {
            get {
                return this.filePathField;
            }
            set {
                this.filePathField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2)]
        public ShippingDocumentNamingType FileNaming {
            get {
                return this.fileNamingField;
            }
            set {
                this.fileNamingField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool FileNamingSpecified {
            get {
                return this.fileNamingFieldSpecified;
            }
            set {
                this.fileNamingFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=3)]
        public string FileSuffix {
            get {
                return this.fileSuffixField;
            }
            set {
                this.fileSuffixField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class ShippingDocumentEMailDetail {
        
        private ShippingDocumentEMailRecipient[] eMailRecipientsField;
        
        private ShippingDocumentEMailGroupingType groupingField;
        
        private bool groupingFieldSpecified;
        
        private Localization localizationField;
        
        /// <remarks/>
        [XmlElementAttribute("EMailRecipients", Order=0)]
        public ShippingDocumentEMailRecipient[] EMailRecipients {
            get {
                return this.eMailRecipientsField;
            }
            set {
                this.eMailRecipientsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public ShippingDocumentEMailGroupingType Grouping {
            get {
                return this.groupingField;
            }
            set {
                this.groupingField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool GroupingSpecified {
            get {
                return this.groupingFieldSpecified;
            }
            set {
                this.groupingFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=2)]
        public Localization Localization {
            get {
                return this.localizationField;
            }
            set {
                this.localizationField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class ShippingDocumentEMailRecipient {
        
        private EMailNotificationRecipientType recipientTypeField;
        
        private bool recipientTypeFieldSpecified;
        
        private string addressField;
        
        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public EMailNotificationRecipientType RecipientType {
            get {
                return this.recipientTypeField;
            }
            set {
                this.recipientTypeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool RecipientTypeSpecified {
            get {
                return this.recipientTypeFieldSpecified;
            }
            set {
                this.recipientTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
    }
}
