/*
 * Comparison operators for notification conditions; HasValue is zero, so it is the default.
 */
namespace WeltaZo.Web.Notifications
{
    public enum CarrierNotificationConditionOperator
    {
        HasValue,
        GreaterThan,
        LessThan,
        Equals,
        BeginsWith,
        EndsWith,
        IsTrue
    }
}
