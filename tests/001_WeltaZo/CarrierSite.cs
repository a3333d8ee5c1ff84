using System;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Tests.Database;

namespace WeltaZo.Tests.Core
{
    /// <summary>
    /// A site of its own with one carrier (given its abbreviation and a fixture carrier id below 9000)
    /// and a default account A1 of it, in the database that database/start.sh loads.
    /// </summary>
    internal class CarrierSite
    {
        public readonly string Site = "O" + Guid.NewGuid().ToString("N").Substring(0, 12);
        public readonly int SiteAccountId;

        public CarrierSite(int carrierId, string carrierAbbreviation)
        {
            // The core caches in HttpRuntime.Cache, whose first use hands the configuration over to the web's.
            System.Web.HttpRuntime.Cache.Get(Site);
            ClientConfiguration.Restore();
            Execute(@"insert into rstCompany (CompanyID, CompanyName, CompanyAlias, CompanyCity, CompanyCountry_ID)
                select 1, 'Test Company', 'TC', 'Dayton', CountryID from rstCountries where CountryName = 'United States' and not exists (select 1 from rstCompany where CompanyID = 1)",
                new StatementParameters());
            // The given id, or the next one below 9000 when other fixtures' carriers took it.
            Execute("insert into rstCarriers (CarrierID, CarrierName, CarrierAbbreviation) select x.id, ?, ? from (select greatest(?, coalesce(max(CarrierID), 0) + 1) id from rstCarriers where CarrierID < 9000) x where not exists (select 1 from rstCarriers where CarrierAbbreviation = ?)",
                new StatementParameters().Add("@name", carrierAbbreviation).Add("@abbreviation", carrierAbbreviation).Add("@id", carrierId).Add("@same", carrierAbbreviation));
            Execute("insert into rstSites (SiteName, Company_Id, SiteAddress1, SiteCity, SiteState, SiteZip, SiteCountry_Id, Active) select ?, 1, '1 Main Street', 'Columbus', 'OH', '43215', CountryID, 1 from rstCountries where IsoAlpha2 = 'US'",
                new StatementParameters().Add("@site", Site));
            Execute("insert into rstSiteCarriers (Active, Site_Id, Carrier_Id) select 1, SiteID, (select min(CarrierID) from rstCarriers where CarrierAbbreviation = ?) from rstSites where SiteName = ?",
                new StatementParameters().Add("@carrier", carrierAbbreviation).Add("@site", Site));
            Execute("insert into rstSiteAccounts (AccountName, AccountNumber, Site_Id, DefaultAccount, Active, HasShipment, RatingOriginZip, SiteCarrier_ID) select 'Main', 'A1', SiteID, 1, 1, 0, '43215', (select max(SiteCarrierID) from rstSiteCarriers where Site_Id = SiteID) from rstSites where SiteName = ?",
                new StatementParameters().Add("@site", Site));
            SiteAccountId = Convert.ToInt32(WeltaZo.Data.Database.ExecuteScalar(DataSources.WeltaZo, "select SiteAccountID from rstSiteAccounts inner join rstSites on SiteID = Site_Id where SiteName = ?",
                new StatementParameters().Add("@site", Site)));
        }

        public AccountIdentifier Account(string carrierAbbreviation)
        {
            return new AccountIdentifier { SiteName = Site, CarrierAbbreviation = carrierAbbreviation, SiteAccountName = "Main", SiteAccountNumber = "A1" };
        }

        public static void Execute(string sql, StatementParameters parameters)
        {
            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters);
        }
    }
}
