/*
 * Connects the account-manager hooks of AccountManagerBase to static stored-procedure calls on
 * RsdStoredProceduresRepository, and defines the rule exception used by this integration with a
 * fixed error code.
 */
using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.TmsPelreto.Roadie
{
    internal class RoadieAccountPropertyCredentialConverter : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            WeltaZo.Carriers.Rsd.Repositories.RsdStoredProceduresRepository.SaveAccountProperties(account);
        }

        protected override void DeleteAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            WeltaZo.Carriers.Rsd.Repositories.RsdStoredProceduresRepository.DeleteAccountProperties(account);
        }

        /// <summary>
        /// The properties object is fetched from the repository on each call rather than built
        /// here, so it reflects whatever the stored procedures return for this account.
        /// </summary>
        protected override object CreateProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return WeltaZo.Carriers.Rsd.Repositories.RsdStoredProceduresRepository.GetAccountProperties(account);
        }

        /// <summary>
        /// Static twin of CreateProperties that returns the typed result, so callers can read
        /// properties without an instance.
        /// </summary>
        public static RsdAccountProperties GetAccountProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return WeltaZo.Carriers.Rsd.Repositories.RsdStoredProceduresRepository.GetAccountProperties(account);
        }

        /// <summary>
        /// Update goes through the same save procedure as SaveAccount, so both paths write account
        /// properties the same way.
        /// </summary>
        protected override void UpdateAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            WeltaZo.Carriers.Rsd.Repositories.RsdStoredProceduresRepository.SaveAccountProperties(account);
        }
    }

    internal class RoadieRuleException : WeltaZoRuleException
    {
        private static int _errorCode = 903;

        /// <summary>
        /// The message gets a fixed suffix, e.g. "Bad zip" becomes "Bad zip(Rsd)", and every
        /// instance carries error code 903.
        /// </summary>
        public RoadieRuleException(string errorMessage)
            : base(string.Format("{0}(Rsd)", errorMessage), _errorCode)
        {
        }

        public RoadieRuleException(string errorMessage, Exception innerException)
            : base(string.Format("{0}(Rsd)", errorMessage), _errorCode, innerException)
        {
        }
    }
}
