using WeltaZo.Integration.DataObjects.Management;

namespace bqc
{
    internal class UmiAccountManager : App.Shipping.Support.AccountManagerBase
    {
        /// <summary>
        /// The bn and bp overrides both call the same method.
        /// </summary>
        protected override void bn(Account account)
        {
            bsp.YS.bsq(account);
        }

        protected override void bq(Account account)
        {
            bsp.YS.bsr(account);
        }

        protected override object bo(Account account)
        {
            return bsp.YS.bqh(account);
        }

        protected override void bp(Account account)
        {
            bsp.YS.bsq(account);
        }

        public static UmiAccountProperties GetAccountProperties(Account account)
        {
            return bsp.YS.bqh(account);
        }
    }
}
