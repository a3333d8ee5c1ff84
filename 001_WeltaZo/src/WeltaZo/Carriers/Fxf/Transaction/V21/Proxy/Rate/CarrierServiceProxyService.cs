using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;
using WeltaZo.Carriers;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    // ----------------------------------------------------------------
    // HazardousCommodityQuantityDetail
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class HazardousCommodityQuantityDetail
    {
        private decimal amountField;
        private bool amountFieldSpecified;
        private string unitsField;
        private HazardousCommodityQuantityType quantityTypeField;
        private bool quantityTypeFieldSpecified;

        [XmlElement(Order = 0)]
        public decimal Amount
        {
            get { return amountField; }
            set { amountField = value; }
        }

        [XmlIgnore]
        public bool AmountSpecified
        {
            get { return amountFieldSpecified; }
            set { amountFieldSpecified = value; }
        }

        [XmlElement(Order = 1)]
        public string Units
        {
            get { return unitsField; }
            set { unitsField = value; }
        }

        [XmlElement(Order = 2)]
        public HazardousCommodityQuantityType QuantityType
        {
            get { return quantityTypeField; }
            set { quantityTypeField = value; }
        }

        [XmlIgnore]
        public bool QuantityTypeSpecified
        {
            get { return quantityTypeFieldSpecified; }
            set { quantityTypeFieldSpecified = value; }
        }
    }

    // ----------------------------------------------------------------
    // HazardousCommodityInnerReceptacleDetail
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class HazardousCommodityInnerReceptacleDetail
    {
        private HazardousCommodityQuantityDetail quantityField;

        [XmlElement(Order = 0)]
        public HazardousCommodityQuantityDetail Quantity
        {
            get { return quantityField; }
            set { quantityField = value; }
        }
    }

    // ----------------------------------------------------------------
    // HazardousCommodityOptionDetail
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class HazardousCommodityOptionDetail
    {
        private HazardousCommodityLabelTextOptionType labelTextOptionField;
        private bool labelTextOptionFieldSpecified;
        private string customerSuppliedLabelTextField;

        [XmlElement(Order = 0)]
        public HazardousCommodityLabelTextOptionType LabelTextOption
        {
            get { return labelTextOptionField; }
            set { labelTextOptionField = value; }
        }

        [XmlIgnore]
        public bool LabelTextOptionSpecified
        {
            get { return labelTextOptionFieldSpecified; }
            set { labelTextOptionFieldSpecified = value; }
        }

        [XmlElement(Order = 1)]
        public string CustomerSuppliedLabelText
        {
            get { return customerSuppliedLabelTextField; }
            set { customerSuppliedLabelTextField = value; }
        }
    }

    // ----------------------------------------------------------------
    // RadionuclideDetail
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class RadionuclideDetail
    {
        private string radionuclideField;
        private RadionuclideActivity activityField;
        private bool exceptedPackagingIsReportableQuantityField;
        private bool exceptedPackagingIsReportableQuantityFieldSpecified;
        private PhysicalFormType physicalFormField;
        private bool physicalFormFieldSpecified;
        private string chemicalFormField;

        [XmlElement(Order = 0)]
        public string Radionuclide
        {
            get { return radionuclideField; }
            set { radionuclideField = value; }
        }

        [XmlElement(Order = 1)]
        public RadionuclideActivity Activity
        {
            get { return activityField; }
            set { activityField = value; }
        }

        [XmlElement(Order = 2)]
        public bool ExceptedPackagingIsReportableQuantity
        {
            get { return exceptedPackagingIsReportableQuantityField; }
            set { exceptedPackagingIsReportableQuantityField = value; }
        }

        [XmlIgnore]
        public bool ExceptedPackagingIsReportableQuantitySpecified
        {
            get { return exceptedPackagingIsReportableQuantityFieldSpecified; }
            set { exceptedPackagingIsReportableQuantityFieldSpecified = value; }
        }

        [XmlElement(Order = 3)]
        public PhysicalFormType PhysicalForm
        {
            get { return physicalFormField; }
            set { physicalFormField = value; }
        }

        [XmlIgnore]
        public bool PhysicalFormSpecified
        {
            get { return physicalFormFieldSpecified; }
            set { physicalFormFieldSpecified = value; }
        }

        [XmlElement(Order = 4)]
        public string ChemicalForm
        {
            get { return chemicalFormField; }
            set { chemicalFormField = value; }
        }
    }

    // ----------------------------------------------------------------
    // RadionuclideActivity
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class RadionuclideActivity
    {
        private decimal valueField;
        private bool valueFieldSpecified;
        private RadioactivityUnitOfMeasure unitOfMeasureField;
        private bool unitOfMeasureFieldSpecified;

        [XmlElement(Order = 0)]
        public decimal Value
        {
            get { return valueField; }
            set { valueField = value; }
        }

        [XmlIgnore]
        public bool ValueSpecified
        {
            get { return valueFieldSpecified; }
            set { valueFieldSpecified = value; }
        }

        [XmlElement(Order = 1)]
        public RadioactivityUnitOfMeasure UnitOfMeasure
        {
            get { return unitOfMeasureField; }
            set { unitOfMeasureField = value; }
        }

        [XmlIgnore]
        public bool UnitOfMeasureSpecified
        {
            get { return unitOfMeasureFieldSpecified; }
            set { unitOfMeasureFieldSpecified = value; }
        }
    }

    // ----------------------------------------------------------------
    // NetExplosiveDetail
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class NetExplosiveDetail
    {
        private NetExplosiveClassificationType typeField;
        private bool typeFieldSpecified;
        private decimal amountField;
        private bool amountFieldSpecified;
        private string unitsField;

        [XmlElement(Order = 0)]
        public NetExplosiveClassificationType Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        [XmlIgnore]
        public bool TypeSpecified
        {
            get { return typeFieldSpecified; }
            set { typeFieldSpecified = value; }
        }

        [XmlElement(Order = 1)]
        public decimal Amount
        {
            get { return amountField; }
            set { amountField = value; }
        }

        [XmlIgnore]
        public bool AmountSpecified
        {
            get { return amountFieldSpecified; }
            set { amountFieldSpecified = value; }
        }

        [XmlElement(Order = 2)]
        public string Units
        {
            get { return unitsField; }
            set { unitsField = value; }
        }
    }

    // ----------------------------------------------------------------
    // HazardousCommodityPackagingDetail
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class HazardousCommodityPackagingDetail
    {
        private string countField;
        private string unitsField;

        [XmlElement(DataType = "nonNegativeInteger", Order = 0)]
        public string Count
        {
            get { return countField; }
            set { countField = value; }
        }

        [XmlElement(Order = 1)]
        public string Units
        {
            get { return unitsField; }
            set { unitsField = value; }
        }
    }

    // ----------------------------------------------------------------
    // DangerousGoodsSignatory
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class DangerousGoodsSignatory
    {
        private string contactNameField;
        private string titleField;
        private string placeField;

        [XmlElement(Order = 0)]
        public string ContactName
        {
            get { return contactNameField; }
            set { contactNameField = value; }
        }

        [XmlElement(Order = 1)]
        public string Title
        {
            get { return titleField; }
            set { titleField = value; }
        }

        [XmlElement(Order = 2)]
        public string Place
        {
            get { return placeField; }
            set { placeField = value; }
        }
    }

    // ----------------------------------------------------------------
    // RadioactivityDetail
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class RadioactivityDetail
    {
        private decimal transportIndexField;
        private bool transportIndexFieldSpecified;
        private decimal surfaceReadingField;
        private bool surfaceReadingFieldSpecified;
        private decimal criticalitySafetyIndexField;
        private bool criticalitySafetyIndexFieldSpecified;
        private Dimensions dimensionsField;

        [XmlElement(Order = 0)]
        public decimal TransportIndex
        {
            get { return transportIndexField; }
            set { transportIndexField = value; }
        }

        [XmlIgnore]
        public bool TransportIndexSpecified
        {
            get { return transportIndexFieldSpecified; }
            set { transportIndexFieldSpecified = value; }
        }

        [XmlElement(Order = 1)]
        public decimal SurfaceReading
        {
            get { return surfaceReadingField; }
            set { surfaceReadingField = value; }
        }

        [XmlIgnore]
        public bool SurfaceReadingSpecified
        {
            get { return surfaceReadingFieldSpecified; }
            set { surfaceReadingFieldSpecified = value; }
        }

        [XmlElement(Order = 2)]
        public decimal CriticalitySafetyIndex
        {
            get { return criticalitySafetyIndexField; }
            set { criticalitySafetyIndexField = value; }
        }

        [XmlIgnore]
        public bool CriticalitySafetyIndexSpecified
        {
            get { return criticalitySafetyIndexFieldSpecified; }
            set { criticalitySafetyIndexFieldSpecified = value; }
        }

        [XmlElement(Order = 3)]
        public Dimensions Dimensions
        {
            get { return dimensionsField; }
            set { dimensionsField = value; }
        }
    }

    // ----------------------------------------------------------------
    // Dimensions
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class Dimensions
    {
        private string lengthField;
        private string widthField;
        private string heightField;
        private LinearUnits unitsField;
        private bool unitsFieldSpecified;

        [XmlElement(DataType = "nonNegativeInteger", Order = 0)]
        public string Length
        {
            get { return lengthField; }
            set { lengthField = value; }
        }

        [XmlElement(DataType = "nonNegativeInteger", Order = 1)]
        public string Width
        {
            get { return widthField; }
            set { widthField = value; }
        }

        [XmlElement(DataType = "nonNegativeInteger", Order = 2)]
        public string Height
        {
            get { return heightField; }
            set { heightField = value; }
        }

        [XmlElement(Order = 3)]
        public LinearUnits Units
        {
            get { return unitsField; }
            set { unitsField = value; }
        }

        [XmlIgnore]
        public bool UnitsSpecified
        {
            get { return unitsFieldSpecified; }
            set { unitsFieldSpecified = value; }
        }
    }

    // ----------------------------------------------------------------
    // CustomerReference
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class CustomerReference
    {
        private CustomerReferenceType customerReferenceTypeField;
        private bool customerReferenceTypeFieldSpecified;
        private string valueField;

        [XmlElement(Order = 0)]
        public CustomerReferenceType CustomerReferenceType
        {
            get { return customerReferenceTypeField; }
            set { customerReferenceTypeField = value; }
        }

        [XmlIgnore]
        public bool CustomerReferenceTypeSpecified
        {
            get { return customerReferenceTypeFieldSpecified; }
            set { customerReferenceTypeFieldSpecified = value; }
        }

        [XmlElement(Order = 1)]
        public string Value
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    // ----------------------------------------------------------------
    // AssociatedFreightLineItemDetail
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class AssociatedFreightLineItemDetail
    {
        private string idField;

        [XmlElement(Order = 0)]
        public string Id
        {
            get { return idField; }
            set { idField = value; }
        }
    }

    // ----------------------------------------------------------------
    // RequestedPackageLineItem
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class RequestedPackageLineItem
    {
        private string sequenceNumberField;
        private string groupNumberField;
        private string groupPackageCountField;
        private VariableHandlingChargeDetail variableHandlingChargeDetailField;
        private Money insuredValueField;
        private Weight weightField;
        private Dimensions dimensionsField;
        private PhysicalPackagingType physicalPackagingField;
        private bool physicalPackagingFieldSpecified;
        private AssociatedFreightLineItemDetail[] associatedFreightLineItemsField;
        private string itemDescriptionField;
        private string itemDescriptionForClearanceField;
        private CustomerReference[] customerReferencesField;
        private PackageSpecialServicesRequested specialServicesRequestedField;
        private ContentRecord[] contentRecordsField;
        private ShipperConveyanceDetail conveyanceDetailField;

        [XmlElement(DataType = "positiveInteger", Order = 0)]
        public string SequenceNumber
        {
            get { return sequenceNumberField; }
            set { sequenceNumberField = value; }
        }

        [XmlElement(DataType = "nonNegativeInteger", Order = 1)]
        public string GroupNumber
        {
            get { return groupNumberField; }
            set { groupNumberField = value; }
        }

        [XmlElement(DataType = "nonNegativeInteger", Order = 2)]
        public string GroupPackageCount
        {
            get { return groupPackageCountField; }
            set { groupPackageCountField = value; }
        }

        [XmlElement(Order = 3)]
        public VariableHandlingChargeDetail VariableHandlingChargeDetail
        {
            get { return variableHandlingChargeDetailField; }
            set { variableHandlingChargeDetailField = value; }
        }

        [XmlElement(Order = 4)]
        public Money InsuredValue
        {
            get { return insuredValueField; }
            set { insuredValueField = value; }
        }

        [XmlElement(Order = 5)]
        public Weight Weight
        {
            get { return weightField; }
            set { weightField = value; }
        }

        [XmlElement(Order = 6)]
        public Dimensions Dimensions
        {
            get { return dimensionsField; }
            set { dimensionsField = value; }
        }

        [XmlElement(Order = 7)]
        public PhysicalPackagingType PhysicalPackaging
        {
            get { return physicalPackagingField; }
            set { physicalPackagingField = value; }
        }

        [XmlIgnore]
        public bool PhysicalPackagingSpecified
        {
            get { return physicalPackagingFieldSpecified; }
            set { physicalPackagingFieldSpecified = value; }
        }

        [XmlElement("AssociatedFreightLineItems", Order = 8)]
        public AssociatedFreightLineItemDetail[] AssociatedFreightLineItems
        {
            get { return associatedFreightLineItemsField; }
            set { associatedFreightLineItemsField = value; }
        }

        [XmlElement(Order = 9)]
        public string ItemDescription
        {
            get { return itemDescriptionField; }
            set { itemDescriptionField = value; }
        }

        [XmlElement(Order = 10)]
        public string ItemDescriptionForClearance
        {
            get { return itemDescriptionForClearanceField; }
            set { itemDescriptionForClearanceField = value; }
        }

        [XmlElement("CustomerReferences", Order = 11)]
        public CustomerReference[] CustomerReferences
        {
            get { return customerReferencesField; }
            set { customerReferencesField = value; }
        }

        [XmlElement(Order = 12)]
        public PackageSpecialServicesRequested SpecialServicesRequested
        {
            get { return specialServicesRequestedField; }
            set { specialServicesRequestedField = value; }
        }

        [XmlElement("ContentRecords", Order = 13)]
        public ContentRecord[] ContentRecords
        {
            get { return contentRecordsField; }
            set { contentRecordsField = value; }
        }

        [XmlElement(Order = 14)]
        public ShipperConveyanceDetail ConveyanceDetail
        {
            get { return conveyanceDetailField; }
            set { conveyanceDetailField = value; }
        }
    }

    // ----------------------------------------------------------------
    // VariableHandlingChargeDetail
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class VariableHandlingChargeDetail
    {
        private Money fixedValueField;
        private decimal percentValueField;
        private bool percentValueFieldSpecified;
        private RateElementBasisType rateElementBasisField;
        private bool rateElementBasisFieldSpecified;
        private RateTypeBasisType rateTypeBasisField;
        private bool rateTypeBasisFieldSpecified;

        [XmlElement(Order = 0)]
        public Money FixedValue
        {
            get { return fixedValueField; }
            set { fixedValueField = value; }
        }

        [XmlElement(Order = 1)]
        public decimal PercentValue
        {
            get { return percentValueField; }
            set { percentValueField = value; }
        }

        [XmlIgnore]
        public bool PercentValueSpecified
        {
            get { return percentValueFieldSpecified; }
            set { percentValueFieldSpecified = value; }
        }

        [XmlElement(Order = 2)]
        public RateElementBasisType RateElementBasis
        {
            get { return rateElementBasisField; }
            set { rateElementBasisField = value; }
        }

        [XmlIgnore]
        public bool RateElementBasisSpecified
        {
            get { return rateElementBasisFieldSpecified; }
            set { rateElementBasisFieldSpecified = value; }
        }

        [XmlElement(Order = 3)]
        public RateTypeBasisType RateTypeBasis
        {
            get { return rateTypeBasisField; }
            set { rateTypeBasisField = value; }
        }

        [XmlIgnore]
        public bool RateTypeBasisSpecified
        {
            get { return rateTypeBasisFieldSpecified; }
            set { rateTypeBasisFieldSpecified = value; }
        }
    }

    // ----------------------------------------------------------------
    // ReturnInstructionsDetail
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class ReturnInstructionsDetail
    {
        private ShippingDocumentFormat formatField;
        private string customTextField;

        [XmlElement(Order = 0)]
        public ShippingDocumentFormat Format
        {
            get { return formatField; }
            set { formatField = value; }
        }

        [XmlElement(Order = 1)]
        public string CustomText
        {
            get { return customTextField; }
            set { customTextField = value; }
        }
    }

    // ----------------------------------------------------------------
    // ShippingDocumentFormat
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class ShippingDocumentFormat
    {
        private ShippingDocumentDispositionDetail[] dispositionsField;
        private LinearMeasure topOfPageOffsetField;
        private ShippingDocumentImageType imageTypeField;
        private bool imageTypeFieldSpecified;
        private ShippingDocumentStockType stockTypeField;
        private bool stockTypeFieldSpecified;
        private bool provideInstructionsField;
        private bool provideInstructionsFieldSpecified;
        private DocumentFormatOptionType[] optionsRequestedField;
        private Localization localizationField;

        [XmlElement("Dispositions", Order = 0)]
        public ShippingDocumentDispositionDetail[] Dispositions
        {
            get { return dispositionsField; }
            set { dispositionsField = value; }
        }

        [XmlElement(Order = 1)]
        public LinearMeasure TopOfPageOffset
        {
            get { return topOfPageOffsetField; }
            set { topOfPageOffsetField = value; }
        }

        [XmlElement(Order = 2)]
        public ShippingDocumentImageType ImageType
        {
            get { return imageTypeField; }
            set { imageTypeField = value; }
        }

        [XmlIgnore]
        public bool ImageTypeSpecified
        {
            get { return imageTypeFieldSpecified; }
            set { imageTypeFieldSpecified = value; }
        }

        [XmlElement(Order = 3)]
        public ShippingDocumentStockType StockType
        {
            get { return stockTypeField; }
            set { stockTypeField = value; }
        }

        [XmlIgnore]
        public bool StockTypeSpecified
        {
            get { return stockTypeFieldSpecified; }
            set { stockTypeFieldSpecified = value; }
        }

        [XmlElement(Order = 4)]
        public bool ProvideInstructions
        {
            get { return provideInstructionsField; }
            set { provideInstructionsField = value; }
        }

        [XmlIgnore]
        public bool ProvideInstructionsSpecified
        {
            get { return provideInstructionsFieldSpecified; }
            set { provideInstructionsFieldSpecified = value; }
        }

        [XmlArray(Order = 5)]
        [XmlArrayItem("Options", IsNullable = false)]
        public DocumentFormatOptionType[] OptionsRequested
        {
            get { return optionsRequestedField; }
            set { optionsRequestedField = value; }
        }

        [XmlElement(Order = 6)]
        public Localization Localization
        {
            get { return localizationField; }
            set { localizationField = value; }
        }
    }

    // ----------------------------------------------------------------
    // ShippingDocumentDispositionDetail
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class ShippingDocumentDispositionDetail
    {
        private ShippingDocumentDispositionType dispositionTypeField;
        private bool dispositionTypeFieldSpecified;
        private ShippingDocumentGroupingType groupingField;
        private bool groupingFieldSpecified;
        private ShippingDocumentEMailDetail eMailDetailField;
        private ShippingDocumentPrintDetail printDetailField;

        [XmlElement(Order = 0)]
        public ShippingDocumentDispositionType DispositionType
        {
            get { return dispositionTypeField; }
            set { dispositionTypeField = value; }
        }

        [XmlIgnore]
        public bool DispositionTypeSpecified
        {
            get { return dispositionTypeFieldSpecified; }
            set { dispositionTypeFieldSpecified = value; }
        }

        [XmlElement(Order = 1)]
        public ShippingDocumentGroupingType Grouping
        {
            get { return groupingField; }
            set { groupingField = value; }
        }

        [XmlIgnore]
        public bool GroupingSpecified
        {
            get { return groupingFieldSpecified; }
            set { groupingFieldSpecified = value; }
        }

        [XmlElement(Order = 2)]
        public ShippingDocumentEMailDetail EMailDetail
        {
            get { return eMailDetailField; }
            set { eMailDetailField = value; }
        }

        [XmlElement(Order = 3)]
        public ShippingDocumentPrintDetail PrintDetail
        {
            get { return printDetailField; }
            set { printDetailField = value; }
        }
    }

    // ----------------------------------------------------------------
    // ShippingDocumentEMailDetail
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class ShippingDocumentEMailDetail
    {
        private ShippingDocumentEMailRecipient[] eMailRecipientsField;
        private ShippingDocumentEMailGroupingType groupingField;
        private bool groupingFieldSpecified;
        private Localization localizationField;

        [XmlElement("EMailRecipients", Order = 0)]
        public ShippingDocumentEMailRecipient[] EMailRecipients
        {
            get { return eMailRecipientsField; }
            set { eMailRecipientsField = value; }
        }

        [XmlElement(Order = 1)]
        public ShippingDocumentEMailGroupingType Grouping
        {
            get { return groupingField; }
            set { groupingField = value; }
        }

        [XmlIgnore]
        public bool GroupingSpecified
        {
            get { return groupingFieldSpecified; }
            set { groupingFieldSpecified = value; }
        }

        [XmlElement(Order = 2)]
        public Localization Localization
        {
            get { return localizationField; }
            set { localizationField = value; }
        }
    }

    // ----------------------------------------------------------------
    // ShippingDocumentEMailRecipient
    // ----------------------------------------------------------------
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class ShippingDocumentEMailRecipient
    {
        private EMailNotificationRecipientType recipientTypeField;
        private bool recipientTypeFieldSpecified;
        private string addressField;

        [XmlElement(Order = 0)]
        public EMailNotificationRecipientType RecipientType
        {
            get { return recipientTypeField; }
            set { recipientTypeField = value; }
        }

        [XmlIgnore]
        public bool RecipientTypeSpecified
        {
            get { return recipientTypeFieldSpecified; }
            set { recipientTypeFieldSpecified = value; }
        }

        [XmlElement(Order = 1)]
        public string Address
        {
            get { return addressField; }
            set { addressField = value; }
        }
    }
}
