/*
 * Routes account-property work for the Xpo carrier to the Xpo AccountHelper. The base-class
 * overrides for delete, save, create and update each make a single helper call. The static
 * convenience methods first build an Account from an AccountIdentifier, then call the helper.
 */
namespace UW
{
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;


    /// <summary>
    /// Provides functions to perform actions against Account objects as well as Account Properties objects.
    /// </summary>
    internal class XpoAccountHandler : App.Shipping.Support.AccountManagerBase
    {
        public static XpoAccountProperties GetProperties(Account account)
        {
            return WeltaZo.Integration.Logic.Carrier.Xpo.AccountHelper.GetAccountProperties(account);
        }

        protected override void DeleteAccount(Account account)
        {
            WeltaZo.Integration.Logic.Carrier.Xpo.AccountHelper.DeleteAccountProperties(account);
        }

        protected override void SaveAccount(Account account)
        {
            WeltaZo.Integration.Logic.Carrier.Xpo.AccountHelper.SaveAccountProperties(account);
        }

        /// <summary>
        /// Makes the same helper read as GetProperties, so properties created for an account come
        /// from the helper for that account.
        /// </summary>
        protected override object CreateProperties(Account account)
        {
            return WeltaZo.Integration.Logic.Carrier.Xpo.AccountHelper.GetAccountProperties(account);
        }

        /// <summary>
        /// Update and SaveAccount make the same SaveAccountProperties call, so any difference
        /// between updating and saving has to come from the helper.
        /// </summary>
        protected override void UpdateAccount(Account account)
        {
            WeltaZo.Integration.Logic.Carrier.Xpo.AccountHelper.SaveAccountProperties(account);
        }

        #region Convience Methods that handle mixing the Account/Properties together for concrete return or use.

        public static XpoAccountProperties GetProperties(AccountIdentifier identifier)
        {
            // Only the site, carrier and account number are set for this read; AccountName and
            // AccountProperties keep their defaults.
            Account account = new Account
            {
                SiteName = identifier.SiteName,
                CarrierAbbreviation = identifier.CarrierAbbreviation,
                AccountNumber = identifier.SiteAccountNumber

            };

            return WeltaZo.Integration.Logic.Carrier.Xpo.AccountHelper.GetAccountProperties(account);
        }

        public static void AddUpdate(AccountIdentifier identifier, XpoAccountProperties accountProperties)
        {
            // SiteAccountNumber and SiteAccountName map onto AccountNumber and AccountName. The
            // typed Xpo properties go into AccountProperties.Item, which is how the Account
            // carries them to the save call.
            Account account = new Account
            {
                SiteName = identifier.SiteName,
                CarrierAbbreviation = identifier.CarrierAbbreviation,
                AccountNumber = identifier.SiteAccountNumber,
                AccountName = identifier.SiteAccountName,
                AccountProperties = new AccountProperties
                {
                    Item = accountProperties
                }
            };

            WeltaZo.Integration.Logic.Carrier.Xpo.AccountHelper.SaveAccountProperties(account);
        }

        #endregion
    }
}
