using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace crp
{
    /// <summary>
    /// Rates one package from the shipment's site, service, account, addresses and the package's
    /// weight and dimensions.
    /// </summary>
    internal class FreightPackageRater : at.gx
    {
        protected readonly at.kh serviceInfo;

        public FreightPackageRater(Shipment shipment, Package package) : base(shipment, package)
        {
            // Assumes the requested service is a SiteService; any other type gives null and the
            // next line throws.
            SiteService siteService = this.gC.ShipmentInfo.RequestedService.Item as SiteService;
            serviceInfo = new at.kh(this.gC.SiteName, siteService.CarrierAbbreviation, siteService.SiteServiceCode);
        }

        protected override PackageRate ha()
        {
            // Only the date part of the ship time is passed, and the origin country ISO type is
            // always Unknown.
            return new NE.So(this.gC.SiteName, serviceInfo.cg, serviceInfo.bK, this.gC.ShipmentInfo.SiteAccount.SiteAccountName, this.gC.ShipmentInfo.SiteAccount.SiteAccountNumber, this.gC.ShipmentInfo.ShipToAddress.AddressLine1, this.gC.ShipmentInfo.ShipToAddress.City, this.gC.ShipmentInfo.ShipToAddress.State, this.gC.ShipmentInfo.ShipToAddress.PostalCode, this.gC.ShipmentInfo.ShipToAddress.CountryName, this.gC.ShipmentInfo.ShipFromAddress.CountryName, CountryIsoType.Unknown, this.gE.ActualWeight, this.gE.Length, this.gE.Width, this.gE.Height, this.gE.ShipDateTime.Date, null).Og();
        }
    }
}
