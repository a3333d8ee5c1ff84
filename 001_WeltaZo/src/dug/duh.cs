/*
 * Connects the shared account manager to ASC storage. Save and update both write the account's ASC
 * properties and delete removes them. CreateProperties and the static Vf both load the properties
 * from the repository, Vf without needing a manager instance.
 */
using Bx;
using WeltaZo.Integration.Resources;

namespace dug
{
    internal class duh : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            AscAccounts.AscAccountRepository.SaveAscAccountProperties(account);
        }

        protected override void DeleteAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            AscAccounts.AscAccountRepository.DeleteAscAccountProperties(account);
        }

        protected override object CreateProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return AscAccounts.AscAccountRepository.LoadAscAccountProperties(account);
        }

        /// <summary>
        /// Static, so callers can load an account's ASC properties without creating a manager.
        /// </summary>
        public static WeltaZo.Integration.DataObjects.Management.AscAccountProperties Vf(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return AscAccounts.AscAccountRepository.LoadAscAccountProperties(account);
        }

        protected override void UpdateAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            AscAccounts.AscAccountRepository.SaveAscAccountProperties(account);
        }
    }
}
