using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Services;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Services
{
    /// <summary>
    /// The carrier extensions of an account of the generic carrier (GEN), whose module keeps its pro number range,
    /// through the facade against the database with the rows of RatingFixture and a licence of the test's own.
    /// </summary>
    public class CarrierExtensionsServiceTests : IDisposable
    {
        readonly RatingFixture rows = new RatingFixture();
        readonly TestLicense license;
        readonly ICarrierExtensionsService service = new CarrierExtensionsServiceFacade();

        public CarrierExtensionsServiceTests()
        {
            license = new TestLicense(rows.Site, "GEN", DateTime.Today.AddYears(1));
        }

        public void Dispose()
        {
            license.Dispose();
        }

        CarrierAccountIdentifier Account(string carrier = "GEN")
        {
            return new CarrierAccountIdentifier { SiteName = rows.Site, CarrierAbbreviation = carrier, SiteAccountNumber = rows.Account };
        }

        string ProNumbers()
        {
            return (string)RatingFixture.Scalar(@"select concat(ProNumberBegin, '-', ProNumberCurrent, '-', ProNumberEnd) from rstSiteAccountGen
                inner join rstSiteAccounts on SiteAccountId = SiteAccount_Id where AccountNumber = ?", rows.Account);
        }

        [Fact]
        public void AResetMessageClearsTheProNumberRangeItNames()
        {
            var other = service.ProcessMessage(new ProcessMessageRequest { CarrierAccountIdentifier = Account(), MessageType = "ProNumber", MessageKey = "Reset=true&Begin=1&End=99" });
            Assert.True(other.Result);
            Assert.Equal("100-150-200", ProNumbers());

            var reset = service.ProcessMessage(new ProcessMessageRequest { CarrierAccountIdentifier = Account(), MessageType = "ProNumber", MessageKey = "Reset=true&Begin=100&End=200" });

            Assert.True(reset.Result);
            Assert.Equal("0-0-0", ProNumbers());
        }

        [Fact]
        public void TheGenericModuleNeedsNoSetup()
        {
            var initialized = service.InitializeAccount(new InitializeAccountRequest { CarrierAccountIdentifier = Account(), Reset = true });
            var status = service.CheckAccountStatus(new CheckAccountStatusRequest { CarrierAccountIdentifier = Account() });

            Assert.True(initialized.Result);
            Assert.True(status.ManagementResponse.Result);
            Assert.Equal(AccountInitializationStatus.FailedToInitialize, status.AccountInitializationStatus);
        }

        [Fact]
        public void TheMessagesOfAGenAccountTellTheLicenceEvenWhenItHasExpired()
        {
            license.Dispose();
            var expiration = DateTime.Today.AddDays(-1);
            using (new TestLicense(rows.Site, "GEN", expiration))
            {
                var response = service.GetMessages(new GetMessagesRequest { CarrierAccountIdentifier = Account() });

                Assert.True(response.ManagementResponse.Result);
                Assert.Equal(new[] { "ED" + new DateTimeOffset(expiration).ToUnixTimeMilliseconds(), "SNT-WeltaZo.Web.Express", "PNWeltaZo.Web.Express", "CDExpress" },
                    response.Messages.Select(x => ((GenMessageProperties)x.Item).Message));
            }
        }

        [Fact]
        public void ACarrierThatTheLicenceDoesNotNameForTheSiteGetsNoModule()
        {
            var response = service.GetMessages(new GetMessagesRequest { CarrierAccountIdentifier = Account(rows.OtherCarrier) });

            Assert.False(response.ManagementResponse.Result);
            Assert.Equal(108, response.ManagementResponse.Messages[0].Number);
            Assert.Null(response.Messages);
        }
    }
}
