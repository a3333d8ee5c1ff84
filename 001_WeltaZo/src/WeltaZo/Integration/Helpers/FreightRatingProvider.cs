/*
 * Rating module for freight that overrides two factory methods of Fz.DefaultRatingModule.
 * Special-service charges come from FreightServiceRate, which prices every special service at
 * zero. Freight package rates come from a new So built from the shipment's site, account, address,
 * weight, dimensions and ship date.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using NE;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;

namespace WeltaZo.Integration.Helpers
{
	internal class FreightRatingProvider : Fz.DefaultRatingModule
	{
		public FreightRatingProvider() : base()
		{
		}

		public override ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
		{
			// Each call builds a fresh FreightServiceRate over the given service, special service,
			// package rate and full special-service list.
			return new FreightServiceRate(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
		}

		public override IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
		{
			// The argument order differs from this method's signature: siteServiceCode is passed
			// before carrierAbbreviation, so keep the positions aligned when editing.
			return new So(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, null);
		}
	}
}
