using System;
using System.Data.OleDb;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Tests.Database;

namespace WeltaZo.Tests.Services
{
    /// <summary>
    /// A site of its own with the generic carrier GEN (a site carrier as the licence gives it), its
    /// ground service GND with the shipment special service Liftgate, a default account, the rate shop
    /// group Cheapest of that service and account and GEN's
    /// rate table rows (12.50 published and 10.00 negotiated up to 150 lb), in the database that
    /// database/start.sh loads; and shipments for it.
    /// </summary>
    internal class ShippingFixture
    {
        public readonly string Site = "S" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public ShippingFixture()
        {
            // The core caches in HttpRuntime.Cache, whose first use hands the configuration over to the web's.
            System.Web.HttpRuntime.Cache.Get(Site);
            ClientConfiguration.Restore();
            Execute(@"set @site = ?;
                insert into rstCompany (CompanyID, CompanyName, CompanyAlias, CompanyCity, CompanyCountry_ID)
                    select 1, 'Test Company', 'TC', 'Dayton', CountryID from rstCountries where CountryName = 'United States' and not exists (select 1 from rstCompany where CompanyID = 1);
                insert into rstCarriers (CarrierName, CarrierAbbreviation) select 'Generic', 'GEN' from dual where not exists (select 1 from rstCarriers where CarrierAbbreviation = 'GEN');
                set @gen = (select min(CarrierID) from rstCarriers where CarrierAbbreviation = 'GEN');
                set @us = (select CountryId from rstCountries where IsoAlpha2 = 'US');
                insert into rstCarrierServices (Carrier_ID, ServiceCode, ServiceName, ServiceIndicator, ServiceLevel, ServiceType, EffectiveDate, MaxWeight)
                    select @gen, 'GENGND', 'Generic Ground', 'D', 1, 'Package', '2000-01-01', 150 from dual where not exists (select 1 from rstCarrierServices where ServiceCode = 'GENGND');
                set @cs = (select min(CarrierServiceID) from rstCarrierServices where ServiceCode = 'GENGND');
                insert into rstCompanyCarriers (Company_Id, Carrier_Id, Active) values (1, @gen, 1);
                insert into rstCompanyServices (CompanyServiceCode, Active, Company_Id, Description, CompanyCarrier_ID, CarrierService_ID) values ('GENGND', 1, 1, 'Generic Ground', last_insert_id(), @cs);
                set @cps = last_insert_id();
                insert into rstRateGroups (Carrier_Id, RatingType, OriginCountry_ID, ShipToCountry_ID)
                    select @gen, 'ZONE', @us, @us from dual where not exists (select 1 from rstRateGroups where Carrier_Id = @gen and OriginCountry_ID = @us and ShipToCountry_ID = @us);
                insert into rstZones (CarrierService_ID, OriginCountry_ID, ShipToCountry_ID, OriginZipStart, OriginZipEnd, ShipToZipStart, ShipToZipEnd)
                    select @cs, @us, @us, '00000', '99999', '00000', '99999' from dual where not exists (select 1 from rstZones where CarrierService_ID = @cs);
                set @zone = (select min(ZoneId) from rstZones where CarrierService_ID = @cs);
                insert into rstPubRates (ShipWeight, EffectiveDate, CarrierService_id, Zone_Id, PubRate)
                    select 150, '2000-01-01', @cs, @zone, 12.5 from dual where not exists (select 1 from rstPubRates where CarrierService_id = @cs);
                insert into rstSites (SiteName, Company_Id, SiteAddress1, SiteCity, SiteState, SiteZip, SiteCountry_Id, Active) values (@site, 1, '1 Main Street', 'Columbus', 'OH', '43215', @us, 1);
                set @siteId = last_insert_id();
                insert into rstSiteCarriers (Active, Site_Id, Carrier_Id) values (1, @siteId, @gen);
                set @sc = last_insert_id();
                insert into rstSiteServices (SiteServiceCode, Site_Id, Active, Description, SiteCarrier_ID, CompanyService_ID) values ('GND', @siteId, 1, 'Ground', @sc, @cps);
                set @ss = last_insert_id();
                insert into rstSpecialServices (SpecialServiceName, Carrier_ID) select 'Liftgate', @gen from dual where not exists (select 1 from rstSpecialServices where SpecialServiceName = 'Liftgate' and Carrier_ID = @gen);
                insert into rstCarrierServicesSpecialServices (ShipmentPackageFlag, SpecialService_ID, CarrierService_ID)
                    select 'S', SpecialServiceID, @cs from rstSpecialServices where SpecialServiceName = 'Liftgate' and Carrier_ID = @gen and not exists (select 1 from rstCarrierServicesSpecialServices where CarrierService_ID = @cs);
                insert into rstSiteSpecialServices (Active, Required, CarrierServiceSpecialService_Id, SiteService_ID)
                    select 1, 0, min(CarrierServiceSpecialServiceID), @ss from rstCarrierServicesSpecialServices where CarrierService_ID = @cs;
                insert into rstSiteAccounts (AccountName, AccountNumber, Site_Id, DefaultAccount, Active, HasShipment, RatingOriginZip, SiteCarrier_ID) values ('Main', 'A1', @siteId, 1, 1, 0, '43215', @sc);
                set @sa = last_insert_id();
                insert into rstRateShopGroups (GroupName, Site_Id, Active) values ('Cheapest', @siteId, 1);
                insert into rstRateShopGroupServices (RateShopGroup_ID, SiteService_ID, SiteAccount_ID) values (last_insert_id(), @ss, @sa);
                insert into rstSiteAccountGen (SiteAccount_Id, Rated, LabelTemplateOption, ProNumberBegin, ProNumberCurrent, ProNumberEnd) values (@sa, 1, 'Paper4x6AndEPLDirect', '100000', '100000', '999999');
                insert into rstNegRates (ShipWeight, EffectiveDate, CarrierService_id, SiteAccount_ID, Zone_Id, NegRate) values (150, '2000-01-01', @cs, @sa, @zone, 10);", Site);
        }

        /// <summary>
        /// A shipment of the site for GEN ground to Chicago, with one new package of 5 pounds.
        /// </summary>
        public Shipment NewShipment(string orderNumber)
        {
            return new Shipment
            {
                ShipmentIdentifier = Identifier(orderNumber),
                RequestedService = new RequestedService { Item = new SiteService { CarrierAbbreviation = "GEN", SiteServiceCode = "GND" } },
                ShipToAddress = new Address { AddressType = AddressType.ShipTo, CompanyName = "Receiver", AddressLine1 = "2 Lake Street", City = "Chicago", State = "IL", PostalCode = "60601", CountryName = "United States" },
                ShippedAtWorkstation = "W1",
                PackageCountForLabels = 1,
                Packages = new[] { NewPackage(orderNumber, 1) }
            };
        }

        public Package NewPackage(string orderNumber, int packageNumber)
        {
            return new Package
            {
                PackageIdentifier = new PackageIdentifier { SiteName = Site, OrderNumber = orderNumber, ShipmentNumber = "1", PackageNumber = packageNumber },
                Status = PackageStatus.New,
                ActualWeight = 5,
                Length = 10, Width = 8, Height = 6,
                ShipDateTime = new PackageShipDateTime { Date = DateTime.Today }
            };
        }

        public ShipmentIdentifier Identifier(string orderNumber)
        {
            return new ShipmentIdentifier { SiteName = Site, OrderNumber = orderNumber, ShipmentNumber = "1" };
        }

        public static void Execute(string sql, params object[] values)
        {
            using (var connection = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                connection.Open();
                var command = new OleDbCommand(sql, connection);
                foreach (object value in values) command.Parameters.AddWithValue("p", value);
                command.ExecuteNonQuery();
            }
        }
    }
}
