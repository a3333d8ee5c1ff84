/*
 * Looks up the carrier route code for a pair of ZIP codes, comparing only the first five
 * characters of each. It returns an empty string when no route matches.
 */
using System.Linq;
using System.Text;
using WeltaZo.Integration.Data;

namespace WeltaZo.Carriers.Gso.Rating
{
    internal static class Rater
    {
        public static string DeriveCarrierRouteCode(string shipFromZip, string shipToZip)
        {
            // The union adds a blank row ranked 2, so the query always yields a row, and a matched
            // route (ranked 1) is read first.
            string sqlQuery = @"select 
	RouteCode,
	1 pos  
from 
	rstRouteGso 
where 
	OriginZip = left(?,5) and 
	DeliveryZip = left(?,5) 
union 
	select 
		Space(0) as RouteCode,
		2 as pos 
order by pos;
";


            var parameters = new WeltaZo.Data.StatementParameters();
            // Bound by position: the origin ZIP first, then the destination ZIP.
            parameters.Add("@originZip", shipFromZip);
            parameters.Add("@shipToZip", shipToZip);

            using (var reader = WeltaZo.Data.Database.ExecuteReader(Integration.Resources.DataSources.WeltaZo, sqlQuery, parameters))
            {

                if (reader.Read())
                {
                    return reader.GetString(0);
                }
            }

            return string.Empty;
        }
    }


}
