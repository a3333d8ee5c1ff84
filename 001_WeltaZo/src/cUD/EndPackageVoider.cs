/*
 * Voids one package. Packages without a ship result or tracking number are voided by the base
 * class only. Otherwise the End account properties are required, stored labels are deleted, the
 * base void runs, and a refund for the tracking number is requested through a cUR client. A
 * carrier fault during the refund becomes a WeltaZoInstructionException numbered 900, after the
 * package has already been voided.
 */
using System;
using WeltaZo.Carriers.End.Proxy;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace cUD
{
    internal class EndPackageVoider : WeltaZo.Core.Processing.PackageVoider
    {
        #region Constructors
        public EndPackageVoider() { }
        #endregion

        #region Methods
        public override void VoidPackage(Shipment shipment, int packageNumber)
        {
            var package = shipment.GetPackage(packageNumber);
            if (package.ShipResult == null || String.IsNullOrEmpty(package.ShipResult.TrackingNumber))
            {
                base.VoidPackage(shipment, packageNumber);
                return;
            }

            // Missing account properties stop the void before labels are deleted or the base void
            // runs.
            var endAccountProperties = cUK.bo(shipment.ShipmentInfo.SiteAccount);
            if (endAccountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(
                    MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.EndAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            var pl = new EndLabelRepository();
            pl.DeleteLabels(
                package.PackageIdentifier.SiteName,
                package.PackageIdentifier.OrderNumber,
                package.PackageIdentifier.ShipmentNumber,
                package.PackageIdentifier.PackageNumber);

            // The base void runs before the refund request, so a refund failure does not undo it.
            base.VoidPackage(shipment, packageNumber);
            try
            {
                RequestRefund(endAccountProperties, package.ShipResult.TrackingNumber);
            }
            catch (WeltaZo.Carriers.End.EndiciaFaultException e)
            {
                throw new WeltaZoInstructionException("Refund request was not completed. Contact the carrier to complete the transaction", 900, e);
            }
        }

        private void RequestRefund(EndAccountProperties end, string trackingNumber)
        {
            // The client is disposed once the refund call returns or throws.
            using (var c = new cUR(end))
            {
                c.cVa(trackingNumber);
            }
        }
        #endregion
    }
}
