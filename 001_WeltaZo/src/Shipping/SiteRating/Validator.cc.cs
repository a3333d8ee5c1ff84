using App.ServiceCaching;
using App.Shipping.Support;
using CwtRating;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace Shipping.SiteRating
{
    internal class SitePackageRater : CarrierShipperBase
    {
        ///<inheritdoc/>
        public SitePackageRater(Shipment shipment, Package package) : base(shipment, package)
        {
        }

        protected override PackageRate CreatePackageRate()
        {
            // Any requested service item that is not a SiteService, or is null, becomes null here
            // and is rejected before a request is built.
            SiteService serviceDetail = SiteInfo.ShipmentInfo.RequestedService.Item as SiteService;
            if (serviceDetail == null)
            {
                throw new CarrierModuleException("Shipping Service expected but not found");
            }

            // Only the destination is sent as a full address. The origin sends just its country
            // name, and the ship date is cut to the day.
            var rateRequest = new PackageRateRequest(
                SiteInfo.SiteName,
                serviceDetail.SiteServiceCode,
                serviceDetail.CarrierAbbreviation,
                SiteInfo.ShipmentInfo.SiteAccount.SiteAccountName,
                SiteInfo.ShipmentInfo.SiteAccount.SiteAccountNumber,
                SiteInfo.ShipmentInfo.ShipToAddress.AddressLine1,
                SiteInfo.ShipmentInfo.ShipToAddress.City,
                SiteInfo.ShipmentInfo.ShipToAddress.State,
                SiteInfo.ShipmentInfo.ShipToAddress.PostalCode,
                SiteInfo.ShipmentInfo.ShipToAddress.CountryName,
                SiteInfo.ShipmentInfo.ShipFromAddress.CountryName,
                CountryIsoType.Alpha2,
                this.PackageInfo.ActualWeight,
                this.PackageInfo.Length,
                this.PackageInfo.Width,
                this.PackageInfo.Height,
                this.PackageInfo.ShipDateTime.Date,
                new CarrierSiteBase(
                    this.SiteInfo.SiteName,
                    serviceDetail.SiteServiceCode,
                    this.SiteInfo.ShipmentInfo.SiteAccount.SiteAccountNumber)
            );

            // The rate is returned as the request gives it.
            return rateRequest.GetRate();
        }

		/// <summary>
		/// Left empty on purpose, so the results leave this rater exactly as they came in.
		/// </summary>
		protected override void ApplyResults(ShipmentResults shipmentResults, PackageResults packageResults)
		{
        }
    }
}
