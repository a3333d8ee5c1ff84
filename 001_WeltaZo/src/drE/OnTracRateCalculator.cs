/*
 * Rates a package through the NE.Qd base and adds zone data from a dsS object. That object is
 * built from the same site, account, destination and ship-date arguments, but not from the street
 * address, weight or dimensions. GetRate rejects zone 99 first, then takes the base rate and
 * copies values from the lookup into its ServiceLevel and RouteCode. gZ returns the GetZone string
 * alone.
 */
using System;
using WeltaZo.Integration.DataObjects.Rating;
using LN;
using NE;

namespace drE
{
	internal class OnTracRateCalculator : NE.Qd
	{
		public OnTracRateCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator, decimal declaredValue, bool isResidential, bool isSaturdayDelivery) : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, shipWeightCalculator, declaredValue, isResidential, isSaturdayDelivery)
		{
			this.zoneLookup = new dsS(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate);
		}

		public override PackageRate GetRate()
		{
			// Zone 99 stops rating with a service-not-available exception before base.GetRate
			// runs.
			if (this.OA.ZoneNumber == UnavailableZone)
			{
				throw App.Shipping.Support.ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, this.MN);
			}
			PackageRate packageRate = base.GetRate();
			if (this.zoneLookup != null)
			{
				// ServiceLevel is overridden only when Np has a value; otherwise the base rate's
				// value stays.
				if (this.zoneLookup.Np.HasValue)
				{
					packageRate.ServiceLevel = this.zoneLookup.Np.Value;
				}
				// The string from GetZone becomes the route code that the label prints as
				// {RoutingCode}.
				packageRate.RouteCode = this.zoneLookup.GetZone();
			}
			return packageRate;
		}

		public override string gZ()
		{
			if (this.zoneLookup == null)
			{
				return string.Empty;
			}
			return this.zoneLookup.GetZone();
		}

		protected readonly dsS zoneLookup;

		public const int UnavailableZone = 99;
	}
}
