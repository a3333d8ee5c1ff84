using Bx;
using WeltaZo.Integration.Resources;

namespace dug
{
    /// <summary>
    /// Routes each account operation to the shared duY.YS instance; bn and bp both go to dva.
    /// </summary>
    internal class duh : at.bg
    {
        protected override void bn(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            duY.YS.dva(account);
        }

        protected override void bq(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            duY.YS.dvd(account);
        }

        protected override object bo(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return duY.YS.duZ(account);
        }

        public static WeltaZo.Integration.DataObjects.Management.AscAccountProperties Vf(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return duY.YS.duZ(account);
        }

        protected override void bp(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            duY.YS.dva(account);
        }
    }
}
