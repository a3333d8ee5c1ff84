using at;
using bXW;
using WeltaZo.Integration.DataObjects.Management;

namespace bVz
{
    /// <summary>
    /// Routes account property handling for the framework to the matching YS calls.
    /// </summary>
    internal class bVx : bg
    {
        /// <summary>
        /// Does the same call as bp.
        /// </summary>
        protected override void bn(Account account)
        {
            YS.bXY(account);
        }

        protected override void bq(Account account)
        {
            YS.bYb(account);
        }

        protected override object bo(Account account)
        {
            return YS.bXX(account);
        }

        /// <summary>
        /// Gives callers outside the framework the same properties that bo returns.
        /// </summary>
        public static MiretoAccountProperties Vf(Account account)
        {
            return YS.bXX(account);
        }

        protected override void bp(Account account)
        {
            YS.bXY(account);
        }
    }
}
