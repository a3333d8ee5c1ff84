using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Tests.Services;
using Xunit;

namespace WeltaZo.Tests.WebServices
{
    /// <summary>
    /// The carrier extensions of a GEN account (RatingFixture's, pro numbers 100 to 200) against the running web services
    /// (a SOAP call of the proxies' shape: 003 holds no proxy for this service), under a licence installed through
    /// AddLicense.
    /// </summary>
    public class CarrierExtensionsTests
    {
        readonly RatingFixture rows = new RatingFixture();

        public CarrierExtensionsTests()
        {
            Host.License();
        }

        CarrierAccountIdentifier Account()
        {
            return new CarrierAccountIdentifier { SiteName = rows.Site, CarrierAbbreviation = "GEN", SiteAccountNumber = rows.Account };
        }

        [Fact]
        public void TheAccountIsInitializedItsStatusAndLicenceMessagesAreGotAndAResetMessageClearsItsProNumbers()
        {
            Host.Ok(Host.CarrierExtensions<ManagementResponse>("InitializeAccount", new InitializeAccountRequest { CarrierAccountIdentifier = Account(), Reset = true }));
            var status = Host.CarrierExtensions<CheckAccountStatusResponse>("CheckAccountStatus", new CheckAccountStatusRequest { CarrierAccountIdentifier = Account() });
            var messages = Host.CarrierExtensions<GetMessagesResponse>("GetMessages", new GetMessagesRequest { CarrierAccountIdentifier = Account() });
            Host.Ok(Host.CarrierExtensions<ManagementResponse>("ProcessMessage", new ProcessMessageRequest { CarrierAccountIdentifier = Account(), MessageType = "ProNumber", MessageKey = "Reset=true&Begin=100&End=200" }));

            Assert.Equal(AccountInitializationStatus.FailedToInitialize, status.AccountInitializationStatus);
            Assert.Equal(new[] { "SNT-1", "PNWeltaZo.Web.Express", "CDExpress" }, messages.Messages.Skip(1).Select(x => ((GenMessageProperties)x.Item).Message));
            Assert.Equal("0-0-0", RatingFixture.Scalar(@"select concat(ProNumberBegin, '-', ProNumberCurrent, '-', ProNumberEnd) from rstSiteAccountGen
                inner join rstSiteAccounts on SiteAccountId = SiteAccount_Id where AccountNumber = ?", rows.Account));
        }
    }
}
