using System;
using System.Linq;
using WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;

namespace Ringtail.Carriers.Fdx.FWS.Handler.Fwrdr.ShippingTasks
{
    internal class OpenShipShippingTasks : CoreShippingTasks
    {
        private readonly TransborderFdx _transborderFdx;

        public OpenShipShippingTasks(Shipment shipment, Package package)
            : base(shipment, package)
        {
            // The requested service item is null here when it is not a SiteService.
            var siteService = this._shipment.ShipmentInfo.RequestedService.Item as SiteService;
            this._transborderFdx = new TransborderFdx(_shipment.SiteName, siteService);
        }

        protected override void ProcessShipResults(ShipmentResults shipmentResults, PackageResults packageResults)
        {
            // International shipments, non-US final destinations and prohibited postal codes leave
            // both result objects untouched.
            if (this.IsInternational())
            {
                return;
            }
            // The transaction is disposed after either branch, including the early return.
            using (AtFdxTransactions openTransaction = new AtFdxTransactions(this.OpenShipAuthDetail))
            {
                if (this.IsMultiPieceMasterShipment())
                {
                    var completedShipmentDetail =
                        openTransaction.CreateOpenShipmentWithProcessingOptions(this._shipment, this._package,
                            out var masterTrackingNumber);
                    shipmentResults.ShipResult.MasterTrackingNumber = masterTrackingNumber;
                    // The master number is written to the shipment as well as to the results, so
                    // later packages see it and are not treated as new masters.
                    this._shipment.ShipmentInfo.ShipResult.MasterTrackingNumber = masterTrackingNumber;

                    // The master number is stored before the package details are checked, so it is
                    // kept even when no package tracking number comes back.
                    if (completedShipmentDetail.CompletedPackageDetails == null
                        || completedShipmentDetail.CompletedPackageDetails.Length <= 0
                        || completedShipmentDetail.CompletedPackageDetails[0] == null
                        || completedShipmentDetail.CompletedPackageDetails[0].TrackingIds == null
                        || completedShipmentDetail.CompletedPackageDetails[0].TrackingIds[0] == null)
                    {
                        return;
                    }

                    packageResults.PackageResult.TrackingNumber =
                        this.GetOpenShipTrackingNumber(completedShipmentDetail.CompletedPackageDetails[0]);

                }
                else
                {
                    var response = openTransaction.CreateOpenShipment(this._shipment, this._package);
                    if (response.CompletedPackageDetails != null
                        && response.CompletedPackageDetails.Length > 0
                        && response.CompletedPackageDetails[0] != null
                        && response.CompletedPackageDetails[0].TrackingIds != null
                        && response.CompletedPackageDetails[0].TrackingIds[0] != null)
                    {
                        packageResults.PackageResult.TrackingNumber =
                            this
                                .GetOpenShipTrackingNumber(
                                    response.CompletedPackageDetails[0]);
                    }
                }


            }
        }

        protected virtual bool IsInternational()
        {
            var zipCodeValidator = new ZipCodeValidator(this._shipment.ShipmentInfo, this._package);
            var country = WeltaZo.Data.Databases.Sites.Get(_shipment.SiteName).Country;
            // The site's country is compared by name, ignoring case, so a site outside the United
            // States skips every shipment.
            if (!country.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            if (this._shipment.ShipmentInfo.ReferenceAddresses != null)
            {
                // Only the first last-mile reference address is checked. An empty country name on
                // it leaves the shipment domestic.
                var lastmile = this._shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x =>
                    x.AddressType == AddressType.LastMile);
                if (lastmile != null &&
                    !string.IsNullOrEmpty(lastmile.CountryName) &&
                    CountryLookup.GetCountry(lastmile.CountryName).IsoAlpha2 != "US"
                   )
                {
                    return true;
                }
            }

            // When this check passes, the shipment is domestic and the prohibited postal code rule
            // is never consulted.
            if (zipCodeValidator.IsThisCNSYStateZC("Total Shipment Weight"))
            {
                return false;
            }

            // Any other US shipment is skipped only when its postal code is prohibited.
            return this._transborderFdx.IsProhibitedZipCode;
        }

        protected override PackageRate GetPackageRate()
        {
            var siteService = this._shipment.ShipmentInfo.RequestedService.Item as SiteService;
            // The ship-from country is passed, but the origin is always given as the USA. The rate
            // uses the package's ship date without its time.
            var res = new Fwrdr.RatingTask(_shipment.SiteName, siteService.SiteServiceCode,
                siteService.CarrierAbbreviation,
                _shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                _shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                _shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                _shipment.ShipmentInfo.ShipToAddress.City,
                _shipment.ShipmentInfo.ShipToAddress.State, _shipment.ShipmentInfo.ShipToAddress.PostalCode,
                _shipment.ShipmentInfo.ShipToAddress.CountryName, _shipment.ShipmentInfo.ShipFromAddress.CountryName,
                CountryIsoType.USA, (decimal) _package.ActualWeight, _package.Length, _package.Width,
                _package.Height, _package.ShipDateTime.Date, null).GetPackageRate();
            return res;
        }

        /// <summary>
        /// Determines if the current shipment is a multi-piece MasterShip
        /// (no packages are known yet, or a package is not Processing/InProcess/ManualEntry
        /// and no master tracking number has been assigned yet)
        /// </summary>
        private bool IsMultiPieceMasterShipment()
        {
            // With no package list yet, the shipment is treated as the start of a multi-piece
            // master.
            if (this._shipment.ShipmentInfo.Packages == null)
            {
                return true;
            }

            // A shipment counts as a new master only while no master tracking number is stored.
            // Once one is recorded, later packages take the single-shipment path even if their
            // status would qualify.
            return this._shipment.ShipmentInfo.Packages.Any(x => x.Status !=
                                                                 PackageStatus.Processing
                                                                 && x.Status != PackageStatus.InProcess
                                                                 && x.Status != PackageStatus.ManualEntry)
                   && string.IsNullOrEmpty(this._shipment.ShipmentInfo.ShipResult.MasterTrackingNumber);
        }

        private Package GetFirstPackage()
        {
            if (this._shipment.ShipmentInfo.Packages == null)
            {
                return null;
            }

            // Packages are ordered by ship date only, so packages shipped the same day keep their
            // list order.
            return this._shipment.ShipmentInfo.Packages.OrderBy(x => x.ShipDateTime.Date.Ticks).FirstOrDefault();
        }

        protected virtual string GetOpenShipTrackingNumber(CompletedPackageDetail cpd)
        {
            if (cpd != null && cpd.TrackingIds != null && cpd.TrackingIds.Length > 0)
            {
                // Tracking ids are chosen in priority order: first one of the first matched type,
                // otherwise the first that is not USPS, otherwise whatever comes first. A package
                // carrying only USPS ids still gets a number this way.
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

            // An empty string, not null, is returned when there are no tracking ids.
            return string.Empty;
        }

        protected virtual FdxAccountProperties OpenShipAuthDetail
        {
            get
            {
                Account account = WeltaZo.Data.Databases.Sites.Get(_shipment.SiteName)
                    .GetAccount(this._shipment.ShipmentInfo.SiteAccount);
                // Without stored properties on the account, they are built from credentials.
                // Otherwise the stored item is used, and it is null if it is not of the expected
                // type.
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    return FdxCredentials.GetAccountProperties(account);
                }

                return account.AccountProperties.Item as FdxAccountProperties;
            }
        }
    }
}
