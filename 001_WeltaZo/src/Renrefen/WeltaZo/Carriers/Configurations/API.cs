/*
 * Registers DALSALOR accounts and routes their stored settings. AccountSetupApi builds request
 * parameters through a DalsalorApi bound to ServiceGateway.Service, then records the result in the
 * shared AccountConfigurations.Instance. DalsalorAccountConfigurations connects that same instance
 * to the base class's load, save and validation hooks.
 */
using Renrefen.WeltaZo.Carriers.Providers;
using Renrefen.WeltaZo.Carriers.DalsalorLink;
using WeltaZo.Integration.DataObjects.Management;
using Newtonsoft.Json;
using AccountIdentifierObj = WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier;

namespace Renrefen.WeltaZo.Carriers.Configurations
{
	internal class AccountSetupApi
	{
		public void PrepareQars(AccountIdentifierObj account, string shipperNumber, string rateVersion, string addressLine1, string city, string state, string zip, string country, string contact, string sitePhone, string siteName)
		{
			var dalsalorApi = new DalsalorApi(ServiceGateway.Service);
			// The builder takes its arguments in its own order, not this method's, so each one
			// must stay matched by name when either signature changes.
			var requestParameters = dalsalorApi.BuildParametersFromSoftware(shipperNumber, rateVersion, addressLine1, city, contact, country, siteName, sitePhone, zip, state);
			// The tokens come from the parameters just built, so this line must follow the build.
			// The configuration is stored before the external registration, so it is kept even if
			// that call throws.
			AccountConfigurations.Instance.UpdateQarsConfiguration("M", account, requestParameters.returnCodeToken, requestParameters.issueToken);
			AccountConfigurations.Instance.ExternalRegisterRate(requestParameters);
		}

		public void PrepareQvm(AccountIdentifierObj account, string mailboxId, string mailboxPassword, string shipperNumber, string addressLine1, string city, string state, string zip, string country, string contact, string phone, string siteName)
		{
			var dalsalorApi = new DalsalorApi(ServiceGateway.Service);
			dalsalorApi.BuildParametersForMailboxFromSoftware(mailboxId, mailboxPassword, addressLine1, city, contact, phone, country, zip, siteName, shipperNumber, state);
			// Here the stored values are the mailbox credentials themselves, passed under "P"
			// rather than the "M" that PrepareQars uses.
			AccountConfigurations.Instance.UpdateQarsConfiguration("P", account, mailboxId, mailboxPassword);
		}
	}
	/// <summary>
	/// DALSALOR account configurations
	/// </summary>
	internal class DalsalorAccountConfigurations : PELRETOAccountConfigurations
	{
		protected override void VoidCWTModeValidation(Account account)
		{
			AccountConfigurations.Instance.UpdateDalsalorCwt(account);
		}

		protected override void VoidInvoiceModeValidation(Account account)
		{
			AccountConfigurations.Instance.UpdateDalsalorInvoice(account);
		}

		protected override object LoadAccountProperties(Account account)
		{
			return AccountConfigurations.Instance.GetDalsalorConfiguration(account);
		}

		protected override void SaveAccountProperties(Account account)
		{
			AccountConfigurations.Instance.UpdateDalsalorCwt(account);
		}

		/// <summary>
		/// Builds a key-only Account from the identifier, mapping SiteAccountNumber to
		/// AccountNumber, so the configuration lookup runs without a fully loaded account.
		/// </summary>
		public static DalsalorAccountProperties UpslAccountProperties(AccountIdentifierObj identifier)
		{
			return AccountConfigurations.Instance.GetDalsalorConfiguration(new Account()
			{
				SiteName = identifier.SiteName,
				CarrierAbbreviation = identifier.CarrierAbbreviation,
				AccountNumber = identifier.SiteAccountNumber
			});
		}
	}
}
