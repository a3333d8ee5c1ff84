using System;
using App.PosZoneRating;
using Xunit;

namespace WeltaZo.Tests.Pos
{
    public class ZoneMatrixTests
    {
        [Theory]
        [InlineData("10001", "10016", 1)]
        [InlineData("10001", "19103", 2)]
        [InlineData("10001", "90210", 8)]
        [InlineData("90012", "98101", 5)]
        [InlineData("60601", "10001", 5)]
        public void ZoneComesFromTheOriginRowOfTheChart(string origin, string destination, int zone)
        {
            Assert.Equal(zone, ZoneMatrixLookup.GetMatrixZone(origin, destination));
        }

        [Fact]
        public void AnOriginWithoutARowIsRejected()
        {
            var error = Assert.Throws<Exception>(() => ZoneMatrixLookup.GetMatrixZone("00501", "10001"));
            Assert.Contains("00501", error.Message);
        }
    }
}
