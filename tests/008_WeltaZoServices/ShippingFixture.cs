using System;
using System.Data.OleDb;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Tests.Database;

namespace WeltaZo.Tests.Services
{
    /// <summary>
    /// A site of its own with the generic carrier GEN (a site carrier as the licence gives it), its
    /// ground service GND, a default account and GEN's rate table rows, in the database that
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
            Execute(@"insert into rstCompany (CompanyName) select 'WeltaZo Tests' from dual where not exists (select 1 from rstCompany);
                insert into rstCarriers (CarrierID, CarrierName, CarrierAbbreviation) select 90, 'Generic Carrier', 'GEN' from dual where not exists (select 1 from rstCarriers where CarrierAbbreviation = 'GEN');
                insert into rstCarrierServices (Carrier_ID, ServiceCode, ServiceName, ServiceIndicator, ServiceLevel, ServiceType, MaxWeight)
                    select CarrierID, 'GENGND', 'Generic Ground', 'D', 1, 'Package', 150 from rstCarriers where CarrierAbbreviation = 'GEN' and not exists (select 1 from rstCarrierServices where ServiceCode = 'GENGND');
                insert into rstCompanyCarriers (Company_Id, Carrier_Id, Active) select CompanyID, CarrierID, 1 from rstCompany, rstCarriers where CarrierAbbreviation = 'GEN' and not exists (select 1 from rstCompanyCarriers where Carrier_Id = CarrierID);
                insert into rstCompanyServices (CompanyServiceCode, Active, Company_Id, Description, CompanyCarrier_ID, CarrierService_ID)
                    select 'GENGND', 1, Company_Id, 'Generic Ground', CompanyCarrierId, CarrierServiceID from rstCompanyCarriers, rstCarrierServices where rstCompanyCarriers.Carrier_Id = rstCarrierServices.Carrier_ID and ServiceCode = 'GENGND' and not exists (select 1 from rstCompanyServices where CompanyServiceCode = 'GENGND');
                insert into rstRateGroups (Carrier_Id, RatingType, OriginCountry_ID, ShipToCountry_ID)
                    select CarrierID, 'Zone', CountryID, CountryID from rstCarriers, rstCountries where CarrierAbbreviation = 'GEN' and IsoAlpha2 = 'US' and not exists (select 1 from rstRateGroups where Carrier_Id = CarrierID);
                insert into rstZones (CarrierService_ID, OriginCountry_ID, ShipToCountry_ID, OriginZipStart, OriginZipEnd, ShipToZipStart, ShipToZipEnd)
                    select CarrierServiceID, CountryID, CountryID, '00000', '99999', '00000', '99999' from rstCarrierServices, rstCountries where ServiceCode = 'GENGND' and IsoAlpha2 = 'US' and not exists (select 1 from rstZones where CarrierService_ID = CarrierServiceID);
                insert into rstPubRates (ShipWeight, EffectiveDate, CarrierService_id, Zone_Id, PubRate)
                    select 150, '2000-01-01', CarrierService_ID, ZoneId, 12.5 from rstZones inner join rstCarrierServices on CarrierServiceID = CarrierService_ID where ServiceCode = 'GENGND' and not exists (select 1 from rstPubRates where CarrierService_id = CarrierServiceID);
                insert into rstSites (SiteName, Company_Id, SiteAddress1, SiteCity, SiteState, SiteZip, SiteCountry_Id, Active)
                    select ?, CompanyID, '1 Main Street', 'Columbus', 'OH', '43215', CountryID, 1 from rstCompany, rstCountries where CountryName = 'United States';
                insert into rstSiteCarriers (Active, Site_Id, Carrier_Id) select 1, SiteId, CarrierID from rstSites, rstCarriers where SiteName = ? and CarrierAbbreviation = 'GEN';
                insert into rstSiteServices (SiteServiceCode, Site_Id, Active, Description, SiteCarrier_ID, CompanyService_ID)
                    select 'GND', SiteId, 1, 'Ground', SiteCarrierID, CompanyServiceId from rstSites, rstSiteCarriers, rstCompanyServices where SiteName = ? and Site_Id = SiteId and CompanyServiceCode = 'GENGND';
                insert into rstSiteAccounts (AccountName, AccountNumber, Site_Id, DefaultAccount, Active, HasShipment, RatingOriginZip, SiteCarrier_ID)
                    select 'Main', 'A1', SiteId, 1, 1, 0, '43215', SiteCarrierID from rstSites, rstSiteCarriers where SiteName = ? and Site_Id = SiteId;
                insert into rstSiteAccountGen (SiteAccount_Id, Rated, LabelTemplateOption, ProNumberBegin, ProNumberCurrent, ProNumberEnd)
                    select SiteAccountId, 1, 'Paper4x6AndEPLDirect', '100000', '100000', '999999' from rstSiteAccounts inner join rstSites on SiteId = Site_Id where SiteName = ?;
                insert into rstNegRates (ShipWeight, EffectiveDate, CarrierService_id, SiteAccount_ID, Zone_Id, NegRate)
                    select 150, '2000-01-01', CarrierService_ID, SiteAccountId, ZoneId, 10 from rstZones, rstSiteAccounts inner join rstSites on SiteId = Site_Id where SiteName = ? and CarrierService_ID = (select CarrierServiceID from rstCarrierServices where ServiceCode = 'GENGND');",
                Site, Site, Site, Site, Site, Site);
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
