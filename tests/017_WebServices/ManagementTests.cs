using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Tests.Services;
using Xunit;

namespace WeltaZo.Tests.WebServices
{
    using Carrier = WeltaZo.Integration.DataObjects.Management.Carrier;
    using Workstation = WeltaZo.Integration.DataObjects.Management.Workstation;

    /// <summary>
    /// The management jobs against the running web services (a SOAP call of the proxies' shape: 003 holds no proxy for
    /// this service), the generic carriers through 003's proxy, on the rows of ManagementFixture (a site with a carrier
    /// of its own) under a licence installed through AddLicense that gives the site that carrier.
    /// </summary>
    public class ManagementTests : IDisposable
    {
        readonly ManagementFixture data = new ManagementFixture();

        public ManagementTests()
        {
            Host.License(data.Site, "45402", data.Carrier);
        }

        public void Dispose()
        {
            data.Dispose();
        }

        static T Call<T>(string method, object request = null)
        {
            return Host.Management<T>(method, request);
        }

        static void Ok(string method, object request)
        {
            Host.Ok(Call<ManagementResponse>(method, request));
        }

        Account NewAccount(string number)
        {
            return new Account
            {
                SiteName = data.Site, CarrierAbbreviation = data.Carrier, AccountName = "A" + number, AccountNumber = number, IsActive = true, IsDefault = true,
                AccountProperties = new AccountProperties { Item = new GenAccountProperties { ProNumberBegin = "100", ProNumberEnd = "900", ProNumberCurrent = "100" } }
            };
        }

        [Fact]
        public void TheCompanyIsGotAndASiteIsListedSetInactiveAndGivenProperties()
        {
            var filter = new[] { new SiteFilterParameter { SiteFilterAttribute = SiteFilterAttribute.SiteName, SiteFilterValue = data.Site } };

            // The company is read once in the application's life (CompanyController keeps it).
            var company = Call<GetCompanyResponse>("GetCompany");
            Assert.True(company.ManagementResponse.Result);
            Assert.NotNull(company.Company);
            Ok("SetSiteStatus", new SetSiteStatusRequest { SiteName = data.Site, IsActive = false });
            Ok("SetSiteProperties", new SetSitePropertiesRequest { SiteName = data.Site, Data = "[{\"Key\":\"SiteCity\",\"Value\":\"Kettering\"}]" });

            var site = Call<ListSitesResponse>("ListSites", new ListSitesRequest { SiteFilter = filter }).Sites.Single();
            Assert.False(site.IsActive);
            Assert.Equal("Kettering", site.City);
            Assert.Equal(new[] { data.Carrier }, Call<GetSiteInfoResponse>("GetSiteInfo", new GetSiteInfoRequest { SiteName = data.Site, StartElementAt = 1, TakeSize = 10 }).SiteInfoResult.SiteInfo.Single().CarrierAbbreviations);
        }

        [Fact]
        public void AnAccountIsAddedListedSetInactiveAndDeleted()
        {
            var filter = new[] { new AccountFilterParameter { AccountFilterAttribute = AccountFilterAttribute.SiteName, AccountFilterValue = data.Site } };
            Ok("AddAccount", new AddAccountRequest { Account = NewAccount("1001") });
            var account = NewAccount("1001");
            account.IsActive = false;
            Ok("SetAccountStatus", new SetAccountStatusRequest { Account = account });

            var listed = Call<ListAccountsResponse>("ListAccounts", new ListAccountsRequest { AccountFilter = filter }).Accounts.Single();
            Assert.False(listed.IsActive);
            Assert.Equal("100", ((GenAccountProperties)listed.AccountProperties.Item).ProNumberBegin);

            Ok("DeleteAccount", new DeleteAccountRequest { AccountIdentifier = new CarrierAccountIdentifier { SiteName = data.Site, CarrierAbbreviation = data.Carrier, SiteAccountNumber = "1001" } });
            Assert.Empty(Call<ListAccountsResponse>("ListAccounts", new ListAccountsRequest { AccountFilter = filter }).Accounts);
        }

