using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using Xunit;
using System.Data.OleDb;
using WeltaZo.Tests.Database;

namespace WeltaZo.Tests.Services
{
    /// <summary>
    /// The rows a management test stands on (MariaDB, started by database/start.sh), each test with its own names:
    /// the company (id 1, which the management SQL names), a site with a carrier of its own that the company has
    /// (ids below 9000, where the generic carriers begin) and that carrier's service GND as company and site service;
    /// and a licence that gives the site that carrier.
    /// </summary>
    internal class ManagementFixture : IDisposable
    {
        TestLicense licence;

        public readonly string Id = Guid.NewGuid().ToString("N").Substring(0, 10);

        public ManagementFixture()
        {
            // The management controllers cache in HttpRuntime.Cache, whose first use hands the configuration to the web's.
            System.Web.HttpRuntime.Cache.Get(Id);
            ClientConfiguration.Restore();
            Execute(@"insert into rstCompany (CompanyID, CompanyName, CompanyAlias, CompanyCity, CompanyCountry_ID)
                    select 1, 'Test Company', 'TC', 'Dayton', CountryID from rstCountries where CountryName = 'United States'
                    and not exists (select 1 from rstCompany where CompanyID = 1)");
            Execute(@"insert into rstCarriers (CarrierID, CarrierName, CarrierAbbreviation)
                    select coalesce(max(CarrierID), 0) + 1, ?, ? from rstCarriers where CarrierID < 9000;
                insert into rstCompanyCarriers (Company_Id, Carrier_Id, Active) select 1, CarrierID, 1 from rstCarriers where CarrierAbbreviation = ?;
                insert into rstCarrierServices (Carrier_ID, ServiceCode, ServiceName, ServiceIndicator, ServiceLevel, ServiceType, EffectiveDate)
                    select CarrierID, 'GND', 'Ground', 'D', 1, 'Package', '2020-01-01' from rstCarriers where CarrierAbbreviation = ?;
                insert into rstCompanyServices (CompanyServiceCode, Active, Company_Id, Description, CompanyCarrier_ID, CarrierService_ID)
                    select 'GND', 1, 1, 'Ground', CompanyCarrierId, CarrierServiceID from rstCompanyCarriers, rstCarriers, rstCarrierServices
                    where CarrierID = rstCompanyCarriers.Carrier_Id and CarrierID = rstCarrierServices.Carrier_ID and CarrierAbbreviation = ?;
                insert into rstSites (SiteName, SiteZip, Company_Id, Active, SiteCountry_Id)
                    select ?, '45402', 1, 1, CountryID from rstCountries where CountryName = 'United States';
                insert into rstSiteCarriers (Site_Id, Carrier_Id, Active) select SiteId, CarrierID, 1 from rstSites, rstCarriers where SiteName = ? and CarrierAbbreviation = ?;
                insert into rstSiteServices (SiteServiceCode, Site_Id, Active, Description, SiteCarrier_ID, CompanyService_ID)
                    select 'GND', SiteId, 1, 'Ground', SiteCarrierID, CompanyServiceId from rstSites, rstSiteCarriers, rstCompanyServices, rstCompanyCarriers
                    where SiteId = rstSiteCarriers.Site_Id and rstSiteCarriers.Carrier_Id = rstCompanyCarriers.Carrier_Id
                    and CompanyCarrierId = CompanyCarrier_ID and SiteName = ?;",
                "Carrier " + Id, Carrier, Carrier, Carrier, Carrier, Site, Site, Carrier, Site);
            licence = new TestLicense(Site, Carrier, DateTime.Today.AddYears(1));
        }

        public void Dispose()
        {
            licence.Dispose();
        }

        /// <summary>
        /// Gives the carrier's service GND a special service of that name.
        /// </summary>
        public void AddSpecialService(string name)
        {
            Execute(@"insert into rstSpecialServices (SpecialServiceName, Carrier_ID) select ?, CarrierID from rstCarriers where CarrierAbbreviation = ?;
                insert into rstCarrierServicesSpecialServices (ShipmentPackageFlag, SpecialService_ID, CarrierService_ID)
                    select 'S', SpecialServiceID, CarrierServiceID from rstSpecialServices, rstCarrierServices, rstCarriers
                    where SpecialServiceName = ? and rstSpecialServices.Carrier_ID = CarrierID and rstCarrierServices.Carrier_ID = CarrierID and CarrierAbbreviation = ?",
                name, Carrier, name, Carrier);
        }

        public string Site { get { return "S-" + Id; } }

        public string Carrier { get { return "C" + Id; } }

        /// <summary>
        /// Asserts a successful response, showing the fault messages otherwise.
        /// </summary>
        public static void Ok(ManagementResponse response)
        {
            Assert.True(response.Result, string.Join(" | ", (response.Messages ?? new Message[0]).Select(x => x.Number + " " + x.Description)));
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

        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                connection.Open();
                var command = new OleDbCommand(sql, connection);
                foreach (object value in values) command.Parameters.AddWithValue("p", value);
                return command.ExecuteScalar();
            }
        }
    }
}
