/*
 * Rates one freight package by passing shipment and package data to an NE.So and returning that
 * object's GetRate result. The constructor resolves the requested site service once and keeps the
 * site name, carrier abbreviation and service code in serviceInfo, which GetRate reads later.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

namespace crp
{
    internal class FreightPackageRater : WeltaZo.Core.Processing.PackageShipper
    {
        protected readonly at.ShippingService serviceInfo;

        public FreightPackageRater(Shipment shipment, Package package) : base(shipment, package)
        {
            // RequestedService.Item is cast with as. If it is not a SiteService, siteService is
            // null and the next line throws NullReferenceException.
            SiteService siteService = this.Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            serviceInfo = new at.ShippingService(this.Shipment.SiteName, siteService.CarrierAbbreviation, siteService.SiteServiceCode);
        }

        protected override PackageRate GetRate()
        {
            // The arguments are the ship-to address fields, both country names,
            // CountryIsoType.Unknown, actual weight, the three dimensions, and the ship date with
            // its time dropped by .Date. The final argument is null.
            return new NE.So(this.Shipment.SiteName, serviceInfo.SiteServiceCode, serviceInfo.ServiceProvider, this.Shipment.ShipmentInfo.SiteAccount.SiteAccountName, this.Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, this.Shipment.ShipmentInfo.ShipToAddress.AddressLine1, this.Shipment.ShipmentInfo.ShipToAddress.City, this.Shipment.ShipmentInfo.ShipToAddress.State, this.Shipment.ShipmentInfo.ShipToAddress.PostalCode, this.Shipment.ShipmentInfo.ShipToAddress.CountryName, this.Shipment.ShipmentInfo.ShipFromAddress.CountryName, CountryIsoType.Unknown, this.Package.ActualWeight, this.Package.Length, this.Package.Width, this.Package.Height, this.Package.ShipDateTime.Date, null).GetRate();
        }
    }
}
