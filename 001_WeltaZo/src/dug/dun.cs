/*
 * Voids a package for ASC. When the package has a tracking number, it first asks the ASC API to
 * delete that package under the shipment's site account. Then the base void runs. The local void
 * still happens when the API raises an instruction exception, but that exception then reaches the
 * caller.
 */
using Bx;
using at;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources.Logging;

namespace dug
{
    internal class dun : WeltaZo.Core.Processing.PackageVoider
    {
        public override void Process(WeltaZo.Core.Shipment shipment, int packageNumber)
        {
            // Account found under carrier "Asc" with the shipment's site account name and number.
            // The cast gives null when the properties are not ASC properties.
            WeltaZo.Integration.DataObjects.Management.AscAccountProperties ascAccountProperties = at.dD.dK.eA(shipment.SiteName).GetAccountByIdentifier("Asc", shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.AscAccountProperties;
            WeltaZo.Integration.DataObjects.Shipping.Package package = shipment.GetPackage(packageNumber);

            // With no package, result or tracking number there is nothing to delete at the
            // carrier, so only the base void runs.
            if (package != null && package.ShipResult != null && !string.IsNullOrEmpty(package.ShipResult.TrackingNumber))
            {
                WeltaZo.Carriers.Asc.Api.AscShipClient apiClient = new WeltaZo.Carriers.Asc.Api.AscShipClient(ascAccountProperties.TransactionMode);

                try
                {
                    WeltaZo.Carriers.Asc.Api.DeleteRequest carrierApiRequest = new WeltaZo.Carriers.Asc.Api.DeleteRequest
                    {
                        AccountNumber = ascAccountProperties.ShipperNumber,
                        SubaccountNumber = ascAccountProperties.SubaccountNumber,
                        PackageID = package.ShipResult.TrackingNumber
                    };

                    apiClient.DeletePackage(carrierApiRequest);
                }
                catch (WeltaZo.Integration.Exceptions.WeltaZoInstructionException)
                {
                    // Voids locally before rethrowing, so the package is voided even though the
                    // caller sees the error. Other exception types skip the base void and
                    // propagate.
                    base.Process(shipment, packageNumber);
                    throw;
                }

            }
            base.Process(shipment, packageNumber);
        }
    }
}
