/*
 * Wraps the base package rating so that, when no rate exists and RRD certification is enabled in
 * configuration, a zero-cost rate built from the stored carrier service data is returned instead
 * of the not-found error.
 */
using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating;


namespace bbW
{
	#region RrdPackageRating

	/// ---
	/// <summary>
	/// Rates RR Donnelley packages. When no rate is found and
	/// certification is enabled, a rate is built from the local
	/// geography data.
	/// </summary>
	/// ---
	internal class RrdPackageRating : NE.Qd
	{
		#region Constructors (1) 
		/// <summary>
		/// Every value passes unchanged to the base rating class.
		/// </summary>
		public RrdPackageRating(string siteName, string siteServiceCode, string carrierAbbreviation,
				   string siteAccountName, string siteAccountNumber, string shipToStreetAddress,
				   string shipToCity, string shipToState, string shipToZip, string shipToCountry,
				   string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length,
				   int width, int height, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator, decimal declaredValue,
				   bool isResidential, bool isSaturdayDelivery) :
					   base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
							shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry,
							countryIsoType, actualWeight, length, width, height, shipDate, shipWeightCalculator, declaredValue,
							 isResidential, isSaturdayDelivery)	
		{
		}
		#endregion Constructors

		#region Methods (2) 

		public override PackageRate GetRate()
		{
			try
			{
				return base.GetRate();
			}
			catch (WeltaZo.Integration.Exceptions.PackageRateNotFoundRatingException pre)
			{
				// Without an enabled RRD certification entry, the not-found error goes straight
				// back to the caller.
				if (IsCertificationEnabled())
				{
					try
					{
						// Any error while building the fallback rate is swallowed, so the caller
						// still receives the original not-found exception.
						var localGeographyData = Fz.CarrierServiceInfo.GetCarrierService(MM, MN);
						// The first two amounts are zero, and the service name, code and level
						// come from the looked-up carrier service.
						return OI(decimal.Zero, decimal.Zero, OC.ShipWeight, xH, MN,
										   localGeographyData.ServiceName, localGeographyData.ServiceCode, localGeographyData.ServiceName,
										   MP, localGeographyData.ServiceLevel);
					}
					catch
					{
						
					}
				}
				throw pre;

			}
		}

		private static bool IsCertificationEnabled()
		{
			// The first configured certification whose abbreviation is RRD, ignoring case, decides
			// the result, and no match counts as disabled.
			var cert = WeltaZo.Integration.Resources.WeltaZoConfig.GetCertificationInfo()
				.FirstOrDefault(c => c.Abbreviation.Equals("RRD", StringComparison.CurrentCultureIgnoreCase));

			if (cert != null && cert.Enabled)
			{
				return true;
			}

			return false;
		}
		#endregion Methods 
	}

	#endregion RrdPackageRating
}
