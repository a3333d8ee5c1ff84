/*
 * Overrides the default rating module so that the zone calculator is PittOhioRatingServiceCode,
 * with every argument passed through unchanged. This carrier's zone therefore comes from that
 * class's GetZone.
 */
using System;
namespace boy;

#pragma warning restore 436

internal class PittOhioRatingFactory : Fz.DefaultRatingModule
{
	public override WeltaZo.Carriers.Rating.Zones.IZoneCalculator CreateZoneCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType, DateTime shipDate)
	{
		return new PittOhioRatingServiceCode(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate);
	}
}
