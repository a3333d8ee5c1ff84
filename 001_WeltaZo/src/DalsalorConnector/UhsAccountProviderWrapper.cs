using WeltaZo.Integration.DataObjects.Management;

namespace DalsalorConnector
{
    /// <summary>
    /// Account UHS properties updater.
    /// </summary>
    internal class UhsAccountProviderWrapper : App.Shipping.Support.AccountManagerBase
    {
        /// <summary>
        /// SaveAccount and UpdateAccount both call WeltaZo.Integration.Management.Core.Uhs.Uhs.SaveAccount with the account.
        /// </summary>
        protected override void SaveAccount(Account account)
        {
            WeltaZo.Integration.Management.Core.Uhs.Uhs.SaveAccount(account);
        }

        protected override void DeleteAccount(Account account)
        {
            WeltaZo.Integration.Management.Core.Uhs.Uhs.DeleteAccount(account);
        }

        protected override object CreateProperties(Account account)
        {
            return WeltaZo.Integration.Management.Core.Uhs.Uhs.GetAccountProperties(account);
        }

        /// <summary>
        /// Static entry for callers that have no wrapper instance; returns the same value as CreateProperties.
        /// </summary>
        public static UhsAccountProperties GetUhsAccountProperties(Account account)
        {
            return WeltaZo.Integration.Management.Core.Uhs.Uhs.GetAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            WeltaZo.Integration.Management.Core.Uhs.Uhs.SaveAccount(account);
        }
    }
}
