/*
 * Adapts the AccountManagerBase hooks to static FimAccountDataAccess calls, and adds static
 * helpers for callers that hold only a shipping AccountIdentifier. SaveAccount and UpdateAccount
 * both go to the same data-access SaveAccount, so the choice between creating and changing a row
 * rests with that call. The identifier helpers build a temporary management Account from the
 * identifier's site name, carrier abbreviation and site account number before calling the data
 * layer.
 */
using Account = WeltaZo.Integration.DataObjects.Management.Account;
using AccountProperties = WeltaZo.Integration.DataObjects.Management.AccountProperties;
using FimAccountProperties = WeltaZo.Integration.DataObjects.Management.FimAccountProperties;
using FimAccountIdentifier = WeltaZo.Integration.DataObjects.Shipping.AccountIdentifier;
using FedExDataAccess = FimData.FimAccountDataAccess;

namespace FimClients
{
    internal class FimManagementAccess : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(Account account)
        {
            FedExDataAccess.SaveAccount(account);
        }

        protected override void DeleteAccount(Account account)
        {
            FedExDataAccess.DeleteAccount(account);
        }

        /// <summary>
        /// Returns the typed properties as object, the shape the base hook asks for; the public
        /// static GetAccountProperties returns the same data typed.
        /// </summary>
        protected override object CreateProperties(Account account)
        {
            return FedExDataAccess.GetAccountProperties(account);
        }

        public static FimAccountProperties GetAccountProperties(Account account)
        {
            return FedExDataAccess.GetAccountProperties(account);
        }

        protected override void UpdateAccount(Account account)
        {
            FedExDataAccess.SaveAccount(account);
        }

        public static FimAccountProperties GetAccountProperties(FimAccountIdentifier identifier)
        {
            // AccountName is not set here; only site name, carrier abbreviation and account number
            // go to the lookup.
            return FedExDataAccess.GetAccountProperties(new Account
                                                                 {
                                                                     SiteName = identifier.SiteName,
                                                                     CarrierAbbreviation = identifier.CarrierAbbreviation,
                                                                     AccountNumber = identifier.SiteAccountNumber
                                                                 });
        }

        public static void SaveAccountProperties(FimAccountIdentifier identifier, FimAccountProperties accountProperties)
        {
            // Unlike the lookup, this also copies SiteAccountName into AccountName and wraps the
            // given properties in a new AccountProperties through its Item member.
            FedExDataAccess.SaveAccount(new Account
                                   {
                                       SiteName = identifier.SiteName,
                                       CarrierAbbreviation = identifier.CarrierAbbreviation,
                                       AccountNumber = identifier.SiteAccountNumber,
                                       AccountName = identifier.SiteAccountName,
                                       AccountProperties = new AccountProperties{ Item = accountProperties },
                                   });
        }
    }
}
