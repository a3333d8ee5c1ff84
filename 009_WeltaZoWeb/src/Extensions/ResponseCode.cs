/*
 * Two-state outcome code; Accepted is zero, so an unset value reads as Accepted.
 */
namespace WeltaZo.Web.Extensions
{
    public enum ResponseCode
    {
        Accepted,
        Error
    }
}
