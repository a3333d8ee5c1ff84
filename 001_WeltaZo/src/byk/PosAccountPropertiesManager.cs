/*
 * Connects the save, update, delete and property-creation hooks of AccountManagerBase to methods
 * on bJH.YS, and offers static lookups that return PosAccountProperties. Save and update both call
 * bJJ, so an update is stored exactly as a save is. Property creation and both static lookups go
 * through bJI, so they give the same result for the same account.
 */
namespace byk
{
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;

    internal class PosAccountPropertiesManager : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            bJH.YS.bJJ(account);
        }

        protected override void DeleteAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            bJH.YS.bJM(account);
        }

        protected override object CreateProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return bJH.YS.bJI(account);
        }

        protected override void UpdateAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            bJH.YS.bJJ(account);
        }

        public static PosAccountProperties GetAccountProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return bJH.YS.bJI(account);
        }

        /// <summary>
        /// Builds a throwaway Account holding only the site name, the carrier abbreviation and the
        /// identifier's SiteAccountNumber as AccountNumber, so bJI gets no other account data.
        /// </summary>
        public static PosAccountProperties GetAccountProperties(AccountIdentifier identifier)
        {
            return bJH.YS.bJI(new Account
            {
                SiteName = identifier.SiteName,
                CarrierAbbreviation = identifier.CarrierAbbreviation,
                AccountNumber = identifier.SiteAccountNumber
            });
        }
    }
}
