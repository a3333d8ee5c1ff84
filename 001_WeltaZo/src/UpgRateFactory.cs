/// <summary>
/// Rating module for this carrier. Special services are priced by UpgRateResult, which always
/// returns zero charges. Freight package rates come from the same CWT calculator that PackageRating
/// uses.
/// </summary>
internal class UpgRateFactory : Fz.DefaultRatingModule
{
	public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(WeltaZo.Integration.DataObjects.Rating.ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, WeltaZo.Integration.DataObjects.Rating.PackageRate rate, System.Collections.Generic.List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
	{
		return new UpgRateResult(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
	}

	public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(System.String siteName, 
        System.String carrierAbbreviation, 
        System.String siteServiceCode, 
        System.String siteAccountName, 
        System.String siteAccountNumber, 
        System.String shipToStreetAddress, 
        System.String shipToCity, 
        System.String shipToState,
        System.String shipToZip,
        System.String shipToCountry,
        WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType,
        System.Decimal actualWeight, 
        System.Int32 length, 
        System.Int32 width, 
        System.Int32 height, 
        System.DateTime shipDate, 
        System.String freightClass, 
        System.String freightCompany, 
        System.Decimal freightDiscount, 
        System.Decimal freightTotalWeight, 
        System.Decimal declaredValue, 
        System.Boolean isResidential, 
        System.Boolean isSaturdayDelivery)
	{
		// Only the address, weight, dimension and date arguments reach the calculator.
		// shipToCountry fills both country slots, where PackageRating passes the ship-from country
		// in the second one. For example, a US-to-Canada call passes the Canada name twice.
		return new CwtRating.CwtPackageRateCalculator(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, null);
	}
}
