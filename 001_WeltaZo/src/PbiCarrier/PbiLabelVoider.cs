using System;
using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.CarrierModule;
#endif
using WeltaZo.Core.Resources;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;


namespace PbiCarrier
{
    internal class PbiLabelVoider : WeltaZo.Core.Processing.PackageVoider
    {
        public override void Process(Shipment shipment, int packageNumber)
        {
            // The account lookup runs before the package check, so a missing account fails the
            // call even when there is no return label to void.
            var pbiProps = at.dD.dK.eA(shipment.SiteName).GetAccountByIdentifier("Pbi", shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber).AccountProperties.Item as PbiAccountProperties;

            var package = shipment.GetPackage(packageNumber);
            // The carrier is only called when a return tracking number exists; every other package
            // goes straight to the base void.
            if (package != null && package.ShipResult != null && !string.IsNullOrEmpty(package.ShipResult.ReturnTrackingNumber))
            {
                var di = new WeltaZo.Carriers.Pbi.Api.PbiApiClient(pbiProps.TransactionMode);
                try
                {
                    var contextId = new ShortGuid(Guid.NewGuid());

                    // Despite the name, IsNonBwctLabel is false only for "NGS" return labels,
                    // which go through the BWCT void call.
                    if (IsNonBwctLabel(package.ShipResult.ReturnTrackingNumber))
                    {
                        di.Void(package.ShipResult.ReturnTrackingNumber, contextId.ToString()); //void non-bwct
                    }
                    else
                    {
                        di.Void(package.ShipResult.ReturnTrackingNumber, contextId.ToString()); // void bwct: the REST API voids both kinds with one call
                    }
                }
                catch (WeltaZoInstructionException)
                {
                    base.Process(shipment, packageNumber);
                    throw;
                }
            }

            base.Process(shipment, packageNumber);
        }

        /// <summary>
        /// Returns true for null or empty ids as well as for any id not starting with "NGS" in any
        /// letter case.
        /// </summary>
        private bool IsNonBwctLabel(string shipmentId)
        {
            if (!string.IsNullOrEmpty(shipmentId) && shipmentId.StartsWith("NGS", StringComparison.OrdinalIgnoreCase))
            {
                // NGS RETURN LABEL - DON'T CALL VOID
                return false;
            }

            return true;
        }
    }

}
