using App.Shipping.Support;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Core
{
    /// <summary>
    /// The carrier factory creates the other package's GGI, FIM, DLV, XPO and RSD carriers with
    /// their own account data.
    /// </summary>
    public class OtherCarrierFactoryTests
    {
        public OtherCarrierFactoryTests()
        {
            ClientConfiguration.Restore();
        }

        [Fact]
        public void TheCarriersModulesKeepTheirOwnAccountData()
        {
            Assert.IsType<caM.GgiAccountRepository>(CarrierServiceFactory.CreateCarrier("S", "GGI").GetAccountRepository());
            Assert.IsType<FimClients.FimManagementAccess>(CarrierServiceFactory.CreateCarrier("S", "fim").GetAccountRepository());
            Assert.IsType<DeliveryTimeLogging.DlvAccountRepository>(CarrierServiceFactory.CreateCarrier("S", "DLV").GetAccountRepository());
            Assert.IsType<UW.XpoAccountHandler>(CarrierServiceFactory.CreateCarrier("S", "XPO").GetAccountRepository());
            Assert.IsType<WeltaZo.TmsPelreto.Roadie.RoadieAccountPropertyCredentialConverter>(CarrierServiceFactory.CreateCarrier("S", "RSD").GetAccountRepository());
        }
    }
}
