using System;

namespace WeltaZo.Integration.DataObjects.Rating.SolmerenRating {
    /// <summary>
    /// The rating by rate table operations, served by the web service, its SOAP client proxy and the in-process facade.
    /// </summary>
    public interface ISolmerenRating : IDisposable {
        SolmerenRateResponse Rate(SolmerenRateRequest request);
        SolmerenRateResponse RateAvailable(SolmerenRateAvailableRequest request);
        ListServiceInfoResponse ListServiceInfo(ListServiceInfoRequest request);
    }
}