        [Fact]
        public void ARateShopGroupIsAddedGivenAServiceListedAndDeleted()
        {
            Ok("AddAccount", new AddAccountRequest { Account = NewAccount("3001") });
            var group = new RateShopGroup { SiteName = data.Site, Name = "Cheapest", Description = "cheapest", IsActive = true, Services = new SiteService[0] };
            var filter = new[] { new RateShopGroupFilterParameter { RateShopGroupFilterAttribute = RateShopGroupFilterAttribute.SiteName, RateShopGroupFilterValue = data.Site } };

            Ok("AddRateShopGroup", new AddRateShopGroupRequest { RateShopGroup = group });
            group.Services = new[] { new SiteService { SiteName = data.Site, CarrierAbbreviation = data.Carrier, SiteServiceCode = "GND", SiteServiceAccount = new SiteServiceAccount { SiteAccountNumber = "3001" } } };
            Ok("AddRateShopGroupServices", new AddRateShopGroupServicesRequest { RateShopGroup = group });

            Assert.Equal("3001", Call<ListRateShopGroupsResponse>("ListRateShopGroups", new ListRateShopGroupsRequest { RateShopGroupFilter = filter }).RateShopGroups.Single().Services.Single().SiteServiceAccount.SiteAccountNumber);
            Ok("DeleteRateShopGroup", new DeleteRateShopGroupRequest { SiteName = data.Site, RateShopGroupName = "Cheapest" });
            Assert.Empty(Call<ListRateShopGroupsResponse>("ListRateShopGroups", new ListRateShopGroupsRequest { RateShopGroupFilter = filter }).RateShopGroups);
        }

        [Fact]
        public void AWorkstationIsAddedToTheSiteGivenAPeripheralAndAUserAndDeleted()
        {
            string workstation = "W-" + data.Id;
            var scale = new Peripheral { PeripheralName = "Scale " + data.Id, WorkstationPeripheralName = "Scale " + data.Id, PeripheralType = "Scale", Manufacturer = "Mettler", ModelNumber = "PS60", Port = "COM1", BitRate = "9600" };
            var filter = new[] { new WorkstationFilterParameter { WorkstationFilterAttribute = WorkstationFilterAttribute.WorkstationName, WorkstationFilterValue = workstation } };
            ManagementFixture.Execute("insert into rstUsers (UserName, Active) values (?, 1); insert into rstPeripherals (PeripheralName, PeripheralType, Manufacturer, ModelNumber) values (?, 'Scale', 'Mettler', 'PS60')",
                "U-" + data.Id, scale.PeripheralName);

            Ok("AddWorkstation", new AddWorkstationRequest { Workstation = new Workstation { WorkstationName = workstation, WorkstationDescription = "packing", IsActive = true } });
            Ok("AddWorkstationToSite", new AddWorkstationToSiteRequest { SiteName = data.Site, WorkstationNames = new[] { workstation } });
            Ok("AddPeripheral", new AddPeripheralRequest { Peripheral = scale, WorkstationNames = new[] { workstation } });
            Ok("AddUserToWorkstation", new AddUserToWorkstationRequest { UserName = "U-" + data.Id, AddToSiteWorkstation = new SiteWorkstation { SiteName = data.Site, WorkstationName = workstation } });

            var listed = Call<ListWorkstationsResponse>("ListWorkstations", new ListWorkstationsRequest { WorkstationFilter = filter }).Workstations.Single();
            Assert.Equal(new[] { data.Site }, listed.SiteNames);
            Assert.Equal(new[] { "U-" + data.Id }, listed.UserNames);
            Assert.Equal("COM1", listed.Peripherals.Single().Port);
            Assert.Contains(Call<ListPeripheralTypesResponse>("ListPeripheralTypes").PeripheralTypes, x => x.TypeName == "Scale");

            Ok("RemoveUserFromWorkstation", new RemoveUserFromWorkstationRequest { UserName = "U-" + data.Id, RemoveFromAllByWorkstationName = workstation });
            Ok("DeletePeripheral", new DeletePeripheralRequest { WorkstationPeripheralName = scale.PeripheralName, WorkstationNames = new[] { workstation } });
            Ok("RemoveWorkstationFromSite", new RemoveWorkstationFromSiteRequest { SiteName = data.Site, WorkstationNames = new[] { workstation } });
            Ok("DeleteWorkstation", new DeleteWorkstationRequest { WorkstationName = workstation });
            Assert.Empty(Call<ListWorkstationsResponse>("ListWorkstations", new ListWorkstationsRequest { WorkstationFilter = filter }).Workstations);
        }

