/*
 * Rejects voiding a single package of a freight shipment: Process throws CarrierModuleException
 * whatever shipment and package number it is given.
 */
using WeltaZo.Core;
using WeltaZo.Integration.Exceptions;

namespace crp
{
    internal class FreightPackageVoider : WeltaZo.Core.Processing.PackageVoider
    {
        public override void Process(Shipment shipment, int packageNumber)
        {
            throw new CarrierModuleException("Package voiding is not supported for FedEx Freight shipments.");
        }
    }
}
