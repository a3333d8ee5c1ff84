/// <summary>
/// Rates and ships one package of a shipment for the requested site service. The constructor turns
/// the requested service into a service key of site name, carrier abbreviation and site service
/// code. GetRate hands that key, the site account, the ship-to address, both country names and the
/// package's weight, size and ship date to a CWT package rate calculator. ApplyCarrierResults opens
/// a connector in the account's transaction mode and passes it the whole shipment.
/// </summary>
internal class PackageRating : WeltaZo.Core.Processing.PackageShipper
{
	protected readonly at.ShippingService ServiceKey;
	public PackageRating(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package) : base(shipment, package)
	{
		// RequestedService.Item must be a SiteService; any other type makes the cast yield null,
		// and the next line then throws.
		WeltaZo.Integration.DataObjects.Shipping.SiteService siteService = Shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
		ServiceKey = new at.ShippingService(Shipment.SiteName, siteService.CarrierAbbreviation, siteService.SiteServiceCode);
	}

	protected override WeltaZo.Integration.DataObjects.Rating.PackageRate GetRate()
	{
		// The argument order, with service code before provider, matches the freight calculator in
		// UpgRateFactory; the origin country is the ship-from country name, and the ISO type is
		// fixed to USA.
		return new CwtRating.CwtPackageRateCalculator(Shipment.SiteName, 
            ServiceKey.SiteServiceCode, 
            ServiceKey.ServiceProvider, 
            Shipment.ShipmentInfo.SiteAccount.SiteAccountName, 
            Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, 
            Shipment.ShipmentInfo.ShipToAddress.AddressLine1, 
            Shipment.ShipmentInfo.ShipToAddress.City, 
            Shipment.ShipmentInfo.ShipToAddress.State,
            Shipment.ShipmentInfo.ShipToAddress.PostalCode,
            Shipment.ShipmentInfo.ShipToAddress.CountryName, 
            Shipment.ShipmentInfo.ShipFromAddress.CountryName,
            WeltaZo.Integration.DataObjects.Rating.CountryIsoType.USA,
            Package.ActualWeight, 
            Package.Length, 
            Package.Width, 
            Package.Height,
            Package.ShipDateTime.Date, 
            null)
        .GetRate();
	}

    protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
    {
        // The connector is disposed when the using block ends, even if aFc throws.
        using (var connector = new aDE.aEX((at.dD.dK.eA(Shipment.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.UpgAccountProperties).TransactionMode))
        {
            connector.aFc(Shipment);
        }
    }
}
