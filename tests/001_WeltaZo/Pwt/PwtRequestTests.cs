using System;
using bfo;
using Xunit;

namespace WeltaZo.Tests.Pwt
{
    /// <summary>
    /// The PWT rate and transaction requests built from a package: the mail class, the ZIP codes and the weights and
    /// size of the piece that the Web Tools requests carry.
    /// </summary>
    public class PwtRequestTests
    {
        [Theory]
        [InlineData("FC", "GROUND ADVANTAGE")]
        [InlineData("PM", "PRIORITY")]
        [InlineData("BPM", "BPM")]
        [InlineData("XX", "GROUND ADVANTAGE")]
        public void TheServiceTypeGivesTheMailClass(string serviceType, string mailClass)
        {
            var request = new PwtRateRequest(serviceType, "501", "12345-6789", PwtSignatureOption.None, "ref", string.Empty, new DateTime(2024, 3, 5));

            Assert.Equal(mailClass, request.MailPieceDescription);
            Assert.Equal("00501", request.OriginZip);
            Assert.Equal("12345", request.DestinationZip);
        }

        [Fact]
        public void ThePieceGivesPoundsOuncesAndSize()
        {
            var light = new PwtPackageDetails("FC", 10, 8, 4, 0.5m, null);
            var heavy = new PwtPackageDetails("PM", 14, 10, 6, 2.5m, 100m);

            Assert.Equal("0", light.WholePounds);
            Assert.Equal("8.0", light.RemainingOunces);
            Assert.Equal("REGULAR", light.PackageSize);
            Assert.Null(light.MonetaryValue);
            Assert.Equal("2", heavy.WholePounds);
            Assert.Equal("8.0", heavy.RemainingOunces);
            Assert.Equal("LARGE", heavy.PackageSize);
            Assert.Equal("32.0", heavy.Girth);
            Assert.Equal("100.00", heavy.MonetaryValue);
        }
    }
}
