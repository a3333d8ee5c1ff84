/*
 * Forwards every rating call and disposal to an inner IRateService supplied at construction, and
 * rethrows whatever that inner call raises as the exception produced by
 * ServiceCommunicationExceptionConverter.Convert. No method changes the request or the response.
 * Each member is a try/catch around a single delegated call, so callers see one converted
 * exception form however the inner service fails. Dispose and the finalizer both release the inner
 * service, so disposing this object, such as at the end of a using block, also releases the
 * wrapped service.
 */
using System;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;

//  WeltaZoWebCore

namespace WeltaZo.Web.Core.Engine
{
    /// <summary>
    /// Rating service facade.
    /// </summary>
    public class RatingServiceController : IRateService, IDisposable
    {
        /// <summary>
        /// The wrapped service, and the only state the class holds. Every interface method and
        /// Dispose call through it.
        /// </summary>
        private IRateService actualService;

        /// <summary>
        /// The argument is stored as given with no null check. A null here surfaces only when the
        /// first method is called, and then as a converted exception.
        /// </summary>
        public RatingServiceController(IRateService actualService)
        {
            this.actualService = actualService;
        }

        #region IRatingService Members

        public GetCountryResponse GetCountry(GetCountryRequest request)
        {
            try
            {
                return this.actualService.GetCountry(request);
            }
            catch (Exception ex)
            {
                // The original exception goes to the converter, and the exception it returns is
                // thrown in its place. The same pattern repeats in every member below, so a change
                // to error handling belongs in the converter rather than in each method.
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public PackageRateResponse GetRate(PackageRateRequest request)
        {
            try
            {
                return this.actualService.GetRate(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ShipWeightResponse GetShipWeight(PackageRateRequest request)
        {
            try
            {
                return this.actualService.GetShipWeight(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public TransitTimeResponse GetTransitTime(TransitTimeRequest request)
        {
            try
            {
                return this.actualService.GetTransitTime(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public GetZoneResponse GetZone(PackageRateRequest request)
        {
            try
            {
                return this.actualService.GetZone(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ListServiceInfoResponse ListServiceInfo(ListServiceInfoRequest request)
        {
            try
            {
                return this.actualService.ListServiceInfo(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public RateResponse Rate(RateRequest request)
        {
            try
            {
                return this.actualService.Rate(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public RateShopResponse RateShop(RateShopRequest request)
        {
            try
            {
                return this.actualService.RateShop(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public RateShopExtendedResponse RateShopExtended(RateShopRequest request)
        {
            try
            {
                return this.actualService.RateShopExtended(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public SpecialServiceRateResponse SpecialServiceRates(SpecialServiceRateRequest request)
        {
            try
            {
                return this.actualService.SpecialServiceRates(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public SpecialServiceRateResponse SpecialServicesRatesByName(SpecialServiceRateByNameRequest request)
        {
            try
            {
                return this.actualService.SpecialServicesRatesByName(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                // Disposal also goes through the converter, so a failure while releasing the inner
                // service reaches the caller in the same converted form as a failed call.
                this.actualService.Dispose();
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        ~RatingServiceController()
        {
            try
            {
                // An empty using block disposes actualService on exit. If the field is null, the
                // using statement skips the Dispose call, so no null check is needed here.
                using (actualService) { }
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        #endregion
    }
}
