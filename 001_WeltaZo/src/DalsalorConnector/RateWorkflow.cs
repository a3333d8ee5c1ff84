using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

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
            // The cast yields null when the requested service is not a SiteService, and the next
            // line then throws NullReferenceException.
            var requestedService = this.gC.ShipmentInfo.RequestedService.Item as SiteService;

            this.rateParameter = new at.ShippingService(this.gC.SiteName, requestedService.CarrierAbbreviation, requestedService.SiteServiceCode);
        }

        protected override PackageRate ha()
        {
            var accessPoint = new LN.WeightCalculator(gC.SiteName, this.rateParameter.cg, gC.ShipmentInfo.SiteAccount.SiteAccountNumber);

            // Rating uses the first ship-to address line, the package's actual weight and
            // dimensions, and only the date part of the ship time.
            var uhsParam = new NE.So(
                gC.SiteName,
                this.rateParameter.cg,
                this.rateParameter.bK,
                gC.ShipmentInfo.SiteAccount.SiteAccountName,
                gC.ShipmentInfo.SiteAccount.SiteAccountNumber,
                gC.ShipmentInfo.ShipToAddress.AddressLine1,
                gC.ShipmentInfo.ShipToAddress.City,
                gC.ShipmentInfo.ShipToAddress.State,
                gC.ShipmentInfo.ShipToAddress.PostalCode,
                gC.ShipmentInfo.ShipToAddress.CountryName,
                gC.ShipmentInfo.ShipFromAddress.CountryName,
                CountryIsoType.Usa,
                this.gE.ActualWeight,
                this.gE.Length,
                this.gE.Width,
                this.gE.Height,
                this.gE.ShipDateTime.Date,
                accessPoint
                );

            return uhsParam.Og();
        }
    }
}
