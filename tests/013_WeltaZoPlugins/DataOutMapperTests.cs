using WeltaZo.Plugins.DataOut;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Plugins
{
    public class DataOutMapperTests
    {
        [Fact]
        public void TheShipmentRecordTakesItsShippedPackagesAndTheShipToCountryCode()
        {
            ClientConfiguration.Restore();
            var dsBase = new dsBaseClass { OrderNumber = "SO-9", TotalPackages = 2, ShipToCountry = "Canada", TrackingNumber = "T-CURRENT" };
            AddHistoryRow(dsBase, "1", "VOID", "T-VOIDED", 99m);
            AddHistoryRow(dsBase, "1", "SHIP", "T-FIRST", 80m);
            AddHistoryRow(dsBase, "2", "HOLD", "T-LAST", 80m);
            var package = dsBase.PackageDataSet.PackageTable.NewPackageTableRow();
            package.Status = "SHIP";
            package.CarrierName = "Generic";
            package.Zone_ID = 5;
            dsBase.PackageDataSet.PackageTable.AddPackageTableRow(package);

            var shipment = DataOutMapper.MapShipment(dsBase);

            Assert.Equal("CA", shipment.ShipToCountryIso2);
            Assert.Equal("T-FIRST", shipment.FirstTrackingNumber);
            Assert.Equal("T-LAST", shipment.LastTrackingNumber);
            Assert.Equal(new[] { "T-FIRST", "T-LAST" }, shipment.TrackingNumbers);
            Assert.Equal(80m, shipment.ShipmentTotalAmountPub);
            Assert.Equal(80m, shipment.FreightOutAmountPub);
            Assert.Equal("Generic", shipment.CarrierName);
            Assert.Equal(5, shipment.Zone);
            Assert.Equal("US", DataOutMapper.MapPackage(new dsBaseClass { ShipToCountry = "Narnia" }).ShipToCountryIso2);
        }

        private static void AddHistoryRow(dsBaseClass dsBase, string packageNumber, string status, string trackingNumber, decimal grandTotal)
        {
            var table = dsBase.ShipmentDataSet.ShipmentTable;
            var row = table.NewShipmentTableRow();
            row.PackageNumber = packageNumber;
            row.Status = status;
            row.TrackingNumber = trackingNumber;
            row.GrandTotalPubRate = grandTotal;
            table.AddShipmentTableRow(row);
        }
    }
}
