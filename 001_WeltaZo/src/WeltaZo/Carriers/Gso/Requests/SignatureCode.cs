/*
 * Three signature options for Gso requests; an unset value means SIG_REQD, value zero.
 */
namespace WeltaZo.Carriers.Gso.Requests
{
    public enum SignatureCode
    {
        SIG_REQD,
        SIG_NOT_REQD,
        ADULT_SIG_REQD
    }
}
