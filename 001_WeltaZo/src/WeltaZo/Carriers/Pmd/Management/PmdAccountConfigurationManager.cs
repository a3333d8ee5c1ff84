using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carriers.Pmd.Management
{
    /// <summary>
    /// Account-settings hooks for this carrier. Each hook hands the account to PmdConfigManager, so
    /// validation and lookup rules live in one place.
    /// </summary>
    internal class PmdAccountConfigurationManager : AccountConfigurationManager
    {
        protected override void OnAddValidation(Account account)
        {
            PmdConfigManager.ValidateAddAccount(account);
        }

        protected override void OnUpdateValidation(Account account)
        {
            PmdConfigManager.ValidateUpdateAccount(account);
        }

        /// <summary>
        /// The returned object is this carrier's account-properties instance, as resolved by
        /// PmdConfigManager.
        /// </summary>
        protected override object GetAccountAttribute(Account account)
        {
            return PmdConfigManager.GetAccount(account);
        }

        /// <summary>
        /// Static entry point so the upload and label code can read the carrier properties without
        /// a manager instance.
        /// </summary>
        public static PmdAccountProperties GetAccount(Account account)
        {
            return PmdConfigManager.GetAccount(account);
        }

        protected override void OnDeleteValidation(Account account)
        {
            PmdConfigManager.ValidateAddAccount(account);
        }
    }
}
