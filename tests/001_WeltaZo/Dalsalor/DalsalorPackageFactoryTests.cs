using App.Shipping.Support;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Dalsalor
{
    /// <summary>
    /// The carrier factory creates the dalsalor package's carriers (DALSALOR, SDD, UHS) with their own
    /// account data.
    /// </summary>
    public class DalsalorPackageFactoryTests
    {
        public DalsalorPackageFactoryTests()
        {
            ClientConfiguration.Restore();
        }

        [Fact]
        public void TheCarriersModulesKeepTheirOwnAccountData()
        {
            Assert.IsType<SddCarrier.SddAccountManager>(CarrierServiceFactory.CreateCarrier("S", "sdd").GetAccountRepository());
            Assert.IsType<DalsalorConnector.UhsAccountProviderWrapper>(CarrierServiceFactory.CreateCarrier("S", "UHS").GetAccountRepository());
            Assert.IsType<Zd.DalsalorAccountManager>(CarrierServiceFactory.CreateCarrier("S", "DALSALOR").GetAccountRepository());
        }
    }
}
