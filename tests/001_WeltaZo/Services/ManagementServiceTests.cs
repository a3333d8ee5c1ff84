using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Services;
using Xunit;

namespace WeltaZo.Tests.Services
{
    using Workstation = WeltaZo.Integration.DataObjects.Management.Workstation;

    public class ManagementServiceTests
    {
        readonly ManagementFixture data = new ManagementFixture();
        readonly ManagementService service = new ManagementService();

        [Fact]
        public void TheCompanyIsGotWithItsSites()
        {
            var response = service.GetCompany();

            Assert.True(response.ManagementResponse.Result);
            Assert.Equal("Test Company", response.Company.Name);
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
}
}
