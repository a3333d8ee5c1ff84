/*
 * Publishes shipment, package and label operations as ASMX SOAP web methods. Each forwards its
 * request unchanged to an IShippingService facade created in the constructor and returns the
 * facade's answer. Two fault paths exist. Methods declared to return the base ShippingResponse use
 * ShippingResponseBuilder.GetFaultResponse. Methods with a more specific response type use
 * CreateFaultResponse with that type, so a caught exception always comes back as an object of the
 * declared type. The wrappers keep no state between calls and check no order between them; any
 * such rule is left to the facade.
 */
using System;
using System.Xml.Serialization;
using System.Web.Services;
using WeltaZo.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;

/// <summary>
/// Shares its namespace value with ClosingService, so both services' messages and types are
/// described under the same XML namespace.
/// </summary>
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[WebService(Namespace = "http://WeltaZo.com/shipping/")]
public class ShippingService : System.Web.Services.WebService , IShippingService 
{
    /// <summary>
    /// Typed as the interface this class itself implements, so every wrapper maps one to one onto a
    /// facade member of the same name, and the implementation is picked only in the constructor.
    /// </summary>
    private IShippingService facade;

    public ShippingService()
    {
        facade = new ShippingServiceFacade();
    }
    /// <summary>
    /// Base-response methods like this one go through GetFaultResponse. If a return type is changed
    /// to a derived response, its catch must switch to CreateFaultResponse with the new type.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse AddPackage(WeltaZo.Integration.DataObjects.Shipping.PackageRequest request)
    {
        // Any exception, whatever its type, stops here. The client receives only what the builder
        // makes of it, never a SOAP fault from the framework.
        try
        {
            return facade.AddPackage(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    /// <summary>
    /// Delegates without checking the request, so a null request reaches the facade. Whatever it
    /// throws comes back as a ShippingResponse built by GetFaultResponse.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse CreateShipment(WeltaZo.Integration.DataObjects.Shipping.CreateShipmentRequest request)
    {
        try
        {
            return facade.CreateShipment(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse SetShippingService(WeltaZo.Integration.DataObjects.Shipping.SetShippingServiceRequest request)
    {
        try
        {
            return facade.SetShippingService(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    
    /// <summary>
    /// RateShopShipment returns its own response type, so its fault is built with the generic
    /// builder rather than GetFaultResponse.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.RateShopShipmentResponse RateShopShipment(WeltaZo.Integration.DataObjects.Shipping.RateShopShipmentRequest request)
    {
        try
        {
            return facade.RateShopShipment(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<RateShopShipmentResponse>(ex);
        }
    }
    /// <summary>
    /// AddSwog and RemoveSwog share SwogRequest, so the request type alone does not tell add from
    /// remove; the web method called decides which facade member runs.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse AddSwog(WeltaZo.Integration.DataObjects.Shipping.SwogRequest request)
    {
        try
        {
            return facade.AddSwog(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    /// <summary>
    /// DeletePackage and DeleteShipment use separate request types, and both answer with the base
    /// ShippingResponse.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse DeletePackage(WeltaZo.Integration.DataObjects.Shipping.DeletePackageRequest request)
    {
        try
        {
            return facade.DeletePackage(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse DeleteShipment(WeltaZo.Integration.DataObjects.Shipping.DeleteShipmentRequest request)
    {
        try
        {
            return facade.DeleteShipment(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse RemoveSwog(WeltaZo.Integration.DataObjects.Shipping.SwogRequest request)
    {
        try
        {
            return facade.RemoveSwog(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    
    /// <summary>
    /// Ship and Inspect take the same ShipRequest, so the same request object can be sent to
    /// either. Each converts a failure into its own response type.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShipResponse Ship(WeltaZo.Integration.DataObjects.Shipping.ShipRequest request)
    {
        try
        {
            return facade.Ship(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<ShipResponse>(ex);
        }
    }
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.InspectResponse Inspect(WeltaZo.Integration.DataObjects.Shipping.ShipRequest request)
    {
        try
        {
            return facade.Inspect(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<InspectResponse>(ex);
        }
    }
    /// <summary>
    /// ShipPackage and ShipShipment each have a dedicated request and response pair, unlike Ship,
    /// and their catches name those response types.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShipPackageResponse ShipPackage(WeltaZo.Integration.DataObjects.Shipping.ShipPackageRequest request)
    {
        try
        {
            return facade.ShipPackage(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<ShipPackageResponse>(ex);
        }
    }
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShipShipmentResponse ShipShipment(WeltaZo.Integration.DataObjects.Shipping.ShipShipmentRequest request)
    {
        try
        {
            return facade.ShipShipment(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<ShipShipmentResponse>(ex);
        }
    }
    
    /// <summary>
    /// The void, hold and release operations below all report through the base ShippingResponse, so
    /// they share GetFaultResponse on failure.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse VoidPackage(VoidPackageRequest request)
    {
        try
        {
            return facade.VoidPackage(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse VoidShipment(VoidShipmentRequest request)
    {
        try
        {
            return facade.VoidShipment(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    
    /// <summary>
    /// HoldShipment and ReleaseShipment each take their own request type. This class does not track
    /// whether a shipment is held; it only forwards the call.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse HoldShipment(HoldShipmentRequest request)
    {
        try
        {
            return facade.HoldShipment(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse ReleaseShipment(ReleaseShipmentRequest request)
    {
        try
        {
            return facade.ReleaseShipment(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.GetShipmentResponse GetShipment(GetShipmentRequest request)
    {
        try
        {
            return facade.GetShipment(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<GetShipmentResponse>(ex);
        }
    }
    
    /// <summary>
    /// Both summary listings, by close number and by date, return ListShipmentSummariesResponse, so
    /// their catch blocks build the same fault type even though the requests differ.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ListShipmentSummariesResponse ListShipmentSummariesByCloseNumber(ListShipmentSummariesByCloseRequest request)
    {
        try
        {
            return facade.ListShipmentSummariesByCloseNumber(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<ListShipmentSummariesResponse>(ex);
        }
    }
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ListShipmentSummariesResponse ListShipmentSummariesByDate(ListShipmentSummariesByDateRequest request)
    {
        try
        {
            return facade.ListShipmentSummariesByDate(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<ListShipmentSummariesResponse>(ex);
        }
    }
    /// <summary>
    /// ListShipments returns ListShipmentsResponse, a different type from the summary listings
    /// above, and its catch builds that type.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ListShipmentsResponse ListShipments(ListShipmentsRequest request)
    {
        try
        {
            return facade.ListShipments(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<ListShipmentsResponse>(ex);
        }
    }
    /// <summary>
    /// Label lookups return specific response types and use the generic builder. The shipment-level
    /// and package-level calls take separate request types.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.GetShipmentLabelsResponse GetShipmentLabels(GetShipmentLabelsRequest request)
    {
        try
        {
            return facade.GetShipmentLabels(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<GetShipmentLabelsResponse>(ex);
        }
    }
    /// <summary>
    /// GetPackageLabel returns GetPackageLabelResponse, so a failure yields an object of that type,
    /// not a ShippingResponse.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.GetPackageLabelResponse GetPackageLabel(GetPackageLabelRequest request)
    {
        try
        {
            return facade.GetPackageLabel(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<GetPackageLabelResponse>(ex);
        }
    }
   
    /// <summary>
    /// Commodity, hazmat, reference address and special service operations each reuse one request
    /// type for both add and remove. For example, PackageCommodityRequest serves both
    /// AddPackageCommodity and RemovePackageCommodity.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse AddPackageCommodity(PackageCommodityRequest request)
    {
        try
        {
            return facade.AddPackageCommodity(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    /// <summary>
    /// SetShipmentExport pairs with RemoveShipmentExport further down, which takes its own
    /// RemoveShipmentExportRequest rather than ShipmentExportRequest.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse SetShipmentExport(ShipmentExportRequest request)
    {
        try
        {
            return facade.SetShipmentExport(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }

    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse RemovePackageCommodity(PackageCommodityRequest request)
    {
        try
        {
            return facade.RemovePackageCommodity(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }

    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse RemoveShipmentExport(RemoveShipmentExportRequest request)
    {
        try
        {
            return facade.RemoveShipmentExport(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse AddPackageHazmat(PackageHazmatRequest request)
    {
        try
        {
            return facade.AddPackageHazmat(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }

    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse AddReferenceAddress(ReferenceAddressRequest request)
    {
        try
        {
            return facade.AddReferenceAddress(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }

    /// <summary>
    /// Shipment-level and package-level special services use different request types,
    /// ShipmentSpecialServiceRequest and PackageSpecialServiceRequest, each shared by its add and
    /// remove call.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse AddShipmentSpecialService(ShipmentSpecialServiceRequest request)
    {
        try
        {
            return facade.AddShipmentSpecialService(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }

    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse AddPackageSpecialService(PackageSpecialServiceRequest request)
    {
        try
        {
            return facade.AddPackageSpecialService(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }

    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse RemovePackageHazmat(PackageHazmatRequest request)
    {
        try
        {
            return facade.RemovePackageHazmat(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }

    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse RemoveReferenceAddress(ReferenceAddressRequest request)
    {
        try
        {
            return facade.RemoveReferenceAddress(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }

    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse RemoveShipmentSpecialService(ShipmentSpecialServiceRequest request)
    {
        try
        {
            return facade.RemoveShipmentSpecialService(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }

    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ShippingResponse RemovePackageSpecialService(PackageSpecialServiceRequest request)
    {
        try
        {
            return facade.RemovePackageSpecialService(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.GetFaultResponse(ex);
        }
    }
    /// <summary>
    /// GetSpecialService and ListSpecialServices return dedicated response types, so both catches
    /// call CreateFaultResponse with those types.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.GetSpecialServiceResponse GetSpecialService(GetSpecialServiceRequest request)
    {
        try
        {
            return facade.GetSpecialService(request);
        }
        catch (Exception ex)
        {
            return ShippingResponseBuilder.CreateFaultResponse<GetSpecialServiceResponse>(ex);
        }
    }
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Shipping.ListSpecialServicesResponse ListSpecialServices(ListSpecialServicesRequest request)
    {
        // The caught exception is named exp here rather than ex, but it is handled the same way as
        // in every other method.
        try 
        {
            return facade.ListSpecialServices(request);
        }
        catch (Exception exp)
        {
            return ShippingResponseBuilder.CreateFaultResponse<ListSpecialServicesResponse>(exp);
        }
    }

}
