/*
 * Connects the shared account manager to FSD storage. The overridden create-properties, save,
 * update and delete hooks each delegate to FsdData.FsdAccountDataAccess. The static helpers let
 * callers read or write FSD properties with only an AccountIdentifier. Update and save both go
 * through the same SaveAccount call, so this class does not distinguish inserting from updating.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using WeltaZo.Integration;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;
    using System.Xml.Serialization;

    class FsdAccount : App.Shipping.Support.AccountManagerBase
    {
        #region Account Properties Data Methods

        public static FsdAccountProperties GetFsdAccountProperties(Account account)
        {
            return FsdData.FsdAccountDataAccess.GetAccountProperties(account);
        }

        protected override object CreateProperties(Account account)
        {
            return FsdAccount.GetFsdAccountProperties(account);
        }

        protected override void SaveAccount(Account account)
        {
            FsdData.FsdAccountDataAccess.SaveAccount(account);
        }

        protected override void DeleteAccount(Account account)
        {
            FsdData.FsdAccountDataAccess.DeleteAccount(account);
        }

        /// <summary>
        /// Builds a temporary Account carrying only the site name, the carrier abbreviation and the
        /// identifier's SiteAccountNumber as AccountNumber; AccountName is left unset for the
        /// lookup.
        /// </summary>
        public static FsdAccountProperties GetFsdAccountProperties(AccountIdentifier identifier)
        {
            return FsdAccount.GetFsdAccountProperties(
                new Account()
                {
                    SiteName = identifier.SiteName,
                    CarrierAbbreviation = identifier.CarrierAbbreviation,
                    AccountNumber = identifier.SiteAccountNumber
                }
                );
        }

        /// <summary>
        /// Unlike the reader, this also copies SiteAccountName and wraps the properties in
        /// AccountProperties.Item, the same slot the cancel builder later casts back to
        /// FsdAccountProperties.
        /// </summary>
        public static void SetFsdAccountProperties(AccountIdentifier identifier, FsdAccountProperties accountProperties)
        {
            FsdData.FsdAccountDataAccess.SaveAccount(
                new Account()
                {
                    SiteName = identifier.SiteName,
                    CarrierAbbreviation = identifier.CarrierAbbreviation,
                    AccountNumber = identifier.SiteAccountNumber,
                    AccountName = identifier.SiteAccountName,
                    AccountProperties = new AccountProperties() { Item = accountProperties }
                }
                );
        }

        protected override void UpdateAccount(Account account)
        {
            FsdData.FsdAccountDataAccess.SaveAccount(account);
        }
        #endregion
    }
}
