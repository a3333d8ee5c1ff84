#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Carriers;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources.Logging;

namespace App.Shipping.Support
{
    internal abstract class AccountManagerBase : AccountProviderBase
    {
        public Account CreateAccount(string siteName, string carrierAbbreviation, string accountName, string accountNumber)
        {
            // The returned account gets a new AccountProperties whose Item comes from
            // CreateProperties.
            Account item = at.dD.dK.eA(siteName).GetAccountByIdentifier(carrierAbbreviation, accountName, accountNumber);
            item.AccountProperties = new AccountProperties();
            item.AccountProperties.Item = this.GetProperties(item);
            return item;
        }

        public void AddAccount(Account account)
        {
            // InsertAccount runs before SaveAccount. If saving throws, DeleteAccount is tried, any error from it is
            // dropped, and the save exception is rethrown with its stack.
            global::DataAccess.ManagementDataManager.InsertAccount(account);
            try
            {
                this.SaveAccount(account);
            }
            catch
            {
                try
                {
                    global::DataAccess.ManagementDataManager.DeleteAccount(account);
                }
                catch { }
                throw;
            }
        }

        public void RemoveAccount(Account account)
        {
            // The carrier DeleteAccount runs first, so an exception from it skips the account row delete.
            this.DeleteAccount(account);
            global::DataAccess.ManagementDataManager.DeleteAccount(account);
        }

        public object GetProperties(Account account)
        {
            return this.CreateProperties(account);
        }

        public void ModifyAccount(Account account)
        {
            // An exception from validation skips UpdateAccount.
            this.ValidateAccount(account);
            this.UpdateAccount(account);
        }

        public void ValidateAccount(Account account)
        {
            global::DataAccess.ManagementDataManager.UpdateAccount(account);
        }

        protected abstract void SaveAccount(Account account);

        protected abstract object CreateProperties(Account account);

        protected abstract void UpdateAccount(Account account);

        protected abstract void DeleteAccount(Account account);
    }
}
