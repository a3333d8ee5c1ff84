using WeltaZo.Data;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.Dalsalor.Gateways
{
    /// <summary>
    /// How the DALSALOR worldwide base services name the places of a country: by postal code
    /// ranges, or (where the country has none) by city.
    /// </summary>
    internal sealed class CountryPostalRules
    {
        private CountryPostalRules()
        {
        }

        public static CountryPostalRules Instance { get; } = new CountryPostalRules();

        /// <summary>
        /// True when the worldwide base services give postal code ranges for destinations in the
        /// country (ISO alpha-2 code).
        /// </summary>
        public bool IsCityState(string isoAlpha2)
        {
            var parameters = new StatementParameters();
            parameters.Add("@country", isoAlpha2);
            object value = Database.ExecuteScalar(DataSources.WeltaZo, "select count(*) from rstRouteDalsalorWWVBaseService where DestinationCountry = ? and coalesce(DestinationPostalLow, '') <> ''", parameters);
            return value != null && System.Convert.ToInt32(value) > 0;
        }
    }
}
