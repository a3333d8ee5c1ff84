using App.Shipping.Support;
using Xunit;

namespace WeltaZo.Tests.Core
{
    public class CacheKeyTests
    {
        [Fact]
        public void KeysOfOneCarrierPropertyStayApartByKind()
        {
            // RegionalCarrierProperties caches the text of a property and its number under these
            // two keys; one must not be read back as the other.
            Assert.Equal("CarrierPropertyCacheKey.UPS.Hub", new CarrierPropertyCacheKey("UPS", "Hub").ToString());
            Assert.NotEqual(new CarrierPropertyCacheKey("UPS", "Hub").ToString(), new CarrierPropertyDefaultCacheKey("UPS", "Hub", 5).ToString());
            Assert.NotEqual(new SiteCarrierServiceCacheKey("Main", "GEN", "GND").ToString(), new SiteCarrierServiceCacheKey("Main", "GEN", "2DA").ToString());
        }
    }
}
