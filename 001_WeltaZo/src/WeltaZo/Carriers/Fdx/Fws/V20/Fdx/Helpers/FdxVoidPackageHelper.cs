/*
 * Voids one shipped package of a carrier shipment and uses the base class's standard void when the
 * shipment has no master tracking number or the package has no tracking number. Before the carrier
 * call it rejects international, ground and express-with-COD shipments, as well as the package
 * that holds the master tracking number. After a carrier call is attempted, the base void always
 * runs, whether the call succeeded or failed.
 */
using System;
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Void;
using WeltaZo.Carriers.Fdx.Helpers;
using WeltaZo.Core;
using WeltaZo.Integration.Core.Base;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Management;

namespace WeltaZo.Carriers.Fdx.Fws.V20.Fdx.Helpers
{
    /// <summary>
    /// Voids single Fedex packages through the fws void request.
    /// </summary>
    internal class FdxVoidPackageHelper : SsmBase
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public FdxVoidPackageHelper()
        {
        }

        #endregion

        /// <summary>
        /// Voids a package
        /// </summary>
        public override void VoidPackage(Core.Shipment shipment, int packageNumber)
        {
            // If package or master was never shipped, follow standard process
            if (shipment.ShipmentInfo.ShipResult == null || string.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber))
            {
                // Nothing was sent to the carrier, so only local voiding is needed.
                base.VoidPackage(shipment, packageNumber);
                return;
            }

            var siteManagementProvider = SsmBll.GetSiteManagementProviderBySite(shipment.ShipmentInfo.SiteAccount.SiteName);
            var siteService = shipment.ShipmentInfo.RequestedService.Item as SiteService;
            // The account properties are cast with 'as', so an account that is not of the expected
            // type yields null here.
            var fdxAccountProperties = siteManagementProvider.GetAccountPropertiesByCarrierAbbrAndAccountName(siteService.CarrierAbbreviation, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber).AccountProperties.Item as FdxAccountProperties;
            var package = shipment.GetPackage(packageNumber);

            // Validate shipment for voiding
            var fdxServiceType = new FdxServiceTypeHelper(shipment.ShipmentInfo.SiteAccount.SiteName, siteService);
            if (fdxServiceType.IsInternational)
            {
                throw new CarrierModuleException("Package voiding is not supported for FedEx international shipments.");
            }
            if (fdxServiceType.IsGround)
            {
                throw new CarrierModuleException("Package voiding is not supported for FedEx ground shipments.");
            }
            var shipmentSpecialServices = new ShipmentSpecialServicesHelper(shipment.ShipmentInfo, package);
            // Only the plain "Collect On Delivery" service is checked, and only for express
            // services.
            if (fdxServiceType.IsExpress && shipmentSpecialServices.ContainsAny("Collect On Delivery"))
            {
                throw new CarrierModuleException("Package voiding is not supported for FedEx express shipments with COD.");
            }

            // If package was never shipped, follow standard process
            if (package.ShipResult == null || string.IsNullOrEmpty(package.ShipResult.TrackingNumber))
            {
                base.VoidPackage(shipment, packageNumber);
                return;
            }

            // If package is a master, cannot void
            if (package.ShipResult.TrackingNumber == shipment.ShipmentInfo.ShipResult.MasterTrackingNumber)
            {
                throw new CarrierModuleException("Cannot void package containing master tracking number.");
            }

            try
            {
                // The provider is disposed as soon as its single void call completes.
                using (var voidPackageProvider = new FdxProvider(fdxAccountProperties))
                {
                    voidPackageProvider.VoidPackage(siteService, package.ShipResult.TrackingNumber);
                }
            }
            catch (WeltaZoException ex)
            {
                // Only WeltaZoException is wrapped, as an instruction exception with code 900 that
                // keeps the original as its inner exception; any other exception propagates
                // unchanged.
                throw new WeltaZoInstructionException("FedEx Void request was not completed. If needed, contact the carrier to complete the transaction.", 900, ex);
            }
            finally
            {
                // Because this runs in finally, the package is voided locally even when the
                // carrier call failed, while any exception still propagates to the caller.
                base.VoidPackage(shipment, packageNumber);
            }
        }
    }
}
