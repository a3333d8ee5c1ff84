using at;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using bXW;
#endif
using WeltaZo.Integration.DataObjects.Management;

namespace bVz
{
    /// <summary>
    /// Routes account property handling for the framework to the matching MiretoAccountStore calls.
    /// </summary>
    internal class bVx : App.Shipping.Support.AccountManagerBase
    {
        /// <summary>
        /// Does the same call as bp.
        /// </summary>
        protected override void SaveAccount(Account account)
        {
            MiretoAccountData.MiretoAccountStore.SaveAccountProperties(account);
        }

        protected override void DeleteAccount(Account account)
        {
            MiretoAccountData.MiretoAccountStore.DeleteAccountProperties(account);
        }

        protected override object CreateProperties(Account account)
        {
            return MiretoAccountData.MiretoAccountStore.GetAccountProperties(account);
        }

        /// <summary>
        /// Gives callers outside the framework the same properties that bo returns.
        /// </summary>
        public static MiretoAccountProperties Vf(Account account)
        {
            return MiretoAccountData.MiretoAccountStore.GetAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            MiretoAccountData.MiretoAccountStore.SaveAccountProperties(account);
        }
    }
}
