/*
 * Connects GSO account storage to AccountManagerBase. Each overridden hook forwards to
 * GsoAccountStore, and the static GetGsoAccountProperties reads the same properties as
 * CreateProperties without needing an instance.
 */
using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Management;
using GsoAccountData;

namespace GsoAccounts
{
    internal class GsoAccountRepository : AccountManagerBase
    {
        protected override void SaveAccount(Account account)
        {
            GsoAccountStore.SaveAccountProperties(account);
        }

        protected override void DeleteAccount(Account account)
        {
            GsoAccountStore.DeleteAccountProperties(account);
        }

        protected override object CreateProperties(Account account)
        {
            return GsoAccountStore.GetAccountProperties(account);
        }

        /// <summary>
        /// Gets the GSO account settings.
        /// </summary>
        public static GsoAccountProperties GetGsoAccountProperties(Account account)
        {
            return GsoAccountStore.GetAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            // Update shares the save call, so the update and save hooks write in exactly the same
            // way.
            GsoAccountStore.SaveAccountProperties(account);
        }
    }
}
