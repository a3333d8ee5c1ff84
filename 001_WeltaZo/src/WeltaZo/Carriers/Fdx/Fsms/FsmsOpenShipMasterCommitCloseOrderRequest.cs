/*
 * A variant of the master open-ship request that passes the fixed code "037" to its base
 * constructor. Every other argument is forwarded unchanged. Its PrepareRequest override only calls
 * the base, so request building is otherwise the same as the base type's.
 */
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;

namespace WeltaZo.Carriers.Fdx.Fsms
{
    internal class FsmsOpenShipMasterCommitCloseOrderRequest : FsmsShipCompMasterOpenShipRequest
    {
        public FsmsOpenShipMasterCommitCloseOrderRequest(string openShipFlags, string openShipIndex,
            FsmsServerInfo serverInfo, int meterNumber,
            Integration.DataObjects.Shipping.Shipment shipment, Integration.DataObjects.Shipping.Package package)
            : base("037", openShipFlags, openShipIndex, serverInfo, meterNumber, shipment, package)
        {
        }

        protected override void PrepareRequest()
        {
            base.PrepareRequest();
        }
    }
}
