using System;
using System.Data.OleDb;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Tests.Database;

namespace WeltaZo.Tests.Dalsalor
{
    /// <summary>
    /// A site of its own in Columbus (43215) with the DALSALOR carrier (a carrier id below 9000, so it is no
    /// generic carrier), its ground service GND (UPSG, service type 03), an account with the shipper number
    /// 12345E, a zone to the ship-to zips 60000-60999, published rates of 9.00 up to 5 lb and 15.00 up to
    /// 10 lb, a negotiated rate of 7.00 up to 5 lb and the route code IL 606 9-01 of the zips 60000-60999 (route
    /// data version 34.5V), in the database that database/start.sh loads; and
    /// shipments for it.
    /// </summary>
    internal class DalsalorFixture
    {
        public readonly string Site = "D" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public DalsalorFixture()
        {
            System.Web.HttpRuntime.Cache.Get(Site);
            ClientConfiguration.Restore();
            Execute(@"set @site = ?;
                insert into rstCompany (CompanyID, CompanyName, CompanyAlias, CompanyCity, CompanyCountry_ID)
                    select 1, 'Test Company', 'TC', 'Dayton', CountryID from rstCountries where CountryName = 'United States' and not exists (select 1 from rstCompany where CompanyID = 1);
                insert into rstCarriers (CarrierID, CarrierName, CarrierAbbreviation)
                    select m.id, 'Dalsalor', 'DALSALOR' from (select coalesce(max(CarrierID), 0) + 1 as id from rstCarriers where CarrierID < 9000) m
                    where not exists (select 1 from rstCarriers where CarrierAbbreviation = 'DALSALOR');
                set @dal = (select min(CarrierID) from rstCarriers where CarrierAbbreviation = 'DALSALOR');
                set @us = (select CountryId from rstCountries where IsoAlpha2 = 'US');
                insert into rstCarrierServices (Carrier_ID, ServiceCode, ServiceName, ServiceIndicator, ServiceLevel, ServiceTypeCode, ServiceType, EffectiveDate, MaxWeight, DefDimWeightFactor)
                    select @dal, 'UPSG', 'DALSALOR Ground', 'D', 1, '03', 'Package', '2000-01-01', 150, 139 from dual where not exists (select 1 from rstCarrierServices where ServiceCode = 'UPSG' and Carrier_ID = @dal);
                set @cs = (select min(CarrierServiceID) from rstCarrierServices where ServiceCode = 'UPSG' and Carrier_ID = @dal);
                insert into rstCompanyCarriers (Company_Id, Carrier_Id, Active) values (1, @dal, 1);
                insert into rstCompanyServices (CompanyServiceCode, Active, Company_Id, Description, CompanyCarrier_ID, CarrierService_ID) values ('UPSG', 1, 1, 'DALSALOR Ground', last_insert_id(), @cs);
                set @cps = last_insert_id();
                insert into rstRateGroups (Carrier_Id, RatingType, OriginCountry_ID, ShipToCountry_ID)
                    select @dal, 'ZONE', @us, @us from dual where not exists (select 1 from rstRateGroups where Carrier_Id = @dal and OriginCountry_ID = @us and ShipToCountry_ID = @us);
                insert into rstZones (CarrierService_ID, OriginCountry_ID, ShipToCountry_ID, OriginZipStart, OriginZipEnd, ShipToZipStart, ShipToZipEnd)
                    select @cs, @us, @us, '43000', '43999', '60000', '60999' from dual where not exists (select 1 from rstZones where CarrierService_ID = @cs);
                set @zone = (select min(ZoneId) from rstZones where CarrierService_ID = @cs);
                insert into rstPubRates (ShipWeight, EffectiveDate, CarrierService_id, Zone_Id, PubRate)
                    select 5, '2000-01-01', @cs, @zone, 9 from dual where not exists (select 1 from rstPubRates where CarrierService_id = @cs);
                insert into rstPubRates (ShipWeight, EffectiveDate, CarrierService_id, Zone_Id, PubRate)
                    select 10, '2000-01-01', @cs, @zone, 15 from dual where not exists (select 1 from rstPubRates where CarrierService_id = @cs and ShipWeight = 10);
                insert into rstSites (SiteName, Company_Id, SiteAddress1, SiteCity, SiteState, SiteZip, SiteCountry_Id, Active) values (@site, 1, '1 Main Street', 'Columbus', 'OH', '43215', @us, 1);
                set @siteId = last_insert_id();
                insert into rstSiteCarriers (Active, Site_Id, Carrier_Id) values (1, @siteId, @dal);
                set @sc = last_insert_id();
                insert into rstSiteServices (SiteServiceCode, Site_Id, Active, Description, SiteCarrier_ID, CompanyService_ID) values ('GND', @siteId, 1, 'Ground', @sc, @cps);
                insert into rstSiteAccounts (AccountName, AccountNumber, Site_Id, DefaultAccount, Active, HasShipment, RatingOriginZip, SiteCarrier_ID) values ('Main', '12345E', @siteId, 1, 1, 0, '43215', @sc);
                set @sa = last_insert_id();
                insert into rstSiteAccountDalsalor (SiteAccount_ID, ShipperNumber, CommissionStatus) values (@sa, '12345E', 'C');
                insert into rstRouteDALSALOR (VersionControl, BeginZip, EndZip, EffectiveDate, DALSALORRouteCode, ShipToCountry_ID)
                    select '34.5V', '60000', '60999', '2000-01-01', 'IL 606 9-01', @us from dual where not exists (select 1 from rstRouteDALSALOR where BeginZip = '60000');
                insert into rstNegRates (ShipWeight, EffectiveDate, CarrierService_id, SiteAccount_ID, Zone_Id, NegRate) values (5, '2000-01-01', @cs, @sa, @zone, 7);", Site);
        }

        /// <summary>
        /// A shipment of the site for DALSALOR ground to Chicago, with one new package of 4 pounds.
        /// </summary>
        public Shipment NewShipment(string orderNumber)
        {
            return new Shipment
            {
                ShipmentIdentifier = Identifier(orderNumber),
                RequestedService = new RequestedService { Item = new SiteService { CarrierAbbreviation = "DALSALOR", SiteServiceCode = "GND" } },
                ShipToAddress = new Address { AddressType = AddressType.ShipTo, CompanyName = "Receiver", ContactName = "Lee", AddressLine1 = "2 Lake Street", City = "Chicago", State = "IL", PostalCode = "60601", CountryName = "United States", PhoneNumber = "3125550100" },
                ShippedAtWorkstation = "W1",
                PackageCountForLabels = 1,
                Packages = new[]
                {
                    new Package
                    {
                        PackageIdentifier = new PackageIdentifier { SiteName = Site, OrderNumber = orderNumber, ShipmentNumber = "1", PackageNumber = 1 },
                        Status = PackageStatus.New,
                        ActualWeight = 4,
                        Length = 10, Width = 8, Height = 6,
                        ShipDateTime = new PackageShipDateTime { Date = DateTime.Today }
                    }
                }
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
