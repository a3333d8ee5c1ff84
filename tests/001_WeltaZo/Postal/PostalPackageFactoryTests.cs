using System.Collections.Generic;
using App.Shipping.Support;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Postal
{
    /// <summary>
    /// Both carrier factories create the postal package's carriers (POS, STP, END, PWT, UMI, PBI, SDS) with
    /// their own modules.
    /// </summary>
    public class PostalPackageFactoryTests
    {
        public PostalPackageFactoryTests()
        {
            ClientConfiguration.Restore();
        }

        [Fact]
        public void EachPostalCarrierHasItsOwnModules()
        {
            Assert.IsType<byk.PosAccountPropertiesManager>(CarrierServiceFactory.CreateCarrier("S", "POS").GetAccountRepository());
            Assert.IsType<aLe.StpAccountManager>(CarrierServiceFactory.CreateCarrier("S", "STP").GetAccountRepository());
            Assert.IsType<cUD.cUK>(CarrierServiceFactory.CreateCarrier("S", "END").GetAccountRepository());
            Assert.IsType<bfo.ManifestAccountPropertiesProvider>(CarrierServiceFactory.CreateCarrier("S", "PWT").GetAccountRepository());
            Assert.IsType<bqc.UmiAccountManager>(CarrierServiceFactory.CreateCarrier("S", "UMI").GetAccountRepository());
            Assert.IsType<WeltaZo.Carriers.Pbi.PbiAccountHandler>(CarrierServiceFactory.CreateCarrier("S", "PBI").GetAccountRepository());
            Assert.IsType<bwj.ShiptCarrierProvider>(CarrierServiceFactory.CreateCarrier("S", "SDS").GetAccountRepository());

            var special = new SpecialServiceInfo("Insurance", null, null, null, null);
            Assert.IsType<StpLabelMapping.StpServiceRate>(Fz.CarrierRatingServiceFactory.Create("S", "STP").CreateSpecialServiceRatingService(new ServiceInfo(), special, new PackageRate(), new List<SpecialServiceInfo>()));
            Assert.IsType<WeltaZo.Carriers.End.EndiciaServiceSelection>(Fz.CarrierRatingServiceFactory.Create("S", "END").CreateSpecialServiceRatingService(new ServiceInfo(), special, new PackageRate(), new List<SpecialServiceInfo>()));
            Assert.IsType<bqc.UmiSpecialServiceCalculator>(Fz.CarrierRatingServiceFactory.Create("S", "UMI").CreateFlatChargeSurchargeService(new ServiceInfo(), new PackageInfo(), new AddressInfo(), new AddressInfo(), new List<SpecialServiceInfo>(), WeltaZo.Core.Rating.Rates.PackageSurchargeScope.Any));
        }
    }
}
