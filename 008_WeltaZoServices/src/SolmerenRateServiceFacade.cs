/*
 * Exposes the rating operations through a wrapper that creates its own SolmerenRateService and
 * passes each rate, available-rate and service-info request straight to it. Deriving from
 * MarshalByRefObject lets the instance be called across application domains through a proxy. A
 * static helper builds fault responses without needing an instance. Disposal releases the wrapped
 * service once.
 */
using WeltaZo.Integration.DataObjects.Rating.SolmerenRating;
using System;

namespace WeltaZo.Services
{
    public class SolmerenRateServiceFacade : MarshalByRefObject, ISolmerenRating, IDisposable
    {
        private bool disposed = false;
        private readonly ISolmerenRating actualService;

        public SolmerenRateServiceFacade()
        {
            actualService = new SolmerenRateService();
        }

        //Implement each method from original service
        public SolmerenRateResponse Rate(SolmerenRateRequest request)
        {
            return actualService.Rate(request);
        }

        public SolmerenRateResponse RateAvailable(SolmerenRateAvailableRequest request)
        {
            return actualService.RateAvailable(request);
        }

        public ListServiceInfoResponse ListServiceInfo(ListServiceInfoRequest request)
        {
            return actualService.ListServiceInfo(request);
        }

        /// <summary>
        /// Static and independent of actualService, so callers can build a fault response even when
        /// no facade exists. The work is handed to SolmerenRatingHelpers.
        /// </summary>
        public static RatingResponse GetFaultResponse(Exception ex)
        {
            return SolmerenRatingHelpers.GetFaultResponse(ex);
        }

        // Implement IDisposable pattern
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The wrapped service is released only when called from Dispose(), not from the finalizer.
        /// The disposed flag is set on every path, so repeat calls do nothing.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Clean up any resources being used by the actual service
                    using (actualService) { }
                }
            }
            disposed = true;
        }

        ~SolmerenRateServiceFacade()
        {
            Dispose(false);
        }
    }
}
