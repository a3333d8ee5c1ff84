/*
 * Connects the account manager base to RrdData's stored account properties. Each save, update,
 * delete and properties request goes to RrdData.Instance. Save and update call the same method, so
 * both persist in the same way.
 */
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Modules.RrdGeneric
{
    class RrdAccountModule : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(Account account)
        {
            RrdData.Instance.SaveAccountProperties(account);
        }

        protected override void DeleteAccount(Account account)
        {
            RrdData.Instance.DeleteAccountProperties(account);
        }

        protected override object CreateProperties(Account account)
        {
            return RrdData.Instance.GetAccountProperties(account);
        }

        /// <summary>
        /// Static so that code without a module instance, such as the close process, can load the
        /// same properties that CreateProperties returns.
        /// </summary>
        public static RrdAccountProperties GetAccountProperties(Account account)
        {
            return RrdData.Instance.GetAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            RrdData.Instance.SaveAccountProperties(account);
        }
    }
}
