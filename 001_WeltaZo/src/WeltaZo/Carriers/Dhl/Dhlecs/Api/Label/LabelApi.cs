// The DHL eCommerce API's label request and response (shipping/v4/label), written with only the
// members that the carrier code uses, in the JSON names of the rate request beside them.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Request
{
    [DataContract]
    public class LabelRequest
    {
        [DataMember(Name = "pickup")] public string Pickup { get; set; }
        [DataMember(Name = "distributionCenter")] public string DistributionCenter { get; set; }
        [DataMember(Name = "orderedProductId")] public string OrderedProductId { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "pickupAddress")] public PickupAddress PickupAddress { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "shipperAddress")] public ShipperAddress ShipperAddress { get; set; }
        [DataMember(Name = "consigneeAddress")] public ConsigneeAddress ConsigneeAddress { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "returnAddress")] public ReturnAddress ReturnAddress { get; set; }
        [DataMember(Name = "packageDetail")] public PackageDetail PackageDetail { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "customsDetails")] public List<CustomsDetail> CustomsDetails { get; set; }
    }

    [DataContract]
    public class ConsigneeAddress
    {
        [DataMember(EmitDefaultValue = false, Name = "name")] public string Name { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "companyName")] public string CompanyName { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "address1")] public string Address1 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "address2")] public string Address2 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "address3")] public string Address3 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "city")] public string City { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "state")] public string State { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "country")] public string Country { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "postalCode")] public string PostalCode { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "email")] public string Email { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "phone")] public string Phone { get; set; }
        [DataMember(Name = "isBusiness")] public bool IsBusiness { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "taxId")] public string TaxId { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "taxIdType")] public int TaxIdType { get; set; }
    }

    [DataContract]
    public class ShipperAddress
    {
        [DataMember(EmitDefaultValue = false, Name = "name")] public string Name { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "address1")] public string Address1 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "address2")] public string Address2 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "city")] public string City { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "state")] public string State { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "country")] public string Country { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "postalCode")] public string PostalCode { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "email")] public string Email { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "phone")] public string Phone { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "taxId")] public string TaxId { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "taxIdType")] public int TaxIdType { get; set; }
    }

    [DataContract]
    public class PickupAddress
    {
        [DataMember(EmitDefaultValue = false, Name = "name")] public string Name { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "address1")] public string Address1 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "address2")] public string Address2 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "address3")] public string Address3 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "city")] public string City { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "state")] public string State { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "country")] public string Country { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "postalCode")] public string PostalCode { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "email")] public string Email { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "phone")] public string Phone { get; set; }
    }

    [DataContract]
    public class ReturnAddress
    {
        [DataMember(EmitDefaultValue = false, Name = "name")] public string Name { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "address1")] public string Address1 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "address2")] public string Address2 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "city")] public string City { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "state")] public string State { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "country")] public string Country { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "postalCode")] public string PostalCode { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "email")] public string Email { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "phone")] public string Phone { get; set; }
    }

    [DataContract]
    public class PackageDetail
    {
        [DataMember(Name = "packageId")] public string PackageId { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "packageDescription")] public string PackageDescription { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "packageReference")] public string PackageReference { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "orderSource")] public string OrderSource { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "contentCategory")] public string ContentCategory { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "customsCertificate")] public string CustomsCertificate { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "customsLicense")] public string CustomsLicense { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "billingReference1")] public string BillingReference1 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "billingReference2")] public string BillingReference2 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "service")] public string Service { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "serviceEndorsement")] public string ServiceEndorsement { get; set; }
        [DataMember(Name = "weight")] public Weight Weight { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "dimension")] public Dimension Dimension { get; set; }
        [DataMember(Name = "shippingCost")] public ShippingCost ShippingCost { get; set; }
    }

    [DataContract]
    public class Weight
    {
        [DataMember(Name = "value")] public double Value { get; set; }
        [DataMember(Name = "unitOfMeasure")] public string UnitOfMeasure { get; set; }
    }

    [DataContract]
    public class Dimension
    {
        [DataMember(Name = "length")] public int Length { get; set; }
        [DataMember(Name = "width")] public int Width { get; set; }
        [DataMember(Name = "height")] public int Height { get; set; }
        [DataMember(Name = "unitOfMeasure")] public string UnitOfMeasure { get; set; }
    }

    [DataContract]
    public class ShippingCost
    {
        [DataMember(Name = "currency")] public string Currency { get; set; }
        [DataMember(Name = "declaredValue")] public double DeclaredValue { get; set; }
        [DataMember(Name = "insuredValue")] public double InsuredValue { get; set; }
        [DataMember(Name = "freight")] public double Freight { get; set; }
        [DataMember(Name = "duty")] public double Duty { get; set; }
        [DataMember(Name = "tax")] public double Tax { get; set; }
        [DataMember(Name = "dutiesPaid")] public bool DutiesPaid { get; set; }
        [DataMember(Name = "taxesPaid")] public bool TaxesPaid { get; set; }
    }

    [DataContract]
    public class CustomsDetail
    {
        [DataMember(EmitDefaultValue = false, Name = "itemDescription")] public string ItemDescription { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "countryOfOrigin")] public string CountryOfOrigin { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "hsCode")] public string HsCode { get; set; }
        [DataMember(Name = "packagedQuantity")] public int PackagedQuantity { get; set; }
        [DataMember(Name = "itemValue")] public double ItemValue { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "currency")] public string Currency { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "skuNumber")] public string SkuNumber { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "productUrl")] public string ProductUrl { get; set; }
    }
}

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Label.Response
{
    [DataContract]
    public class LabelResponse
    {
        [DataMember(Name = "labels")] public List<LabelDetail> Labels { get; set; }
    }

    [DataContract]
    public class LabelDetail
    {
        [DataMember(Name = "dhlPackageId")] public string DhlPackageId { get; set; }
        [DataMember(Name = "trackingId")] public string TrackingId { get; set; }
        [DataMember(Name = "labelData")] public string LabelData { get; set; }
    }
}
