/*
 * Sends the shipped packages of a shipment through its carrier module, then removes the shipment's
 * download data. Packages in Shipped or ShippedVoid status are processed one by one. A failure on
 * one package does not stop the rest: only the first instruction exception is kept. It is rethrown
 * after cleanup has run.
 */
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Core;

namespace at
{
   internal class ShipmentRemover : ShippingServices.ShipmentProcessor
   {
      public override void Process(Shipment shipment)
      {
         // These three checks return quietly when no carrier can be resolved, so nothing is
         // processed and no download is removed.
         if (shipment.ShipmentInfo.ShipResult == null) return;
         if (shipment.ShipmentInfo.ShipResult.ShippingService == null) return;
         if (string.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.ShippingService.CarrierAbbreviation)) return;
         
         ShippingServices.CarrierModuleService api = App.Shipping.Support.CarrierServiceFactory.CreateCarrier(shipment.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.CarrierAbbreviation);
         WeltaZoInstructionException result = null;

         foreach (var package in shipment.ShipmentInfo.Packages)
         {
            try
            {
               if (package.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Shipped || package.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.ShippedVoid)
               {
                  api.ProcessPackage(shipment, package.PackageIdentifier.PackageNumber);
               }
            }
            catch (WeltaZoInstructionException ex)
            {
               // Only the first failure is kept; later exceptions from other packages are dropped.
               if (result == null) result = ex;
            }
         }

         // Runs before the stored exception is rethrown, so the download is removed even when a
         // package failed.
         RemoveShipmentDownload(shipment);

         if (result != null) throw result;
      }

      /// <summary>
      /// Removes the stored download through rN.xV.yc by the internal identifier, then nulls three
      /// detail collections on the in-memory shipment; virtual so subclasses can change the
      /// cleanup.
      /// </summary>
      protected virtual void RemoveShipmentDownload(Shipment shipment)
      {
         rN.xV.yc(shipment.InternalShipmentIdentifier);

         shipment.ShipmentInfo.FreightDetail = null;
         shipment.ShipmentInfo.SpecialServices = null;
         shipment.ShipmentInfo.ReferenceAddresses = null;
      }
   }
}
