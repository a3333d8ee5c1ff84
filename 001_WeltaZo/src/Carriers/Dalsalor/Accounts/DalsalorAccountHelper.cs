using Shipping = WeltaZo.Integration.DataObjects.Shipping;

namespace Carriers.Dalsalor.Accounts
{
    /// <summary>
    /// Provides a set of commonly used helper methods.
    /// </summary>
    internal sealed class DalsalorAccountHelper
    {
        private DalsalorAccountHelper() { }

        /// <summary>
        /// Returns the DALSALOR Mail Innovations account information.
        /// </summary>
        public static WeltaZo.Integration.DataObjects.Management.UmiAccountProperties GetUmiAccountProperties(qg.qZ context)
        {
            // Returns null whenever the context, gC or SiteAccount is missing.
            if (context != null && context.gC != null && context.gC.SiteAccount != null)
            {
                // The lookup is scoped by the shipment's site name, not the site account's own
                // site name.
                var account = at.dD.dK.eA(context.gC.ShipmentIdentifier.SiteName).GetAccount(context.gC.SiteAccount);

                // When no properties are stored on the account, bsp.YS.bqh builds the result from
                // the account itself.
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    return WeltaZo.DataAccess.UmiAccountDataAccess.GetAccountProperties(account);
                }

                return account.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.UmiAccountProperties;
            }
            return null;
        }

        /// <summary>
        /// Returns the DALSALOR account information.
        /// </summary>
        public static WeltaZo.Integration.DataObjects.Management.DalsalorAccountProperties GetDalsalorAccountProperties(qg.qZ context)
        {
            if (context != null && context.gC != null && context.gC.SiteAccount != null)
            {
                // The linked account number comes from the Mail Innovations properties. A null
                // result here throws at the next statement.
                var umiAccount = GetUmiAccountProperties(context);

                // The linked account is looked up under carrier "DALSALOR", using the site name from
                // SiteAccount.
                var identifier = new Shipping.AccountIdentifier
                    {
                        CarrierAbbreviation = "DALSALOR",
                        SiteAccountNumber = umiAccount.DalsalorReadyAccountNumber,
                        SiteName = context.gC.SiteAccount.SiteName
                    };

                var account = at.dD.dK.eA(context.gC.ShipmentIdentifier.SiteName).GetAccount(identifier);
                // Returns null if the linked account is absent or its properties aren't
                // DalsalorAccountProperties.
                if (account != null && account.AccountProperties != null && account.AccountProperties.Item != null)
                {
                    return account.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.DalsalorAccountProperties;
                }
            }
            return null;
        }
    }
}
