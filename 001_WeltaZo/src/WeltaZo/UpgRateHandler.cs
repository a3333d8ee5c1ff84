/*
 * Rates one package of a shipment with the shipment's requested service. The constructor reads the
 * requested service from the shipment and keeps its site, carrier and service code. RatePackage
 * builds a weight calculator for that service and the shipment's account. It passes the ship-to
 * address, the origin country name, and the package weight, dimensions and ship date to a
 * GenericRate and returns its package rate.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.RatingService;

namespace WeltaZo
{
    /// <summary>
    /// Rates a package of a shipment with its requested service
    /// </summary>
    internal class UpgRateHandler : PackageRateHandler
    {
        protected readonly SiteServiceInfo siteServiceInfo;

        public UpgRateHandler(Core.Shipment shipment, Package package)
            : base(shipment, package)
        {
            // The requested service item is expected to be a SiteService; with any other type the
            // as cast gives null and the next line throws.
            SiteService requestedService = this.shipment.ShipmentInfo.RequestedService.Item as SiteService;
            this.siteServiceInfo = new SiteServiceInfo(this.shipment.SiteName, requestedService.CarrierAbbreviation, requestedService.SiteServiceCode);
        }

        protected override PackageRate RatePackage()
        {
            // The weight calculator is keyed by site, service code and account number, the same
            // values passed to the rate below.
            Integrator.SiteWeightCalculator weightCalculator = new Integrator.SiteWeightCalculator(shipment.SiteName, siteServiceInfo.SiteServiceCode, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            // Only the date part of the package's ship time is passed, and countries are given by
            // name to match CountryIsoType.Name.
            return new GenericRate(shipment.SiteName, siteServiceInfo.SiteServiceCode, siteServiceInfo.CarrierAbbreviation,
                shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                shipment.ShipmentInfo.ShipToAddress.AddressLine1, shipment.ShipmentInfo.ShipToAddress.City, shipment.ShipmentInfo.ShipToAddress.State,
                shipment.ShipmentInfo.ShipToAddress.PostalCode, shipment.ShipmentInfo.ShipToAddress.CountryName, shipment.ShipmentInfo.ShipFromAddress.CountryName,
                CountryIsoType.Name, package.ActualWeight, package.Length, package.Width, package.Height, package.ShipDateTime.Date, weightCalculator).GetPackageRate();
        }
    }
}
