using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum BarcodeSymbologyType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum CarrierCodeType
    {
        FDXE,
        FDXG,
        FXFR,
        FXSP,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum ChargeBasisLevelType
    {
        CURRENT_PACKAGE,
        SUM_OF_PACKAGES,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class ClientDetail
    {
        public string AccountNumber { get; set; }

        public string MeterNumber { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class ContactAndAddress
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class ContentRecord
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum CustomDeliveryWindowType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum CustomLabelCoordinateUnits
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum CustomerImageUsageType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum CustomerReferenceType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum DocTabContentType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum DocTabZoneJustificationType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum DocumentFormatOptionType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum DropoffType
    {
        REGULAR_PICKUP,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum EMailNotificationRecipientType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum EtdAttributeType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum FreightCollectTermsType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum FreightGuaranteeType
    {
        GUARANTEED_DATE,
        GUARANTEED_MORNING,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class FreightShipmentLineItem
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum FreightShipmentRoleType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class FreightSpecialServicePayment
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum HazardousCommodityLabelTextOptionType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum HazardousCommodityQuantityType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum HomeDeliveryPremiumType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum ImageId
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum InternationalControlledExportType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class LiabilityCoverageDetail
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum LinearUnits
    {
        CM,
        IN,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class Localization
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class Money
    {
        public decimal Amount { get; set; }

        public bool AmountSpecified { get; set; }

        public string Currency { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum NetExplosiveClassificationType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class Notification
    {
        public string Code { get; set; }

        public string Message { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum NotificationFormatType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum NotificationSeverityType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum PackageSpecialServiceType
    {
        COD,
        DRY_ICE,
        NON_STANDARD_CONTAINER,
        PRIORITY_ALERT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class PackageSpecialServicesRequested
    {
        public CodDetail CodDetail { get; set; }

        public Weight DryIceWeight { get; set; }

        public PriorityAlertDetail PriorityAlertDetail { get; set; }

        [XmlElementAttribute("SpecialServiceTypes")]
        public string[] SpecialServiceTypes { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum PageQuadrantType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class Party
    {
        public Address Address { get; set; }

        public Contact Contact { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum PendingShipmentProcessingOptionType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum PendingShipmentType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum PhysicalFormType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum PhysicalPackagingType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class PriorityAlertDetail
    {
        [XmlElementAttribute("Content")]
        public string[] Content { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class RadioactivityUnitOfMeasure
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum RateElementBasisType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class RateReply
    {
        public string HighestSeverity { get; set; }

        [XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }

        [XmlElementAttribute("RateReplyDetails")]
        public RateReplyDetail[] RateReplyDetails { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class RateReplyDetail
    {
        public System.DateTime DeliveryTimestamp { get; set; }

        public bool DeliveryTimestampSpecified { get; set; }

        [XmlElementAttribute("RatedShipmentDetails")]
        public RatedShipmentDetail[] RatedShipmentDetails { get; set; }

        public string ServiceType { get; set; }

        public TransitTimeType TransitTime { get; set; }

        public bool TransitTimeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class RateRequest
    {
        public ClientDetail ClientDetail { get; set; }

        public RequestedShipment RequestedShipment { get; set; }

        public bool ReturnTransitAndCommit { get; set; }

        public bool ReturnTransitAndCommitSpecified { get; set; }

        public TransactionDetail TransactionDetail { get; set; }

        public VersionId Version { get; set; }

        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum RateRequestType
    {
        LIST,
        PREFERRED,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum RateTypeBasisType
    {
        ACCOUNT,
        LIST,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class RatedShipmentDetail
    {
        public ShipmentRateDetail ShipmentRateDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum RecommendedDocumentType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum RelativeVerticalPositionType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class RequestedShipment
    {
        public DropoffType DropoffType { get; set; }

        public bool DropoffTypeSpecified { get; set; }

        public ExpressFreightDetail ExpressFreightDetail { get; set; }

        public string PackageCount { get; set; }

        public string PackagingType { get; set; }

        public string PreferredCurrency { get; set; }

        [XmlElementAttribute("RateRequestTypes")]
        public RateRequestType[] RateRequestTypes { get; set; }

        public Party Recipient { get; set; }

        [XmlElementAttribute("RequestedPackageLineItems")]
        public RequestedPackageLineItem[] RequestedPackageLineItems { get; set; }

        public string ServiceType { get; set; }

        public string ShipTimestamp { get; set; }

        public bool ShipTimestampSpecified { get; set; }

        public Party Shipper { get; set; }

        public SmartPostShipmentDetail SmartPostDetail { get; set; }

        public ShipmentSpecialServicesRequested SpecialServicesRequested { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum RequestedShippingDocumentType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum ReturnEMailAllowedSpecialServiceType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum ReturnType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum ReturnedRateType
    {
        PAYOR_ACCOUNT_PACKAGE,
        PAYOR_ACCOUNT_SHIPMENT,
        PAYOR_LIST_PACKAGE,
        PAYOR_LIST_SHIPMENT,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum RotationType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum ShipmentDryIceProcessingOptionType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class ShipmentRateDetail
    {
        public ReturnedRateType RateType { get; set; }

        public string RateZone { get; set; }

        public Weight TotalBillingWeight { get; set; }

        public Money TotalNetCharge { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum ShipmentSpecialServiceType
    {
        COD,
        FEDEX_ONE_RATE,
        SATURDAY_DELIVERY,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class ShipmentSpecialServicesRequested
    {
        public CodDetail CodDetail { get; set; }

        [XmlElementAttribute("SpecialServiceTypes")]
        public string[] SpecialServiceTypes { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class ShipperConveyanceDetail
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum ShippingDocumentDispositionType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum ShippingDocumentEMailGroupingType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum ShippingDocumentGroupingType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum ShippingDocumentImageType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum ShippingDocumentStockType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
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
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class SmartPostShipmentDetail
    {
        public string HubId { get; set; }

        public SmartPostIndiciaType Indicia { get; set; }

        public bool IndiciaSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class VersionId
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class WebAuthenticationCredential
    {
        public string Key { get; set; }

        public string Password { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class WebAuthenticationDetail
    {
        public WebAuthenticationCredential ParentCredential { get; set; }

        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public class Weight
    {
        public WeightUnits Units { get; set; }

        public bool UnitsSpecified { get; set; }

        public decimal Value { get; set; }

        public bool ValueSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum codAddress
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
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/rate/v31")]
    public enum freightCharges
    {
        aM,
    }
}
