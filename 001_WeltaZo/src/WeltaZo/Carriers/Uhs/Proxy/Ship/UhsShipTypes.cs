// Generated web-service proxy types of the UHS (DALSALOR) ship service, written with only the members
// that the carrier code uses.
namespace WeltaZo.Carriers.Uhs.Proxy.Ship
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ADLAddressType
    {
        public string[] AddressLine { get; set; }
        public string City { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
        public string StateProvinceCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class AccountAddressType
    {
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class AlternateDeliveryAddressType
    {
        public ADLAddressType Address { get; set; }
        public string AttentionName { get; set; }
        public string Name { get; set; }
        public string DALSALORAccessPointID { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class BillReceiverAddressType
    {
        public string PostalCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class BillReceiverType
    {
        public string AccountNumber { get; set; }
        public BillReceiverAddressType Address { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class BillShipperType
    {
        public string AccountNumber { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class BillThirdPartyChargeType
    {
        public string AccountNumber { get; set; }
        public AccountAddressType Address { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class BillingUnitOfMeasurementType
    {
        public string Code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class BillingWeightType
    {
        public BillingUnitOfMeasurementType UnitOfMeasurement { get; set; }
        public string Weight { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class CompanyInfoType
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class CurrencyMonetaryType
    {
        public string CurrencyCode { get; set; }
        public string MonetaryValue { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class DALSALORPremierType
    {
        public string Category { get; set; }
        public string SensorID { get; set; }
        public string[] HandlingInstructions { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class DeliveryConfirmationType
    {
        public string DCISType { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class DimensionsType
    {
        public string Height { get; set; }
        public string Width { get; set; }
        public string Length { get; set; }
        public ShipUnitOfMeasurementType UnitOfMeasurement { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class DryIceType
    {
        public DryIceWeightType DryIceWeight { get; set; }
        public string RegulationSet { get; set; }
        public string MedicalUseIndicator { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class DryIceWeightType
    {
        public ShipUnitOfMeasurementType UnitOfMeasurement { get; set; }
        public string Weight { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class EmailDetailsType
    {
        public string[] EMailAddress { get; set; }
        public string Memo { get; set; }
        public string SubjectCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
    public partial class ErrorDetail
    {
        public string Severity { get; set; }
        public WeltaZo.Carriers.Uhs.Proxy.CodeType PrimaryErrorCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class HazMatPackageInformationType
    {
        public string AllPackedInOneIndicator { get; set; }
        public string OuterPackagingType { get; set; }
        public string OverPackedIndicator { get; set; }
        public string QValue { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class HazMatType
    {
        public string AdditionalDescription { get; set; }
        public string aDRItemNumber { get; set; }
        public string aDRPackingGroupLetter { get; set; }
        public string ChemicalRecordIdentifier { get; set; }
        public string ClassDivisionNumber { get; set; }
        public string CommodityRegulatedLevelCode { get; set; }
        public string EmergencyContact { get; set; }
        public string EmergencyPhone { get; set; }
        public string HazardLabelRequired { get; set; }
        public string IDNumber { get; set; }
        public string LocalProperShippingName { get; set; }
        public string LocalTechnicalName { get; set; }
        public string PackagingGroupType { get; set; }
        public string PackagingInstructionCode { get; set; }
        public string PackagingType { get; set; }
        public string PackagingTypeQuantity { get; set; }
        public string ProperShippingName { get; set; }
        public string Quantity { get; set; }
        public string RecordIdentifier1 { get; set; }
        public string RecordIdentifier2 { get; set; }
        public string RecordIdentifier3 { get; set; }
        public ReferenceNumberType[] ReferenceNumber { get; set; }
        public string RegulationSet { get; set; }
        public string ReportableQuantity { get; set; }
        public string SubRiskClass { get; set; }
        public string TechnicalName { get; set; }
        public string TransportationMode { get; set; }
        public string TransportCategory { get; set; }
        public string TunnelRestrictionCode { get; set; }
        public string UOM { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class IndicationType
    {
        public string Code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class LabelImageFormatType
    {
        public string Code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class LabelSpecificationType
    {
        public LabelImageFormatType LabelImageFormat { get; set; }
        public LabelStockSizeType LabelStockSize { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class LabelStockSizeType
    {
        public string Height { get; set; }
        public string Width { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class LabelType
    {
        public string GraphicImage { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class LocaleType
    {
        public string Dialect { get; set; }
        public string Language { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class NegotiatedRateChargesType
    {
        public ShipChargeType TotalCharge { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class NotificationType
    {
        public EmailDetailsType EMail { get; set; }
        public LocaleType Locale { get; set; }
        public string NotificationCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class PSOCODType
    {
        public CurrencyMonetaryType CODAmount { get; set; }
        public string CODFundsCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class PackageDeclaredValueType
    {
        public string CurrencyCode { get; set; }
        public string MonetaryValue { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class PackageResultsType
    {
        public string TrackingNumber { get; set; }
        public LabelType ShippingLabel { get; set; }
        public string SensorID { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class PackageServiceOptionsType
    {
        public HazMatType[] HazMat { get; set; }
        public PackageDeclaredValueType DeclaredValue { get; set; }
        public DeliveryConfirmationType DeliveryConfirmation { get; set; }
        public PSOCODType COD { get; set; }
        public DryIceType DryIce { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class PackageType
    {
        public HazMatPackageInformationType HazMatPackageInformation { get; set; }
        public PackageServiceOptionsType PackageServiceOptions { get; set; }
        public string AdditionalHandlingIndicator { get; set; }
        public ReferenceNumberType[] ReferenceNumber { get; set; }
        public PackageWeightType PackageWeight { get; set; }
        public DimensionsType Dimensions { get; set; }
        public PackagingType Packaging { get; set; }
        public DALSALORPremierType DALSALORPremier { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class PackageWeightType
    {
        public string Weight { get; set; }
        public ShipUnitOfMeasurementType UnitOfMeasurement { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class PackagingType
    {
        public string Code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class PaymentInfoType
    {
        public ShipmentChargeType[] ShipmentCharge { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class RateInfoType
    {
        public string NegotiatedRatesIndicator { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ReferenceNumberType
    {
        public string Value { get; set; }
        public string Code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class RequestType
    {
        public string[] RequestOption { get; set; }
        public TransactionReferenceType TransactionReference { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ResponseType
    {
        public WeltaZo.Carriers.Uhs.Proxy.CodeType ResponseStatus { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ReturnServiceType
    {
        public string Code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ServiceType
    {
        public string Code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipAcceptRequest
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipAcceptResponse
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipAddressType
    {
        public string[] AddressLine { get; set; }
        public string City { get; set; }
        public string StateProvinceCode { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipChargeType
    {
        public string CurrencyCode { get; set; }
        public string MonetaryValue { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipConfirmRequest
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipConfirmResponse
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipFromType
    {
        public ShipAddressType Address { get; set; }
        public string AttentionName { get; set; }
        public string EMailAddress { get; set; }
        public string Name { get; set; }
        public ShipPhoneType Phone { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipPhoneType
    {
        public string Number { get; set; }
        public string Extension { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipToAddressType
    {
        public string[] AddressLine { get; set; }
        public string City { get; set; }
        public string StateProvinceCode { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipToType
    {
        public ShipToAddressType Address { get; set; }
        public string AttentionName { get; set; }
        public string EMailAddress { get; set; }
        public string Name { get; set; }
        public ShipPhoneType Phone { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipUnitOfMeasurementType
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipmentChargeType
    {
        public string Type { get; set; }
        public BillThirdPartyChargeType BillThirdParty { get; set; }
        public BillReceiverType BillReceiver { get; set; }
        public string ConsigneeBilledIndicator { get; set; }
        public BillShipperType BillShipper { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipmentChargesType
    {
        public ShipChargeType TotalCharges { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipmentRequest
    {
        public RequestType Request { get; set; }
        public ShipmentType Shipment { get; set; }
        public LabelSpecificationType LabelSpecification { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipmentResponse
    {
        public ResponseType Response { get; set; }
        public ShipmentResultsType ShipmentResults { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipmentResultsType
    {
        public ShipmentChargesType ShipmentCharges { get; set; }
        public NegotiatedRateChargesType NegotiatedRateCharges { get; set; }
        public BillingWeightType BillingWeight { get; set; }
        public PackageResultsType[] PackageResults { get; set; }
        public string ShipmentIdentificationNumber { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipmentServiceOptionsType
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipmentType
    {
        public PaymentInfoType PaymentInformation { get; set; }
        public ShipmentTypeShipmentServiceOptions ShipmentServiceOptions { get; set; }
        public IndicationType[] ShipmentIndicationType { get; set; }
        public AlternateDeliveryAddressType AlternateDeliveryAddress { get; set; }
        public ReturnServiceType ReturnService { get; set; }
        public PackageType[] Package { get; set; }
        public RateInfoType ShipmentRatingOptions { get; set; }
        public string RatingMethodRequestedIndicator { get; set; }
        public ServiceType Service { get; set; }
        public ShipperType Shipper { get; set; }
        public ShipFromType ShipFrom { get; set; }
        public ShipToType ShipTo { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipmentTypeShipmentServiceOptions
    {
        public string EPRAReleaseCode { get; set; }
        public string DeliverToAddresseeOnlyIndicator { get; set; }
        public string DirectDeliveryOnlyIndicator { get; set; }
        public string UPScarbonneutralIndicator { get; set; }
        public NotificationType[] Notification { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class ShipperType
    {
        public ShipAddressType Address { get; set; }
        public string Name { get; set; }
        public string ShipperNumber { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0")]
    public partial class TransactionReferenceType
    {
        public string TransactionIdentifier { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class ShipmentRequest1
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/DALSALORSecurity/v1.0")]
        public DALSALORSecurity DALSALORSecurity;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0", Order = 0)]
        public ShipmentRequest ShipmentRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class ShipmentResponse1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0", Order = 0)]
        public ShipmentResponse ShipmentResponse;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class ShipConfirmRequest1
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/DALSALORSecurity/v1.0")]
        public DALSALORSecurity DALSALORSecurity;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0", Order = 0)]
        public ShipConfirmRequest ShipConfirmRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class ShipConfirmResponse1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0", Order = 0)]
        public ShipConfirmResponse ShipConfirmResponse;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class ShipAcceptRequest1
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/DALSALORSecurity/v1.0")]
        public DALSALORSecurity DALSALORSecurity;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0", Order = 0)]
        public ShipAcceptRequest ShipAcceptRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class ShipAcceptResponse1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Ship/v1.0", Order = 0)]
        public ShipAcceptResponse ShipAcceptResponse;
    }
}
