using WeltaZo.Carriers.Sds.Api;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using bxm;
#endif
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using at;
using WeltaZo.Integration.Exceptions;

namespace bwj
{
    /// <summary>
    /// Cancels the carrier order, then always records the void through the base task.
    /// </summary>
    internal class SdsVoidTask
        : WeltaZo.Core.Processing.PackageVoider
    {
        public override void Process(WeltaZo.Core.Shipment shipment, int packageNumber)
        {
            var properties = dD.dK.eA(shipment.SiteName).GetAccountByIdentifier(
                "SDS",
                shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                shipment.ShipmentInfo.SiteAccount.SiteAccountNumber)
                .AccountProperties.Item as
                SdsAccountProperties;

            WeltaZo.Integration.DataObjects.Shipping.Package package = shipment.GetPackage(packageNumber);
            // Packages without a stored carrier order id are voided locally without calling the
            // carrier.
            if (package != null && package.ShipResult != null && !string.IsNullOrEmpty(package.ShipResult.ReturnTrackingNumber))
            {
                SdsApiClient client = new SdsApiClient(properties.TransactionMode);
                try
                {
                    client.CancelOrder(package.ShipResult.ReturnTrackingNumber);
                }
                catch (WeltaZoInstructionException)
                {
                    // 1.) this is desigend to allow separate entities to still log the void even if they
                    //     are unauthorized to void the current shipment request. 
                    // 2.) this is assumed because there is no execption notificaiton provided by the external entity
                    base.Process(shipment, packageNumber);
                    // The void is recorded before rethrowing, so a rejected cancellation still
                    // leaves the package voided locally while the caller sees the error.
                    throw;
                }
            }

            base.Process(shipment, packageNumber);
        }
    }
}
