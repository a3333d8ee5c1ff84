using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Ftp;

using at;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using aLn;
#endif

namespace SddCarrier
{
	/// <summary>
	/// Every account operation is passed to WeltaZoProcessor.Accounts.SddAccountManager; SaveAccount and UpdateAccount both call SaveAccountProperties.
	/// </summary>
	class SddAccountManager : App.Shipping.Support.AccountManagerBase
	{
		protected override void SaveAccount(Account account)
		{
			WeltaZoProcessor.Accounts.SddAccountManager.SaveAccountProperties(account);
		}

		protected override void DeleteAccount(Account account)
		{
			WeltaZoProcessor.Accounts.SddAccountManager.DeleteAccountProperties(account);
		}

		protected override object CreateProperties(Account account)
		{
			return WeltaZoProcessor.Accounts.SddAccountManager.GetAccountProperties(account);
		}

		protected override void UpdateAccount(Account account)
		{
			WeltaZoProcessor.Accounts.SddAccountManager.SaveAccountProperties(account);
		}

		public static SddAccountProperties GetAccountProperties(WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier identifier)
		{
			return WeltaZoProcessor.Accounts.SddAccountManager.GetAccountProperties(new Account
			{
				SiteName = identifier.SiteName,
				CarrierAbbreviation = identifier.CarrierAbbreviation,
				AccountNumber = identifier.SiteAccountNumber
			});
		}
	}
}
