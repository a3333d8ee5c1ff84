using System;

namespace WeltaZo.Integration.DataObjects.Rating {
    /// <summary>
    /// The rating operations, served by the web service, its SOAP client proxy and the in-process facade.
    /// </summary>
    public interface IRateService : IDisposable {
        GetCountryResponse GetCountry(GetCountryRequest request);
        PackageRateResponse GetRate(PackageRateRequest request);
        RateResponse Rate(RateRequest request);
        ShipWeightResponse GetShipWeight(PackageRateRequest request);
        GetZoneResponse GetZone(PackageRateRequest request);
        RateShopResponse RateShop(RateShopRequest request);
        RateShopExtendedResponse RateShopExtended(RateShopRequest request);
        SpecialServiceRateResponse SpecialServiceRates(SpecialServiceRateRequest request);
        SpecialServiceRateResponse SpecialServicesRatesByName(SpecialServiceRateByNameRequest request);
        TransitTimeResponse GetTransitTime(TransitTimeRequest request);
        ListServiceInfoResponse ListServiceInfo(ListServiceInfoRequest request);
    }
}
