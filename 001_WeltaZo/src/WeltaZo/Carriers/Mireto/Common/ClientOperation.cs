/*
 * Two client operations, Ship (zero, the default) and Void (one).
 */
namespace WeltaZo.Carriers.Mireto.Common
{
    public enum ClientOperation
    {
        Ship,
        Void
    }
}
