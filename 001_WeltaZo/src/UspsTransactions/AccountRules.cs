namespace UspsTransactions
{
    using WeltaZo.Integration.DataObjects.Management;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using Rules;  
#endif
    using qg;
    /// <summary>
    /// Static account checks used by the rule set; the private constructor keeps it from being
    /// instantiated.
    /// </summary>
    internal sealed class AccountRules
    {
        private AccountRules() { }
        /// <summary>
        /// Always passes, so the customer ID rule never reports an error.
        /// </summary>
        public static bool CustomerIdPresent(qg.qZ context) {
            return true;
        }
        /// <summary>
        /// Fails only when the account's transaction type is EOM; a missing context, shipment or
        /// account settings counts as a pass.
        /// </summary>
        public static bool TransactionTypeSupported(qg.qZ context) {
            if (context == null || context.Shipment == null) return true;
            var tempAccountProperties = GetAccountProperties(context);
            if (tempAccountProperties != null && tempAccountProperties.TransactionType == PwtTransactionType.EOM)
                return false;
            return true;
        }
        #region - GetAccountProperties
        /// <summary>
        /// Returns the site account's settings held in memory when present, otherwise loads them
        /// from the database; returns null without a shipment or site account.
        /// </summary>
        public static PwtAccountProperties GetAccountProperties(qg.qZ context) {
            if (context != null && context.Shipment != null && context.Shipment.SiteAccount != null) {
                // Relies on the shipment identifier being set whenever a site account is set.
                var siteAccount = at.dD.dK.eA(context.Shipment.ShipmentIdentifier.SiteName).GetAccount(context.Shipment.SiteAccount);
                if (siteAccount.AccountProperties == null || siteAccount.AccountProperties.Item == null)
                    return AccountUtil.PwtAccountData.LoadAccountProperties(siteAccount);
                else
                    return siteAccount.AccountProperties.Item as PwtAccountProperties;
            }
            return null;
        }
        #endregion
    }
}
