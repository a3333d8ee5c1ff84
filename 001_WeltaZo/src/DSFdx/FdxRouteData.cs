/*
 * Tells whether a destination country code is allowed as an ETD destination, by looking for a
 * rstRouteFdxETD row with that IsoAlpha2 and Destination 'YES'.
 */
using System.Data;
using Bx;
using WeltaZo.Data;
using WeltaZo.Integration.Resources;

namespace DSFdx
{
    internal class FdxRouteData
    {
        static FdxRouteData()
        {

        }

        private FdxRouteData()
        {
        }

        public static bool AllowsEtdDestination(string destinationIsoAlpha2)
        {
            // Null or empty codes return false without querying. The SQL selects 1 or 0 in both
            // branches, so the null check below is a fallback.
            if (string.IsNullOrEmpty(destinationIsoAlpha2))
            {
                return false;
            }

            const string sql = "if exists(select 1 from rstRouteFdxETD where IsoAlpha2 = ? and Destination = 'YES') begin select 1 Allows end else begin select 0 Allows end";

            var parameters = new StatementParameters();
            parameters.Add("@DestinationCode", destinationIsoAlpha2);

            var returnValue = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            if (Database.IsNull(returnValue))
            {
                return false;
            }

            return ((int)returnValue) > 0;
        }
    }
}
