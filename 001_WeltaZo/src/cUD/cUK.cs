using WeltaZo.End.Persistence;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace cUD
{
    /// <summary>
    /// Account settings store for Endicia; all reads and writes go through EndAccountRepository.
    /// </summary>
    internal class cUK : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(Account account)
        {
            EndAccountRepository.SaveAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            EndAccountRepository.SaveAccountProperties(account);
        }

        protected override void DeleteAccount(Account account)
        {
            EndAccountRepository.DeleteAccountProperties(account);
        }

        protected override object CreateProperties(Account account)
        {
            return EndAccountRepository.GetAccountProperties(account);
        }

        /// <summary>
        /// The Endicia properties of an account; its SiteAccountNumber is the account's number.
        /// </summary>
        public static EndAccountProperties bo(AccountIdentifier identifier)
        {
            return EndAccountRepository.GetAccountProperties(new Account { SiteName = identifier.SiteName, CarrierAbbreviation = identifier.CarrierAbbreviation, AccountNumber = identifier.SiteAccountNumber });
        }
    }
}
