using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class Address
    {
        public string City { get; set; }

        public string CountryCode { get; set; }

        public string CountryName { get; set; }

        public string PostalCode { get; set; }

        public bool Residential { get; set; }

        public bool ResidentialSpecified { get; set; }

        public string StateOrProvinceCode { get; set; }

        [XmlElementAttribute("StreetLines")]
        public string[] StreetLines { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class AlcoholDetail
    {
        public AlcoholRecipientType RecipientType { get; set; }

        public bool RecipientTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class AssociatedFreightLineItemDetail
    {
        public string Id { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class BatteryClassificationDetail
    {
        public BatteryMaterialType Material { get; set; }

        public bool MaterialSpecified { get; set; }

        public BatteryPackingType Packing { get; set; }

        public bool PackingSpecified { get; set; }

        public BatteryRegulatorySubType RegulatorySubType { get; set; }

        public bool RegulatorySubTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class BrokerDetail
    {
        public Party Broker { get; set; }

        public BrokerType Type { get; set; }

        public bool TypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class CertificateOfOriginDetail
    {
        [XmlElementAttribute("CustomerImageUsages")]
        public CustomerImageUsage[] CustomerImageUsages { get; set; }

        public ShippingDocumentFormat DocumentFormat { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class CodAddTransportationChargesDetail
    {
        public CodAddTransportationChargeBasisType ChargeBasis { get; set; }

        public ChargeBasisLevelType ChargeBasisLevel { get; set; }

        public bool ChargeBasisLevelSpecified { get; set; }

        public bool ChargeBasisSpecified { get; set; }

        public RateTypeBasisType RateTypeBasis { get; set; }

        public bool RateTypeBasisSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class CodDetail
    {
        public CodAddTransportationChargesDetail AddTransportationChargesDetail { get; set; }

        public Money CodCollectionAmount { get; set; }

        public Party CodRecipient { get; set; }

        public CodCollectionType CollectionType { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class CodReturnPackageDetail
    {
        public ShippingDocument Label { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class CommercialInvoiceDetail
    {
        [XmlElementAttribute("CustomerImageUsages")]
        public CustomerImageUsage[] CustomerImageUsages { get; set; }

        public ShippingDocumentFormat Format { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class CompletedPackageDetail
    {
        public CodReturnPackageDetail CodReturnDetail { get; set; }

        public ShippingDocument Label { get; set; }

        public PackageOperationalDetail OperationalDetail { get; set; }

        [XmlElementAttribute("PackageDocuments")]
        public ShippingDocument[] PackageDocuments { get; set; }

        public PackageRating PackageRating { get; set; }

        public string SequenceNumber { get; set; }

        [XmlElementAttribute("TrackingIds")]
        public TrackingId[] TrackingIds { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class CompletedShipmentDetail
    {
        [XmlElementAttribute("AssociatedShipments")]
        public AssociatedShipmentDetail[] AssociatedShipments { get; set; }

        [XmlElementAttribute("CompletedPackageDetails")]
        public CompletedPackageDetail[] CompletedPackageDetails { get; set; }

        public TrackingId MasterTrackingId { get; set; }

        public ShipmentOperationalDetail OperationalDetail { get; set; }

        [XmlElementAttribute("ShipmentDocuments")]
        public ShippingDocument[] ShipmentDocuments { get; set; }

        public ShipmentRating ShipmentRating { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class Contact
    {
        public string CompanyName { get; set; }

        public string EMailAddress { get; set; }

        public string FaxNumber { get; set; }

        public string PersonName { get; set; }

        public string PhoneNumber { get; set; }

        public string Title { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ContactAndAddress
    {
        public Address Address { get; set; }

        public Contact Contact { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class CurrencyExchangeRate
    {
        public string FromCurrency { get; set; }

        public string IntoCurrency { get; set; }

        public decimal Rate { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class CustomerImageUsage
    {
        public ImageId Id { get; set; }

        public bool IdSpecified { get; set; }

        public CustomerImageUsageType Type { get; set; }

        public bool TypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class CustomerSpecifiedLabelDetail
    {
        [XmlElementAttribute("MaskedData")]
        public LabelMaskableDataType[] MaskedData { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class CustomsClearanceDetail
    {
        [XmlElementAttribute("Brokers")]
        public BrokerDetail[] Brokers { get; set; }

        public ClearanceBrokerageType ClearanceBrokerage { get; set; }

        public bool ClearanceBrokerageSpecified { get; set; }

        public CommercialInvoice CommercialInvoice { get; set; }

        [XmlElementAttribute("Commodities")]
        public Commodity[] Commodities { get; set; }

        public CustomsOptionDetail CustomsOptions { get; set; }

        public Money CustomsValue { get; set; }

        public InternationalDocumentContentType DocumentContent { get; set; }

        public bool DocumentContentSpecified { get; set; }

        public Payment DutiesPayment { get; set; }

        public ExportDetail ExportDetail { get; set; }

        public Party ImporterOfRecord { get; set; }

        public Money InsuranceCharges { get; set; }

        public RecipientCustomsId RecipientCustomsId { get; set; }

        [XmlElementAttribute("RegulatoryControls")]
        public RegulatoryControlType[] RegulatoryControls { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class CustomsOptionDetail
    {
        public string Description { get; set; }

        public CustomsOptionType Type { get; set; }

        public bool TypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class DangerousGoodsContainer
    {
        public string ContainerType { get; set; }

        [XmlElementAttribute("HazardousCommodities")]
        public HazardousCommodityContent[] HazardousCommodities { get; set; }

        public string NumberOfContainers { get; set; }

        public HazardousContainerPackingType PackingType { get; set; }

        public bool PackingTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class DangerousGoodsDetail
    {
        public DangerousGoodsAccessibilityType Accessibility { get; set; }

        public bool AccessibilitySpecified { get; set; }

        public bool CargoAircraftOnly { get; set; }

        public bool CargoAircraftOnlySpecified { get; set; }

        [XmlElementAttribute("Containers")]
        public DangerousGoodsContainer[] Containers { get; set; }

        public string EmergencyContactNumber { get; set; }

        public Contact InfectiousSubstanceResponsibleContact { get; set; }

        public string Offeror { get; set; }

        [XmlElementAttribute("Options")]
        public HazardousCommodityOptionType[] Options { get; set; }

        public HazardousCommodityPackagingDetail Packaging { get; set; }

        public DangerousGoodsPackingOptionType PackingOption { get; set; }

        public RadioactivityDetail RadioactivityDetail { get; set; }

        public HazardousCommodityRegulationType Regulation { get; set; }

        public bool RegulationSpecified { get; set; }

        public DangerousGoodsSignatory Signatory { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class DangerousGoodsShippersDeclarationDetail
    {
        public ShippingDocumentFormat Format { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class DangerousGoodsSignatory
    {
        public string ContactName { get; set; }

        public string Place { get; set; }

        public string Title { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class DateRange
    {
        public System.DateTime Begins { get; set; }

        public bool BeginsSpecified { get; set; }

        public System.DateTime Ends { get; set; }

        public bool EndsSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class DeleteShipmentRequest
    {
        public ClientDetail ClientDetail { get; set; }

        public DeletionControlType DeletionControl { get; set; }

        public TrackingId TrackingId { get; set; }

        public TransactionDetail TransactionDetail { get; set; }

        public VersionId Version { get; set; }

        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class DeleteTagRequest
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class Dimensions
    {
        public string Height { get; set; }

        public string Length { get; set; }

        public LinearUnits Units { get; set; }

        public string Width { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class EMailDetail
    {
        public string EmailAddress { get; set; }

        public string Name { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class EMailLabelDetail
    {
        [XmlElementAttribute("Recipients")]
        public EMailRecipient[] Recipients { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class EMailRecipient
    {
        public string EmailAddress { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum EnterpriseDocumentType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class EtdDetail
    {
        [XmlElementAttribute("DocumentReferences")]
        public UploadDocumentReferenceDetail[] DocumentReferences { get; set; }

        [XmlElementAttribute("RequestedDocumentCopies")]
        public RequestedShippingDocumentType[] RequestedDocumentCopies { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ExpressFreightDetail
    {
        public string BookingConfirmationNumber { get; set; }

        public bool PackingListEnclosed { get; set; }

        public bool PackingListEnclosedSpecified { get; set; }

        public string ShippersLoadAndCount { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum FedExLocationType
    {
        FEDEX_AUTHORIZED_SHIP_CENTER,
        FEDEX_EXPRESS_STATION,
        FEDEX_ONSITE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class FreightAddressLabelDetail
    {
        public ShippingDocumentFormat Format { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class FreightBillOfLadingDetail
    {
        public ShippingDocumentFormat Format { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum FreightClassType
    {
        CLASS_050,
        CLASS_055,
        CLASS_060,
        CLASS_065,
        CLASS_070,
        CLASS_077_5,
        CLASS_085,
        CLASS_092_5,
        CLASS_100,
        CLASS_110,
        CLASS_125,
        CLASS_150,
        CLASS_175,
        CLASS_200,
        CLASS_250,
        CLASS_300,
        CLASS_400,
        CLASS_500,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum FreightCollectTermsType
    {
        NON_RECOURSE_SHIPPER_SIGNED,
        STANDARD,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class FreightGuaranteeDetail
    {
        public FreightGuaranteeType Type { get; set; }

        public bool TypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum FreightGuaranteeType
    {
        GUARANTEED_DATE,
        GUARANTEED_MORNING,
        GUARANTEE_DATE,
        GUARANTEE_TIME,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class FreightShipmentDetail
    {
        public decimal ClientDiscountPercent { get; set; }

        public bool ClientDiscountPercentSpecified { get; set; }

        public FreightCollectTermsType CollectTermsType { get; set; }

        public bool CollectTermsTypeSpecified { get; set; }

        public string FedExFreightAccountNumber { get; set; }

        public ContactAndAddress FedExFreightBillingContactAndAddress { get; set; }

        public string HazardousMaterialsEmergencyContactNumber { get; set; }

        public string HazardousMaterialsOfferor { get; set; }

        public LiabilityCoverageDetail LiabilityCoverageDetail { get; set; }

        [XmlElementAttribute("LineItems")]
        public FreightShipmentLineItem[] LineItems { get; set; }

        [XmlElementAttribute("PrintedReferences")]
        public PrintedReference[] PrintedReferences { get; set; }

        public FreightShipmentRoleType Role { get; set; }

        public bool RoleSpecified { get; set; }

        public Dimensions ShipmentDimensions { get; set; }

        public string TotalHandlingUnits { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class FreightShipmentLineItem
    {
        public bool ClassProvidedByCustomer { get; set; }

        public bool ClassProvidedByCustomerSpecified { get; set; }

        public string Description { get; set; }

        public FreightClassType FreightClass { get; set; }

        public bool FreightClassSpecified { get; set; }

        public string HandlingUnits { get; set; }

        public HazardousCommodityOptionType HazardousMaterials { get; set; }

        public bool HazardousMaterialsSpecified { get; set; }

        public string Id { get; set; }

        public string NmfcCode { get; set; }

        public PhysicalPackagingType Packaging { get; set; }

        public bool PackagingSpecified { get; set; }

        public string Pieces { get; set; }

        public string PurchaseOrderNumber { get; set; }

        public Weight Weight { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum FreightShipmentRoleType
    {
        CONSIGNEE,
        SHIPPER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum FxfServiceMap
    {
        Get,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum GroundDeliveryEligibilityType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class HazardousCommodityContent
    {
        public HazardousCommodityDescription Description { get; set; }

        public HazardousCommodityQuantityDetail Quantity { get; set; }

        public RadionuclideDetail RadionuclideDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class HazardousCommodityDescription
    {
        public string Authorization { get; set; }

        public string HazardClass { get; set; }

        public string Id { get; set; }

        public string LabelText { get; set; }

        public HazardousCommodityPackingDetail PackingDetails { get; set; }

        public HazardousCommodityPackingGroupType PackingGroup { get; set; }

        public bool PackingGroupSpecified { get; set; }

        public decimal Percentage { get; set; }

        public bool PercentageSpecified { get; set; }

        [XmlElementAttribute("ProcessingOptions")]
        public HazardousCommodityDescriptionProcessingOptionType[] ProcessingOptions { get; set; }

        public string ProperShippingName { get; set; }

        public bool ReportableQuantity { get; set; }

        public bool ReportableQuantitySpecified { get; set; }

        public string SequenceNumber { get; set; }

        [XmlElementAttribute("SubsidiaryClasses")]
        public string[] SubsidiaryClasses { get; set; }

        public string TechnicalName { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum HazardousCommodityDescriptionProcessingOptionType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum HazardousCommodityOptionType
    {
        HAZARDOUS_MATERIALS,
        ORM_D,
        REPORTABLE_QUANTITIES,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class HazardousCommodityPackagingDetail
    {
        public string Count { get; set; }

        public string Units { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class HazardousCommodityPackingDetail
    {
        public bool CargoAircraftOnly { get; set; }

        public bool CargoAircraftOnlySpecified { get; set; }

        public string PackingInstructions { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum HazardousCommodityPackingGroupType
    {
        DEFAULT,
        I,
        II,
        III,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class HazardousCommodityQuantityDetail
    {
        public decimal Amount { get; set; }

        public bool AmountSpecified { get; set; }

        public HazardousCommodityQuantityType QuantityType { get; set; }

        public bool QuantityTypeSpecified { get; set; }

        public string Units { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum HazardousCommodityQuantityType
    {
        NET,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum HazardousCommodityRegulationType
    {
        ADR,
        IATA,
        ORMD,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum HazardousContainerPackingType
    {
        ALL_PACKED_IN_ONE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class HoldAtLocationDetail
    {
        public ContactAndAddress LocationContactAndAddress { get; set; }

        public string LocationId { get; set; }

        public FedExLocationType LocationType { get; set; }

        public bool LocationTypeSpecified { get; set; }

        public string PhoneNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class HomeDeliveryPremiumDetail
    {
        public System.DateTime Date { get; set; }

        public bool DateSpecified { get; set; }

        public HomeDeliveryPremiumType HomeDeliveryPremiumType { get; set; }

        public string PhoneNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum HomeDeliveryPremiumType
    {
        APPOINTMENT,
        DATE_CERTAIN,
        EVENING,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ImageId
    {
        IMAGE_4,
        IMAGE_5,
        IMAGE_1,
        IMAGE_2,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class InternationalControlledExportDetail
    {
        public string EntryNumber { get; set; }

        public string ForeignTradeZoneCode { get; set; }

        public System.DateTime LicenseOrPermitExpirationDate { get; set; }

        public bool LicenseOrPermitExpirationDateSpecified { get; set; }

        public string LicenseOrPermitNumber { get; set; }

        public InternationalControlledExportType Type { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum InternationalControlledExportType
    {
        DEA_236,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum InternationalDocumentContentType
    {
        DOCUMENTS_ONLY,
        NON_DOCUMENTS,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class InternationalTrafficInArmsRegulationsDetail
    {
        public string LicenseOrExemptionNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum LabelFormatType
    {
        COMMON2D,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum LabelMaskableDataType
    {
        DUTIES_AND_TAXES_PAYOR_ACCOUNT_NUMBER,
        SECONDARY_BARCODE,
        SHIPPER_ACCOUNT_NUMBER,
        TRANSPORTATION_CHARGES_PAYOR_ACCOUNT_NUMBER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum LabelOrderType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum LabelPrintingOrientationType
    {
        BOTTOM_EDGE_OF_TEXT_FIRST,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum LabelStockType
    {
        PAPER_LETTER,
        STOCK_4X6,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class LiabilityCoverageDetail
    {
        public Money CoverageAmount { get; set; }

        public LiabilityCoverageType CoverageType { get; set; }

        public bool CoverageTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum LiabilityCoverageType
    {
        NEW,
        USED_OR_RECONDITIONED,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum LinearUnits
    {
        CM,
        IN,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class NaftaCertificateOfOriginDetail
    {
        [XmlElementAttribute("CustomerImageUsages")]
        public CustomerImageUsage[] CustomerImageUsages { get; set; }

        public ShippingDocumentFormat Format { get; set; }

        public NaftaProducerSpecificationType ProducerSpecification { get; set; }

        public bool ProducerSpecificationSpecified { get; set; }

        public Contact SignatureContact { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class NaftaCommodityDetail
    {
        public DateRange NetCostDateRange { get; set; }

        public NaftaNetCostMethodCode NetCostMethod { get; set; }

        public bool NetCostMethodSpecified { get; set; }

        public NaftaPreferenceCriterionCode PreferenceCriterion { get; set; }

        public bool PreferenceCriterionSpecified { get; set; }

        public NaftaProducerDeterminationCode ProducerDetermination { get; set; }

        public bool ProducerDeterminationSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum NaftaNetCostMethodCode
    {
        NC,
        NO,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum NaftaPreferenceCriterionCode
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum NaftaProducerDeterminationCode
    {
        NO_1,
        NO_2,
        NO_3,
        YES,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum NaftaProducerSpecificationType
    {
        AVAILABLE_UPON_REQUEST,
        MULTIPLE_SPECIFIED,
        SAME,
        SINGLE_SPECIFIED,
        UNKNOWN,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class Notification
    {
        public string Code { get; set; }

        public string Message { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class NotificationDetail
    {
        public EMailDetail EmailDetail { get; set; }

        public Localization Localization { get; set; }

        public NotificationType NotificationType { get; set; }

        public bool NotificationTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum NotificationEventType
    {
        ON_DELIVERY,
        ON_EXCEPTION,
        ON_SHIPMENT,
        ON_TENDER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum NotificationFormatType
    {
        HTML,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum NotificationSeverityType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum NotificationType
    {
        EMAIL,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class Op900Detail
    {
        public ShippingDocumentFormat Format { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class PackageRateDetail
    {
        public Weight BillingWeight { get; set; }

        public Weight DimWeight { get; set; }

        public Money NetCharge { get; set; }

        public ReturnedRateType RateType { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class PackageRating
    {
        [XmlElementAttribute("PackageRateDetails")]
        public PackageRateDetail[] PackageRateDetails { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PackageSpecialServiceType
    {
        ALCOHOL,
        BATTERY,
        COD,
        DANGEROUS_GOODS,
        DRY_ICE,
        NON_STANDARD_CONTAINER,
        PRIORITY_ALERT,
        SIGNATURE_OPTION,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class PackageSpecialServicesRequested
    {
        public AlcoholDetail AlcoholDetail { get; set; }

        [XmlElementAttribute("BatteryDetails")]
        public BatteryClassificationDetail[] BatteryDetails { get; set; }

        public CodDetail CodDetail { get; set; }

        public DangerousGoodsDetail DangerousGoodsDetail { get; set; }

        public Weight DryIceWeight { get; set; }

        public PriorityAlertDetail PriorityAlertDetail { get; set; }

        public SignatureOptionDetail SignatureOptionDetail { get; set; }

        [XmlElementAttribute("SpecialServiceTypes")]
        public string[] SpecialServiceTypes { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PackagingType
    {
        FEDEX_10KG_BOX,
        FEDEX_25KG_BOX,
        FEDEX_BOX,
        FEDEX_ENVELOPE,
        FEDEX_EXTRA_LARGE_BOX,
        FEDEX_LARGE_BOX,
        FEDEX_MEDIUM_BOX,
        FEDEX_PAK,
        FEDEX_SMALL_BOX,
        FEDEX_TUBE,
        YOUR_PACKAGING,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class Payment
    {
        public PaymentType PaymentType { get; set; }

        public Payor Payor { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PaymentType
    {
        COLLECT,
        RECIPIENT,
        SENDER,
        THIRD_PARTY,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class Payor
    {
        public Party ResponsibleParty { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class PendingShipmentDetail
    {
        public EMailLabelDetail EmailLabelDetail { get; set; }

        public System.DateTime ExpirationDate { get; set; }

        public bool ExpirationDateSpecified { get; set; }

        public PendingShipmentType Type { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PendingShipmentType
    {
        EMAIL,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PhysicalFormType
    {
        GAS,
        LIQUID,
        SOLID,
        SPECIAL,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PhysicalPackagingType
    {
        BAG,
        BARREL,
        BASKET,
        BOX,
        BUCKET,
        BUNDLE,
        CARTON,
        CASE,
        CONTAINER,
        CRATE,
        CYLINDER,
        DRUM,
        ENVELOPE,
        HAMPER,
        OTHER,
        PAIL,
        PALLET,
        PIECE,
        REEL,
        ROLL,
        SKID,
        TANK,
        TUBE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PickupRequestSourceType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PickupRequestType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class PrintedReference
    {
        public PrintedReferenceType Type { get; set; }

        public bool TypeSpecified { get; set; }

        public string Value { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PrintedReferenceType
    {
        BILL_OF_LADING,
        CONSIGNEE_ID_NUMBER,
        SHIPPER_ID_NUMBER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class PriorityAlertDetail
    {
        [XmlElementAttribute("Content")]
        public string[] Content { get; set; }

        [XmlElementAttribute("EnhancementTypes")]
        public PriorityAlertEnhancementType[] EnhancementTypes { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PriorityAlertEnhancementType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ProcessShipmentReply
    {
        public CompletedShipmentDetail CompletedShipmentDetail { get; set; }

        public string HighestSeverity { get; set; }

        [XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ProcessShipmentRequest
    {
        public ClientDetail ClientDetail { get; set; }

        public RequestedShipment RequestedShipment { get; set; }

        public TransactionDetail TransactionDetail { get; set; }

        public VersionId Version { get; set; }

        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ProcessTagReply
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ProductName
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class PublishManifest
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PurposeOfShipmentType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class RadioactivityDetail
    {
        public Dimensions Dimensions { get; set; }

        public decimal SurfaceReading { get; set; }

        public bool SurfaceReadingSpecified { get; set; }

        public decimal TransportIndex { get; set; }

        public bool TransportIndexSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum RadioactivityUnitOfMeasure
    {
        BQ,
        GBQ,
        KBQ,
        MBQ,
        PBQ,
        TBQ,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class RadionuclideActivity
    {
        public RadioactivityUnitOfMeasure UnitOfMeasure { get; set; }

        public bool UnitOfMeasureSpecified { get; set; }

        public decimal Value { get; set; }

        public bool ValueSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class RadionuclideDetail
    {
        public RadionuclideActivity Activity { get; set; }

        public string ChemicalForm { get; set; }

        public bool ExceptedPackagingIsReportableQuantity { get; set; }

        public bool ExceptedPackagingIsReportableQuantitySpecified { get; set; }

        public PhysicalFormType PhysicalForm { get; set; }

        public bool PhysicalFormSpecified { get; set; }

        public string Radionuclide { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum RateDiscountType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum RateRequestType
    {
        LIST,
        PREFERRED,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum RateTypeBasisType
    {
        ACCOUNT,
        LIST,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum RebateType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class RecipientCustomsId
    {
        public RecipientCustomsIdType Type { get; set; }

        public bool TypeSpecified { get; set; }

        public string Value { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum RecipientCustomsIdType
    {
        PASSPORT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum RegulatoryControlType
    {
        NAFTA,
        USMCA,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class RequestedPackageLineItem
    {
        [XmlElementAttribute("AssociatedFreightLineItems")]
        public AssociatedFreightLineItemDetail[] AssociatedFreightLineItems { get; set; }

        [XmlElementAttribute("CustomerReferences")]
        public CustomerReference[] CustomerReferences { get; set; }

        public Dimensions Dimensions { get; set; }

        public string Height { get; set; }

        public Money InsuredValue { get; set; }

        public string ItemDescription { get; set; }

        public string Length { get; set; }

        public PhysicalPackagingType PhysicalPackaging { get; set; }

        public bool PhysicalPackagingSpecified { get; set; }

        public string SequenceNumber { get; set; }

        public PackageSpecialServicesRequested SpecialServicesRequested { get; set; }

        public Weight Weight { get; set; }

        public string Width { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum RequestedShippingDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        DANGEROUS_GOODS_SHIPPERS_DECLARATION,
        FEDEX_FREIGHT_STRAIGHT_BILL_OF_LADING,
        LABEL,
        NAFTA_CERTIFICATE_OF_ORIGIN,
        OP_900,
        PRO_FORMA_INVOICE,
        USMCA_CERTIFICATION_OF_ORIGIN,
        VICS_BILL_OF_LADING,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum RequiredDocumentType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum RequirementType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ReturnAssociationDetail
    {
        public System.DateTime ShipDate { get; set; }

        public bool ShipDateSpecified { get; set; }

        public string TrackingNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ReturnEMailAllowedSpecialServiceType
    {
        SATURDAY_DELIVERY,
        SATURDAY_PICKUP,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ReturnEMailDetail
    {
        [XmlElementAttribute("AllowedSpecialServices")]
        public ReturnEMailAllowedSpecialServiceType[] AllowedSpecialServices { get; set; }

        public string MerchantPhoneNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ReturnShipmentDetail
    {
        public ReturnAssociationDetail ReturnAssociation { get; set; }

        public ReturnEMailDetail ReturnEMailDetail { get; set; }

        public ReturnType ReturnType { get; set; }

        public Rma Rma { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ReturnType
    {
        PENDING,
        PRINT_RETURN_LABEL,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ReturnedRateType
    {
        PAYOR_ACCOUNT_PACKAGE,
        PAYOR_ACCOUNT_SHIPMENT,
        PAYOR_LIST_PACKAGE,
        PAYOR_LIST_SHIPMENT,
        PREFERRED_ACCOUNT_SHIPMENT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ReturnedShippingDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        DANGEROUS_GOODS_SHIPPERS_DECLARATION,
        FEDEX_FREIGHT_STRAIGHT_BILL_OF_LADING,
        NAFTA_CERTIFICATE_OF_ORIGIN,
        OP_900,
        PRO_FORMA_INVOICE,
        USMCA_CERTIFICATION_OF_ORIGIN,
        VICS_BILL_OF_LADING,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class Rma
    {
        public string Reason { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ServiceType
    {
        FEDEX_1_DAY_FREIGHT,
        FEDEX_2_DAY,
        FEDEX_2_DAY_AM,
        FEDEX_2_DAY_FREIGHT,
        FEDEX_3_DAY_FREIGHT,
        FEDEX_EXPRESS_SAVER,
        FEDEX_FIRST_FREIGHT,
        FEDEX_FIRST_OVERNIGHT_EXTRA_HOURS,
        FEDEX_FREIGHT_ECONOMY,
        FEDEX_FREIGHT_PRIORITY,
        FEDEX_GROUND,
        FEDEX_INTERNATIONAL_CONNECT_PLUS,
        FEDEX_INTERNATIONAL_PRIORITY,
        FEDEX_INTERNATIONAL_PRIORITY_EXPRESS,
        FEDEX_PRIORITY_OVERNIGHT_EXTRA_HOURS,
        FEDEX_STANDARD_OVERNIGHT_EXTRA_HOURS,
        FIRST_OVERNIGHT,
        GROUND_HOME_DELIVERY,
        INTERNATIONAL_ECONOMY,
        INTERNATIONAL_ECONOMY_FREIGHT,
        INTERNATIONAL_FIRST,
        INTERNATIONAL_PRIORITY_FREIGHT,
        PRIORITY_OVERNIGHT,
        SMART_POST,
        STANDARD_OVERNIGHT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ShipmentDryIceDetail
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ShipmentEventNotificationDetail
    {
        public ShipmentNotificationAggregationType AggregationType { get; set; }

        public bool AggregationTypeSpecified { get; set; }

        [XmlElementAttribute("EventNotifications")]
        public ShipmentEventNotificationSpecification[] EventNotifications { get; set; }

        public string PersonalMessage { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ShipmentEventNotificationSpecification
    {
        [XmlElementAttribute("Events")]
        public NotificationEventType[] Events { get; set; }

        public ShipmentNotificationFormatSpecification FormatSpecification { get; set; }

        public NotificationDetail NotificationDetail { get; set; }

        public ShipmentNotificationRoleType Role { get; set; }

        public bool RoleSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ShipmentNotificationAggregationType
    {
        PER_SHIPMENT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ShipmentNotificationFormatSpecification
    {
        public NotificationFormatType Type { get; set; }

        public bool TypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ShipmentNotificationRoleType
    {
        BROKER,
        OTHER,
        RECIPIENT,
        SHIPPER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ShipmentRateDetail
    {
        public CurrencyExchangeRate CurrencyExchangeRate { get; set; }

        public ReturnedRateType RateType { get; set; }

        public string RateZone { get; set; }

        [XmlElementAttribute("Surcharges")]
        public Surcharge[] Surcharges { get; set; }

        public Weight TotalBillingWeight { get; set; }

        public Money TotalNetCharge { get; set; }

        public Money TotalSurcharges { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ShipmentReply
    {
        public string HighestSeverity { get; set; }

        [XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ShipmentSpecialServiceType
    {
        BROKER_SELECT_OPTION,
        CALL_BEFORE_DELIVERY,
        COD,
        DANGEROUS_GOODS,
        DO_NOT_BREAK_DOWN_PALLETS,
        DO_NOT_STACK_PALLETS,
        ELECTRONIC_TRADE_DOCUMENTS,
        EVENT_NOTIFICATION,
        EXTREME_LENGTH,
        FEDEX_ONE_RATE,
        FOOD,
        FREIGHT_GUARANTEE,
        FUTURE_DAY_SHIPMENT,
        HOLD_AT_LOCATION,
        HOME_DELIVERY_PREMIUM,
        INSIDE_DELIVERY,
        INSIDE_PICKUP,
        INTERNATIONAL_CONTROLLED_EXPORT_SERVICE,
        INTERNATIONAL_TRAFFIC_IN_ARMS_REGULATIONS,
        LIFTGATE_DELIVERY,
        LIFTGATE_PICKUP,
        LIMITED_ACCESS_DELIVERY,
        LIMITED_ACCESS_PICKUP,
        PHARMACY_DELIVERY,
        POISON,
        PROTECTION_FROM_FREEZING,
        RETURNS_CLEARANCE,
        RETURN_SHIPMENT,
        SATURDAY_DELIVERY,
        SATURDAY_PICKUP,
        THIRD_PARTY_CONSIGNEE,
        TOP_LOAD,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ShipmentSpecialServicesRequested
    {
        public CodDetail CodDetail { get; set; }

        public EtdDetail EtdDetail { get; set; }

        public ShipmentEventNotificationDetail EventNotificationDetail { get; set; }

        public FreightGuaranteeDetail FreightGuaranteeDetail { get; set; }

        public HoldAtLocationDetail HoldAtLocationDetail { get; set; }

        public HomeDeliveryPremiumDetail HomeDeliveryPremiumDetail { get; set; }

        public InternationalControlledExportDetail InternationalControlledExportDetail { get; set; }

        public InternationalTrafficInArmsRegulationsDetail InternationalTrafficInArmsRegulationsDetail { get; set; }

        public PendingShipmentDetail PendingShipmentDetail { get; set; }

        public ReturnShipmentDetail ReturnShipmentDetail { get; set; }

        [XmlElementAttribute("SpecialServiceTypes")]
        public string[] SpecialServiceTypes { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ShippingDocumentDispositionType
    {
        RETURNED,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ShippingDocumentEMailGroupingType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ShippingDocumentFormat
    {
        [XmlElementAttribute("Dispositions")]
        public ShippingDocumentDispositionDetail[] Dispositions { get; set; }

        public ShippingDocumentImageType ImageType { get; set; }

        public bool ImageTypeSpecified { get; set; }

        public ShippingDocumentStockType StockType { get; set; }

        public bool StockTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ShippingDocumentGroupingType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ShippingDocumentImageType
    {
        PDF,
        PNG,
        TEXT,
        ZPLII,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ShippingDocumentNamingType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ShippingDocumentPrintDetail
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ShippingDocumentSpecification
    {
        public CertificateOfOriginDetail CertificateOfOrigin { get; set; }

        public CommercialInvoiceDetail CommercialInvoiceDetail { get; set; }

        public DangerousGoodsShippersDeclarationDetail DangerousGoodsShippersDeclarationDetail { get; set; }

        public FreightAddressLabelDetail FreightAddressLabelDetail { get; set; }

        public FreightBillOfLadingDetail FreightBillOfLadingDetail { get; set; }

        public NaftaCertificateOfOriginDetail NaftaCertificateOfOriginDetail { get; set; }

        public Op900Detail Op900Detail { get; set; }

        [XmlElementAttribute("ShippingDocumentTypes")]
        public RequestedShippingDocumentType[] ShippingDocumentTypes { get; set; }

        public UsmcaCertificationOfOriginDetail UsmcaCertificationOfOriginDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ShippingDocumentStockType
    {
        OP_900_LG_B,
        PAPER_LETTER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ShippingDocumentStorageDetailType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class SignatureOptionDetail
    {
        public SignatureOptionType OptionType { get; set; }

        public string SignatureReleaseNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum SignatureOptionType
    {
        ADULT,
        DIRECT,
        INDIRECT,
        NO_SIGNATURE_REQUIRED,
        SERVICE_DEFAULT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum SmartPostAncillaryEndorsementType
    {
        ADDRESS_CORRECTION,
        CARRIER_LEAVE_IF_NO_RESPONSE,
        CHANGE_SERVICE,
        FORWARDING_SERVICE,
        RETURN_SERVICE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum SmartPostIndiciaType
    {
        MEDIA_MAIL,
        PARCEL_RETURN,
        PARCEL_SELECT,
        PRESORTED_BOUND_PRINTED_MATTER,
        PRESORTED_STANDARD,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum SmartPostShipmentProcessingOptionType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class StringBarcode
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum SurchargeLevelType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum SurchargeType
    {
        COD,
        DANGEROUS_GOODS,
        EXTREME_LENGTH,
        FREIGHT_GUARANTEE,
        FUEL,
        INSIDE_DELIVERY,
        INSIDE_PICKUP,
        INSURED_VALUE,
        LIFTGATE_DELIVERY,
        LIFTGATE_PICKUP,
        LIMITED_ACCESS_DELIVERY,
        LIMITED_ACCESS_PICKUP,
        PROTECTION_FROM_FREEZING,
        RESIDENTIAL_DELIVERY,
        RESIDENTIAL_PICKUP,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum TaxType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum TaxesOrMiscellaneousChargeType
    {
        COMMISSIONS,
        DISCOUNTS,
        HANDLING_FEES,
        OTHER,
        ROYALTIES_AND_LICENSE_FEES,
        TAXES,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum TinType
    {
        PERSONAL_STATE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class TrackingId
    {
        public TrackingIdType TrackingIdType { get; set; }

        public bool TrackingIdTypeSpecified { get; set; }

        public string TrackingNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum TrackingIdType
    {
        EXPRESS,
        FEDEX,
        FREIGHT,
        GROUND,
        USPS,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum TransitTimeType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum UploadDocumentIdProducer
    {
        CUSTOMER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum UploadDocumentProducerType
    {
        CUSTOMER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class UploadDocumentReferenceDetail
    {
        public string DocumentId { get; set; }

        public UploadDocumentIdProducer DocumentIdProducer { get; set; }

        public bool DocumentIdProducerSpecified { get; set; }

        public UploadDocumentProducerType DocumentProducer { get; set; }

        public bool DocumentProducerSpecified { get; set; }

        public UploadDocumentType DocumentType { get; set; }

        public bool DocumentTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum UploadDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        NAFTA_CERTIFICATE_OF_ORIGIN,
        PRO_FORMA_INVOICE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class UsmcaCertificationOfOriginDetail
    {
        [XmlElementAttribute("CustomerImageUsages")]
        public CustomerImageUsage[] CustomerImageUsages { get; set; }

        public ShippingDocumentFormat Format { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum UsmcaOriginCriterionCode
    {
        A,
        B,
        C,
        D,
        E,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum Utility
    {
        Fz,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class VariableHandlingChargeDetail
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum WeightUnits
    {
        KG,
        LB,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialShipAlertDeliveryNotification
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialShipAlertExceptionNotification
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialShipAlertForOtherDeliveryNotification
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialShipAlertForOtherShipmentAndDeliveryNotification
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialShipAlertForOtherShipmentNotification
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialShipAlertForShipperDeliveryNotification
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialShipAlertForShipperExceptionNotification
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialShipAlertForShipperShipmentAndDeliveryNotification
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialShipAlertForShipperShipmentNotification
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialShipAlertShipmentAndDeliveryNotification
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialShipAlertShipmentNotification
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialTenderedNotificationBroker
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialTenderedNotificationOther
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialTenderedNotificationRecipient
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum accessorialTenderedNotificationSender
    {
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class address
    {
        public Address Address { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string AddressLine3 { get; set; }

        public string City { get; set; }

        public string CompanyName { get; set; }

        public string ContactName { get; set; }

        public string CountryName { get; set; }

        public string EmailAddress { get; set; }

        public string FaxNumber { get; set; }

        public string PhoneNumber { get; set; }

        public string PostalCode { get; set; }

        public string ReferenceNumber { get; set; }

        public string State { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum addressCodRecipient
    {
        AddressLine1,
        AddressLine2,
        AddressLine3,
        City,
        CompanyName,
        ContactName,
        CountryName,
        CustomerName,
        EmailAddress,
        FaxNumber,
        PhoneNumber,
        PostalCode,
        State,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum codAddFreightChargesAccessorial
    {
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum codAddFreightService
    {
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum codAddressInfo
    {
        AddressLine1,
        AddressLine2,
        AddressLine3,
        City,
        CompanyName,
        ContactName,
        CountryName,
        CustomerName,
        EmailAddress,
        FaxNumber,
        PhoneNumber,
        PostalCode,
        State,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum codService
    {
        aA,
        aC,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum country
    {
        IsoAlpha2,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum dimUnit
    {
        Contains,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum dryIceUnits
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum emailReturnLabelAccessorial
    {
        aG,
        aI,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum hdpAppointmentAccesorial
    {
        aI,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum hdpDateCertainAccesorial
    {
        aG,
        aI,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum hdpEveningAccesorial
    {
        aI,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum insurance
    {
        aA,
        aC,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class origin
    {
        public ContactAndAddress PrintedLabelOrigin { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum reasonAccessorial
    {
        aG,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum requestedShipment
    {
        PackagingType,
        ServiceType,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum returnsClearance
    {
        aG,
        aI,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum service
    {
        aC,
        aG,
        aI,
        aM,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum totalShipmentWeight
    {
        aC,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum validServices
    {
        cxq,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum weightUnit
    {
        Contains,
    }
}
