using System.Data;
using at;
using Bx;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;

namespace rN
{
    /// <summary>
    /// Resolves a country from any one of its name, two-letter, three-letter or numeric ISO forms.
    /// </summary>
    internal sealed class CountryLookup
    {
        public static jt FindCountry(string country)
        {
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
            parameter.Add("@Country", country);

            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameter))
            {
                // Only the first matching row is used; if several countries share a target value,
                // which one comes back depends on database order.
                if (reader.Read())
                {
                    return new jt(reader["CountryName"].ToString(), reader["IsoAlpha2"].ToString(), reader["IsoAlpha3"].ToString(), reader["IsoNumeric3"].ToString());
                }
                else
                {
                    // No match returns a jL instead of null, so callers get an object either way.
                    return new jL();
                }
            }
        }
    }
}
