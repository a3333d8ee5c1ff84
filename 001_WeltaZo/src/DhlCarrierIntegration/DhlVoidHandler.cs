/*
 * Voids a DHL package, doing carrier-side work only when the shipment status is Shipped or
 * Processed. For a waybill service that has a master tracking number, a single-label shipment is
 * uploaded through DhlEod, and a multi-label shipment is refused. Other services cancel the
 * package's return tracking label through the ECS client when IsEcsVoidDisabled returns true. In
 * every path that does not throw, the base voider runs last.
 */
using System;
using System.Configuration;

namespace DhlCarrierIntegration
{
    using cd = WeltaZo.Core;
    using dm = WeltaZo.Integration.DataObjects.Management;
    using sp = WeltaZo.Integration.DataObjects.Shipping;
    using ex = WeltaZo.Integration.Exceptions;

    internal class DhlVoidHandler : WeltaZo.Core.Processing.PackageVoider
    {
        public override void VoidPackage(cd.Shipment shipment, int packageNumber)
        {
            if (shipment.ShipmentInfo.ShipmentStatus == sp.ShipmentStatus.Shipped || shipment.ShipmentInfo.ShipmentStatus == sp.ShipmentStatus.Processed)
            {
                if (new DhlServiceRules(shipment.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode).IsWaybillService)
                {
                    // Without a master tracking number, no carrier call is made and only the base
                    // void runs.
                    if (!string.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber))
                    {
                        if (shipment.ShipmentInfo.PackageCountForLabels == 1)
                        {
                            dfx.DhlEod.UploadPackageRecord(shipment);
                        }
                        else
                        {
                            throw new ex.CarrierModuleException("Individual packages may not be voided once an master airwaybill has been assigned. Void the shipment, and reprocess each package.");
                        }
                    }
                }
                else if (IsEcsVoidDisabled())
                {
                    // The account is looked up under the fixed abbreviation "DHL". The 'as' cast
                    // leaves accountProperties null for properties of another type.
                    dm.DhlAccountProperties accountProperties = at.dD.dK.eA(shipment.SiteName).GetAccountByIdentifier("DHL", shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber).AccountProperties.Item as dm.DhlAccountProperties;
                    sp.Package package = shipment.GetPackage(packageNumber);
                    // The cancel call is made only for a package with a return tracking number.
                    if (package != null && package.ShipResult != null && !string.IsNullOrEmpty(package.ShipResult.ReturnTrackingNumber))
                    {
                        dnI.DhlEcsClient ecsVoidClient = new dnI.DhlEcsClient(accountProperties.TransactionMode);
                        try
                        {
                            ecsVoidClient.CancelLabel(accountProperties.EcsPickupNumber, package.ShipResult.ReturnTrackingNumber);
                        }
                        catch (ex.WeltaZoInstructionException)
                        {
                            // The base void runs before the exception is rethrown, so the package
                            // is still voided locally while the caller sees the carrier error. The
                            // throw skips the base call at the end of the method, so the base void
                            // does not run twice.
                            base.VoidPackage(shipment, packageNumber);
                            throw;
                        }
                    }
                }
            }
            base.VoidPackage(shipment, packageNumber);
        }

        /// <summary>
        /// This returns false only when DisableDHLecsVoid parses as true. A missing, unparseable or
        /// "false" setting gives true, and true lets the ECS cancel run.
        /// </summary>
        protected virtual bool IsEcsVoidDisabled()
        {
            bool disabled;
            if (bool.TryParse(ConfigurationManager.AppSettings["DisableDHLecsVoid"], out disabled))
            {
                if (disabled)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
