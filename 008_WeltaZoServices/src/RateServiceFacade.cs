/*
 * Forwards country, rate, ship-weight, zone, rate-shop, special-service rate, transit-time and
 * service-info requests unchanged to one RateService instance created in the constructor, returns
 * its responses as they are, and releases that instance on disposal. Deriving from
 * MarshalByRefObject lets callers in another application domain use it through a proxy.
 */
using System;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Rating;

namespace WeltaZo.Services
{
    public class RateServiceFacade : MarshalByRefObject, IRateService, IDisposable
    {
        private bool disposed;

        /// <summary>
        /// Typed as IRateService, the interface the facade itself implements, so each public call
        /// maps one-to-one onto it. The using in Dispose requires IRateService to be convertible to
        /// IDisposable.
        /// </summary>
        private readonly IRateService actualService;

        public RateServiceFacade()
        {
            this.actualService = new RateService();
        }

        public GetCountryResponse GetCountry(GetCountryRequest request)
        {
            return this.actualService.GetCountry(request);
        }

        /// <summary>
        /// GetRate, GetShipWeight and GetZone all take a PackageRateRequest, and RateShop and
        /// RateShopExtended share RateShopRequest, so one request object can be sent to each of
        /// them.
        /// </summary>
        public PackageRateResponse GetRate(PackageRateRequest request)
        {
            return this.actualService.GetRate(request);
        }

        public RateResponse Rate(RateRequest request)
        {
            return this.actualService.Rate(request);
        }

        public ShipWeightResponse GetShipWeight(PackageRateRequest request)
        {
            return this.actualService.GetShipWeight(request);
        }

        public GetZoneResponse GetZone(PackageRateRequest request)
        {
            return this.actualService.GetZone(request);
        }

        public RateShopResponse RateShop(RateShopRequest request)
        {
            return this.actualService.RateShop(request);
        }

        public RateShopExtendedResponse RateShopExtended(RateShopRequest request)
        {
            return this.actualService.RateShopExtended(request);
        }

        public SpecialServiceRateResponse SpecialServiceRates(SpecialServiceRateRequest request)
        {
            return this.actualService.SpecialServiceRates(request);
        }

        public SpecialServiceRateResponse SpecialServicesRatesByName(SpecialServiceRateByNameRequest request)
        {
            return this.actualService.SpecialServicesRatesByName(request);
        }

        public TransitTimeResponse GetTransitTime(TransitTimeRequest request)
        {
            return this.actualService.GetTransitTime(request);
        }

        public ListServiceInfoResponse ListServiceInfo(ListServiceInfoRequest request)
        {
            return this.actualService.ListServiceInfo(request);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing"><c>true</c> if disposing; otherwise, <c>false</c>.</param>
        public void Dispose(bool disposing)
        {
            // Same disposal pattern as the management facade. The service is disposed once, only
            // on an explicit Dispose, and the flag is set on the finalizer path as well.
            if (!disposed)
            {
                if (disposing)
                {
                    using (this.actualService) { }
                }
            }
            this.disposed = true;
        }

        /// <summary>
        /// Destructor of the object
        /// </summary>
        ~RateServiceFacade()
        {
            Dispose(false);
        }
    }
}
