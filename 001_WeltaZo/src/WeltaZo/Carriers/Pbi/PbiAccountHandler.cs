/*
 * Routes the account manager base class's account operations to PbiCarrier.Data.PbiAccountData,
 * which stores the carrier-specific account properties. Saving and updating call the same save
 * method, so this class does not tell new accounts from existing ones.
 */
using WeltaZo.Integration.DataObjects.Management;
using System;

namespace WeltaZo.Carriers.Pbi
{
    internal class PbiAccountHandler : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(Account account)
        {
            PbiCarrier.Data.PbiAccountData.SaveAccountProperties(account);
        }

        protected override void DeleteAccount(Account account)
        {
            PbiCarrier.Data.PbiAccountData.DeleteAccountProperties(account);
        }

        protected override Object CreateProperties(Account account)
        {
            return PbiCarrier.Data.PbiAccountData.GetAccountProperties(account);
        }

        /// <summary>
        /// Static counterpart of CreateProperties that returns the typed properties without needing
        /// a handler instance.
        /// </summary>
        public static PbiAccountProperties GetProperties(Account account)
        {
            return PbiCarrier.Data.PbiAccountData.GetAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            PbiCarrier.Data.PbiAccountData.SaveAccountProperties(account);
        }
    }
}
