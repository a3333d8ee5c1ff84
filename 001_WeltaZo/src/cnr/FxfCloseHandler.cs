using DS;
using WeltaZo.Integration.DataObjects.Management;

namespace cnr
{
    /// <summary>
    /// Close handler for this carrier; it adds no behaviour beyond the base.
    /// </summary>
    internal class FxfCloseHandler : Eh
    {
        protected override void En(Account account, int closeNumber, System.DateTime closeDateTime)
        {
            base.En(account, closeNumber, closeDateTime);
        }
    }
}
