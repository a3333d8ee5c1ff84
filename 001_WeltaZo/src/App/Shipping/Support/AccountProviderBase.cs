using WeltaZo.Integration.DataObjects.Management;

namespace App.Shipping.Support
{
    /// <summary>
    /// The account repository of a carrier module: finds a site's carrier account by its name or
    /// number, through the shared site store.
    /// </summary>
    internal abstract class AccountProviderBase
    {
        public virtual Account FindAccount(string siteName, string carrierAbbreviation, string accountName, string accountNumber)
        {
            return at.dD.dK.eA(siteName).GetAccountByIdentifier(carrierAbbreviation, accountName, accountNumber);
        }
    }
}
