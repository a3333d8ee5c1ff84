namespace Pelreto.DalsalorLinkH
{
    /// <summary>
    /// Status of one network path as GetNetworkStatus reports it. The component numbers the
    /// values; no caller reads a member by name, so none is declared here.
    /// </summary>
    public enum NetworkStatus
    {
    }

    /// <summary>
    /// Kind of a phone list entry as IPhoneNumber.Type reports it. The component numbers the
    /// values; no caller reads a member by name, so none is declared here.
    /// </summary>
    public enum PhoneNumberType
    {
    }
}
