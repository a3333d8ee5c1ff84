using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carrier.Dhl
{
    internal class DhlAccountManager : at.bg
    {
        /// <summary>
        /// The overrides bn and bp both delegate to dmD.
        /// </summary>
        protected override void bn(Account account)
        {
            dmB.YS.dmD(account);
        }

        protected override void bq(Account account)
        {
            dmB.YS.dmG(account);
        }

        /// <summary>
        /// Returns whatever dmC produces for the account.
        /// </summary>
        protected override object bo(Account account)
        {
            return dmB.YS.dmC(account);
        }

        protected override void bp(Account account)
        {
            dmB.YS.dmD(account);
        }
    }
}
