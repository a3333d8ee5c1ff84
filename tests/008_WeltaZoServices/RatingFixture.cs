using System;
using System.Data.OleDb;
using WeltaZo.Tests.Database;

namespace WeltaZo.Tests.Services
{
    /// <summary>
    /// Rows of a test's own for rating with the generic carrier (GEN) from the rate tables: a site in Minneapolis
    /// (55401) with a GEN service (level 2, dimensional factor 166) and account (pro numbers 100 to 200), the zone from the site to the ship-to
    /// zips 60000-60999, published rates of 12.34 up to 5 lb and 20.00 up to 10 lb, a negotiated rate of 10.00 up to
    /// 5 lb for the account, a rate shop group of that service and a special service "Inside Delivery" at 7.50; beside
    /// it a service of a carrier of its own, which no licence names.
    /// </summary>
    internal sealed class RatingFixture
    {
        public readonly string Id = Guid.NewGuid().ToString("N").Substring(0, 10);
        public readonly int Zone;

        public string Site { get { return "S-" + Id; } }
        public string Service { get { return "SS" + Id; } }
        public string CarrierService { get { return "G" + Id; } }
        public string Account { get { return "N" + Id; } }
        public string Group { get { return "RS" + Id; } }
        public string OtherCarrier { get { return "C" + Id.Substring(0, 6); } }
        public string OtherService { get { return "OS" + Id; } }

