/*
 * Rates one package of a freight shipment. The constructor resolves the requested site service
 * once, and CalculateRate hands the shipment, address and package data to a rate quote and returns
 * its GetPackageRate result.
 */
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Plugins.Api;

namespace WeltaZo.Carriers.Fxf
{
	class FxfPackageRater : PackageRater
	{
		public FxfPackageRater( WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package ) : base( shipment, package )
		{
			// The requested service must be a SiteService; any other item makes the as-cast yield
			// null, and the next line throws.
			var service = CurrentShipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
			Service = new SiteServiceInfo( CurrentShipment.SiteName, service.CarrierAbbreviation, service.SiteServiceCode );
		}

		protected override PackageRate CalculateRate()
		{
			// Only the date part of the ship time is sent, and the origin ISO type is fixed to US
			// alongside the ship-from country name.
			return new FxfRating.RateQuote(
				CurrentShipment.SiteName,
				Service.CarrierCode,
				Service.ServiceCode,
				CurrentShipment.ShipmentInfo.SiteAccount.SiteAccountName,
				CurrentShipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
				CurrentShipment.ShipmentInfo.ShipToAddress.AddressLine1,
				CurrentShipment.ShipmentInfo.ShipToAddress.City,
				CurrentShipment.ShipmentInfo.ShipToAddress.State,
				CurrentShipment.ShipmentInfo.ShipToAddress.PostalCode,
				CurrentShipment.ShipmentInfo.ShipToAddress.CountryName,
				CurrentShipment.ShipmentInfo.ShipFromAddress.CountryName,
				CountryIsoType.US,
				CurrentPackage.ActualWeight,
				CurrentPackage.Length,
				CurrentPackage.Width,
				CurrentPackage.Height,
				CurrentPackage.ShipDateTime.Date,
				null
			).GetPackageRate();
		}

		protected readonly SiteServiceInfo Service;
	}
}
