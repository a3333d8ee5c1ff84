using System;
using System.Linq;
using Fz;
using ShipmentRules;
using WeltaZo.Business.Rating;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Rating.SolmerenRating;
using WeltaZo.RatingEngine;

namespace WeltaZo.Services
{
    /// <summary>
    /// Rating by rate table for addresses outside the sites (SOLMEREN Rating): the rates of the
    /// services asked for, or of every service that can carry the packages, and the services of
    /// the rating site. The rating engine checks its licence when it is made, so each call makes
    /// its own; a failure gives the response holding the fault.
    /// </summary>
    public class SolmerenRateService : ISolmerenRating
    {
        public SolmerenRateResponse Rate(SolmerenRateRequest request)
        {
            try
            {
                return GetRates(new SolmerenRatingEngine(), request);
            }
            catch (Exception ex)
            {
                return new SolmerenRateResponse { RatingResponse = SolmerenRatingHelpers.GetFaultResponse(ex) };
            }
        }

        public SolmerenRateResponse RateAvailable(SolmerenRateAvailableRequest request)
        {
            try
            {
                var engine = new SolmerenRatingEngine();
                var rateRequest = SolmerenRatingHelpers.ConvertToSolmerenRateRequest(request);
                var dates = rateRequest.Dates;
                RatingDatesValidator.Validate(ref dates);
                rateRequest.Dates = dates;
                rateRequest.ServiceInfo = SolmerenRatingHelpers.FindPotentialServices(rateRequest.ShipTo, dates, rateRequest.PackageInfo).ToArray();
                return GetRates(engine, rateRequest);
            }
            catch (Exception ex)
            {
                return new SolmerenRateResponse { RatingResponse = SolmerenRatingHelpers.GetFaultResponse(ex) };
            }
        }

        public WeltaZo.Integration.DataObjects.Rating.SolmerenRating.ListServiceInfoResponse ListServiceInfo(WeltaZo.Integration.DataObjects.Rating.SolmerenRating.ListServiceInfoRequest request)
        {
            try
            {
                // Made for its licence check alone.
                new SolmerenRatingEngine();
                var filter = new ServiceInfoFilterParameter { ServiceInfoFilterAttribute = ServiceInfoFilterAttribute.SiteName, ServiceInfoFilterValue = RatingDefaults.ApplicationName };
                return new WeltaZo.Integration.DataObjects.Rating.SolmerenRating.ListServiceInfoResponse
                {
                    ServiceInfo = ServiceInfoProvider.ListServiceInfo(new[] { filter }).Select(SolmerenRatingHelpers.ConvertServiceInfo).ToArray(),
                    RatingResponse = SolmerenRatingHelpers.GetSuccess()
                };
            }
            catch (Exception ex)
            {
                return new WeltaZo.Integration.DataObjects.Rating.SolmerenRating.ListServiceInfoResponse { RatingResponse = SolmerenRatingHelpers.GetFaultResponse(ex) };
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The available rates, cheapest first, and the services that could not be rated with the
        /// reason; a success without rates says that nothing was found.
        /// </summary>
        private static SolmerenRateResponse GetRates(SolmerenRatingEngine engine, SolmerenRateRequest request)
        {
            var dates = request.Dates;
            RatingDatesValidator.Validate(ref dates);
            var result = engine.GetRates(request.ShipFrom, request.ShipTo, request.ServiceInfo, request.PackageInfo, dates);
            return new SolmerenRateResponse
            {
                Rates = result.Available.ToArray(),
                UnavailableRates = result.Unavailable.ToArray(),
                RatingResponse = result.Available.Count > 0 ? SolmerenRatingHelpers.GetSuccess() : SolmerenRatingHelpers.GetSuccessNoResults()
            };
        }
    }
}
