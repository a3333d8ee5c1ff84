using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace clh
{
    class AccountMetadataCgi : at.bg
    {
        protected override void bn(Account account)
        {
            clN.YS.clP(account);
        }

        protected override void bq(Account account)
        {
            clN.YS.clS(account);
        }

        protected override object bo(Account account)
        {
            return clN.YS.clO(account);
        }

        /// <summary>
        /// Reads the freight account properties for an account. Performs the same lookup as bo but
        /// gives a typed result for callers that lack an instance.
        /// </summary>
        public static FxfAccountProperties GetAccountProperties(Account account)
        {
            return clN.YS.clO(account);
        }

        protected override void bp(Account account)
        {
            clN.YS.clP(account);
        }

        public static FxfAccountProperties GetAccountProperties(AccountIdentifier identifier)
        {
            // Only site name, carrier abbreviation and account number are copied into the lookup
            // account, so those three fields must identify the stored properties.
            return clN.YS.clO(new Account()
            {
                 SiteName = identifier.SiteName,
                 CarrierAbbreviation = identifier.CarrierAbbreviation,
                 AccountNumber = identifier.SiteAccountNumber
            });
        }

        public static void SaveAccountProperties(AccountIdentifier identifier, FxfAccountProperties accountProperties)
        {
            // The identifier's site account number becomes AccountNumber and its site account name
            // becomes AccountName. The supplied properties are wrapped as the Item of a new
            // AccountProperties.
            clN.YS.clP(new Account()
            {
                SiteName = identifier.SiteName,
                CarrierAbbreviation = identifier.CarrierAbbreviation,
                AccountNumber = identifier.SiteAccountNumber,
                AccountName = identifier.SiteAccountName,
                AccountProperties = new AccountProperties()
                {
                    Item = accountProperties
                }
            });
        }
    }
}
