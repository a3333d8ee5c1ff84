/*
 * Runs after shipping. For a shipped or return-shipped shipment on a waybill service, it first
 * uploads the package record through DhlEod. It then voids each shipped package through
 * DhlVoidHandler and removes the shipment download inherited from ShipmentRemover.
 */
namespace dfx
{
    using at;
    using WeltaZo.Integration.DataObjects.Shipping;

    internal class DhlPostShipProcessor : ShipmentRemover
    {
        public DhlPostShipProcessor()
        {

        }

        public override void Process(WeltaZo.Core.Shipment shipment)
        {
            if (shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.Shipped || shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.ReturnShipped)
            {
                var tradePolicyHelper = new DhlCarrierIntegration.DhlServiceRules(shipment.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode);
                if (tradePolicyHelper.IsWaybillService)
                {
                   dfx.DhlEod.UploadPackageRecord(shipment);
                }
            }

            // Without a ship result, service or carrier abbreviation, nothing is voided and the
            // download is not removed.
            if (shipment.ShipmentInfo.ShipResult == null || shipment.ShipmentInfo.ShipResult.ShippingService == null || string.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.ShippingService.CarrierAbbreviation))
            {
                return;
            }

            var postShipActionHelper = new DhlCarrierIntegration.DhlVoidHandler();

            foreach (var pkg in shipment.ShipmentInfo.Packages)
            {
                // An exception while voiding one package is swallowed, so the remaining packages
                // are still tried and the download is still removed.
                try
                {
                    if (pkg.Status == PackageStatus.Shipped || pkg.Status == PackageStatus.ReturnShipped)
                    {
                        postShipActionHelper.VoidPackage(shipment, pkg.PackageIdentifier.PackageNumber);
                    }
                }
                catch { }
            }

            RemoveShipmentDownload(shipment);
        }
    }
}
