using at;
using System.ServiceModel;
using WeltaZo.Carriers.Stp.Proxy;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace aLe
{
	/// <summary>
	/// Account settings store for Stamps.com; all reads and writes go through aOl.YS.
	/// </summary>
	internal class StpAccountManager : bg
	{
		#region Overrides
		protected override void bn(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            aOl.YS.aOn(account);
        }

        protected override void bq(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            aOl.YS.aOo(account);
        }

        protected override object bo(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return aOl.YS.aOm(account);
        }

        /// <summary>
        /// Does the same as bn: both call aOn.
        /// </summary>
        protected override void bp(WeltaZo.Integration.DataObjects.Management.Account account)
		{
			aOl.YS.aOn(account);
		}
		#endregion
        #region Overloads
        /// <summary>
        /// The identifier's SiteAccountNumber becomes the lookup account's AccountNumber; the cast
        /// throws if the stored properties are of another type.
        /// </summary>
        public static StpAccountProperties GetAccountProperties(AccountIdentifier identifier)
        {
            return (StpAccountProperties)aOl.YS.aOm(new WeltaZo.Integration.DataObjects.Management.Account() { SiteName = identifier.SiteName, CarrierAbbreviation = identifier.CarrierAbbreviation, AccountNumber = identifier.SiteAccountNumber });
        }
        #endregion
    }
}
