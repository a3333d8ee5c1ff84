using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace Carriers.Rates
{
    /// <summary>
    /// The route code of a shipment: the route of its ship-to postal code in the route table of its
    /// service on the ship date of its first package that has one (else today) (as the generic carrier's package shipper gives it).
    /// </summary>
    internal class DescriptionBuilder
    {
        private readonly Shipment shipment;

        public DescriptionBuilder(Shipment shipment)
        {
            this.shipment = shipment;
        }

        public string BuildDescription()
        {
            var service = shipment.RequestedService.Item as SiteService;
            var dated = shipment.Packages.FirstOrDefault(x => x.ShipDateTime != null);
            return new MK.RouteLookup(shipment.ShipmentIdentifier.SiteName, service.SiteServiceCode, service.CarrierAbbreviation, shipment.SiteAccount.SiteAccountName, shipment.SiteAccount.SiteAccountNumber,
                shipment.ShipToAddress.City, shipment.ShipToAddress.State, shipment.ShipToAddress.PostalCode, shipment.ShipToAddress.CountryName, shipment.ShipFromAddress.CountryName,
                CountryIsoType.Undefind, dated == null ? DateTime.Today : dated.ShipDateTime.Date).GetZone();
        }
    }
}
