using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip
{
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum AddPackagesToOpenShipmentActionType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class AddPackagesToOpenShipmentReply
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class AddPackagesToOpenShipmentRequest
    {
        [XmlElementAttribute("Actions")]
        public AddPackagesToOpenShipmentActionType[] Actions { get; set; }

        public ClientDetail ClientDetail { get; set; }

        public string Index { get; set; }

        [XmlElementAttribute("RequestedPackageLineItems")]
        public RequestedPackageLineItem[] RequestedPackageLineItems { get; set; }

        public TransactionDetail TransactionDetail { get; set; }

        public VersionId Version { get; set; }

        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class AlcoholDetail
    {
        public AlcoholRecipientType RecipientType { get; set; }

        public bool RecipientTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum AlcoholRecipientType
    {
        CONSUMER,
        LICENSEE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class AssociatedShipmentDetail
    {
        public ShippingDocument Label { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum AsynchronousProcessingOptionType
    {
        SYNCHRONOUS_ONLY,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum AsynchronousProcessingResultType
    {
        ASYNCHRONOUSLY_PROCESSED,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum B13AFilingOptionType
    {
        NOT_REQUIRED,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum BatteryMaterialType
    {
        LITHIUM_ION,
        LITHIUM_METAL,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum BatteryPackingType
    {
        CONTAINED_IN_EQUIPMENT,
        PACKED_WITH_EQUIPMENT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum BatteryRegulatorySubType
    {
        IATA_SECTION_II,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class BrokerDetail
    {
        public Party Broker { get; set; }

        public BrokerType Type { get; set; }

        public bool TypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum BrokerType
    {
        IMPORT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class CertificateOfOriginDetail
    {
        [XmlElementAttribute("CustomerImageUsages")]
        public CustomerImageUsage[] CustomerImageUsages { get; set; }

        public ShippingDocumentFormat DocumentFormat { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum ChargeBasisLevelType
    {
        CURRENT_PACKAGE,
        SUM_OF_PACKAGES,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum ClearanceBrokerageType
    {
        BROKER_INCLUSIVE,
        BROKER_INCLUSIVE_NON_RESIDENT_IMPORTER,
        BROKER_SELECT,
        BROKER_SELECT_NON_RESIDENT_IMPORTER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ClientDetail
    {
        public string AccountNumber { get; set; }

        public string MeterNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum CodAddTransportationChargeBasisType
    {
        COD_SURCHARGE,
        NET_CHARGE,
        NET_FREIGHT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum CodCollectionType
    {
        ANY,
        CASH,
        GUARANTEED_FUNDS,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class CodDetail
    {
        public CodAddTransportationChargesDetail AddTransportationChargesDetail { get; set; }

        public Money CodCollectionAmount { get; set; }

        public Party CodRecipient { get; set; }

        public CodCollectionType CollectionType { get; set; }

        public bool CollectionTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class CodReturnPackageDetail
    {
        public ShippingDocument Label { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class CommercialInvoice
    {
        [XmlElementAttribute("Comments")]
        public string[] Comments { get; set; }

        public string DeclarationStatement { get; set; }

        public Money FreightCharge { get; set; }

        public Money TaxesOrMiscellaneousCharge { get; set; }

        public TaxesOrMiscellaneousChargeType TaxesOrMiscellaneousChargeType { get; set; }

        public bool TaxesOrMiscellaneousChargeTypeSpecified { get; set; }

        public string TermsOfSale { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Commodity
    {
        public string CountryOfManufacture { get; set; }

        public Money CustomsValue { get; set; }

        public string Description { get; set; }

        public string HarmonizedCode { get; set; }

        public string NumberOfPieces { get; set; }

        public string PartNumber { get; set; }

        public decimal Quantity { get; set; }

        public bool QuantitySpecified { get; set; }

        public string QuantityUnits { get; set; }

        public Money UnitPrice { get; set; }

        public UsmcaCommodityDetail UsmcaDetail { get; set; }

        public Weight Weight { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class CompletedPackageDetail
    {
        public CodReturnPackageDetail CodReturnDetail { get; set; }

        public ShippingDocument Label { get; set; }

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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class CompletedShipmentDetail
    {
        [XmlElementAttribute("AssociatedShipments")]
        public AssociatedShipmentDetail[] AssociatedShipments { get; set; }

        [XmlElementAttribute("CompletedPackageDetails")]
        public CompletedPackageDetail[] CompletedPackageDetails { get; set; }

        public ShipmentOperationalDetail OperationalDetail { get; set; }

        [XmlElementAttribute("ShipmentDocuments")]
        public ShippingDocument[] ShipmentDocuments { get; set; }

        public ShipmentRating ShipmentRating { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ConfirmOpenShipmentReply
    {
        [XmlElementAttribute("AsynchronousProcessingResults")]
        public AsynchronousProcessingResultType[] AsynchronousProcessingResults { get; set; }

        public CompletedShipmentDetail CompletedShipmentDetail { get; set; }

        public NotificationSeverityType HighestSeverity { get; set; }

        public string JobId { get; set; }

        [XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ConfirmOpenShipmentRequest
    {
        [XmlElementAttribute("AsynchronousProcessingOptions")]
        public AsynchronousProcessingOptionType[] AsynchronousProcessingOptions { get; set; }

        public ClientDetail ClientDetail { get; set; }

        public EdtRequestType EdtRequestType { get; set; }

        public bool EdtRequestTypeSpecified { get; set; }

        public string Index { get; set; }

        public LabelSpecification LabelSpecification { get; set; }

        [XmlElementAttribute("RateRequestTypes")]
        public RateRequestType[] RateRequestTypes { get; set; }

        public ShippingDocumentSpecification ShippingDocumentSpecification { get; set; }

        public TransactionDetail TransactionDetail { get; set; }

        public VersionId Version { get; set; }

        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Contact
    {
        public string CompanyName { get; set; }

        public string EMailAddress { get; set; }

        public string FaxNumber { get; set; }

        public string PersonName { get; set; }

        public string PhoneNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ContactAndAddress
    {
        public Fdx.Fws.V21.Proxy.OpenShip.Address Address { get; set; }

        public Fdx.Fws.V21.Proxy.OpenShip.Contact Contact { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum CreateOpenShipmentActionType
    {
        CREATE_PACKAGE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class CreateOpenShipmentReply
    {
        public CompletedShipmentDetail CompletedShipmentDetail { get; set; }

        public string HighestSeverity { get; set; }

        public string Index { get; set; }

        [XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class CreateOpenShipmentRequest
    {
        [XmlElementAttribute("Actions")]
        public CreateOpenShipmentActionType[] Actions { get; set; }

        [XmlElementAttribute("AsynchronousProcessingOptions")]
        public AsynchronousProcessingOptionType[] AsynchronousProcessingOptions { get; set; }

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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class CustomerImageUsage
    {
        public ImageId Id { get; set; }

        public bool IdSpecified { get; set; }

        public CustomerImageUsageType Type { get; set; }

        public bool TypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum CustomerImageUsageType
    {
        LETTER_HEAD,
        SIGNATURE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class CustomerReference
    {
        public CustomerReferenceType CustomerReferenceType { get; set; }

        public bool CustomerReferenceTypeSpecified { get; set; }

        public string Value { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum CustomerReferenceType
    {
        CUSTOMER_REFERENCE,
        DEPARTMENT_NUMBER,
        INVOICE_NUMBER,
        P_O_NUMBER,
        SHIPMENT_INTEGRITY,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class CustomsOptionDetail
    {
        public string Description { get; set; }

        public CustomsOptionType Type { get; set; }

        public bool TypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum CustomsOptionType
    {
        COURTESY_RETURN_LABEL,
        EXHIBITION_TRADE_SHOW,
        FAULTY_ITEM,
        FOLLOWING_REPAIR,
        FOR_REPAIR,
        ITEM_FOR_LOAN,
        OTHER,
        REJECTED,
        REPLACEMENT,
        TRIAL,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum DangerousGoodsAccessibilityType
    {
        ACCESSIBLE,
        INACCESSIBLE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum DangerousGoodsPackingOptionType
    {
        OVERPACK,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class DangerousGoodsShippersDeclarationDetail
    {
        public ShippingDocumentFormat Format { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class DestinationControlDetail
    {
        public string DestinationCountries { get; set; }

        [XmlElementAttribute("StatementTypes")]
        public DestinationControlStatementType[] StatementTypes { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum DestinationControlStatementType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Dimensions
    {
        public string Height { get; set; }

        public string Length { get; set; }

        public LinearUnits Units { get; set; }

        public bool UnitsSpecified { get; set; }

        public string Width { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum DropoffType
    {
        BUSINESS_SERVICE_CENTER,
        DROP_BOX,
        REGULAR_PICKUP,
        REQUEST_COURIER,
        STATION,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum ELD_Country
    {
        Find,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class EMailDetail
    {
        public string EmailAddress { get; set; }

        public string Name { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class EMailLabelDetail
    {
        [XmlElementAttribute("Recipients")]
        public EMailRecipient[] Recipients { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class EMailRecipient
    {
        public string EmailAddress { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum EdtRequestType
    {
        ALL,
        NONE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ExportDetail
    {
        public B13AFilingOptionType B13AFilingOption { get; set; }

        public bool B13AFilingOptionSpecified { get; set; }

        public DestinationControlDetail DestinationControlDetail { get; set; }

        public string ExportComplianceStatement { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class GetConfirmOpenShipmentResultsReply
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class GetConfirmOpenShipmentResultsRequest
    {
        public ClientDetail ClientDetail { get; set; }

        public string JobId { get; set; }

        public TransactionDetail TransactionDetail { get; set; }

        public VersionId Version { get; set; }

        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum HazardousCommodityDescriptionProcessingOptionType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class HazardousCommodityPackagingDetail
    {
        public string Count { get; set; }

        public string Units { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class HazardousCommodityPackingDetail
    {
        public bool CargoAircraftOnly { get; set; }

        public bool CargoAircraftOnlySpecified { get; set; }

        public string PackingInstructions { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum HazardousCommodityQuantityType
    {
        NET,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum HazardousCommodityRegulationType
    {
        ADR,
        DOT,
        IATA,
        ORMD,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum HazardousContainerPackingType
    {
        ALL_PACKED_IN_ONE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class HomeDeliveryPremiumDetail
    {
        public System.DateTime Date { get; set; }

        public bool DateSpecified { get; set; }

        public HomeDeliveryPremiumType HomeDeliveryPremiumType { get; set; }

        public bool HomeDeliveryPremiumTypeSpecified { get; set; }

        public string PhoneNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum HomeDeliveryPremiumType
    {
        APPOINTMENT,
        DATE_CERTAIN,
        EVENING,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum ImageId
    {
        IMAGE_1,
        IMAGE_2,
        IMAGE_4,
        IMAGE_5,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class InternationalControlledExportDetail
    {
        public string EntryNumber { get; set; }

        public string ForeignTradeZoneCode { get; set; }

        public System.DateTime LicenseOrPermitExpirationDate { get; set; }

        public bool LicenseOrPermitExpirationDateSpecified { get; set; }

        public string LicenseOrPermitNumber { get; set; }

        public InternationalControlledExportType Type { get; set; }

        public bool TypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum InternationalControlledExportType
    {
        DEA_236,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum InternationalDocumentContentType
    {
        DOCUMENTS_ONLY,
        NON_DOCUMENTS,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class InternationalTrafficInArmsRegulationsDetail
    {
        public string LicenseOrExemptionNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum LabelFormatType
    {
        COMMON2D,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class LabelSpecification
    {
        public ShippingDocumentImageType ImageType { get; set; }

        public bool ImageTypeSpecified { get; set; }

        public LabelFormatType LabelFormatType { get; set; }

        public bool LabelFormatTypeSpecified { get; set; }

        public LabelStockType LabelStockType { get; set; }

        public bool LabelStockTypeSpecified { get; set; }

        public ContactAndAddress PrintedLabelOrigin { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum LabelStockType
    {
        STOCK_4X6,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum LinearUnits
    {
        CM,
        IN,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Localization
    {
        public string LanguageCode { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Money
    {
        public decimal Amount { get; set; }

        public bool AmountSpecified { get; set; }

        public string Currency { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Notification
    {
        public string Code { get; set; }

        public string Message { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class NotificationDetail
    {
        public EMailDetail EmailDetail { get; set; }

        public Localization Localization { get; set; }

        public NotificationType NotificationType { get; set; }

        public bool NotificationTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum NotificationEventType
    {
        ON_DELIVERY,
        ON_EXCEPTION,
        ON_SHIPMENT,
        ON_TENDER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum NotificationFormatType
    {
        HTML,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum NotificationType
    {
        EMAIL,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Op900Detail
    {
        public ShippingDocumentFormat Format { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class PackageRating
    {
        [XmlElementAttribute("PackageRateDetails")]
        public PackageRateDetail[] PackageRateDetails { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Party
    {
        public string AccountNumber { get; set; }

        public Fdx.Fws.V21.Proxy.OpenShip.Address Address { get; set; }

        public Fdx.Fws.V21.Proxy.OpenShip.Contact Contact { get; set; }

        [XmlElementAttribute("Tins")]
        public TaxpayerIdentification[] Tins { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Payment
    {
        public PaymentType PaymentType { get; set; }

        public bool PaymentTypeSpecified { get; set; }

        public Payor Payor { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Payor
    {
        public Party ResponsibleParty { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class PendingShipmentDetail
    {
        public EMailLabelDetail EmailLabelDetail { get; set; }

        public System.DateTime ExpirationDate { get; set; }

        public bool ExpirationDateSpecified { get; set; }

        public PendingShipmentType Type { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum PendingShipmentType
    {
        EMAIL,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum PhysicalFormType
    {
        GAS,
        LIQUID,
        SOLID,
        SPECIAL,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class PriorityAlertDetail
    {
        [XmlElementAttribute("Content")]
        public string[] Content { get; set; }

        [XmlElementAttribute("EnhancementTypes")]
        public PriorityAlertEnhancementType[] EnhancementTypes { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum PriorityAlertEnhancementType
    {
        PRIORITY_ALERT_PLUS,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum RateRequestType
    {
        LIST,
        PREFERRED,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum RateTypeBasisType
    {
        ACCOUNT,
        LIST,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class RecipientCustomsId
    {
        public RecipientCustomsIdType Type { get; set; }

        public bool TypeSpecified { get; set; }

        public string Value { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum RecipientCustomsIdType
    {
        PASSPORT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum RegulatoryControlType
    {
        USMCA,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class RequestedPackageLineItem
    {
        [XmlElementAttribute("CustomerReferences")]
        public CustomerReference[] CustomerReferences { get; set; }

        public Dimensions Dimensions { get; set; }

        public Money InsuredValue { get; set; }

        public string ItemDescription { get; set; }

        public PhysicalPackagingType PhysicalPackaging { get; set; }

        public bool PhysicalPackagingSpecified { get; set; }

        public string SequenceNumber { get; set; }

        public PackageSpecialServicesRequested SpecialServicesRequested { get; set; }

        public Weight Weight { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class RequestedShipment
    {
        public CustomsClearanceDetail CustomsClearanceDetail { get; set; }

        public DropoffType DropoffType { get; set; }

        public bool DropoffTypeSpecified { get; set; }

        public EdtRequestType EdtRequestType { get; set; }

        public bool EdtRequestTypeSpecified { get; set; }

        public LabelSpecification LabelSpecification { get; set; }

        public ShipmentManifestDetail ManifestDetail { get; set; }

        public string PackageCount { get; set; }

        public string PackagingType { get; set; }

        public string PreferredCurrency { get; set; }

        [XmlElementAttribute("RateRequestTypes")]
        public RateRequestType[] RateRequestTypes { get; set; }

        public Party Recipient { get; set; }

        [XmlElementAttribute("RequestedPackageLineItems")]
        public RequestedPackageLineItem[] RequestedPackageLineItems { get; set; }

        public string ServiceType { get; set; }

        public System.DateTime ShipTimestamp { get; set; }

        public bool ShipTimestampSpecified { get; set; }

        public Party Shipper { get; set; }

        public Payment ShippingChargesPayment { get; set; }

        public ShippingDocumentSpecification ShippingDocumentSpecification { get; set; }

        public ShipmentSpecialServicesRequested SpecialServicesRequested { get; set; }

        public Money TotalInsuredValue { get; set; }

        public Weight TotalWeight { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum RequestedShippingDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        DANGEROUS_GOODS_SHIPPERS_DECLARATION,
        LABEL,
        OP_900,
        PRO_FORMA_INVOICE,
        USMCA_CERTIFICATION_OF_ORIGIN,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ReturnAssociationDetail
    {
        public System.DateTime ShipDate { get; set; }

        public bool ShipDateSpecified { get; set; }

        public string TrackingNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum ReturnEMailAllowedSpecialServiceType
    {
        SATURDAY_DELIVERY,
        SATURDAY_PICKUP,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ReturnShipmentDetail
    {
        public ReturnAssociationDetail ReturnAssociation { get; set; }

        public ReturnEMailDetail ReturnEMailDetail { get; set; }

        public ReturnType ReturnType { get; set; }

        public bool ReturnTypeSpecified { get; set; }

        public Rma Rma { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum ReturnType
    {
        PENDING,
        PRINT_RETURN_LABEL,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum ReturnedRateType
    {
        PAYOR_ACCOUNT_PACKAGE,
        PAYOR_ACCOUNT_SHIPMENT,
        PAYOR_LIST_PACKAGE,
        PAYOR_LIST_SHIPMENT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum ReturnedShippingDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        DANGEROUS_GOODS_SHIPPERS_DECLARATION,
        OP_900,
        PRO_FORMA_INVOICE,
        USMCA_CERTIFICATION_OF_ORIGIN,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Rma
    {
        public string Reason { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ShipmentManifestDetail
    {
        public CustomerReferenceType ManifestReferenceType { get; set; }

        public bool ManifestReferenceTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum ShipmentNotificationAggregationType
    {
        PER_SHIPMENT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ShipmentNotificationFormatSpecification
    {
        public NotificationFormatType Type { get; set; }

        public bool TypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ShipmentOperationalDetail
    {
        public System.DateTime DeliveryDate { get; set; }

        public bool DeliveryDateSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ShipmentRateDetail
    {
        public ReturnedRateType RateType { get; set; }

        public Weight TotalBillingWeight { get; set; }

        public Money TotalNetChargeWithDutiesAndTaxes { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ShipmentRating
    {
        [XmlElementAttribute("ShipmentRateDetails")]
        public ShipmentRateDetail[] ShipmentRateDetails { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum ShipmentSpecialServiceType
    {
        BROKER_SELECT_OPTION,
        COD,
        ELECTRONIC_TRADE_DOCUMENTS,
        EVENT_NOTIFICATION,
        FEDEX_ONE_RATE,
        FOOD,
        FUTURE_DAY_SHIPMENT,
        HOLD_AT_LOCATION,
        HOME_DELIVERY_PREMIUM,
        INSIDE_DELIVERY,
        INSIDE_PICKUP,
        INTERNATIONAL_CONTROLLED_EXPORT_SERVICE,
        INTERNATIONAL_TRAFFIC_IN_ARMS_REGULATIONS,
        PHARMACY_DELIVERY,
        RETURNS_CLEARANCE,
        RETURN_SHIPMENT,
        SATURDAY_DELIVERY,
        SATURDAY_PICKUP,
        THIRD_PARTY_CONSIGNEE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ShipmentSpecialServicesRequested
    {
        public CodDetail CodDetail { get; set; }

        public EtdDetail EtdDetail { get; set; }

        public ShipmentEventNotificationDetail EventNotificationDetail { get; set; }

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
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ShippingDocument
    {
        public ShippingDocumentImageType ImageType { get; set; }

        [XmlElementAttribute("Parts")]
        public ShippingDocumentPart[] Parts { get; set; }

        public ReturnedShippingDocumentType Type { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ShippingDocumentFormat
    {
        public ShippingDocumentImageType ImageType { get; set; }

        public bool ImageTypeSpecified { get; set; }

        public ShippingDocumentStockType StockType { get; set; }

        public bool StockTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum ShippingDocumentImageType
    {
        PDF,
        ZPLII,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ShippingDocumentPart
    {
        public string DocumentPartSequenceNumber { get; set; }

        [XmlElementAttribute("Image")]
        public byte[] Image { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class ShippingDocumentSpecification
    {
        public CertificateOfOriginDetail CertificateOfOrigin { get; set; }

        public CommercialInvoiceDetail CommercialInvoiceDetail { get; set; }

        public DangerousGoodsShippersDeclarationDetail DangerousGoodsShippersDeclarationDetail { get; set; }

        public Op900Detail Op900Detail { get; set; }

        [XmlElementAttribute("ShippingDocumentTypes")]
        public RequestedShippingDocumentType[] ShippingDocumentTypes { get; set; }

        public UsmcaCertificationOfOriginDetail UsmcaCertificationOfOriginDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum ShippingDocumentStockType
    {
        OP_900_LL_B,
        PAPER_LETTER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class SignatureOptionDetail
    {
        public SignatureOptionType OptionType { get; set; }

        public string SignatureReleaseNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class TaxpayerIdentification
    {
        public string Number { get; set; }

        public TinType TinType { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum TinType
    {
        PERSONAL_STATE,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class TrackingId
    {
        public TrackingIdType TrackingIdType { get; set; }

        public string TrackingNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum TrackingIdType
    {
        FEDEX,
        USPS,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }

        public Localization Localization { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum UploadDocumentIdProducer
    {
        CUSTOMER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum UploadDocumentProducerType
    {
        CUSTOMER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum UploadDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        PRO_FORMA_INVOICE,
        USMCA_CERTIFICATION_OF_ORIGIN,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class UsmcaCertificationOfOriginDetail
    {
        public string BlanketPeriod { get; set; }

        public UsmcaCertifierSpecificationType CertifierSpecification { get; set; }

        public bool CertifierSpecificationSpecified { get; set; }

        [XmlElementAttribute("CustomerImageUsages")]
        public CustomerImageUsage[] CustomerImageUsages { get; set; }

        public ShippingDocumentFormat Format { get; set; }

        public UsmcaImporterSpecificationType ImporterSpecification { get; set; }

        public bool ImporterSpecificationSpecified { get; set; }

        public string Producer { get; set; }

        public UsmcaProducerSpecificationType ProducerSpecification { get; set; }

        public bool ProducerSpecificationSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum UsmcaCertifierSpecificationType
    {
        EXPORTER,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class UsmcaCommodityDetail
    {
        public UsmcaOriginCriterionCode OriginCriterion { get; set; }

        public bool OriginCriterionSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum UsmcaImporterSpecificationType
    {
        VARIOUS,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum UsmcaProducerSpecificationType
    {
        AVAILABLE_UPON_REQUEST,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class VersionId
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class WebAuthenticationCredential
    {
        public string Key { get; set; }

        public string Password { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class WebAuthenticationDetail
    {
        public WebAuthenticationCredential ParentCredential { get; set; }

        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Weight
    {
        public WeightUnits Units { get; set; }

        public bool UnitsSpecified { get; set; }

        public decimal Value { get; set; }

        public bool ValueSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum WeightUnits
    {
        KG,
        LB,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class docSpec
    {
        public CertificateOfOriginDetail CertificateOfOrigin { get; set; }

        public CommercialInvoiceDetail CommercialInvoiceDetail { get; set; }

        public UsmcaCertificationOfOriginDetail UsmcaCertificationOfOriginDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum exceptedPackagingIsReportableQuantity
    {
        GetValueOrDefault,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum hazardousCommodityRegulationType
    {
        Value,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum negotiatedRate
    {
        BillingWeight,
        DimWeight,
        NetCharge,
        TotalBillingWeight,
        TotalNetChargeWithDutiesAndTaxes,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum publishedRate
    {
        BillingWeight,
        DimWeight,
        NetCharge,
        TotalBillingWeight,
        TotalNetChargeWithDutiesAndTaxes,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public enum reportableQuantity
    {
        HasValue,
        Value,
    }
}
