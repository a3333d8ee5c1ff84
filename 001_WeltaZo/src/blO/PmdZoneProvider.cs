using System;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using bor;
#endif
using WeltaZo.Integration.DataObjects.Rating;
using Fz;
using MK;

namespace blO
{
    /// <summary>
    /// Looks up the PMD zone for the destination postal code.
    /// </summary>
    internal class PmdZoneProvider : MK.RouteLookup
    {
        private Fz.CarrierServiceInfo rateConfiguration;

        public PmdZoneProvider(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName,
            string siteAccountNumber, string shipToCity, string shipToState, string shipToZip, string shipToCountry,
            string originCountry, CountryIsoType countryIsoType, DateTime shipDate)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate)
        {
            // Only the carrier abbreviation and service code are set; other configuration fields
            // keep their defaults.
            this.rateConfiguration = new Fz.CarrierServiceInfo { CarrierAbbreviation = carrierAbbreviation, ServiceCode = siteServiceCode };
        }

        /// <summary>
        /// Returns the zone for the destination postal code, or an empty string when the lookup
        /// finds no entry.
        /// </summary>
        public override string GetZone()
        {
            var richCodeInfo = WeltaZo.Management.PMD.PmdRouteManager.GetRoute(this.rateConfiguration.ServiceTypeCode, this.shipToZip);
            if (richCodeInfo != null)
            {
                return richCodeInfo.SortCode;
            }

            return string.Empty;
        }
    }
}
