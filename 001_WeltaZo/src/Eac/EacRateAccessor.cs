/*
 * Table-based rate lookup for EAC. It passes the routing details unchanged to TableRateAccessor
 * and changes only which rate table is read.
 */
using System;
using WeltaZo.Generic.Rating.DataAccess;
using WeltaZo.Integration.DataObjects.Rating;

namespace Eac
{
    internal class EacRateAccessor : TableRateAccessor
    {
        public EacRateAccessor(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber,
            string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, DateTime shipDate)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate)
        {
        }

        public override string GetRateTableName()
        {
            // The table name depends on the site name, service code and account number together,
            // resolved through EacRateTables.Default.
            return EacRateTables.Default.GetRateTableName(SiteName, SiteServiceCode, SiteAccountNumber);
        }
    }
}
