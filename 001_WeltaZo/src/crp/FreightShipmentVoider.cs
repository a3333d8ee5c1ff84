/*
 * Voids a freight shipment. It first removes the freight documents stored for each Shipped or
 * Voided package. It then asks the carrier to delete the shipment by master tracking number when
 * there is one. Local packages are voided in every outcome, including when the carrier call fails.
 * Carrier failures of type WeltaZoException reach the caller as an instruction exception with code
 * 900.
 */
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace crp
{
    internal class FreightShipmentVoider : at.ShipmentRemover
    {
        public override void Process(Shipment shipment)
        {
            using (zq.FreightLtlDocumentTBL history = new zq.FreightLtlDocumentTBL())
            {
                foreach (Package item in shipment.ShipmentInfo.Packages.Where((Package x) => x.Status == PackageStatus.Shipped || x.Status == PackageStatus.Voided))
                {
                    history.RemoveDocument(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber, item.PackageIdentifier.PackageNumber);
                }
            }
            // A missing shipment info or package list, a shipment already in error or voided, or
            // no master tracking number means the carrier is not called; only local packages are
            // voided.
            if (shipment.ShipmentInfo == null || shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.ShipError || shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.Voided || shipment.ShipmentInfo.Packages == null)
            {
                VoidShippedPackages(shipment);
                return;
            }
            if (shipment.ShipmentInfo.ShipResult == null || string.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber))
            {
                VoidShippedPackages(shipment);
                return;
            }
            WeltaZo.Integration.Managers.Site siteConfiguration = at.dD.dK.eA(shipment.ShipmentInfo.SiteAccount.SiteName);
            SiteService siteService = shipment.ShipmentInfo.RequestedService.Item as SiteService;
            // The account is looked up by carrier abbreviation, account name and account number,
            // and cast to the freight properties with as.
            FxfAccountProperties accountProperties = siteConfiguration.GetAccountByIdentifier(siteService.CarrierAbbreviation, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber).AccountProperties.Item as FxfAccountProperties;
            try
            {
                using (cnr.FxfServiceClient client = new cnr.FxfServiceClient(accountProperties))
                {
                    client.Delete(siteService, shipment.ShipmentInfo.ShipResult.MasterTrackingNumber);
                }
            }
            catch (WeltaZoException innerException)
            {
                // Only WeltaZoException is wrapped. Other exception types propagate unchanged, and
                // the finally block still voids the packages in both cases.
                throw new WeltaZoInstructionException("FedEx Void request was not completed. If needed, contact the carrier to complete the transaction.", 900, innerException);
            }
            finally
            {
                VoidShippedPackages(shipment);
            }
        }

        /// <summary>
        /// Runs the base PackageVoider for each package whose status is Shipped or Voided,
        /// including packages that are already voided.
        /// </summary>
        private void VoidShippedPackages(Shipment shipment)
        {
            WeltaZo.Core.Processing.PackageVoider packageVoider = new WeltaZo.Core.Processing.PackageVoider();
            foreach (Package package in shipment.ShipmentInfo.Packages)
            {
                if (package.Status == PackageStatus.Shipped || package.Status == PackageStatus.Voided)
                {
                    packageVoider.Process(shipment, package.PackageIdentifier.PackageNumber);
                }
            }
        }
    }
}
