using WeltaZo.Integration.DataObjects.Management;

namespace DalsalorConnector
{
    /// <summary>
    /// Account UHS properties updater.
    /// </summary>
    internal class UhsAccountProviderWrapper : App.Shipping.Support.AccountManagerBase
    {
        /// <summary>
        /// bn and bp both call aKY with the account.
        /// </summary>
        protected override void bn(Account account)
        {
            aKW.YS.aKY(account);
        }

        protected override void bq(Account account)
        {
            aKW.YS.aLb(account);
        }

        protected override object bo(Account account)
        {
            return aKW.YS.aKX(account);
        }

        /// <summary>
        /// Static entry for callers that have no wrapper instance; returns the same value as bo.
        /// </summary>
        public static UhsAccountProperties GetUhsAccountProperties(Account account)
        {
            return aKW.YS.aKX(account);
        }

        protected override void bp(Account account)
        {
            aKW.YS.aKY(account);
        }
    }
}
