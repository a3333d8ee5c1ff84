using System;

namespace WeltaZo.Integration.DataObjects.Shipping {
    /// <summary>
    /// The shipping operations, served by the web service, its SOAP client proxy and the in-process facade.
    /// </summary>
    public interface IShippingService : IDisposable {
        ShippingResponse AddPackage(PackageRequest request);
        ShippingResponse CreateShipment(CreateShipmentRequest request);
        ShippingResponse SetShippingService(SetShippingServiceRequest request);
        RateShopShipmentResponse RateShopShipment(RateShopShipmentRequest request);
        ShippingResponse AddSwog(SwogRequest request);
        ShippingResponse DeletePackage(DeletePackageRequest request);
        ShippingResponse DeleteShipment(DeleteShipmentRequest request);
        ShippingResponse RemoveSwog(SwogRequest request);
        ShipResponse Ship(ShipRequest request);
        InspectResponse Inspect(ShipRequest request);
        ShipPackageResponse ShipPackage(ShipPackageRequest request);
        ShipShipmentResponse ShipShipment(ShipShipmentRequest request);
        ShippingResponse VoidPackage(VoidPackageRequest request);
        ShippingResponse VoidShipment(VoidShipmentRequest request);
        ShippingResponse HoldShipment(HoldShipmentRequest request);
        ShippingResponse ReleaseShipment(ReleaseShipmentRequest request);
        GetShipmentResponse GetShipment(GetShipmentRequest request);
        ListShipmentSummariesResponse ListShipmentSummariesByCloseNumber(ListShipmentSummariesByCloseRequest request);
        ListShipmentSummariesResponse ListShipmentSummariesByDate(ListShipmentSummariesByDateRequest request);
        ListShipmentsResponse ListShipments(ListShipmentsRequest request);
        GetShipmentLabelsResponse GetShipmentLabels(GetShipmentLabelsRequest request);
        GetPackageLabelResponse GetPackageLabel(GetPackageLabelRequest request);
        ShippingResponse AddPackageCommodity(PackageCommodityRequest request);
        ShippingResponse SetShipmentExport(ShipmentExportRequest request);
        ShippingResponse RemovePackageCommodity(PackageCommodityRequest request);
        ShippingResponse RemoveShipmentExport(RemoveShipmentExportRequest request);
        ShippingResponse AddPackageHazmat(PackageHazmatRequest request);
        ShippingResponse AddReferenceAddress(ReferenceAddressRequest request);
        ShippingResponse AddShipmentSpecialService(ShipmentSpecialServiceRequest request);
        ShippingResponse AddPackageSpecialService(PackageSpecialServiceRequest request);
        ShippingResponse RemovePackageHazmat(PackageHazmatRequest request);
        ShippingResponse RemoveReferenceAddress(ReferenceAddressRequest request);
        ShippingResponse RemoveShipmentSpecialService(ShipmentSpecialServiceRequest request);
        ShippingResponse RemovePackageSpecialService(PackageSpecialServiceRequest request);
        GetSpecialServiceResponse GetSpecialService(GetSpecialServiceRequest request);
        ListSpecialServicesResponse ListSpecialServices(ListSpecialServicesRequest request);
    }
}
