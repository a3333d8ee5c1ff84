/*
 * Connects the base account manager's save, delete, update and property-loading hooks to
 * StpData.StpAccountRepository, so that every account change for this carrier goes through that
 * repository. Saving and updating both call SaveAccountProperties, so an update has the same
 * effect as a save. The static GetAccountProperties lets callers that hold only an
 * AccountIdentifier load the properties: it builds a short-lived Account from the identifier's
 * site name, carrier abbreviation and site account number, then casts the repository result.
 */
using at;
using System.ServiceModel;
using WeltaZo.Carriers.Stp.Proxy;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace aLe
{
	internal class StpAccountManager : App.Shipping.Support.AccountManagerBase
	{
		#region Overrides
		protected override void SaveAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            StpData.StpAccountRepository.SaveAccountProperties(account);
        }

        protected override void DeleteAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            StpData.StpAccountRepository.DeleteAccountProperties(account);
        }

        protected override object CreateProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return StpData.StpAccountRepository.GetAccountProperties(account);
        }

        /// <summary>
        /// Update has no separate repository call; it rewrites the account properties exactly as
        /// SaveAccount does.
        /// </summary>
        protected override void UpdateAccount(WeltaZo.Integration.DataObjects.Management.Account account)
		{
			StpData.StpAccountRepository.SaveAccountProperties(account);
		}
		#endregion
        #region Overloads
        public static StpAccountProperties GetAccountProperties(AccountIdentifier identifier)
        {
            // The cast requires the repository to return StpAccountProperties for this carrier.
            // Any other type throws InvalidCastException here.
            return (StpAccountProperties)StpData.StpAccountRepository.GetAccountProperties(new WeltaZo.Integration.DataObjects.Management.Account() { SiteName = identifier.SiteName, CarrierAbbreviation = identifier.CarrierAbbreviation, AccountNumber = identifier.SiteAccountNumber });
        }
        #endregion
    }
}