        public RatingFixture()
        {
            ClientConfiguration.Restore();
            Execute(@"set @u = ?;
                insert into rstCarriers (CarrierName, CarrierAbbreviation) select 'Generic', 'GEN' from dual where not exists (select 1 from rstCarriers where CarrierAbbreviation = 'GEN');
                set @gen = (select min(CarrierID) from rstCarriers where CarrierAbbreviation = 'GEN');
                set @us = (select CountryId from rstCountries where IsoAlpha2 = 'US');
                insert into rstCarrierServices (Carrier_ID, ServiceCode, ServiceName, ServiceIndicator, ServiceLevel, ServiceType, EffectiveDate, DefDimWeightFactor, MaxWeight)
                    values (@gen, concat('G', @u), 'Ground', 'D', 2, 'PKG', '2000-01-01', 166, 150);
                set @cs = last_insert_id();
                insert into rstCompanyCarriers (Company_Id, Carrier_Id, Active) values (1, @gen, 1);
                insert into rstCompanyServices (CompanyServiceCode, Active, Company_Id, Description, CompanyCarrier_ID, CarrierService_ID) values (concat('G', @u), 1, 1, 'Ground', last_insert_id(), @cs);
                set @cps = last_insert_id();
                insert into rstSites (SiteName, SiteCity, SiteState, SiteZip, SiteCountry_Id, Active) values (concat('S-', @u), 'Minneapolis', 'MN', '55401', @us, 1);
                set @site = last_insert_id();
                insert into rstSiteCarriers (Site_Id, Carrier_Id, Active) values (@site, @gen, 1);
                set @sc = last_insert_id();
                insert into rstSiteServices (SiteServiceCode, Site_Id, Active, Description, SiteCarrier_ID, CompanyService_ID) values (concat('SS', @u), @site, 1, 'Site Ground', @sc, @cps);
                set @ss = last_insert_id();
                insert into rstSiteAccounts (AccountName, AccountNumber, Site_Id, DefaultAccount, Active, HasShipment, SiteCarrier_ID) values (concat('A', @u), concat('N', @u), @site, 1, 1, 0, @sc);
                set @sa = last_insert_id();
                insert into rstSiteAccountGen (SiteAccount_Id, Rated, FreightRateActive, ProNumberBegin, ProNumberCurrent, ProNumberEnd) values (@sa, 1, 0, '100', '150', '200');
                insert into rstRateGroups (Carrier_Id, RatingType, OriginCountry_ID, ShipToCountry_ID)
                    select @gen, 'ZONE', @us, @us from dual where not exists (select 1 from rstRateGroups where Carrier_Id = @gen and OriginCountry_ID = @us and ShipToCountry_ID = @us);
                insert into rstZones (CarrierService_ID, OriginCountry_ID, ShipToCountry_ID, OriginZipStart, OriginZipEnd, ShipToZipStart, ShipToZipEnd) values (@cs, @us, @us, '55000', '55999', '60000', '60999');
                set @zone = last_insert_id();
                insert into rstPubRates (ShipWeight, EffectiveDate, CarrierService_id, Zone_Id, PubRate) values (5, '2000-01-01', @cs, @zone, 12.34), (10, '2000-01-01', @cs, @zone, 20.00);
                insert into rstNegRates (ShipWeight, EffectiveDate, CarrierService_id, SiteAccount_ID, Zone_Id, NegRate) values (5, '2000-01-01', @cs, @sa, @zone, 10.00);
                insert into rstRateShopGroups (GroupName, Site_Id, Active) values (concat('RS', @u), @site, 1);
                insert into rstRateShopGroupServices (RateShopGroup_ID, SiteService_ID, SiteAccount_ID) values (last_insert_id(), @ss, @sa);
                insert into rstSpecialServices (SpecialServiceName, Carrier_ID) values ('Inside Delivery', @gen);
                insert into rstCarrierServicesSpecialServices (ShipmentPackageFlag, SpecialService_ID, CarrierService_ID) values ('S', last_insert_id(), @cs);
                set @css = last_insert_id();
                insert into rstSiteSpecialServices (Active, Required, CarrierServiceSpecialService_Id, SiteService_ID) values (1, 0, @css, @ss);
                insert into rstSpecialServicesPubRates (CarrierServiceSpecialService_ID, ChargeFee, EffectiveDate, ChargeType, ChargeUnit) values (@css, 7.50, '2000-01-01', 'FLAT', 'SHIPMENT');
                insert into rstCarriers (CarrierID, CarrierName, CarrierAbbreviation) select coalesce(max(CarrierID), 0) + 1, 'Other', concat('C', left(@u, 6)) from rstCarriers where CarrierID < 9000;
                insert into rstCarrierServices (Carrier_ID, ServiceCode, ServiceName, ServiceIndicator, ServiceLevel, ServiceType, EffectiveDate) select CarrierID, concat('O', @u), 'Other', 'D', 1, 'PKG', '2000-01-01' from rstCarriers where CarrierAbbreviation = concat('C', left(@u, 6));
                insert into rstCompanyServices (CompanyServiceCode, Active, Company_Id, CarrierService_ID) values (concat('O', @u), 1, 1, last_insert_id());
                insert into rstSiteServices (SiteServiceCode, Site_Id, Active, CompanyService_ID) values (concat('OS', @u), @site, 1, last_insert_id());", Id);
            Zone = Convert.ToInt32(Scalar("select ZoneId from rstZones inner join rstCarrierServices on CarrierServiceID = CarrierService_ID where ServiceCode = ?", CarrierService));
        }

        /// <summary>
        /// The service at the site that SOLMEREN rating rates from (one for all tests, made by the first), whose GEN
        /// account rates freight with the company SOLMEREN: 25.00 a hundredweight for class 50 on the fixture's lane.
        /// </summary>
        public void AddSolmerenSite()
        {
            Execute(@"set @u = ?;
                set @gen = (select min(CarrierID) from rstCarriers where CarrierAbbreviation = 'GEN');
                set @us = (select CountryId from rstCountries where IsoAlpha2 = 'US');
                insert into rstSites (SiteName, SiteCity, SiteState, SiteZip, SiteCountry_Id, Active)
                    select 'SOLMEREN Rating', 'Minneapolis', 'MN', '55401', @us, 1 from dual where not exists (select 1 from rstSites where SiteName = 'SOLMEREN Rating');
                set @site = (select min(SiteId) from rstSites where SiteName = 'SOLMEREN Rating');
                insert into rstSiteCarriers (Site_Id, Carrier_Id, Active) select @site, @gen, 1 from dual where not exists (select 1 from rstSiteCarriers where Site_Id = @site and Carrier_Id = @gen);
                set @sc = (select min(SiteCarrierID) from rstSiteCarriers where Site_Id = @site and Carrier_Id = @gen);
                insert into rstSiteAccounts (AccountName, AccountNumber, Site_Id, DefaultAccount, Active, HasShipment, SiteCarrier_ID)
                    select 'SOLMEREN', 'SOLMEREN', @site, 1, 1, 0, @sc from dual where not exists (select 1 from rstSiteAccounts where SiteCarrier_ID = @sc);
                insert into rstSiteAccountGen (SiteAccount_Id, Rated, FreightRateActive, FreightCompany)
                    select SiteAccountId, 0, 1, 'SOLMEREN' from rstSiteAccounts where SiteCarrier_ID = @sc and not exists (select 1 from rstSiteAccountGen where SiteAccount_Id = SiteAccountId);
                insert into rstSiteServices (SiteServiceCode, Site_Id, Active, Description, SiteCarrier_ID, CompanyService_ID)
                    select concat('SR', @u), @site, 1, 'Ground', @sc, CompanyServiceId from rstCompanyServices where CompanyServiceCode = concat('G', @u);
                insert into rstFreightPubRates (FreightClass, FreightCompany, FreightPubRate, MinimumCharge, OriginCountry_ID, OriginZipStart, OriginZipEnd, ShipToZipStart, ShipToZipEnd, ShipWeightFrom, ShipWeightTo, EffectiveDate)
                    select '50', 'SOLMEREN', 25.00, 0, @us, '55000', '55999', '60000', '60999', 0, '-1', '2000-01-01' from dual where not exists (select 1 from rstFreightPubRates where FreightCompany = 'SOLMEREN');", Id);
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = new OleDbConnection(WeltaZo.Integration.Resources.DataSources.WeltaZo))
            {
                connection.Open();
                return Command(connection, sql, values).ExecuteScalar();
            }
        }

        public static void Execute(string sql, params object[] values)
        {
            using (var connection = new OleDbConnection(WeltaZo.Integration.Resources.DataSources.WeltaZo))
            {
                connection.Open();
                Command(connection, sql, values).ExecuteNonQuery();
            }
        }

        static OleDbCommand Command(OleDbConnection connection, string sql, object[] values)
        {
            var command = new OleDbCommand(sql, connection);
            foreach (object value in values) command.Parameters.AddWithValue("p", value);
            return command;
        }
    }
}
