/*
 * Marks message content as Static or Field; Static is the zero default.
 */
namespace WeltaZo.Web.Notifications
{
    public enum CarrierNotificationMessageType
    {
        Static,
        Field
    }
}
