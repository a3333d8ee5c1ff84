/*
 * Maps the base account manager's save, update, create-properties and delete hooks onto static
 * PmdAccountManager calls, so saving and updating write the account properties the same way.
 * GetAccount returns the same properties as CreateProperties, but typed, for callers such as the
 * distribution upload.
 */
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carriers.Pmd.Management
{
    internal class PmdAccountConfigurationManager : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(Account account)
        {
            WeltaZo.Management.PMD.PmdAccountManager.SaveAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            WeltaZo.Management.PMD.PmdAccountManager.SaveAccountProperties(account);
        }

        protected override object CreateProperties(Account account)
        {
            return WeltaZo.Management.PMD.PmdAccountManager.GetAccountProperties(account);
        }

        public static PmdAccountProperties GetAccount(Account account)
        {
            return WeltaZo.Management.PMD.PmdAccountManager.GetAccountProperties(account);
        }

        protected override void DeleteAccount(Account account)
        {
            WeltaZo.Management.PMD.PmdAccountManager.DeleteAccountProperties(account);
        }
    }
}
