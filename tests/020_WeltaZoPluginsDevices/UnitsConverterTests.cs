using WeltaZo.Plugins.Devices;
using Xunit;

namespace WeltaZo.Tests.PluginsDevices
{
    public class UnitsConverterTests
    {
        [Fact]
        public void LengthsRoundUpToWholeInches()
        {
            Assert.Equal(16, UnitsConverter.ConvertToInches("cm", 40m));
            Assert.Equal(4, UnitsConverter.ConvertToInches("MM", "100"));
            Assert.Equal(40, UnitsConverter.ConvertToInches("M", 1m));
            Assert.Equal(13, UnitsConverter.ConvertToInches("IN", 12.2m));
        }

        [Fact]
        public void WeightsBecomePounds()
        {
            Assert.Equal(4.4092m, UnitsConverter.ConvertToPounds("KGS", 2m));
            Assert.Equal(0.5m, UnitsConverter.ConvertToPounds("oz", "8"));
            Assert.Equal(2.20462m, UnitsConverter.ConvertToPounds("G", 1000m));
            Assert.Equal(7m, UnitsConverter.ConvertToPounds("LB", 7m));
        }
    }
}
