/*
 * Supplies the package rate for the shared rating weight manager by building a RatingManager from
 * the shipment's requested site service, site account, addresses and package dimensions, and
 * returning its negotiated rate.
 */
using WeltaZo.Core;
using WeltaZo.Core.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Carriers.Rsd.Native
{
    internal class RsdRatingPackageWeightManager : RatingPackageWeightManager
    {
        protected readonly ShipmentService ShipmentService;

        public RsdRatingPackageWeightManager(Core.Shipment shipment, Integration.DataObjects.Shipping.Package package)
            : base(shipment, package)
        {
            // RequestedService.Item must be a SiteService; otherwise ss is null and the next line
            // throws NullReferenceException.
            WeltaZo.Integration.DataObjects.Shipping.SiteService ss = Shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

            ShipmentService = new ShipmentService(Shipment.SiteName, ss.CarrierAbbreviation, ss.SiteServiceCode);
        }

        protected override WeltaZo.Integration.DataObjects.Rating.PackageRate SetRate()
        {
            // Only the date of ShipDateTime is passed, so the time of day is dropped, and the
            // country ISO type is left at its default value.
            RatingManager ratingManager = new RatingManager(Shipment.SiteName, ShipmentService.SiteServiceCode, ShipmentService.CarrierAbbreviation, Shipment.ShipmentInfo.SiteAccount.SiteAccountName, Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, Shipment.ShipmentInfo.ShipToAddress.AddressLine1, Shipment.ShipmentInfo.ShipToAddress.City, Shipment.ShipmentInfo.ShipToAddress.State, Shipment.ShipmentInfo.ShipToAddress.PostalCode, Shipment.ShipmentInfo.ShipToAddress.CountryName, Shipment.ShipmentInfo.ShipFromAddress.CountryName, default(WeltaZo.Integration.DataObjects.Rating.CountryIsoType), Package.ActualWeight, Package.Length, Package.Width, Package.Height, Package.ShipDateTime.Date, null);

            return ratingManager.GetNegotiatedRate();
        }
    }
}
