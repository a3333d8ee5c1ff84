/*
 * Voids a shipment at the carrier, then voids each of its ready-to-ship packages. A shipment with
 * no package array goes to the base void instead. Otherwise the account properties build a ship
 * client, which voids the shipment by internal id before VoidPackageService voids each package.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.FdxLib.Labels
{
    /// <summary>
    /// Service object for FedEx void service
    /// </summary>
    internal class FdxStandardVoidShipService : VoidShipService
    {
        /// <summary>
        /// Voids the shipment and its packages.
        /// </summary>
        /// <param name="shipment"></param>
        public override void VoidShipment(WeltaZo.Core.Shipment shipment)
        {
            if (shipment.ShipmentInfo.Packages == null)
            {
                base.VoidShipment(shipment);
                return;
            }
            VoidPackages(shipment);
        }

        /// <summary>
        /// Voids the shipment at the carrier and each package ready to ship.
        /// </summary>
        /// <param name="shipment"></param>
        protected virtual void VoidPackages(WeltaZo.Core.Shipment shipment)
        {
            // Null properties stop the void before any carrier call is made.
            FdxAccountProperties accountProps = FdxAccountHelper.GetAccountProperties(shipment.ShipmentInfo.SiteAccount);
            if (accountProps == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FdxAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            Carriers.Fdx.Ship.ShipClient client = new Carriers.Fdx.Ship.ShipClient(accountProps.ServerVersion, accountProps.MeterNumber);
            // The carrier void comes first, so if it throws, no package is voided.
            client.VoidShipment(shipment.InternalShipmentId.Value);

            VoidPackageService packageVoider = new VoidPackageService();
            foreach (Package myPackage in shipment.ShipmentInfo.Packages)
            {
                // Only ReadyToShip packages are voided, the same filter FdxShipService applies
                // when shipping. All other packages are left as they are.
                if (myPackage.Status == PackageStatus.ReadyToShip)
                {
                    packageVoider.VoidPackage(shipment, myPackage.PackageIdentifier.PackageNumber);
                }
            }
        }
    }
}
