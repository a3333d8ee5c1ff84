/*
 * A zone calculator whose constructor only forwards its arguments to RouteLookup. GetZone returns
 * the same-day route code for the destination ZIP and ship date that the base class holds, the
 * same lookup PittOhioServiceCode uses.
 */
using System;
namespace boy;

#pragma warning restore 436

internal class PittOhioRatingServiceCode : MK.RouteLookup
{
	public PittOhioRatingServiceCode(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType, DateTime shipDate) : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate)
	{
	}

	public override string GetZone()
	{
		return Routing.SameDayRouteLookup.GetRouteCode(shipToZip, shipDate);
	}
}
