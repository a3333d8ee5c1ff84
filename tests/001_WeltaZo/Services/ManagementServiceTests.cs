using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Services;
using Xunit;

namespace WeltaZo.Tests.Services
{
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
}
}
