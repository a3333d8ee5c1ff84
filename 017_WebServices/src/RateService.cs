/*
 * Publishes rating operations as ASMX SOAP web methods that forward each request, unchanged and
 * including null, to an IRateService facade created in the constructor. Every method has the same
 * shape: call the facade and return its response, or on any exception return an object of the
 * method's declared type built by RatingResponseBuilder. Callers therefore get a typed object
 * instead of a SOAP fault. Because the class implements IRateService itself, it carries one
 * wrapper per member of that interface, and the facade can be replaced by changing only the
 * constructor.
 */
using System;
using System.Xml.Serialization;
using System.Web.Services;
using WeltaZo.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

/// <summary>
/// The namespace attribute gives rating messages their own XML namespace, separate from the one
/// shared by the shipping and closing services.
/// </summary>
[WebService(Namespace = "http://WeltaZo.com/rating/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class RateService : System.Web.Services.WebService, IRateService
{
    /// <summary>
    /// Declared as the interface this class also implements, so each wrapper maps one to one onto a
    /// facade member of the same name.
    /// </summary>
    private IRateService facade;

    public RateService()
    {
        facade = new RateServiceFacade();
    }
    
    
    [WebMethod]
    public GetCountryResponse GetCountry(GetCountryRequest request)
    {
        // The facade's result is returned as is. Only an exception changes the outcome, and the
        // catch below covers every exception type.
        try
        {
            return facade.GetCountry(request);
        }
        catch (Exception ex)
        {
            return RatingResponseBuilder.CreateFaultResponse<GetCountryResponse>(ex);

        }
    }


    [WebMethod]
    public WeltaZo.Integration.DataObjects.Rating.PackageRateResponse GetRate(WeltaZo.Integration.DataObjects.Rating.PackageRateRequest request)
    {
        try
        {
            return facade.GetRate(request);
        }
        catch (Exception ex)
        {
            return RatingResponseBuilder.CreateFaultResponse<PackageRateResponse>(ex);

        }
    }

    [WebMethod]
    public RateResponse Rate(RateRequest request)
    {
        try
        {
            return facade.Rate(request);
        }
        catch (Exception ex)
        {
            return RatingResponseBuilder.CreateFaultResponse<RateResponse>(ex);

        }
    }
    /// <summary>
    /// GetShipWeight and GetZone take the same PackageRateRequest as GetRate, so one request object
    /// can be sent to all three, each answered with its own response type.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Rating.ShipWeightResponse GetShipWeight(WeltaZo.Integration.DataObjects.Rating.PackageRateRequest request)
    {
        try
        {
            return facade.GetShipWeight(request);
        }
        catch (Exception ex)
        {
            return RatingResponseBuilder.CreateFaultResponse<ShipWeightResponse>(ex); ;

        }
    }

    [WebMethod]
    public WeltaZo.Integration.DataObjects.Rating.GetZoneResponse GetZone(WeltaZo.Integration.DataObjects.Rating.PackageRateRequest request)
    {
        try
        {
            return facade.GetZone(request);
        }
        catch (Exception ex)
        {
            return RatingResponseBuilder.CreateFaultResponse<GetZoneResponse>(ex);

        }
    }
    
    /// <summary>
    /// RateShop and RateShopExtended accept the same RateShopRequest and differ only in the
    /// response type they return and build on failure.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Rating.RateShopResponse RateShop(WeltaZo.Integration.DataObjects.Rating.RateShopRequest request)
    {
        try
        {
            return facade.RateShop(request);
        }
        catch (Exception ex)
        {
            return RatingResponseBuilder.CreateFaultResponse<RateShopResponse>(ex);

        }
    }

    [WebMethod]
    public RateShopExtendedResponse RateShopExtended(WeltaZo.Integration.DataObjects.Rating.RateShopRequest request)
    {
        try
        {
            return facade.RateShopExtended(request);
        }
        catch (Exception ex)
        {
            return RatingResponseBuilder.CreateFaultResponse<RateShopExtendedResponse>(ex);

        }
    }

    [WebMethod]
    public WeltaZo.Integration.DataObjects.Rating.SpecialServiceRateResponse SpecialServiceRates(WeltaZo.Integration.DataObjects.Rating.SpecialServiceRateRequest request)
    {
        try
        {
            return facade.SpecialServiceRates(request);
        }
        catch (Exception ex)
        {
            return RatingResponseBuilder.CreateFaultResponse<SpecialServiceRateResponse>(ex);

        }
    }

    /// <summary>
    /// Takes a by-name request but shares SpecialServiceRateResponse with SpecialServiceRates, so
    /// both fault paths build that same response type.
    /// </summary>
    [WebMethod]
    public WeltaZo.Integration.DataObjects.Rating.SpecialServiceRateResponse SpecialServicesRatesByName(WeltaZo.Integration.DataObjects.Rating.SpecialServiceRateByNameRequest request)
    {
        try
        {
            return facade.SpecialServicesRatesByName(request);
        }
        catch (Exception ex)
        {
            return RatingResponseBuilder.CreateFaultResponse<SpecialServiceRateResponse>(ex);

        }
    }

    [WebMethod]
    public WeltaZo.Integration.DataObjects.Rating.TransitTimeResponse GetTransitTime(WeltaZo.Integration.DataObjects.Rating.TransitTimeRequest request)
    {
        try
        {
            return facade.GetTransitTime(request);
        }
        catch (Exception ex)
        {
            return RatingResponseBuilder.CreateFaultResponse<TransitTimeResponse>(ex);

        }
    }

    [WebMethod]
    public WeltaZo.Integration.DataObjects.Rating.ListServiceInfoResponse ListServiceInfo(WeltaZo.Integration.DataObjects.Rating.ListServiceInfoRequest request)
    {
        try
        {
            return facade.ListServiceInfo(request);
        }
        catch (Exception ex)
        {
            return RatingResponseBuilder.CreateFaultResponse<ListServiceInfoResponse>(ex);

        }
    }
}
