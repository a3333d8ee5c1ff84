using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using Xunit;

namespace WeltaZo.Tests.Plugins
{
    public class ShipmentRecordCopyTests
    {
        [Fact]
        public void ASavedShipmentRecordComesBackWithItsTypedRows()
        {
            var dsBase = new dsBaseClass { OrderNumber = "SO-7" };
            var table = dsBase.SpecialServicesDataSet.SpecialServicesTable;
            var row = table.NewSpecialServicesTableRow();
            row.SpecialServiceName = "COD";
            row.CurrentPackage = 2;
            row.Amount = 12.5m;
            table.AddSpecialServicesTableRow(row);

            var copy = ByteArrayConverter.ConvertByteArrayToObj<dsBaseClass>(ByteArrayConverter.ConvertObjToByteArray(dsBase));

            var found = copy.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage("COD", 2);
            Assert.Equal(12.5m, found.Amount);
            Assert.True(found.IsValue1Null());
            Assert.Equal(dsBase.TransactionId, copy.TransactionId);
        }
    }
}
