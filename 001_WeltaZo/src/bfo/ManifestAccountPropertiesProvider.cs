using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace bfo
{
    using at = DS;

    internal class ManifestAccountPropertiesProvider : App.Shipping.Support.AccountManagerBase
    {
        public ManifestAccountPropertiesProvider()
        { }

        /// <summary>
        /// The same call, blD.YS.blG, serves both this override and bp.
        /// </summary>
        protected override void bn(Account account)
        {
            blD.YS.blG(account);
        }

        protected override void bq(Account account)
        {
            blD.YS.blJ(account);
        }

        protected override object bo(Account account)
        {
            return blD.YS.blE(account);
        }

        /// <summary>
        /// This public static entry point reads the same properties as the bo override, without
        /// needing a provider instance.
        /// </summary>
        public static PwtAccountProperties GetAccountProperties(Account account)
        {
            return blD.YS.blE(account);
        }

        protected override void bp(Account account)
        {
            blD.YS.blG(account);
        }

        /// <summary>
        /// Only site, carrier and account number are copied into the lookup Account. These fields
        /// appear to be the key for reading the properties.
        /// </summary>
        public static PwtAccountProperties GetAccountProperties(AccountIdentifier identifier)
        {
            return blD.YS.blE(new Account()
            {
                SiteName = identifier.SiteName,
                CarrierAbbreviation = identifier.CarrierAbbreviation,
                AccountNumber = identifier.SiteAccountNumber
            });
        }

        /// <summary>
        /// Unlike the read, the save also carries the account name, and wraps the properties in
        /// AccountProperties.Item.
        /// </summary>
        public static void SaveAccountProperties(AccountIdentifier identifier, PwtAccountProperties accountProperties)
        {
            blD.YS.blG(new Account()
            {
                SiteName = identifier.SiteName,
                CarrierAbbreviation = identifier.CarrierAbbreviation,
                AccountNumber = identifier.SiteAccountNumber,
                AccountName = identifier.SiteAccountName,
                AccountProperties = new AccountProperties() { Item = accountProperties }
            });
        }
    }
}
