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
    public class AssociatedFreightLineItemDetail
    {
        public string Id { get; set; }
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
        public ShippingDocument Label { get; set; }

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
        [XmlElementAttribute("CompletedPackageDetails")]
        public CompletedPackageDetail[] CompletedPackageDetails { get; set; }

        public TrackingId MasterTrackingId { get; set; }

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
    public class DangerousGoodsDetail
    {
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
    public class DeleteShipmentRequest
    {
        public ClientDetail ClientDetail { get; set; }

        public DeletionControlType DeletionControl { get; set; }

        public TrackingId TrackingId { get; set; }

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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum EnterpriseDocumentType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ExpressFreightDetail
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum FedExLocationType
    {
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum HazardousCommodityOptionType
    {
        HAZARDOUS_MATERIALS,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ImageId
    {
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum LabelFormatType
    {
        COMMON2D,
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
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum LabelStockType
    {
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PackagingType
    {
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum PurposeOfShipmentType
    {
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

        public string Length { get; set; }

        public PhysicalPackagingType PhysicalPackaging { get; set; }

        public bool PhysicalPackagingSpecified { get; set; }

        public string SequenceNumber { get; set; }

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
        OP_900,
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ReturnedRateType
    {
        PAYOR_ACCOUNT_SHIPMENT,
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
        FEDEX_FREIGHT_STRAIGHT_BILL_OF_LADING,
        OP_900,
        USMCA_CERTIFICATION_OF_ORIGIN,
        VICS_BILL_OF_LADING,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum ServiceType
    {
        FEDEX_FREIGHT_ECONOMY,
        FEDEX_FREIGHT_PRIORITY,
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
        RECIPIENT,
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
        FOOD,
        FREIGHT_GUARANTEE,
        FUTURE_DAY_SHIPMENT,
        INSIDE_DELIVERY,
        INSIDE_PICKUP,
        INTERNATIONAL_CONTROLLED_EXPORT_SERVICE,
        LIFTGATE_DELIVERY,
        LIFTGATE_PICKUP,
        LIMITED_ACCESS_DELIVERY,
        LIMITED_ACCESS_PICKUP,
        POISON,
        PROTECTION_FROM_FREEZING,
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

        public ShipmentEventNotificationDetail EventNotificationDetail { get; set; }

        public FreightGuaranteeDetail FreightGuaranteeDetail { get; set; }

        public InternationalControlledExportDetail InternationalControlledExportDetail { get; set; }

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

        public FreightBillOfLadingDetail FreightBillOfLadingDetail { get; set; }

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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum SmartPostAncillaryEndorsementType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum SmartPostIndiciaType
    {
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
        FEDEX,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public enum TransitTimeType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class UploadDocumentReferenceDetail
    {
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
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class address
    {
        public Address Address { get; set; }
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
    public enum requestedShipment
    {
        PackagingType,
        ServiceType,
    }
}
