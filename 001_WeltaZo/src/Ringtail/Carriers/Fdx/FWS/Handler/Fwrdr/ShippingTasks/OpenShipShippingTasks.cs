/*
 * Ships one package of a domestic US shipment through the carrier's open-shipment service and
 * reports the tracking results. When no master tracking number exists yet, the call opens a
 * shipment and stores the returned master number on both the audit result and the shipment itself.
 * Later packages of the same shipment are then added to that open shipment. The package tracking
 * number is chosen from the first completed package detail in the response. Rating and the account
 * credentials for the service call are built from the shipment's site, service and account.
 */
using System;
using System.Linq;
using WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace Ringtail.Carriers.Fdx.FWS.Handler.Fwrdr.ShippingTasks
{
    internal class OpenShipShippingTasks : WeltaZo.Core.Processing.PackageShipper
    {
        /// <summary>
        /// Built once per instance from the requested site service; only its ctC flag is read, as
        /// the last test in IsInternational.
        /// </summary>
        private readonly crw.cto _transborderFdx;

        public OpenShipShippingTasks(Shipment shipment, Package package)
            : base(shipment, package)
        {
            // The requested service item is read with an `as` cast, so a non-SiteService item
            // reaches the crw.cto constructor as null.
            var siteService = this.Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            this._transborderFdx = new crw.cto(Shipment.SiteName, siteService);
        }

        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
            // International shipments, non-US final destinations and express services leave both
            // result objects untouched.
            if (this.IsInternational())
            {
                return;
            }
            // Credentials come from OpenShipAuthDetail, and the translator is disposed when either
            // branch finishes, early returns included.
            using (var openTransaction = new WeltaZo.Carriers.Fdx.Fws.V21.FedExServiceTranslator(this.OpenShipAuthDetail))
            {
                if (this.IsMultiPieceMasterShipment())
                {
                    var completedShipmentDetail =
                        openTransaction.CreateOpenShipment(this.Shipment, this.Package, null,
                            out var masterTrackingNumber);
                    shipmentResults.ShipResult.MasterTrackingNumber = masterTrackingNumber;
                    // Writing the master number onto the shipment is what routes later packages to
                    // the else branch: once it is non-empty, IsMultiPieceMasterShipment returns
                    // false (unless Packages is null).
                    this.Shipment.ShipmentInfo.ShipResult.MasterTrackingNumber = masterTrackingNumber;

                    // On a response without a usable first tracking id, the master number stays
                    // recorded but the package gets no tracking number.
                    if (completedShipmentDetail.CompletedPackageDetails == null
                        || completedShipmentDetail.CompletedPackageDetails.Length <= 0
                        || completedShipmentDetail.CompletedPackageDetails[0] == null
                        || completedShipmentDetail.CompletedPackageDetails[0].TrackingIds == null
                        || completedShipmentDetail.CompletedPackageDetails[0].TrackingIds[0] == null)
                    {
                        return;
                    }

                    packageResults.ShipResult.TrackingNumber =
                        this.GetOpenShipTrackingNumber(completedShipmentDetail.CompletedPackageDetails[0]);

                }
                else
                {
                    // Only the first completed package detail in the response is read for the
                    // tracking number; if its checks fail, the package result is left unchanged.
                    var response = openTransaction.AddPackagesToOpenShipment(this.Shipment, this.Package);
                    if (response.CompletedPackageDetails != null
                        && response.CompletedPackageDetails.Length > 0
                        && response.CompletedPackageDetails[0] != null
                        && response.CompletedPackageDetails[0].TrackingIds != null
                        && response.CompletedPackageDetails[0].TrackingIds[0] != null)
                    {
                        packageResults.ShipResult.TrackingNumber =
                            this
                                .GetOpenShipTrackingNumber(
                                    response.CompletedPackageDetails[0]);
                    }
                }


            }
        }

        protected virtual bool IsInternational()
        {
            var zipCodeValidator = new App.Shipping.Support.ShipmentReferenceLookup(this.Shipment.ShipmentInfo, this.Package);
            // The site country is compared by its name, case-insensitively, not by an ISO code.
            var country = at.dD.dK.eA(Shipment.SiteName).SiteAddress;
            if (!country.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            if (this.Shipment.ShipmentInfo.ReferenceAddresses != null)
            {
                // Only the first address marked LastMile is checked, and one with an empty country
                // name does not count as foreign.
                var lastmile = this.Shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x =>
                    x.AddressType == AddressType.LastMile);
                if (lastmile != null &&
                    !string.IsNullOrEmpty(lastmile.CountryName) &&
                    RatingLookups.CountryLookup.ResolveCountry(lastmile.CountryName).IsoAlpha2 != "US"
                   )
                {
                    return true;
                }
            }

            // When this check passes, the shipment is domestic and the service rule below is never
            // consulted.
            if (zipCodeValidator.ContainsName("Total Shipment Weight"))
            {
                return false;
            }

            // Any other US shipment is skipped only for an express service, whose packages the
            // shipment shipper (ShipShipment20) registers one by one itself.
            return this._transborderFdx.ctC;
        }

        /// <summary>
        /// Builds a rate request from the site service, the site account, the ship-to address and
        /// country, the ship-from country and the package weight and dimensions, and returns its
        /// result unchanged. The weight is converted to decimal and only the date part of the ship
        /// time is passed.
        /// </summary>
        protected override PackageRate GetRate()
        {
            var siteService = this.Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            var res = new NE.So(Shipment.SiteName, siteService.SiteServiceCode,
                siteService.CarrierAbbreviation,
                Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                Shipment.ShipmentInfo.ShipToAddress.City,
                Shipment.ShipmentInfo.ShipToAddress.State, Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                Shipment.ShipmentInfo.ShipToAddress.CountryName, Shipment.ShipmentInfo.ShipFromAddress.CountryName,
                CountryIsoType.USA, (decimal) Package.ActualWeight, Package.Length, Package.Width,
                Package.Height, Package.ShipDateTime.Date, null).GetRate();
            return res;
        }

        /// <summary>
        /// Determines if the current shipment is a multi-piece MasterShip
        /// (no packages are known yet, or a package is not Processing/InProcess/ManualEntry
        /// and no master tracking number has been assigned yet)
        /// </summary>
        private bool IsMultiPieceMasterShipment()
        {
            // A shipment with no package list yet always takes the create-open-shipment path.
            if (this.Shipment.ShipmentInfo.Packages == null)
            {
                return true;
            }

            // Example: packages [Processing, Shipped] with an empty master number gives true,
            // since Shipped is none of the three statuses; the same list after a master number is
            // stored gives false.
            return this.Shipment.ShipmentInfo.Packages.Any(x => x.Status !=
                                                                 PackageStatus.Processing
                                                                 && x.Status != PackageStatus.InProcess
                                                                 && x.Status != PackageStatus.ManualEntry)
                   && string.IsNullOrEmpty(this.Shipment.ShipmentInfo.ShipResult.MasterTrackingNumber);
        }

        private Package GetFirstPackage()
        {
            if (this.Shipment.ShipmentInfo.Packages == null)
            {
                return null;
            }

            return this.Shipment.ShipmentInfo.Packages.OrderBy(x => x.ShipDateTime.Date.Ticks).FirstOrDefault();
        }

        /// <summary>
        /// Picks a tracking number by priority: the first id of type FEDEX, otherwise the first id
        /// of any type but USPS, otherwise the first id. For example, ids [USPS "A", FEDEX "B"]
        /// give "B", and [USPS "A"] gives "A". A null detail or an empty id list gives
        /// string.Empty.
        /// </summary>
        protected virtual string GetOpenShipTrackingNumber(CompletedPackageDetail cpd)
        {
            if (cpd != null && cpd.TrackingIds != null && cpd.TrackingIds.Length > 0)
            {
                if (cpd.TrackingIds.Any(x => x.TrackingIdType == TrackingIdType.FEDEX))
                {
                    return cpd.TrackingIds.First(x => x.TrackingIdType == TrackingIdType.FEDEX).TrackingNumber;
                }

                if (cpd.TrackingIds.Any(x => x.TrackingIdType != TrackingIdType.USPS))
                {
                    return cpd.TrackingIds.First(x => x.TrackingIdType != TrackingIdType.USPS).TrackingNumber;
                }

                return cpd.TrackingIds[0].TrackingNumber;
            }

            return string.Empty;
        }

        protected virtual FdxAccountProperties OpenShipAuthDetail
        {
            get
            {
                Account account = at.dD.dK.eA(Shipment.SiteName)
                    .GetAccount(this.Shipment.ShipmentInfo.SiteAccount);
                // When the account carries no properties item, the properties are fetched through
                // DSFdx.FdxAccountData instead.
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    return DSFdx.FdxAccountData.GetAccountProperties(account);
                }

                // The `as` cast gives null when the stored item is some other properties type.
                return account.AccountProperties.Item as FdxAccountProperties;
            }
        }
    }
}
