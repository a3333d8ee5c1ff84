/// <summary>
/// Voids a whole shipment. It first removes the stored freight LTL document for each package whose
/// status is Voided or Shipped. It then voids those same packages through the core package voider.
/// It always ends by throwing a WeltaZoInstructionException with code 900 that tells the user the
/// carrier may still need to be contacted.
/// </summary>
internal class UpgShipmentVoider : at.ShipmentRemover
{
	public override void Process(WeltaZo.Core.Shipment shipment)
	{
        // The document table is disposed before any package is voided.
        using (var shipmentLog = new zq.FreightLtlDocumentTBL())
        {
            foreach (WeltaZo.Integration.DataObjects.Shipping.Package current in System.Linq.Enumerable.Where<WeltaZo.Integration.DataObjects.Shipping.Package>(shipment.ShipmentInfo.Packages, 
                (WeltaZo.Integration.DataObjects.Shipping.Package x) => x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Voided || x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Shipped))
            {
                // UpgShipmentProcess saves this document under package number 1, so the removal
                // for that package number is the one that matches it.
                shipmentLog.RemoveDocument(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber, current.PackageIdentifier.PackageNumber);
            }
        }
		VoidPackages(shipment);
		// This throw happens even after a void that succeeded; callers see an exception whose
		// message carries the instruction.
		throw new WeltaZo.Integration.Exceptions.WeltaZoInstructionException("Void completed. User may have to contact DALSALOR Ground Freight Services to cancel the shipment.", 900);
	}
    private void VoidPackages(WeltaZo.Core.Shipment shipment)
	{
		WeltaZo.Core.Processing.PackageVoider voidHandler = new WeltaZo.Core.Processing.PackageVoider();
		foreach (WeltaZo.Integration.DataObjects.Shipping.Package current in System.Linq.Enumerable.Where<WeltaZo.Integration.DataObjects.Shipping.Package>(shipment.ShipmentInfo.Packages, (WeltaZo.Integration.DataObjects.Shipping.Package x) => x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Voided || x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Shipped))
		{
			voidHandler.VoidPackage(shipment, current.PackageIdentifier.PackageNumber);
		}
	}
}
