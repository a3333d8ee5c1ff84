/*
 * Routes every account-property hook it overrides from the shared base controller to the static
 * Ggi.AccountController, so this class does no data access of its own.
 */
using WeltaZo.Carriers.Abstract;
using WeltaZo.Integration.DataObjects.Management;
using Ggi = WeltaZo.Carriers.Ggi.Management;

namespace WeltaZo.Gso.Management
{
    class AccountController : AbstractAccountController
    {

        #region Overridden
        protected override void OnSaveAccountProperties(Account account)
        {
            Ggi.AccountController.SaveAccountProperties(account);
        }

        protected override void OnDeleteAccountProperties(Account account)
        {
            Ggi.AccountController.DeleteAccountProperties(account);
        }

        protected override object OnGetAccountProperties(Account account)
        {
            return Ggi.AccountController.GetAccountProperties(account);
        }

        /// <summary>
        /// A typed public accessor for the same read, returning GgiAccountProperties where the
        /// override returns object.
        /// </summary>
        public static GgiAccountProperties GetGgiAccountProperties(Account account)
        {
            return Ggi.AccountController.GetAccountProperties(account);
        }

        /// <summary>
        /// Update uses the same save call as OnSaveAccountProperties.
        /// </summary>
        protected override void OnUpdateAccountProperties(Account account)
        {
            Ggi.AccountController.SaveAccountProperties(account);
        }
        #endregion Overridden
    }
}
