/*
 * Cancels a shipment with the carrier by its master tracking number, then voids its closed and
 * shipped packages locally. Process skips the carrier call when the shipment info is missing,
 * already completed or void, has no packages, or has no master tracking number, yet still runs the
 * local void on those paths.
 */
using System;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Management;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using FV = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy;

namespace WeltaZo.FDX
{
    internal class Voider : at.ShipmentRemover
    {
        /// <summary>
        /// Packages are voided locally on every path: early exits, success, and failure.
        /// </summary>
        public override void Process(Core.Shipment shipment)
        {
            if (shipment.ShipmentInfo == null ||
                shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.Completed ||
                shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.Void ||
                shipment.ShipmentInfo.Packages == null)
            {
                SetPackageStatusError(shipment);
                return;
            }

            // The carrier void is keyed on the master tracking number, so without one only the
            // local void runs.
            if (shipment.ShipmentInfo.ShipResult == null || String.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber))
            {
                SetPackageStatusError(shipment);
                return;
            }

            var site = at.dD.dK.eA(shipment.ShipmentInfo.SiteAccount.SiteName);
            var serviceCode = shipment.ShipmentInfo.RequestedService.Item as SiteService;
            // The account is found by carrier abbreviation, account name and account number from
            // the shipment's site account.
            FdxAccountProperties accountInfo = site.GetAccountByIdentifier(serviceCode.CarrierAbbreviation, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber).AccountProperties.Item as FdxAccountProperties;

            try
            {
                using (var soapVoid = new cxP.crq(accountInfo))
                {
                    soapVoid.cK(serviceCode, shipment.ShipmentInfo.ShipResult.MasterTrackingNumber);
                }
            }
            catch (WeltaZoException dex)
            {
                // A WeltaZoException from the request is rethrown as an instruction exception with
                // code 900, keeping the original as its inner exception.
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
            // The early-exit path in Process calls this even when info or packages are null, so it
            // must return quietly then.
            if (shipment.ShipmentInfo == null || shipment.ShipmentInfo.Packages == null)
            {
                return;
            }

            // Void the packages locally after the carrier void
            var packageCompletion = new Core.Processing.PackageVoider();
            foreach (Package tmpPackage in shipment.ShipmentInfo.Packages)
            {
                // Only closed or shipped packages are voided; other statuses stay as they are.
                if (tmpPackage.Status == PackageStatus.Closed || tmpPackage.Status == PackageStatus.Shipped)
                {
                    packageCompletion.Process(shipment, tmpPackage.PackageIdentifier.PackageNumber);
                }
            }
        }
    }
}
