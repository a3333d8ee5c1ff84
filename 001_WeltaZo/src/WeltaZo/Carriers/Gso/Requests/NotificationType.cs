/*
 * Lists five notification kinds for Gso requests; unset fields default to SHIPMENT, value zero.
 */
namespace WeltaZo.Carriers.Gso.Requests {
    public enum NotificationType {
        SHIPMENT,
        RECEIPT,
        DELIVERY,
        EXCEPTION,
        ETA
    }
}
