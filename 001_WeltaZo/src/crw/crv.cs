using WeltaZo.Integration.DataObjects.Management;

namespace crw
{
    /// <summary>
    /// The FedEx accounts whose meter is a FedEx Ship Manager Server (FSMS) meter.
    /// </summary>
    internal static class crv
    {
        /// <summary>
        /// True when the site's FDX account of that number and name ships through an FSMS meter.
        /// </summary>
        public static bool crx(string siteName, string accountNumber, string accountName)
        {
            Account account = at.dD.dK.eA(siteName).GetAccountByIdentifier("FDX", accountName, accountNumber);
            return account != null && DSFdx.FdxAccountData.GetAccountProperties(account).MeterType == FdxMeterType.FSMS;
        }
    }
}
