using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Services;
using Xunit;

namespace WeltaZo.Tests.Services
{
    using Carrier = WeltaZo.Integration.DataObjects.Management.Carrier;
    using Workstation = WeltaZo.Integration.DataObjects.Management.Workstation;

    /// <summary>
    /// The management and generic carrier jobs through the facade as the web services (017) join it, against the
    /// database.
    /// </summary>
    public class ManagementServiceTests : IDisposable
    {
        readonly ManagementFixture data = new ManagementFixture();
        readonly ManagementServiceFacade service = new ManagementServiceFacade();

        public void Dispose()
        {
            service.Dispose();
            data.Dispose();
        }

        [Fact]
        public void TheCompanyIsGotWithItsSites()
        {
            var response = service.GetCompany();

            Assert.True(response.ManagementResponse.Result);
            Assert.Equal(ManagementFixture.Scalar("select CompanyName from rstCompany"), response.Company.Name);
            Assert.Contains(data.Site, response.Company.SiteNames);
        }

        [Fact]
        public void ASiteIsListedAndItsStatusAndPropertiesSet()
        {
            var filter = new[] { new SiteFilterParameter { SiteFilterAttribute = SiteFilterAttribute.SiteName, SiteFilterValue = data.Site } };

            ManagementFixture.Ok(service.SetSiteStatus(new SetSiteStatusRequest { SiteName = data.Site, IsActive = false }));
            ManagementFixture.Ok(service.SetSiteProperties(new SetSitePropertiesRequest { SiteName = data.Site, Data = "[{\"Key\":\"SiteCity\",\"Value\":\"Kettering\"}]" }));

            var site = Assert.Single(service.ListSites(new ListSitesRequest { SiteFilter = filter }).Sites);
            Assert.False(site.IsActive);
            Assert.Equal("Kettering", site.City);
            Assert.Equal(new[] { data.Carrier }, site.CarrierAbbreviations);
            Assert.Equal("GND", Assert.Single(site.Services).SiteServiceCode);

            ManagementFixture.Ok(service.DeleteSite(new DeleteSiteRequest { SiteName = data.Site }));
            Assert.Empty(service.ListSites(new ListSitesRequest { SiteFilter = filter }).Sites);
        }

