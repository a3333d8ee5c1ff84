/*
 * Looks up routing data from the rstRouteSDD tables: the sort code for a destination zip and the
 * oversize surcharge for a zone, each restricted to rows in force on the ship date.
 */
using WeltaZo.Data;
using System;
using WeltaZo.Integration.Resources;
using NE;

namespace aWt
{
    using aOv;

    internal sealed class SddRoute
    {
        public static string GetSortCode(string shipToZip, DateTime shipDate)
        {
            // Only the Base of the ZipCodeInfo built from shipToZip is matched against ZipCode.
            var strZip = new at.ZipCodeInfo(shipToZip).Base;
            var strQuery = @"
                    SELECT 
	                    t.SortCode
                    FROM 
	                    rstRouteSDD t
                    WHERE 
	                    t.ZipCode = ? and 
	                    t.EffectiveDate <= ? and ((t.ExpirationDate Is Null) OR (t.ExpirationDate >= ?))    
                    ";
            {

                var parameters = new StatementParameters();
                parameters.Add("@ZipCode", strZip);
                parameters.Add("@Date", shipDate);
                parameters.Add("@Date2", shipDate);
                var strReturn = Database.ExecuteScalar(DataSources.WeltaZo, strQuery,parameters);

                // ExecuteScalar takes the first column of the first matching row; when nothing
                // matches, an empty string is returned rather than null.
                return !Database.IsNull(strReturn) ? strReturn.ToString() : string.Empty;
            }
        }

        public static WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetOversizeRate(int zone, DateTime shipDate)
        {
            const string oversizeRateQuery = "select PubRate,IsNull(CorpRate,PubRate) CorpRate from rstRouteSddOversize where ServiceCode = 'SDD1' and Zone = ? and ? between EffectiveDate and IsNull(ExpirationDate,?);";

            var parms = new StatementParameters();
            // Zones are clamped to 2–6, so zone 1 is priced as zone 2 and zone 8 as zone 6.
            parms.Add("@zone", zone < 2 ? 2 : zone > 6 ? 6 : zone);
            parms.Add("@d1",shipDate);
            parms.Add("@d2",shipDate);
            using (var dr = Database.ExecuteReader(DataSources.WeltaZo,oversizeRateQuery, parms))
            {
                // Only the first matching row is used; the query already makes CorpRate fall back
                // to PubRate when it is null.
                if (dr.Read()) return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(DalsalorService.ServiceSurcharges.Oversize,dr.GetDecimal(0),dr.GetDecimal(1));
            }

            // With no matching row, a fixed charge of 90 is returned for both rates.
            return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(DalsalorService.ServiceSurcharges.Oversize,90m,90m);
        }
    }
}
