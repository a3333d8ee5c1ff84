/*
 * Rates a transaction exception as Weak or Strong; Weak is the zero default.
 */
using System.Web.Services;

namespace WeltaZo.Web.Support
{
    public enum TransactionExceptionStrengthType
    {
        Weak,
        Strong
    }
}
