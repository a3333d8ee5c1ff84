/*
 * Routes the account manager's save, update, delete and create-properties hooks to
 * AccountUtil.PwtAccountData, so save and update both write the same stored properties. The static
 * helpers let a caller that holds only an AccountIdentifier read or write those properties by
 * building a temporary Account from it.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace bfo
{
    using at = DS;

    internal class ManifestAccountPropertiesProvider : App.Shipping.Support.AccountManagerBase
    {
        public ManifestAccountPropertiesProvider()
        { }

        protected override void SaveAccount(Account account)
        {
            AccountUtil.PwtAccountData.SaveAccountProperties(account);
        }

        protected override void DeleteAccount(Account account)
        {
            AccountUtil.PwtAccountData.DeleteAccountProperties(account);
        }

        /// <summary>
        /// No new properties are built here; the stored ones for the account are loaded and
        /// returned.
        /// </summary>
        protected override object CreateProperties(Account account)
        {
            return AccountUtil.PwtAccountData.LoadAccountProperties(account);
        }

        public static PwtAccountProperties GetAccountProperties(Account account)
        {
            return AccountUtil.PwtAccountData.LoadAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            AccountUtil.PwtAccountData.SaveAccountProperties(account);
        }

        /// <summary>
        /// Only site name, carrier abbreviation and account number are copied from the identifier;
        /// the account name is left unset for a load.
        /// </summary>
        public static PwtAccountProperties GetAccountProperties(AccountIdentifier identifier)
        {
            return AccountUtil.PwtAccountData.LoadAccountProperties(new Account()
            {
                SiteName = identifier.SiteName,
                CarrierAbbreviation = identifier.CarrierAbbreviation,
                AccountNumber = identifier.SiteAccountNumber
            });
        }

        /// <summary>
        /// Unlike the load helper, this also copies the account name and puts the properties in
        /// AccountProperties.Item, the slot ScanFormCloser and ManifestLabelBase read them from.
        /// </summary>
        public static void SaveAccountProperties(AccountIdentifier identifier, PwtAccountProperties accountProperties)
        {
            AccountUtil.PwtAccountData.SaveAccountProperties(new Account()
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
