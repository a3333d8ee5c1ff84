using WeltaZo.Integration.Carriers;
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
            Account item = AccountManager.SiteRegistry.eA(siteName).mm(carrierAbbreviation, accountName, accountNumber);
            item.AccountProperties = new AccountProperties();
            item.AccountProperties.Item = this.GetProperties(item);
            return item;
        }

        public void AddAccount(Account account)
        {
            // mb runs before SaveAccount. If saving throws, mc is tried, any error from it is
            // dropped, and the save exception is rethrown with its stack.
            rN.vX.mb(account);
            try
            {
                this.SaveAccount(account);
            }
            catch
            {
                try
                {
                    rN.vX.mc(account);
                }
                catch { }
                throw;
            }
        }

        public void RemoveAccount(Account account)
        {
            // DeleteAccount runs first, so an exception from it skips mc.
            this.DeleteAccount(account);
            rN.vX.mc(account);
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
            rN.vX.md(account);
        }

        protected abstract void SaveAccount(Account account);

        protected abstract object CreateProperties(Account account);

        protected abstract void UpdateAccount(Account account);

        protected abstract void DeleteAccount(Account account);
    }
}
