/*
 * Four label choices for Gso shipment requests; the default value zero is NO_LABEL.
 */
namespace WeltaZo.Carriers.Gso.Requests
{
    public enum ShipmentLabelType
    {
        NO_LABEL,
        PAPER_LABEL,
        ZPL_SHORT_LABEL,
        ZPL_LONG_LABEL
    }
}
