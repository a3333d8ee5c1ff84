/*
 * Holds the carrier's REST endpoint addresses as constants. Ship and Delete share one address, so
 * the request's HTTP verb is what tells them apart.
 */
namespace WeltaZo.Carriers.Gso
{
    internal class Urls
    {
        #region Members

        public const string Token = "https://api.gso.com/Rest/v1/token";
        public const string Ship = "https://api.gso.com/Rest/v1/Shipment";
        public const string Delete = "https://api.gso.com/Rest/v1/Shipment";
        public const string RatesAndTransitTimes = "https://api.gso.com/Rest/v1/RatesAndTransitTimes";
        public const string Track = "https://api.gso.com/Rest/v1/TrackShipment";

        #endregion
    }
}
