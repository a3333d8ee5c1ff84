/*
 * Plugs this carrier into the shared shipment-close flow. Its Close override just forwards its
 * arguments unchanged to the base implementation.
 */
using DS;
using WeltaZo.Integration.DataObjects.Management;

namespace cnr
{
    internal class FxfCloseHandler : WeltaZo.CarrierCoreServices.ShipmentClose
    {
        protected override void Close(Account account, int closeNumber, System.DateTime closeDateTime)
        {
            base.Close(account, closeNumber, closeDateTime);
        }
    }
}
