/*
 * Voids a shipment. For every package in Shipped or Voided status it deletes the stored documents
 * and runs the package voider. When the shipment has a ship result, it also asks the carrier to
 * cancel by master tracking number. A cancel reply other than OK or NoContent throws
 * WeltaZoInstructionException with code 900. Documents and package voids are handled before the
 * carrier is contacted, so a failed cancel still leaves them removed.
 */
using System.Linq;
using System.Net;
using WeltaZo.Carriers.Fsd;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.FedExSameDay.Api
{
    internal class VoidShipment : at.ShipmentRemover
    {
        public override void Process(WeltaZo.Core.Shipment shipment)
        {
            using (var docLib = new zq.ShippingDocumentTBL())
            {
                foreach (var packageInfo in shipment.ShipmentInfo.Packages.Where(x => x.Status == PackageStatus.Shipped || x.Status == PackageStatus.Voided))
                {
                    docLib.RemoveDocument(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber, packageInfo.PackageIdentifier.PackageNumber);
                }
            }

            VoidGroundOnShipment(shipment);

            if (shipment.ShipmentInfo.ShipResult != null)
            {
                _ = at.dD.dK.eA(shipment.SiteName).GetAccount(new AccountIdentifier
                {
                    SiteName = shipment.SiteName,
                    SiteAccountNumber = shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                    SiteAccountName = shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                    CarrierAbbreviation = "FSD"
                }).AccountProperties.Item;

                var fdsshipping = new FsdCancelShipmentRequestBuilder(shipment);
                var request = fdsshipping.BuildFirstCancelRequest();
                var service = new FsdWebServiceLayer();
                // The cancel is addressed by the master tracking number stored when the shipment
                // was booked.
                var response = service.cancel(request, shipment.ShipmentInfo.ShipResult.MasterTrackingNumber);

                // Unlike booking, Created is not accepted here; only OK and NoContent count as a
                // successful cancel.
                if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.NoContent)
                {
                    if (!string.IsNullOrEmpty(response.ErrorCode))
                    {
                        // When the reply carries an error code, the message joins the code and
                        // description as "code - description".
                        throw new WeltaZoInstructionException(response.ErrorCode + " - " + response.ErrorDescription, 900);
                    }

                    throw new WeltaZoInstructionException("Problem voiding, contact FedEx SameDay City to cancel dispatch", 900);
                }
            }
        }

        /// <summary>
        /// Runs PackageVoider once for each Shipped or Voided package, by package number.
        /// </summary>
        private void VoidGroundOnShipment(WeltaZo.Core.Shipment shipment)
        {
            var groundOn = new WeltaZo.Core.Processing.PackageVoider();
            foreach (var packageInfo in shipment.ShipmentInfo.Packages.Where(x => x.Status == PackageStatus.Shipped || x.Status == PackageStatus.Voided))
            {
                groundOn.Process(shipment, packageInfo.PackageIdentifier.PackageNumber);
            }
        }
    }
}
