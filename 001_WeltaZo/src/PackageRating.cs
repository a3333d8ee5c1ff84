/// <summary>
/// Rates one package for the requested site service and records it through a rating transaction.
/// </summary>
internal class PackageRating : App.Shipping.Support.CarrierShipperBase
{
	protected readonly App.Shipping.Support.SiteCarrierInfo ServiceKey;
	public PackageRating(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package) : base(shipment, package)
	{
		// RequestedService.Item is cast with as and is expected to be a SiteService.
		WeltaZo.Integration.DataObjects.Shipping.SiteService siteService = CurrentShipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
		ServiceKey = new App.Shipping.Support.SiteCarrierInfo(CurrentShipment.SiteName, siteService.CarrierAbbreviation, siteService.SiteServiceCode);
	}

	protected override WeltaZo.Integration.DataObjects.Rating.PackageRate CreateRate()
	{
		// The request takes the service code before the carrier abbreviation, the reverse of
		// SiteCarrierInfo. The origin ISO type is fixed to USA and the freight class is null.
		return new CwtRating.PackageRateRequest(CurrentShipment.SiteName, 
            ServiceKey.SiteServiceCode, 
            ServiceKey.CarrierAbbreviation, 
            CurrentShipment.ShipmentInfo.SiteAccount.SiteAccountName, 
            CurrentShipment.ShipmentInfo.SiteAccount.SiteAccountNumber, 
            CurrentShipment.ShipmentInfo.ShipToAddress.AddressLine1, 
            CurrentShipment.ShipmentInfo.ShipToAddress.City, 
            CurrentShipment.ShipmentInfo.ShipToAddress.State,
            CurrentShipment.ShipmentInfo.ShipToAddress.PostalCode,
            CurrentShipment.ShipmentInfo.ShipToAddress.CountryName, 
            CurrentShipment.ShipmentInfo.ShipFromAddress.CountryName,
            WeltaZo.Integration.DataObjects.Rating.CountryIsoType.USA,
            CurrentPackage.ActualWeight, 
            CurrentPackage.Length, 
            CurrentPackage.Width, 
            CurrentPackage.Height,
            CurrentPackage.ShipDateTime.Date, 
            null)
        .GetRate();
	}

    protected override void SaveResults(App.Shipping.Support.ShipmentResults shipmentResults, App.Shipping.Support.PackageResults packageResults)
    {
        // The transaction runs in the account's TransactionMode and is disposed after recording.
        // Neither results argument is used.
        using (var connector = new RatingTransaction((App.Shipping.Support.AccountManager.SiteRegistry.GetSite(CurrentShipment.SiteName).GetAccount(CurrentShipment.ShipmentInfo.SiteAccount).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.UpgAccountProperties).TransactionMode))
        {
            connector.RecordPackage(CurrentShipment);
        }
    }
}
