/*
 * Voids one package of a shipment. Shipments without a master tracking number are handed straight
 * to the base voider. Multi-piece shipments first go through shipment-level checks
 * (`businessRules.IsInternational`, `bTA`, and COD when `ctC` is set). Packages with no tracking
 * number of their own are voided only locally. Otherwise a void request for the package's tracking
 * number goes to the carrier through `cxP.crq`. The base void runs afterwards whatever the
 * request's outcome.
 */
using System;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace WeltaZo.Carriers.Fdx140.Fws.V21
{
    class FdxExpressVoid : WeltaZo.Core.Processing.PackageVoider
    {
        #region Methods

        /// <summary>
        /// Void a package
        /// </summary>
        public override void Process(Shipment shipment, int packageNumber)
        {
            //Are we dealing with a master or a simple shipment?
            if (shipment.ShipmentInfo.ShipResult == null || string.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber))
            {
                // A missing ship result or master tracking number marks a simple shipment, so none
                // of the checks or carrier calls below apply.
                base.Process(shipment, packageNumber);
                return;
            }
            //Store any global variables we need to access. 
            var asset = at.dD.dK.eA(shipment.ShipmentInfo.SiteAccount.SiteName);
            var service = shipment.ShipmentInfo.RequestedService.Item as SiteService;
            var account = asset.GetAccountByIdentifier(service.CarrierAbbreviation,
                shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            var accountProps = account.AccountProperties.Item as FdxAccountProperties;
            var package = shipment.GetPackage(packageNumber);

            var businessRules = new crw.cto(shipment.ShipmentInfo.SiteAccount.SiteName, service);
            // These checks run before the tracking-number test, so they reject child packages as
            // well as tracked ones.
            if (businessRules.IsInternational)
            {
                throw new CarrierModuleException("Package voiding is not supported for FedEx international shipments.");
            }
            if (businessRules.bTA)
            {
                throw new CarrierModuleException("Package voiding is not supported for FedEx ground shipments.");
            }
            var accessorials = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
            if (businessRules.ctC && accessorials.ContainsName("Collect On Delivery"))
            {
                throw new CarrierModuleException("Package voiding is not supported for FedEx express shipments with COD.");
            }

            //Child packages do not have tracking numbers - set on the master. 
            if (package.ShipResult == null || string.IsNullOrEmpty(package.ShipResult.TrackingNumber))
            {
                // A package without its own tracking number has nothing to void at the carrier;
                // only the base local void runs.
                base.Process(shipment, packageNumber);
                return;
            }
            //the package holding the master tracking number cannot be voided
            if (package.ShipResult.TrackingNumber == shipment.ShipmentInfo.ShipResult.MasterTrackingNumber)
            {
                throw new CarrierModuleException("Cannot void package containing master tracking number.");
            }

            try
            {
                // The connection is built from the account properties found above and is disposed
                // as soon as the void call returns or throws.
                using (cxP.crq fdxConn = new cxP.crq(accountProps))
                {
                    fdxConn.cL(service, package.ShipResult.TrackingNumber);
                }
            }
            catch (WeltaZoException dex)
            {
                // Only `WeltaZoException` is wrapped, with code 900; any other exception
                // propagates unchanged. Either way the `finally` block has already run the local
                // void.
                throw new WeltaZoInstructionException("FedEx Void request was not completed. If needed, contact the carrier to complete the transaction.", 900, dex);
            }
            finally
            {
                // Runs after success and after failure alike, so the package is voided locally
                // even when the carrier request did not complete.
                base.Process(shipment, packageNumber);
            }
        }
        #endregion
    }
}
