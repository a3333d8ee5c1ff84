using WeltaZo.Integration.DataObjects.Management;
using System;

namespace WeltaZo.Carriers.Pbi
{
    internal class PbiAccountHandler : CarrierModules.AccountHandler
    {
        /// <summary>
        /// Create and update both go through SaveAccount, so that method has to handle both a new
        /// account and an existing one.
        /// </summary>
        protected override void CreateAccount(Account account)
        {
            PbiAccountManager.Instance.SaveAccount(account);
        }

        protected override void DeleteAccount(Account account)
        {
            PbiAccountManager.Instance.DeleteAccount(account);
        }

        protected override Object LoadAccountProperties(Account account)
        {
            return PbiAccountManager.Instance.GetAccountProperties(account);
        }

        /// <summary>
        /// Static access to the same properties LoadAccountProperties returns, but typed, so
        /// callers need no handler instance or cast.
        /// </summary>
        public static PbiAccountProperties GetProperties(Account account)
        {
            return PbiAccountManager.Instance.GetAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            PbiAccountManager.Instance.SaveAccount(account);
        }
    }
}
