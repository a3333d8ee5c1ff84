using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carrier.Dhl
{
    internal class DhlAccountManager : App.Shipping.Support.AccountManagerBase
    {
        /// <summary>
        /// The overrides SaveAccount and UpdateAccount both delegate to SaveAccount.
        /// </summary>
        protected override void SaveAccount(Account account)
        {
            DhlIntegration.DhlAccountManager.SaveAccount(account);
        }

        protected override void DeleteAccount(Account account)
        {
            DhlIntegration.DhlAccountManager.DeleteAccount(account);
        }

        /// <summary>
        /// Returns whatever GetAccount produces for the account.
        /// </summary>
        protected override object CreateProperties(Account account)
        {
            return DhlIntegration.DhlAccountManager.GetAccount(account);
        }

        protected override void UpdateAccount(Account account)
        {
            DhlIntegration.DhlAccountManager.SaveAccount(account);
        }
    }
}
