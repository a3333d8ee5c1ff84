/*
 * Stores and loads UMI account properties for the account base class by passing each call to
 * UmiAccountDataAccess; saving and updating both go through SaveAccountProperties.
 */
using WeltaZo.Integration.DataObjects.Management;

namespace bqc
{
    internal class UmiAccountManager : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(Account account)
        {
            WeltaZo.DataAccess.UmiAccountDataAccess.SaveAccountProperties(account);
        }

        protected override void DeleteAccount(Account account)
        {
            WeltaZo.DataAccess.UmiAccountDataAccess.DeleteAccountProperties(account);
        }

        protected override object CreateProperties(Account account)
        {
            return WeltaZo.DataAccess.UmiAccountDataAccess.GetAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            WeltaZo.DataAccess.UmiAccountDataAccess.SaveAccountProperties(account);
        }

        /// <summary>
        /// Being static, this lets other UMI classes load the properties without an instance, as
        /// UmiCloseProcessor does when the account carries none.
        /// </summary>
        public static UmiAccountProperties GetAccountProperties(Account account)
        {
            return WeltaZo.DataAccess.UmiAccountDataAccess.GetAccountProperties(account);
        }
    }
}
