using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Ftp;

using at;
using aLn;

namespace SddCarrier
{
	/// <summary>
	/// Every account operation is passed to aWt.YS; bn and bp both call aWv.
	/// </summary>
	class SddAccountManager : bg
	{
		protected override void bn(Account account)
		{
			aWt.YS.aWv(account);
		}

		protected override void bq(Account account)
		{
			aWt.YS.aWy(account);
		}

		protected override object bo(Account account)
		{
			return aWt.YS.aWu(account);
		}

		protected override void bp(Account account)
		{
			aWt.YS.aWv(account);
		}

		public static SddAccountProperties GetAccountProperties(WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier identifier)
		{
			return aWt.YS.aWu(new Account
			{
				SiteName = identifier.SiteName,
				CarrierAbbreviation = identifier.CarrierAbbreviation,
				AccountNumber = identifier.SiteAccountNumber
			});
		}
	}
}
