/*
 * Resolves the properties object for a request's shipment site account, building one from
 * configuration when the account carries none, and checks whether that account's number matches
 * one fixed value. Both static methods return null or false when the context, shipment or site
 * account is missing.
 */
namespace WeltaZo.Integration.Processor.Rating
{
    using WeltaZo.Integration.Configuration;
    using WeltaZo.Integration.DataObjects.Management;
    using System;

    internal sealed class TimeInTransitProcessor
    {
        /// <summary>
        /// The private constructor means the class is used only through its static methods.
        /// </summary>
        private TimeInTransitProcessor()
        { }

        static TimeInTransitProcessor()
        { }

        #region Methods

        public static DalsalorAccountProperties GetDALSALORAccountProperties(RequestContext context)
        {
            if (context != null && context.Shipment != null && context.Shipment.SiteAccount != null)
            {
                Account account = WeltaZoContext.Instance.GetSite(context.Shipment.ShipmentIdentifier.SiteName).GetAccount(context.Shipment.SiteAccount);
                // When the account has no stored properties, a properties object is created from
                // the account by the configuration manager singleton.
                if (account.AccountProperties == null || account.AccountProperties.Item == null) // Currently, properties is optional
                {
                    DalsalorConfigurationManager dalsalorCfgMgr = DalsalorConfigurationManager.Instance;
                    return dalsalorCfgMgr.CreateDalsalorAccountProperties(account);
                }
                // The `as` cast returns null when the stored Item is some other properties type.
                return account.AccountProperties.Item as DalsalorAccountProperties;
            }
            else
                return null;
        }

        public static bool UseTestCredential(RequestContext context)
        {
            // The comparison ignores case, and the short-circuit chain yields false whenever any
            // link up to the site account is null.
            return context != null && context.Shipment != null && context.Shipment.SiteAccount != null && String.Compare(context.Shipment.SiteAccount.SiteAccountNumber, "123555", true) == 0;
        }

        #endregion
    }
}
