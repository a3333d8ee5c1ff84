/*
 * Scopes for package surcharges and special services, each with a catch-all member.
 */
namespace WeltaZo.Core.Rating.Rates {
    public enum PackageSurchargeScope
    {
        Any,

        TransportationCharge,

        NonTransportationCharge,
    }

    public enum SpecialServiceScope
    {
        Shipment,

        Package,

        All,
    }
}
