/*
 * Rates one package for the shipment's requested site service. The constructor stores the site
 * name, carrier abbreviation and service code in rateParameter. The GetRate override passes that
 * data, together with account, address, package size and ship date, to NE.So and returns its rate.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

namespace DalsalorConnector
{
    /// <summary>
    /// DALSALOR workflow for rating.
    /// </summary>
    internal class RateWorkflow : WeltaZo.Core.Processing.PackageShipper
    {
        protected readonly at.ShippingService rateParameter;

        public RateWorkflow(Shipment shipment, Package package) : base(shipment, package)
        {
            // The requested service item must be a SiteService. For any other type the as-cast
            // gives null, and the next line throws.
            var requestedService = this.Shipment.ShipmentInfo.RequestedService.Item as SiteService;

            this.rateParameter = new at.ShippingService(this.Shipment.SiteName, requestedService.CarrierAbbreviation, requestedService.SiteServiceCode);
        }

        protected override PackageRate GetRate()
        {
            // The calculator is built from the site, the service code and the account number, and
            // is passed to NE.So as its last argument.
            var accessPoint = new LN.WeightCalculator(Shipment.SiteName, this.rateParameter.SiteServiceCode, Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);

            // Only the ship-from country name is passed, next to a fixed CountryIsoType.Usa. The
            // ship date is cut to its date part, so a 15:30 ship time becomes midnight of the same
            // day.
            var uhsParam = new NE.So(
                Shipment.SiteName,
                this.rateParameter.SiteServiceCode,
                this.rateParameter.ServiceProvider,
                Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                Shipment.ShipmentInfo.ShipToAddress.City,
                Shipment.ShipmentInfo.ShipToAddress.State,
                Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                Shipment.ShipmentInfo.ShipToAddress.CountryName,
                Shipment.ShipmentInfo.ShipFromAddress.CountryName,
                CountryIsoType.Usa,
                this.Package.ActualWeight,
                this.Package.Length,
                this.Package.Width,
                this.Package.Height,
                this.Package.ShipDateTime.Date,
                accessPoint
                );

            return uhsParam.GetRate();
        }
    }
}
