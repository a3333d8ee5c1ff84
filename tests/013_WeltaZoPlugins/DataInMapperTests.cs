using System.Linq;
using WeltaZo.Plugins;
using WeltaZo.Plugins.DataIn;
using WeltaZo.Plugins.dsBaseClass;
using Xunit;

namespace WeltaZo.Tests.Plugins
{
    public class DataInMapperTests
    {
        [Fact]
        public void LookupValuesFillTheShipmentAndEmptyOnesKeepIt()
        {
            var dsBase = new dsBaseClass { OrderNumber = "SO-1", ShipToCity = "Tulsa", TotalPackages = 1 };
            var dataIn = DataInMapper.Create(dsBase);
            dataIn.ShipToCity = "";
            dataIn.ShipToCompany = "Acme";
            dataIn.TotalPackages = 3;
            dataIn.BillingType = "third party";
            dataIn.WarningNoteMessage = "Fragile";

            DataInMapper.Map(dataIn, dsBase);

            Assert.Equal("SO-1", dsBase.OrderNumber);
            Assert.Equal("Tulsa", dsBase.ShipToCity);
            Assert.Equal("Acme", dsBase.ShipToCompany);
            Assert.Equal(3, dsBase.TotalPackages);
            Assert.Equal(BillingTypeOptions.ThirdParty, dsBase.BillingType);
            var note = dsBase.ShippingNotes.Single();
            Assert.Equal(ShippingNoteType.Warning, note.ShippingNoteType);
            Assert.Equal("Order", note.Title);
        }

        [Theory]
        [InlineData("Recipient", BillingTypeOptions.Receiver)]
        [InlineData("collect", BillingTypeOptions.Consignee)]
        [InlineData("prepaid", BillingTypeOptions.Sender)]
        [InlineData("X", BillingTypeOptions.Collect)]
        public void TheBillingTypeIsTakenFromItsFirstLetter(string lookup, BillingTypeOptions expected)
        {
            var dsBase = new dsBaseClass { BillingType = BillingTypeOptions.Collect };
            var dataIn = new LookupDataIn { BillingType = lookup };

            DataInMapper.Map(dataIn, dsBase);

            Assert.Equal(expected, dsBase.BillingType);
        }
    }
}
