using System;
using WeltaZo.Integration.Exceptions;

namespace cwp
{
    /// <summary>
    /// A rate response with no content. Both constructors ignore their arguments, and GetZone always
    /// returns an empty string.
    /// </summary>
    internal class DummyRateResponse : WeltaZo.Carriers.Rating.Zones.IZoneCalculator
    {
        public DummyRateResponse()
        {
        }

        public DummyRateResponse(
            string siteName,
            string siteServiceCode,
            string carrierAbbreviation,
            string siteAccountName,
            string siteAccountNumber,
            string shipToCity,
            string shipToState,
            string shipToZip,
            string shipToCountry,
            string originCountry,
            WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType,
            DateTime shipDate)
        {
        }

        public string GetZone()
        {
            return string.Empty;
        }
    }
}
