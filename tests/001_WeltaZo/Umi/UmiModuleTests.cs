using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WeltaZo.Carriers.Umi.Label;
using WeltaZo.Integration.DataObjects.Shipping;
using Xunit;

namespace WeltaZo.Tests.Umi
{
    /// <summary>
    /// The UMI carrier module: the non-standard dimension surcharges of its services and the label of a
    /// military or territory destination (the domestic label followed by its CN22 declaration).
    /// </summary>
    public class UmiModuleTests
    {
        [Fact]
        public void OnlyNonStandardServicesTakeTheCubeOrLengthSurcharge()
        {
            Assert.Equal("Non-Standard Cube Charge", bqc.UmiService.GetNonStandardSurcharge("UPSMIPS", new Package { Length = 25, Width = 12, Height = 12 }, System.DateTime.Today));
            Assert.Equal("Non-Standard Length Charge", bqc.UmiService.GetNonStandardSurcharge("UPSMIPS", new Package { Length = 25, Width = 10, Height = 10 }, System.DateTime.Today));
            Assert.Equal("Non-Standard Extra Length Charge", bqc.UmiService.GetNonStandardSurcharge("upsmi2", new Package { Length = 31, Width = 5, Height = 5 }, System.DateTime.Today));
            Assert.Equal(string.Empty, bqc.UmiService.GetNonStandardSurcharge("UMII", new Package { Length = 40, Width = 40, Height = 40 }, System.DateTime.Today));
        }

        [Fact]
        public void AMilitaryDestinationsLabelIsTheDomesticLabelAndItsCn22()
        {
            var label = new UmiForeignZpl
            {
                TrackingNumber = "4200960192612927005123456789012345",
                ShipWeight = "2.5000",
                ToContact = "A Soldier",
                ToCity = "APO",
                ToStateRegion = "AE",
                ToPostalCode = "09001",
                CN22ShipFromAddressLines = new AddressLines("Shipper", "", "1 Main St", "", "", "Dallas", "TX", "75001", "United States"),
                CN22ShipToAddressLines = new AddressLines("", "A Soldier", "Unit 1", "", "", "APO", "AE", "09001", "United States"),
                CN22Export = new Export { ReasonForExport = "Gift", DescriptionOfGoods = "Books" },
                CN22Commodities = new List<Commodity> { new Commodity { CommodityDesc = "Books", CommodityQuantity = 2, CommodityValue = 20, CommodityWeight = 2.5m, CommodityUOM = "LB" } }
            };

            string zpl = label.ToZpl();

            Assert.Equal(2, Regex.Matches(zpl, @"\^XA").Count);
            Assert.Contains("A SOLDIER", zpl);
            Assert.Contains("CN 22", zpl);
        }
    }
}
