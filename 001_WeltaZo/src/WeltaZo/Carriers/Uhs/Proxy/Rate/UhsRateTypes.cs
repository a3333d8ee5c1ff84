// Generated web-service proxy types of the UHS (DALSALOR) rate service, written with only the members
// that the carrier code uses.
namespace WeltaZo.Carriers.Uhs.Proxy.Rate
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class BillShipperChargeType
    {
        public string AccountNumber { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class BillingWeightType
    {
        public CodeDescriptionType UnitOfMeasurement { get; set; }
        public string Weight { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class ChargesType
    {
        public string CurrencyCode { get; set; }
        public string MonetaryValue { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class CodeDescriptionType
    {
        public string Code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class DALSALORPremierType
    {
        public string Category { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class DimensionsType
    {
        public string Height { get; set; }
        public string Length { get; set; }
        public string Width { get; set; }
        public CodeDescriptionType UnitOfMeasurement { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
    public partial class ErrorDetail
    {
        public string Severity { get; set; }
        public WeltaZo.Carriers.Uhs.Proxy.CodeType PrimaryErrorCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class InsuredValueType
    {
        public string CurrencyCode { get; set; }
        public string MonetaryValue { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class PackageServiceOptionsType
    {
        public InsuredValueType DeclaredValue { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class PackageType
    {
        public DALSALORPremierType DALSALORPremier { get; set; }
        public DimensionsType Dimensions { get; set; }
        public PackageWeightType PackageWeight { get; set; }
        public PackageServiceOptionsType PackageServiceOptions { get; set; }
        public CodeDescriptionType PackagingType { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class PackageWeightType
    {
        public CodeDescriptionType UnitOfMeasurement { get; set; }
        public string Weight { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class PaymentDetailsType
    {
        public ShipmentChargeType[] ShipmentCharge { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class RateRequest
    {
        public CodeDescriptionType PickupType { get; set; }
        public CodeDescriptionType CustomerClassification { get; set; }
        public ShipmentType Shipment { get; set; }
        public RequestType Request { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class RateResponse
    {
        public ResponseType Response { get; set; }
        public RatedShipmentType[] RatedShipment { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class RatedShipmentType
    {
        public ChargesType TotalCharges { get; set; }
        public TotalChargeType NegotiatedRateCharges { get; set; }
        public BillingWeightType BillingWeight { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class RequestType
    {
        public string[] RequestOption { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class ResponseType
    {
        public WeltaZo.Carriers.Uhs.Proxy.CodeType ResponseStatus { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class ShipAddressType
    {
        public string[] AddressLine { get; set; }
        public string City { get; set; }
        public string StateProvinceCode { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class ShipToAddressType
    {
        public string[] AddressLine { get; set; }
        public string City { get; set; }
        public string StateProvinceCode { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
        public string ResidentialAddressIndicator { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class ShipToType
    {
        public ShipToAddressType Address { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class ShipmentChargeType
    {
        public BillShipperChargeType BillShipper { get; set; }
        public string Type { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class ShipmentRatingOptionsType
    {
        public string NegotiatedRatesIndicator { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class ShipmentServiceOptionsType
    {
        public string SaturdayDeliveryIndicator { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class ShipmentType
    {
        public ShipmentRatingOptionsType ShipmentRatingOptions { get; set; }
        public ShipmentServiceOptionsType ShipmentServiceOptions { get; set; }
        public string RatingMethodRequestedIndicator { get; set; }
        public ShipToType ShipTo { get; set; }
        public ShipperType Shipper { get; set; }
        public PaymentDetailsType PaymentDetails { get; set; }
        public CodeDescriptionType Service { get; set; }
        public PackageType[] Package { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class ShipperType
    {
        public ShipAddressType Address { get; set; }
        public string ShipperNumber { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1")]
    public partial class TotalChargeType
    {
        public ChargesType TotalCharge { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class RateRequest1
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/DALSALORSecurity/v1.0")]
        public DALSALORSecurity DALSALORSecurity;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Rate/v1.1", Order = 0)]
        public RateRequest RateRequest;
    }
}
