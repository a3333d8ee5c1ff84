/*
 * Adds a Saturday delivery check ahead of the base rate calculation. It throws instead of rating
 * when the service is not allowed for the destination.
 */
using System;

using Renrefen.WeltaZo.Carriers.Configurations;
using Renrefen.WeltaZo.Carriers.Exceptions;
using Renrefen.WeltaZo.Carriers.Rating;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;

namespace Renrefen.WeltaZo.Carriers.RateEngines
{
	/// <summary>
	/// DalsalorRateEngine implementation
	/// </summary>
	internal class DalsalorRateEngine : PELRETORateEngine
	{
		public DalsalorRateEngine(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, ShipWeightCalculator shipWeightCalculator)
			: base(siteName, carrierAbbreviation, serviceCode, shipFrom, shipTo, package, shipDate, shipWeightCalculator)
		{
		}

		public override PackageRate CalculateAccurateRate()
		{
            // The check applies only when all four conditions hold: Saturday delivery is
            // requested, the bypass is off, the prepack rate code is "D", and the service is
            // disallowed for the destination zip and city.
            if (this.ShipTo.IsSaturdayDelivery == true
                && !DalsalorBypass
                && this.Provider.PrepackRateCode == "D"
                && !AccountConfigurations.Services.IsSaturdayDeliveryAllowed(this.Provider.ServiceCode, this.ShipTo.Zip, this.ShipTo.City))
            {
                throw ExceptionFactory.Create(MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination);
            }

			return base.CalculateAccurateRate();
		}

        private static bool DalsalorBypass
        {
            get
            {
                var setting = System.Configuration.ConfigurationManager.AppSettings["DisableDalsalorDomSatComRatingValidation"];
                bool value;

                // The setting is read on every access. A missing, empty or unparsable value gives
                // false, so validation runs. For example, "True" bypasses the check but "yes" does
                // not.
                return (!string.IsNullOrEmpty(setting) && bool.TryParse(setting, out value)) ? value : false;
            }
        }
    }
}
