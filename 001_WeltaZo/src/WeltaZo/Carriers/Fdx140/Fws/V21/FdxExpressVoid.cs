using System;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Utility;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Interfaces.Management;
using Shipment = WeltaZo.Core.Shipment;

namespace WeltaZo.Carriers.Fdx140.Fws.V21
{
    /// <summary>
    /// Void for express shipments. Single packages of a multi-package shipment are voided with the
    /// carrier; shipments without a master tracking number go straight to the base void.
    /// </summary>
    class FdxExpressVoid : BaseHandleShipment
    {
        #region Methods

        /// <summary>
        /// Void a package
        /// </summary>
        public override void Void(Shipment shipment, int packageNumber)
        {
            //Are we dealing with a master or a simple shipment?
            if (shipment.ShipmentInfo.ShipResult == null || string.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber))
            {
                base.Void(shipment, packageNumber);
                return;
            }
            //Store any global variables we need to access. 
            var asset = WeltaZoServices.Management.GetSite(shipment.ShipmentInfo.SiteAccount.SiteName);
            var service = shipment.ShipmentInfo.RequestedService.Item as SiteService;
            var account = asset.FindByAccount(service.CarrierAbbreviation,
                shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            // Without FDX account properties accountProps is null, which is passed on to the
            // connection as it stands.
            var accountProps = account.AccountProperties.Item as FdxAccountProperties;
            var package = shipment.GetPackage(packageNumber);

            var businessRules = new BusinessRules(shipment.ShipmentInfo.SiteAccount.SiteName, service);
            // International, ground and express COD shipments are refused before anything is
            // voided locally.
            if (businessRules.IsInternationalShipment)
            {
                throw new CarrierModuleException("Package voiding is not supported for FedEx international shipments.");
            }
            if (businessRules.IsStandardGroundShipment)
            {
                throw new CarrierModuleException("Package voiding is not supported for FedEx ground shipments.");
            }
            ShipmentAccessorials accessorials = new ShipmentAccessorials(shipment.ShipmentInfo, package);
            if (businessRules.IsExpressShipment && accessorials.ContainsAccessorial("Collect On Delivery"))
            {
                throw new CarrierModuleException("Package voiding is not supported for FedEx express shipments with COD.");
            }

            //Child packages do not have tracking numbers - set on the master. 
            if (package.ShipResult == null || string.IsNullOrEmpty(package.ShipResult.TrackingNumber))
            {
                base.Void(shipment, packageNumber);
                return;
            }
            //the package holding the master tracking number cannot be voided
            if (package.ShipResult.TrackingNumber == shipment.ShipmentInfo.ShipResult.MasterTrackingNumber)
            {
                throw new CarrierModuleException("Cannot void package containing master tracking number.");
            }

            try
            {
                using (FdxConnection fdxConn = new FdxConnection(accountProps))
                {
                    fdxConn.Void(service, package.ShipResult.TrackingNumber);
                }
            }
            catch (WeltaZoException dex)
            {
                // A carrier failure is reported with code 900 so the user can finish the void with
                // the carrier.
                throw new WeltaZoInstructionException("FedEx Void request was not completed. If needed, contact the carrier to complete the transaction.", 900, dex);
            }
            finally
            {
                // The local void always runs, even when the carrier call fails, so the package is
                // marked voided either way.
                base.Void(shipment, packageNumber);
            }
        }
        #endregion
    }
}