        [Fact]
        public void TheCarrierIsListedAndSetInactiveAtTheSiteAndItsServicesAreAddedAndListed()
        {
            var filter = new[] { new CarrierFilterParameter { CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation, CarrierFilterValue = data.Carrier } };
            Assert.Equal("Ground", Call<ListSystemCarriersResponse>("ListSystemCarriers", new ListSystemCarriersRequest { CarrierFilter = filter }).Carriers.Single().CarrierServices.Single().CarrierServiceDescription);

            Ok("AddServiceCode", new AddServiceCodeRequest { CarrierAbbreviation = data.Carrier, CarrierServiceCode = "GND", NewServiceCode = "HOME", NewServiceDescription = "Home", AddToAllSites = true });
            Ok("AddSiteService", new AddSiteServiceRequest { SiteService = new SiteService { SiteName = data.Site, CarrierAbbreviation = data.Carrier, CarrierServiceCode = "GND", SiteServiceCode = "EXP" } });
            Ok("SetCarrierStatus", new SetCarrierStatusRequest { SiteName = data.Site, CarrierAbbreviation = data.Carrier, IsActive = false });

            Assert.Equal(new[] { "GND", "HOME" }, Call<ListCompanyCarriersResponse>("ListCompanyCarriers", new ListCompanyCarriersRequest { CarrierFilter = filter }).Carriers.Single().CarrierServices.Select(x => x.ServiceCode).OrderBy(x => x));
            Assert.Equal(new[] { "EXP", "GND", "HOME" }, Call<ListSiteServicesResponse>("ListSiteServices", new ListSiteServicesRequest { SiteName = data.Site, SiteServiceFilter = new SiteServiceFilterParameter[0] }).SiteServices.Select(x => x.SiteServiceCode).OrderBy(x => x));
            Assert.False(Call<ListSiteCarriersResponse>("ListSiteCarriers", new ListSiteCarriersRequest { SiteName = data.Site, CarrierFilter = filter }).SiteCarriers.Single().Carriers.Single().IsActive);
        }

        [Fact]
        public void TheFuelSurchargeRatesOfACarrierAreListed()
        {
            ManagementFixture.Execute("insert into rstFuelSurcharges (CarrierAbbreviation, Category, FuelSurchargePercent, EffectiveDate) values (?, 'Ground', 7.5, '2024-01-01')", data.Carrier);

            Assert.Equal(7.5m, Call<ListFuelSurchargeRatesResponse>("ListFuelSurchargeRates", new ListFuelSurchargeRatesRequest { CarrierAbbreviation = data.Carrier }).FuelSurchargeRates.Single().FuelSurchargePercent);
        }

        [Fact]
        public void AGenericCarrierAndItsServicesAreAddedListedSetInactiveAndDeleted()
        {
            string carrier = "G" + data.Id;
            var filter = new[] { new CarrierFilterParameter { CarrierFilterAttribute = CarrierFilterAttribute.CarrierAbbreviation, CarrierFilterValue = carrier } };
            using (var service = Host.GenericCarriers())
            {
                Host.Ok(service.AddGenericCarrier(new AddGenericCarrierRequest { GenericCarrier = new Carrier { CarrierAbbreviation = carrier, CarrierName = "Local", IsActive = true, CarrierServices = new[] { new CarrierService { ServiceCode = "STD", ServiceDescription = "Standard", ServiceType = CarrierServiceType.Package, ServiceLevel = "1" } } } }));
                Host.Ok(service.AddGenericCarrierService(new AddGenericCarrierServiceRequest { CarrierAbbreviation = carrier, CarrierService = new CarrierService { ServiceCode = "EXP", ServiceDescription = "Express", ServiceType = CarrierServiceType.Package, ServiceLevel = "2" } }));
                Host.Ok(service.SetGenericCarrierStatus(new SetGenericCarrierStatusRequest { SiteNames = new[] { data.Site }, CarrierAbbreviation = carrier, IsActive = false }));

                Assert.Equal(new[] { "EXP", "STD" }, service.ListGenericCarriers(new ListGenericCarriersRequest { GenericCarrierFilter = filter }).GenericCarriers.Single().CarrierServices.Select(x => x.ServiceCode).OrderBy(x => x));
                Assert.False(Call<ListSiteCarriersResponse>("ListSiteCarriers", new ListSiteCarriersRequest { SiteName = data.Site, CarrierFilter = filter }).SiteCarriers.Single().Carriers.Single().IsActive);

                Host.Ok(service.DeleteGenericCarrier(new DeleteGenericCarrierRequest { CarrierAbbreviation = carrier }));
                Assert.Null(service.ListGenericCarriers(new ListGenericCarriersRequest { GenericCarrierFilter = filter }).GenericCarriers);
            }
        }

        [Fact]
        public void AddLicenseRefusesALicenceItCannotValidateAndAccountsNeedALicensedCarrierAndASite()
        {
            var missingSite = NewAccount("2002");
            missingSite.SiteName = "No " + data.Site;
            var unlicensed = NewAccount("2003");
            unlicensed.CarrierAbbreviation = "X" + data.Id;

            Assert.Equal(109, Host.AddLicense("<license.config><company companyName=\"Test Company\" /><product><add name=\"WeltaZo.Web.Express\" expiration=\"2099-01-01\" serialnumber=\"\" /></product></license.config>").Messages.Single().Number);
            Assert.Equal(11, Call<ManagementResponse>("AddAccount", new AddAccountRequest { Account = missingSite }).Messages.Single().Number);
            Assert.Equal(108, Call<ManagementResponse>("AddAccount", new AddAccountRequest { Account = unlicensed }).Messages.Single().Number);
        }
    }
}