        [Fact]
        public void ASiteWithShipmentsIsNotDeleted()
        {
            ManagementFixture.Execute(@"insert into rstOrders (Site_ID, OrderNumber) select SiteId, 'SO-1' from rstSites where SiteName = ?;
                insert into rstShipments (Order_ID) select OrderId from rstOrders, rstSites where SiteId = Site_ID and SiteName = ?", data.Site, data.Site);

            var response = service.DeleteSite(new DeleteSiteRequest { SiteName = data.Site });

            Assert.False(response.Result);
            Assert.Contains(data.Site + " cannot be deleted", response.Messages.Single().Description);
            var filter = new[] { new SiteFilterParameter { SiteFilterAttribute = SiteFilterAttribute.SiteName, SiteFilterValue = data.Site } };
            Assert.Single(service.ListSites(new ListSitesRequest { SiteFilter = filter }).Sites);
        }

        Account NewAccount(string number)
        {
            return new Account
            {
                SiteName = data.Site, CarrierAbbreviation = data.Carrier, AccountName = "A" + number, AccountNumber = number, IsActive = true, IsDefault = true,
                AccountProperties = new AccountProperties { Item = new GenAccountProperties { ProNumberBegin = "100", ProNumberEnd = "900", ProNumberCurrent = "100" } }
            };
        }

        Account[] SiteAccounts()
        {
            return service.ListAccounts(new ListAccountsRequest { AccountFilter = new[] { new AccountFilterParameter { AccountFilterAttribute = AccountFilterAttribute.SiteName, AccountFilterValue = data.Site } } }).Accounts;
        }

        [Fact]
        public void AnAccountIsAddedListedRenamedSetInactiveAndDeleted()
        {
            object genRows = ManagementFixture.Scalar("select count(*) from rstSiteAccountGen");
            ManagementFixture.Ok(service.AddAccount(new AddAccountRequest { Account = NewAccount("1001") }));
            var listed = Assert.Single(SiteAccounts());
            Assert.Equal("100", ((GenAccountProperties)listed.AccountProperties.Item).ProNumberBegin);

            ManagementFixture.Ok(service.SetAccountProperties(new SetAccountPropertiesRequest { Account = NewAccount("1001"), NewAccountName = "Main" }));
            var account = NewAccount("1001");
            account.AccountName = "Main";
            account.IsActive = false;
            ManagementFixture.Ok(service.SetAccountStatus(new SetAccountStatusRequest { Account = account }));
            listed = Assert.Single(SiteAccounts());
            Assert.Equal("Main", listed.AccountName);
            Assert.False(listed.IsActive);

            ManagementFixture.Ok(service.DeleteAccount(new DeleteAccountRequest { AccountIdentifier = new CarrierAccountIdentifier { SiteName = data.Site, CarrierAbbreviation = data.Carrier, SiteAccountNumber = "1001" } }));
            Assert.Empty(SiteAccounts());
            // The generic carrier's own account row goes with it.
            Assert.Equal(genRows, ManagementFixture.Scalar("select count(*) from rstSiteAccountGen"));
        }

        [Fact]
        public void TheServiceSettingsOfAnAccountAreSet()
        {
            ManagementFixture.Ok(service.AddAccount(new AddAccountRequest { Account = NewAccount("5001") }));
            var settings = new[] { new CarrierServiceParameter { CarrierServiceAttribute = CarrierServiceAttribute.DefDimWeightFactor, ServiceValue = "139" } };

            ManagementFixture.Ok(service.SetCarrierServiceConfiguration(new SetCarrierServiceConfigurationRequest { Account = NewAccount("5001"), ServiceCode = "GND", CarrierServiceConfiguration = settings }));

            Assert.Equal(139, Convert.ToInt32(ManagementFixture.Scalar(@"select DimWeightFactor from rstServiceConfigurations
                inner join rstSiteAccounts on SiteAccountId = SiteAccount_Id inner join rstSites on SiteId = Site_Id where SiteName = ? and AccountNumber = '5001'", data.Site)));
        }

        [Fact]
        public void AnAccountIsRefusedForAMissingSiteATakenNumberAndAnUnlicensedCarrier()
        {
            ManagementFixture.Ok(service.AddAccount(new AddAccountRequest { Account = NewAccount("2001") }));

            var missingSite = NewAccount("2002");
            missingSite.SiteName = "no such site " + data.Id;
            var taken = NewAccount("2001");
            taken.AccountName = "other";
            var unlicensed = NewAccount("2003");
            unlicensed.CarrierAbbreviation = "X" + data.Id;

            Assert.Equal(11, Assert.Single(service.AddAccount(new AddAccountRequest { Account = missingSite }).Messages).Number);
            Assert.Equal(13, Assert.Single(service.AddAccount(new AddAccountRequest { Account = taken }).Messages).Number);
            Assert.Equal(108, Assert.Single(service.AddAccount(new AddAccountRequest { Account = unlicensed }).Messages).Number);
            Assert.Single(SiteAccounts());
        }

        [Fact]
        public void ARateShopGroupIsAddedGivenServicesSetInactiveListedAndDeleted()
        {
            ManagementFixture.Ok(service.AddAccount(new AddAccountRequest { Account = NewAccount("3001") }));
            var group = new RateShopGroup { SiteName = data.Site, Name = "Cheapest", Description = "cheapest", IsActive = true, Services = new SiteService[0] };
            var ground = new SiteService { SiteName = data.Site, CarrierAbbreviation = data.Carrier, SiteServiceCode = "GND", SiteServiceAccount = new SiteServiceAccount { SiteAccountNumber = "3001" } };
            var filter = new[] { new RateShopGroupFilterParameter { RateShopGroupFilterAttribute = RateShopGroupFilterAttribute.SiteName, RateShopGroupFilterValue = data.Site } };

            ManagementFixture.Ok(service.AddRateShopGroup(new AddRateShopGroupRequest { RateShopGroup = group }));
            group.Services = new[] { ground };
            ManagementFixture.Ok(service.AddRateShopGroupServices(new AddRateShopGroupServicesRequest { RateShopGroup = group }));
            ManagementFixture.Ok(service.SetRateShopGroupStatus(new SetRateShopGroupStatusRequest { SiteName = data.Site, RateShopGroupName = "Cheapest", IsActive = false }));

            var listed = Assert.Single(service.ListRateShopGroups(new ListRateShopGroupsRequest { RateShopGroupFilter = filter }).RateShopGroups);
            Assert.False(listed.IsActive);
            Assert.Equal("3001", Assert.Single(listed.Services).SiteServiceAccount.SiteAccountNumber);

            ManagementFixture.Ok(service.DeleteRateShopGroupServices(new DeleteRateShopGroupServicesRequest { RateShopGroup = group }));
            Assert.Null(Assert.Single(service.ListRateShopGroups(new ListRateShopGroupsRequest { RateShopGroupFilter = filter }).RateShopGroups).Services);
            ManagementFixture.Ok(service.DeleteRateShopGroup(new DeleteRateShopGroupRequest { SiteName = data.Site, RateShopGroupName = "Cheapest" }));
            Assert.Empty(service.ListRateShopGroups(new ListRateShopGroupsRequest { RateShopGroupFilter = filter }).RateShopGroups);
        }

        [Fact]
        public void AWorkstationIsAddedToTheSiteGivenAPeripheralAndAUserAndDeleted()
        {
            string workstation = "W-" + data.Id;
            var scale = new Peripheral { PeripheralName = "Scale " + data.Id, WorkstationPeripheralName = "Scale " + data.Id, PeripheralType = "Scale", Manufacturer = "Mettler", ModelNumber = "PS60", Port = "COM1", BitRate = "9600" };
            var filter = new[] { new WorkstationFilterParameter { WorkstationFilterAttribute = WorkstationFilterAttribute.WorkstationName, WorkstationFilterValue = workstation } };
            ManagementFixture.Execute("insert into rstUsers (UserName, Active) values (?, 1); insert into rstPeripherals (PeripheralName, PeripheralType, Manufacturer, ModelNumber) values (?, 'Scale', 'Mettler', 'PS60')",
                "U-" + data.Id, scale.PeripheralName);

            ManagementFixture.Ok(service.AddWorkstation(new AddWorkstationRequest { Workstation = new Workstation { WorkstationName = workstation, WorkstationDescription = "packing", IsActive = true } }));
            ManagementFixture.Ok(service.EditWorkstation(new EditWorkstationRequest { Workstation = new Workstation { WorkstationName = workstation, WorkstationDescription = "shipping", IsActive = true } }));
            ManagementFixture.Ok(service.AddWorkstationToSite(new AddWorkstationToSiteRequest { SiteName = data.Site, WorkstationNames = new[] { workstation } }));
            ManagementFixture.Ok(service.AddPeripheral(new AddPeripheralRequest { Peripheral = scale, WorkstationNames = new[] { workstation } }));
            scale.Port = "COM2";
            ManagementFixture.Ok(service.EditPeripheral(new EditPeripheralRequest { Peripheral = scale, WorkstationNames = new[] { workstation } }));
            ManagementFixture.Ok(service.AddUserToWorkstation(new AddUserToWorkstationRequest { UserName = "U-" + data.Id, AddToSiteWorkstation = new SiteWorkstation { SiteName = data.Site, WorkstationName = workstation } }));

            var listed = Assert.Single(service.ListWorkstations(new ListWorkstationsRequest { WorkstationFilter = filter }).Workstations);
            Assert.Equal("shipping", listed.WorkstationDescription);
            Assert.Equal(new[] { data.Site }, listed.SiteNames);
            Assert.Equal(new[] { "U-" + data.Id }, listed.UserNames);
            Assert.Equal("COM2", Assert.Single(listed.Peripherals).Port);
            Assert.Contains(service.ListPeripheralTypes().PeripheralTypes, x => x.TypeName == "Scale");

            ManagementFixture.Ok(service.RemoveUserFromWorkstation(new RemoveUserFromWorkstationRequest { UserName = "U-" + data.Id, RemoveFromAllByWorkstationName = workstation }));
            ManagementFixture.Ok(service.DeletePeripheral(new DeletePeripheralRequest { WorkstationPeripheralName = scale.PeripheralName, WorkstationNames = new[] { workstation } }));
            ManagementFixture.Ok(service.RemoveWorkstationFromSite(new RemoveWorkstationFromSiteRequest { SiteName = data.Site, WorkstationNames = new[] { workstation } }));
            listed = Assert.Single(service.ListWorkstations(new ListWorkstationsRequest { WorkstationFilter = filter }).Workstations);
            Assert.Empty(listed.SiteNames ?? new string[0]);
            Assert.Empty(listed.UserNames ?? new string[0]);
            Assert.Empty(listed.Peripherals ?? new Peripheral[0]);
            ManagementFixture.Ok(service.DeleteWorkstation(new DeleteWorkstationRequest { WorkstationName = workstation }));
            Assert.Empty(service.ListWorkstations(new ListWorkstationsRequest { WorkstationFilter = filter }).Workstations);
        }

        [Fact]
        public void APeripheralProfileIsAddedEditedListedAndDeleted()
        {
            var profile = new PeripheralProfile { Name = "P-" + data.Id, Description = "scales" };
            var filter = new[] { new ProfileFilterParameter { ProfileFilterAttribute = ProfileFilterAttribute.Name, ProfileFilterValue = profile.Name } };

            ManagementFixture.Ok(service.AddPeripheralProfile(new AddPeripheralProfileRequest { PeripheralProfile = profile }));
            profile.Description = "printers";
            ManagementFixture.Ok(service.EditPeripheralProfile(new EditPeripheralProfileRequest { PeripheralProfile = profile }));
            Assert.Equal("printers", Assert.Single(service.ListPeripheralProfiles(new ListPeripheralProfilesRequest { ProfileFilter = filter }).PeripheralProfiles).Description);

            ManagementFixture.Ok(service.DeletePeripheralProfile(new DeletePeripheralProfileRequest { PeripheralProfileName = profile.Name }));
            Assert.Empty(service.ListPeripheralProfiles(new ListPeripheralProfilesRequest { ProfileFilter = filter }).PeripheralProfiles);
        }

        CarrierFilterParameter[] CarrierFilter()
        {
            return new[] { new CarrierFilterParameter { CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation, CarrierFilterValue = data.Carrier } };
        }

        Carrier SiteCarrier()
        {
            return Assert.Single(Assert.Single(service.ListSiteCarriers(new ListSiteCarriersRequest { SiteName = data.Site, CarrierFilter = CarrierFilter() }).SiteCarriers).Carriers);
        }

        [Fact]
        public void ACarrierIsListedForTheSystemTheCompanyAndTheSiteAndSetInactiveAtTheSite()
        {
            Assert.Equal("Ground", Assert.Single(Assert.Single(service.ListSystemCarriers(new ListSystemCarriersRequest { CarrierFilter = CarrierFilter() }).Carriers).CarrierServices).CarrierServiceDescription);
            Assert.Equal("GND", Assert.Single(Assert.Single(service.ListCompanyCarriers(new ListCompanyCarriersRequest { CarrierFilter = CarrierFilter() }).Carriers).CarrierServices).ServiceCode);
            Assert.True(SiteCarrier().IsActive);

            ManagementFixture.Ok(service.SetCarrierStatus(new SetCarrierStatusRequest { SiteName = data.Site, CarrierAbbreviation = data.Carrier, IsActive = false }));
            Assert.False(SiteCarrier().IsActive);
        }

        [Fact]
        public void ServicesAreAddedRenamedAndDeletedForTheCompanyAndTheSite()
        {
            ManagementFixture.Ok(service.AddServiceCode(new AddServiceCodeRequest { CarrierAbbreviation = data.Carrier, CarrierServiceCode = "GND", NewServiceCode = "HOME", NewServiceDescription = "Home", AddToAllSites = true }));
            ManagementFixture.Ok(service.EditCompanyService(new EditCompanyServiceRequest { CarrierAbbreviation = data.Carrier, CompanyServiceCode = "HOME", NewCompanyServiceCode = "RES", NewCompanyServiceDescription = "Residential" }));
            ManagementFixture.Ok(service.AddSiteService(new AddSiteServiceRequest { SiteService = new SiteService { SiteName = data.Site, CarrierAbbreviation = data.Carrier, CarrierServiceCode = "GND", SiteServiceCode = "EXP" } }));
            ManagementFixture.Ok(service.EditSiteService(new EditSiteServiceRequest { SiteName = data.Site, CarrierAbbreviation = data.Carrier, SiteServiceCode = "EXP", NewSiteServiceCode = "EXP2", NewSiteServiceDescription = "Expedited" }));

            var company = Assert.Single(service.ListCompanyCarriers(new ListCompanyCarriersRequest { CarrierFilter = CarrierFilter() }).Carriers);
            Assert.Equal(new[] { "GND", "RES" }, company.CarrierServices.Select(x => x.ServiceCode).OrderBy(x => x));
            var services = service.ListSiteServices(new ListSiteServicesRequest { SiteName = data.Site, SiteServiceFilter = new SiteServiceFilterParameter[0] }).SiteServices;
            Assert.Equal(new[] { "EXP2", "GND", "HOME" }, services.Select(x => x.SiteServiceCode).OrderBy(x => x));

            ManagementFixture.Ok(service.DeleteSiteService(new DeleteSiteServiceRequest { SiteService = new SiteService { SiteName = data.Site, CarrierAbbreviation = data.Carrier, SiteServiceCode = "EXP2" } }));
            ManagementFixture.Ok(service.DeleteServiceCode(new DeleteServiceCodeRequest { CarrierAbbreviation = data.Carrier, ServiceCode = "RES" }));
            company = Assert.Single(service.ListCompanyCarriers(new ListCompanyCarriersRequest { CarrierFilter = CarrierFilter() }).Carriers);
            Assert.Equal("GND", Assert.Single(company.CarrierServices).ServiceCode);
            Assert.Equal("GND", Assert.Single(SiteCarrier().CarrierServices).ServiceCode);
        }

        [Fact]
        public void ASpecialServiceIsAddedToTheServicesSetRequiredAtTheSiteAndRemoved()
        {
            data.AddSpecialService("COD");

            ManagementFixture.Ok(service.AddSpecialServiceToCompanyService(new AddSpecialServiceToCompanyServiceRequest { CarrierAbbreviation = data.Carrier, CompanyServiceCode = "GND", SpecialServiceName = "COD" }));
            ManagementFixture.Ok(service.AddSpecialServiceToSiteService(new AddSpecialServiceToSiteServiceRequest { SiteName = data.Site, CarrierAbbreviation = data.Carrier, SiteServiceCode = "GND", SpecialServiceName = "COD" }));
            ManagementFixture.Ok(service.SetSpecialServiceStatus(new SetSpecialServiceStatusRequest { SiteName = data.Site, CarrierAbbreviation = data.Carrier, ServiceCode = "GND", SpecialServiceName = "COD", IsActive = true, IsRequired = true }));

            var cod = Assert.Single(Assert.Single(SiteCarrier().CarrierServices).CarrierSpecialServices);
            Assert.Equal("COD", cod.Name);
            Assert.True(cod.IsActive && cod.IsRequired);

            ManagementFixture.Ok(service.DeleteSpecialServiceFromSiteService(new DeleteSpecialServiceFromSiteServiceRequest { SiteName = data.Site, CarrierAbbreviation = data.Carrier, SiteServiceCode = "GND", SpecialServiceName = "COD" }));
            ManagementFixture.Ok(service.DeleteSpecialServiceFromCompanyService(new DeleteSpecialServiceFromCompanyServiceRequest { CarrierAbbreviation = data.Carrier, CompanyServiceCode = "GND", SpecialServiceName = "COD" }));
            Assert.Null(Assert.Single(SiteCarrier().CarrierServices).CarrierSpecialServices);
        }

        [Fact]
        public void ThePagedSearchesFindTheCarrierItsServicesTheSiteAndItsAccounts()
        {
            ManagementFixture.Ok(service.AddAccount(new AddAccountRequest { Account = NewAccount("4001") }));
            ManagementFixture.Ok(service.AddAccount(new AddAccountRequest { Account = NewAccount("4002") }));

            var carriers = service.GetCarrierInfo(new GetCarrierInfoRequest { CarrierAbbreviation = data.Carrier, StartElementAt = 1, TakeSize = 10 }).CarrierInfoResult;
            Assert.False(Assert.Single(carriers.CarrierInfo).IsGeneric);
            var services = service.GetCarrierServiceInfo(new GetCarrierServiceInfoRequest { SiteName = data.Site, CarrierAbbreviation = data.Carrier, StartElementAt = 1, TakeSize = 10, Scope = CarrierServiceInfoScope.Site }).CarrierServiceInfoResult;
            Assert.Equal("GND", Assert.Single(services.CarrierServiceInfo).ServiceCode);
            var site = Assert.Single(service.GetSiteInfo(new GetSiteInfoRequest { SiteName = data.Site, StartElementAt = 1, TakeSize = 10 }).SiteInfoResult.SiteInfo);
            Assert.Equal(new[] { data.Carrier }, site.CarrierAbbreviations);

            // The second page of one holds the second account; the total counts both.
            var accounts = service.GetSiteAccountInfo(new GetSiteAccountInfoRequest { SiteName = data.Site, StartElementAt = 2, TakeSize = 1 }).SiteAccountInfoResult;
            Assert.Equal(2, accounts.TotalRecords);
            Assert.Equal("4002", Assert.Single(accounts.SiteAccountInfo).AccountNumber);
        }

        [Fact]
        public void TheFuelSurchargeRatesOfACarrierAreListed()
        {
            ManagementFixture.Execute(@"insert into rstFuelSurcharges (CarrierAbbreviation, Category, FuelSurchargePercent, EffectiveDate) values (?, 'Ground', 7.5, '2024-01-01')", data.Carrier);

            var rate = Assert.Single(service.ListFuelSurchargeRates(new ListFuelSurchargeRatesRequest { CarrierAbbreviation = data.Carrier }).FuelSurchargeRates);
            Assert.Equal(7.5m, rate.FuelSurchargePercent);
            Assert.Equal(FuelSurchargeType.Ground, rate.FuelSurchargeType);
        }

        [Fact]
        public void AGenericCarrierAndItsServicesAreAddedListedSetInactiveAndDeleted()
        {
            string carrier = "G" + data.Id;
            var standard = new CarrierService { ServiceCode = "STD", ServiceDescription = "Standard", ServiceType = CarrierServiceType.Package, ServiceLevel = "1" };
            var filter = new[] { new CarrierFilterParameter { CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation, CarrierFilterValue = carrier } };
            Carrier listed;

            ManagementFixture.Ok(service.AddGenericCarrier(new AddGenericCarrierRequest { GenericCarrier = new Carrier { CarrierAbbreviation = carrier, CarrierName = "Local", IsActive = true, CarrierServices = new[] { standard } } }));
            ManagementFixture.Ok(service.AddGenericCarrierService(new AddGenericCarrierServiceRequest { CarrierAbbreviation = carrier, CarrierService = new CarrierService { ServiceCode = "EXP", ServiceDescription = "Express", ServiceType = CarrierServiceType.Package, ServiceLevel = "2" } }));
            ManagementFixture.Ok(service.AddGenericCarrierSpecialService(new AddGenericCarrierSpecialServiceRequest { CarrierAbbreviation = carrier, CarrierSpecialService = new CarrierSpecialService { Name = "COD", Type = string.Empty, Description = "Collect" } }));
            ManagementFixture.Ok(service.EditGenericCarrier(new EditGenericCarrierRequest { CarrierAbbreviation = carrier, NewCarrierAbbreviation = carrier, NewCarrierDescription = "Local Courier" }));
            ManagementFixture.Ok(service.SetGenericCarrierServiceStatus(new SetGenericCarrierServiceStatusRequest { SiteName = data.Site, CarrierAbbreviation = carrier, ServiceCode = "EXP", IsActive = false }));
            ManagementFixture.Ok(service.SetGenericCarrierStatus(new SetGenericCarrierStatusRequest { SiteNames = new[] { data.Site }, CarrierAbbreviation = carrier, IsActive = false }));

            listed = Assert.Single(service.ListGenericCarriers(new ListGenericCarriersRequest { GenericCarrierFilter = filter }).GenericCarriers);
            Assert.Equal("Local Courier", listed.CarrierName);
            Assert.Equal(new[] { "EXP", "STD" }, listed.CarrierServices.Select(x => x.ServiceCode).OrderBy(x => x));
            Assert.Contains(listed.CarrierServices.SelectMany(x => x.CarrierSpecialServices ?? new CarrierSpecialService[0]), x => x.Name == "COD");
            var atSite = Assert.Single(Assert.Single(service.ListSiteCarriers(new ListSiteCarriersRequest { SiteName = data.Site, CarrierFilter = filter }).SiteCarriers).Carriers);
            Assert.False(atSite.IsActive);
            Assert.False(atSite.CarrierServices.Single(x => x.ServiceCode == "EXP").IsActive);

            ManagementFixture.Ok(service.DeleteGenericCarrierSpecialService(new DeleteGenericCarrierSpecialServiceRequest { CarrierAbbreviation = carrier, CarrierSpecialServiceName = "COD" }));
            ManagementFixture.Ok(service.DeleteGenericCarrierService(new DeleteGenericCarrierServiceRequest { CarrierAbbreviation = carrier, CarrierService = new CarrierService { ServiceCode = "EXP" } }));
            listed = Assert.Single(service.ListGenericCarriers(new ListGenericCarriersRequest { GenericCarrierFilter = filter }).GenericCarriers);
            Assert.Equal("STD", Assert.Single(listed.CarrierServices).ServiceCode);
            ManagementFixture.Ok(service.DeleteGenericCarrier(new DeleteGenericCarrierRequest { CarrierAbbreviation = carrier }));
            Assert.Empty(service.ListGenericCarriers(new ListGenericCarriersRequest { GenericCarrierFilter = filter }).GenericCarriers);
        }

        [Fact]
        public void AddLicenseRefusesALicenceItCannotValidateAndTakesAValidOneWithItsSitesAndCarriers()
        {
            string carrier = "L" + data.Id, site = "L-" + data.Id;
            ManagementFixture.Execute("insert into rstCarriers (CarrierID, CarrierName, CarrierAbbreviation) select coalesce(max(CarrierID), 0) + 1, 'Licensed', ? from rstCarriers where CarrierID < 9000", carrier);
            string licence = string.Format(@"<license.config>
                <company companyName=""Licensed Company"" city=""Dayton"" countryName=""United States"" carriers=""{0}"" />
                <sites><add companyName=""{1}"" city=""Dayton"" postalCode=""45402"" countryName=""United States"" carriers=""{0}"" /></sites>
                <product><add name=""WeltaZo.Web.Express"" expiration=""{2:yyyy-MM-dd}"" serialnumber=""T-1"" /></product>
                </license.config>", carrier, site, DateTime.Today.AddYears(1));

            var refused = service.AddLicense(new AddLicenseRequest { License = Zip(licence.Replace("serialnumber=\"T-1\"", "serialnumber=\"\"")), LicenseType = LicenseType.File });
            Assert.Equal(109, Assert.Single(refused.Messages).Number);

            ManagementFixture.Ok(service.AddLicense(new AddLicenseRequest { License = Zip(licence), LicenseType = LicenseType.File }));

            var filter = new[] { new CarrierFilterParameter { CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation, CarrierFilterValue = carrier } };
            Assert.Equal(site, Assert.Single(service.ListSiteCarriers(new ListSiteCarriersRequest { SiteName = site, CarrierFilter = filter }).SiteCarriers).SiteName);
            Assert.Equal("Licensed Company", ManagementFixture.Scalar("select CompanyName from rstCompany"));
        }

        /// <summary>
        /// A zip archive holding the licence as license.config, as a licence is uploaded.
        /// </summary>
        static byte[] Zip(string licence)
        {
            using (var stream = new MemoryStream())
            {
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(archive.CreateEntry("license.config").Open(), Encoding.UTF8))
                {
                    writer.Write(licence);
                }
                return stream.ToArray();
            }
        }
}
}
