using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using NE;

namespace WeltaZo.Integration.Helpers
{
	internal class FreightRatingProvider : Fz.Ht
	{
		public FreightRatingProvider() : base()
		{
		}

		public override Rz Hn(ServiceInfo serviceInfo, Se specialServiceInfo, PackageRate rate, List<Se> specialServiceInfoList)
		{
			return new FreightServiceRate(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
		}

		/// <summary>
		/// Most freight arguments (class, company, discount, total weight, declared value,
		/// residential, Saturday) are not passed on.
		/// </summary>
		public override PJ Hl(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
		{
			// shipToCountry is passed twice, filling two consecutive arguments of the constructor.
			return new So(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, null);
		}
	}
}
