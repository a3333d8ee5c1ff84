// The DHL eCommerce API's return label request and response (returns/v4/label), written with only
// the members that the carrier code uses, in the JSON names of the rate request beside them.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.ReturnLabel.Request
{
    [DataContract]
    public class ReturnLabelRequest
    {
        [DataMember(Name = "pickup")] public string Pickup { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "merchantId")] public string MerchantId { get; set; }
        [DataMember(Name = "orderedProductId")] public string OrderedProductId { get; set; }
        [DataMember(Name = "shipperAddress")] public ShipperAddress ShipperAddress { get; set; }
        [DataMember(Name = "returnAddress")] public ReturnAddress ReturnAddress { get; set; }
        [DataMember(Name = "packageDetail")] public PackageDetail PackageDetail { get; set; }
    }

    [DataContract]
    public class ShipperAddress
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
        [DataMember(EmitDefaultValue = false, Name = "orderNumber")] public string OrderNumber { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "authorizationNumber")] public string AuthorizationNumber { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "returnReason")] public string ReturnReason { get; set; }
        [DataMember(Name = "weight")] public Weight Weight { get; set; }
    }

    [DataContract]
    public class Weight
    {
        [DataMember(Name = "value")] public double Value { get; set; }
        [DataMember(Name = "unitOfMeasure")] public string UnitOfMeasure { get; set; }
    }
}

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.ReturnLabel.Response
{
    [DataContract]
    public class ReturnLabelResponse
    {
        [DataMember(Name = "labels")] public List<ReturnLabelDetail> Labels { get; set; }
    }

    [DataContract]
    public class ReturnLabelDetail
    {
        [DataMember(Name = "dhlPackageId")] public string DhlPackageId { get; set; }
        [DataMember(Name = "trackingId")] public string TrackingId { get; set; }
        [DataMember(Name = "labelData")] public string LabelData { get; set; }
    }
}
