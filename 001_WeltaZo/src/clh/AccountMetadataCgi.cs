/*
 * Adapts the shared account manager base to ManagementDataAccessLayer: each override passes its
 * Account straight to that layer. The static helpers let callers read or save FxfAccountProperties
 * using only an AccountIdentifier, without building an Account themselves.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.BusinessObjects.Carriers.Fedex;

namespace clh
{
    class AccountMetadataCgi : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(Account account)
        {
            ManagementDataAccessLayer.SaveAccount(account);
        }

        protected override void DeleteAccount(Account account)
        {
            ManagementDataAccessLayer.DeleteAccount(account);
        }

        protected override object CreateProperties(Account account)
        {
            return ManagementDataAccessLayer.GetAccountProperties(account);
        }

        public static FxfAccountProperties GetAccountProperties(Account account)
        {
            return ManagementDataAccessLayer.GetAccountProperties(account);
        }

        /// <summary>
        /// Updating uses the same SaveAccount call as saving, so both paths send identical data to
        /// the layer.
        /// </summary>
        protected override void UpdateAccount(Account account)
        {
            ManagementDataAccessLayer.SaveAccount(account);
        }

        public static FxfAccountProperties GetAccountProperties(AccountIdentifier identifier)
        {
            // Builds an Account used only for the lookup: SiteAccountNumber fills AccountNumber,
            // and no name or properties are set.
            return ManagementDataAccessLayer.GetAccountProperties(new Account()
            {
                 SiteName = identifier.SiteName,
                 CarrierAbbreviation = identifier.CarrierAbbreviation,
                 AccountNumber = identifier.SiteAccountNumber
            });
        }

        public static void SaveAccountProperties(AccountIdentifier identifier, FxfAccountProperties accountProperties)
        {
            // The FxfAccountProperties are wrapped as AccountProperties.Item, and SiteAccountName
            // is copied as well, unlike the read path above.
            ManagementDataAccessLayer.SaveAccount(new Account()
            {
                SiteName = identifier.SiteName,
                CarrierAbbreviation = identifier.CarrierAbbreviation,
                AccountNumber = identifier.SiteAccountNumber,
                AccountName = identifier.SiteAccountName,
                AccountProperties = new AccountProperties()
                {
                    Item = accountProperties
                }
            });
        }
    }
}
