using System;
using Xunit;

namespace WeltaZo.Tests.Dalsalor
{
    /// <summary>
    /// The rules the DALSALOR module rests on: the check digits of its 1Z and SurePost tracking numbers, the
    /// master tracking number of a 1Z number, and the minimum weight its rating bills a large package at.
    /// </summary>
    public class DalsalorRulesTests
    {
        /// <summary>The provider's number rules, which its shipper uses.</summary>
        class TrackingNumbers : Zd.DalsalorTrackingNumberProvider
        {
            public TrackingNumbers() : base(null, null) { }
            public static int CheckDigit(string number) => CalculateCheckDigit(number);
            public static int Mod10CheckDigit(string number) => CalculateMod10CheckDigit(number);
            public string Master(string trackingNumber) => CalculateMasterTrackingNumber(trackingNumber);
        }

        [Fact]
        public void TheOneZCheckDigitDoublesEverySecondCharacterAndCountsALetterByItsCode()
        {
            Assert.Equal(6, TrackingNumbers.CheckDigit("12345E020527168"));
            Assert.Equal(5, TrackingNumbers.CheckDigit("55"));
        }

        [Fact]
        public void TheSurePostCheckDigitTriplesTheOddPositions()
        {
            Assert.Equal(5, TrackingNumbers.Mod10CheckDigit("12"));
            Assert.Equal(8, TrackingNumbers.Mod10CheckDigit("19"));
        }

        [Fact]
        public void TheMasterTrackingNumberCodesThePackageNumberInBase26()
        {
            Assert.Equal("12345E79XDM", new TrackingNumbers().Master("1Z12345E0210000006"));
        }

        [Fact]
        public void ALargePackageIsBilledAtNinetyPounds()
        {
            var fixture = new DalsalorFixture();
            var weigher = Fz.CarrierRatingServiceFactory.Create(fixture.Site, "DALSALOR").CreateShipWeightCalculator(fixture.Site, "GND", "12345E");

            Assert.Equal(90m, weigher.CalculateShipWeight(DateTime.Today, 10m, 100, 10, 10, 5, false).ShipWeight);
            Assert.Equal(4m, weigher.CalculateShipWeight(DateTime.Today, 4m, 10, 8, 6, 5, false).ShipWeight);
        }
    }
}
