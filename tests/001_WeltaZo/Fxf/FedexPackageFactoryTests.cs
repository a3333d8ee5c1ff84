using App.Shipping.Support;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Fxf
{
    /// <summary>
    /// The carrier factory creates the fedex package's FDX, FXF and FSD carriers with their own account data.
    /// </summary>
    public class FedexPackageFactoryTests
    {
        public FedexPackageFactoryTests()
        {
            ClientConfiguration.Restore();
        }

        [Fact]
        public void TheCarriersModulesKeepTheirOwnAccountData()
        {
            Assert.IsType<crw.ctc.AccountRepository>(CarrierServiceFactory.CreateCarrier("S", "FDX").GetAccountRepository());
            Assert.IsType<clh.AccountMetadataCgi>(CarrierServiceFactory.CreateCarrier("S", "FXF").GetAccountRepository());
            Assert.IsType<WeltaZo.Carriers.Fsd.FsdAccount>(CarrierServiceFactory.CreateCarrier("S", "fsd").GetAccountRepository());
        }
    }
}
