using System;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Shippeo;
using WeltaZo.Integration.DataObjects.Management;
using FV = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy;

namespace WeltaZo.FDX
{
    internal class Voider : ApiVoider
    {
        /// <summary>
        /// Packages are marked as errored on every path: early exits, success, and failure.
        /// </summary>
        public override void VoidShipment(Core.Shipment shipment)
        {
            // A shipment that is completed, already void, or has no package list is not sent to
            // the carrier.
            if (shipment.ShipmentInfo == null ||
                shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.Completed ||
                shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.Void ||
                shipment.ShipmentInfo.Packages == null)
            {
                SetPackageStatusError(shipment);
                return;
            }

            // The void call needs the master tracking number, so without one only the local status
            // change happens.
            if (shipment.ShipmentInfo.ShipResult == null || String.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber))
            {
                SetPackageStatusError(shipment);
                return;
            }

            ISite site = SiteProvider.SiteSettings.GetSite(shipment.ShipmentInfo.SiteAccount.SiteName);
            var serviceCode = shipment.ShipmentInfo.RequestedService.Item as SiteService;
            FdxAccountProperties accountInfo = site.GetSiteAccount(serviceCode.CarrierAbbreviation, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber).AccountProperties.Item as FdxAccountProperties;

            try
            {
                using (var soapVoid = new GroundSoap(accountInfo))
                {
                    soapVoid.VoidGroundShipment(serviceCode, shipment.ShipmentInfo.ShipResult.MasterTrackingNumber);
                }
            }
            catch (WeltaZoException dex)
            {
                // The carrier failure is wrapped with instruction code 900, and the finally block
                // still marks the packages.
                throw new WeltaZoInstructionException("FedEx Void request was not completed. If needed, contact the carrier to complete the transaction.",
                    900, dex);
            }
            finally
            {
                SetPackageStatusError(shipment);
            }
        }

        private void SetPackageStatusError(Core.Shipment shipment)
        {
            if (shipment.ShipmentInfo == null || shipment.ShipmentInfo.Packages == null)
            {
                return;
            }

            // Set package status to error for post shipment status
            var packageCompletion = new PackageCompletion();
            foreach (Package tmpPackage in shipment.ShipmentInfo.Packages)
            {
                // Only pending or shipped packages are marked; other statuses stay as they are.
                if (tmpPackage.Status == PackageStatus.Pending || tmpPackage.Status == PackageStatus.Shipped)
                {
                    packageCompletion.SetPackageStatusError(shipment, tmpPackage.PackageIdentifier.PackageNumber);
                }
            }
        }
    }
}
