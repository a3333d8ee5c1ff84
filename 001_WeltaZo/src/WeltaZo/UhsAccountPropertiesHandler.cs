/*
 * Routes the base handler's account property hooks to the UhsAccountPropertiesManager singleton.
 * Add and update both save, delete removes, and get returns the stored properties. The static
 * GetUhsAccountProperties does the same lookup, typed as UhsAccountProperties, for callers that
 * have no handler instance.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo
{
    /// <summary>
    /// UHS Account Properties Handler
    /// </summary>
    internal class UhsAccountPropertiesHandler : AccountPropertiesHandler
    {
        protected override void AddAccountProperties(Account account)
        {
            UhsAccountPropertiesManager.Instance.SaveAccountProperties(account);
        }

        protected override void DeleteAccountProperties(Account account)
        {
            UhsAccountPropertiesManager.Instance.DeleteAccountProperties(account);
        }

        protected override object GetAccountProperties(Account account)
        {
            return UhsAccountPropertiesManager.Instance.GetAccountProperties(account);
        }

        /// <summary>
        /// Same lookup as GetAccountProperties, but callable without a handler and returned with
        /// its concrete type.
        /// </summary>
        public static UhsAccountProperties GetUhsAccountProperties(Account account)
        {
            return UhsAccountPropertiesManager.Instance.GetAccountProperties(account);
        }

        protected override void UpdateAccountProperties(Account account)
        {
            UhsAccountPropertiesManager.Instance.SaveAccountProperties(account);
        }
    }
}
