/*
 * Names two service levels; Ground has value zero, so it is the default.
 */
namespace WeltaZo.Web.Extensions.API.Enums
{
    public enum ServiceLevelType
    {
        Ground,
        Economy
    }
}
