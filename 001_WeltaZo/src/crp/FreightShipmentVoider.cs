using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace crp
{
    /// <summary>
    /// Voids a freight shipment at the carrier by master tracking number, then voids its packages
    /// locally.
    /// </summary>
    internal class FreightShipmentVoider : at.jh
    {
        public override void hk(Shipment shipment)
        {
            // History is cleared for shipped and voided packages before any status check, so
            // ShipmentInfo and Packages must not be null here.
            using (zq.Bq history = new zq.Bq())
            {
                foreach (Package item in shipment.ShipmentInfo.Packages.Where((Package x) => x.Status == PackageStatus.Shipped || x.Status == PackageStatus.Voided))
                {
                    history.Bs(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber, item.PackageIdentifier.PackageNumber);
                }
            }
            // Missing, failed or already voided shipments skip the carrier call.
            if (shipment.ShipmentInfo == null || shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.ShipError || shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.Voided || shipment.ShipmentInfo.Packages == null)
            {
                VoidShippedPackages(shipment);
                return;
            }
            // With no master tracking number there is nothing to send to the carrier.
            if (shipment.ShipmentInfo.ShipResult == null || string.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber))
            {
                VoidShippedPackages(shipment);
                return;
            }
            at.lu siteConfiguration = at.dD.dK.eA(shipment.ShipmentInfo.SiteAccount.SiteName);
            SiteService siteService = shipment.ShipmentInfo.RequestedService.Item as SiteService;
            FxfAccountProperties accountProperties = siteConfiguration.mm(siteService.CarrierAbbreviation, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber).AccountProperties.Item as FxfAccountProperties;
            try
            {
                using (crq client = new crq(accountProperties))
                {
                    client.cK(siteService, shipment.ShipmentInfo.ShipResult.MasterTrackingNumber);
                }
            }
            catch (WeltaZoException innerException)
            {
                // Carrier errors come back as an instruction exception with code 900 that tells
                // the user to finish with the carrier.
                throw new WeltaZoInstructionException("FedEx Void request was not completed. If needed, contact the carrier to complete the transaction.", 900, innerException);
            }
            finally
            {
                // Local packages are voided even when the carrier call fails.
                VoidShippedPackages(shipment);
            }
        }

        /// <summary>
        /// Voids both shipped and already voided packages, so a repeated void reaches them again.
        /// </summary>
        private void VoidShippedPackages(Shipment shipment)
        {
            at.hl packageVoider = new at.hl();
            foreach (Package package in shipment.ShipmentInfo.Packages)
            {
                if (package.Status == PackageStatus.Shipped || package.Status == PackageStatus.Voided)
                {
                    packageVoider.hk(shipment, package.PackageIdentifier.PackageNumber);
                }
            }
        }
    }
}
