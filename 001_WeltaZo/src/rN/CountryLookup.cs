/*
 * Turns a country given as its name or any of its three ISO codes into a Country object carrying
 * all four forms, using one parameterized query.
 */
using System.Data;
using at;
using Bx;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Rating;

namespace rN
{
    internal sealed class CountryLookup
    {
        public static Country FindCountry(string country)
        {
            // The derived table lists each country four times, once per column, all under the
            // single name Target. Joining on Target = ? therefore finds a country whichever of the
            // four forms the input uses, and union drops duplicate id/value pairs.
            string query = @"
                        select 
                            CountryName,
	                        IsoAlpha2,
	                        IsoAlpha3,
	                        IsoNumeric3
                        from 
                            rstCountries 
                            inner join 
                            (
                                select CountryId, CountryName as Target from rstCountries union
                                select CountryId, IsoAlpha2 as Target from rstCountries union
                                select CountryId, IsoAlpha3 as Target from rstCountries union 
                                select CountryId, IsoNumeric3 as Target from rstCountries
                            ) v on rstCountries.CountryId = v.CountryId and v.Target = ?

                    ";
            StatementParameters parameter = new StatementParameters();
            // The query has a single ? placeholder, and this is its only parameter.
            parameter.Add("@Country", country);

            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameter))
            {
                // Only the first row is read, so if the input matches more than one country, the
                // one returned depends on the order the database gives.
                if (reader.Read())
                {
                    return new Country { CountryName = reader["CountryName"].ToString(), IsoAlpha2 = reader["IsoAlpha2"].ToString(), IsoAlpha3 = reader["IsoAlpha3"].ToString(), IsoNumeric3 = reader["IsoNumeric3"].ToString() };
                }
                else
                {
                    // No match returns an empty country instead of null, so callers get an object either way.
                    return new Country();
                }
            }
        }
    }
}
