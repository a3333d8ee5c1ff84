using WeltaZo.Integration.DataObjects.Management;
using Xunit;

namespace WeltaZo.Tests.Core.Dlv
{
    /// <summary>
    /// The DLV carrier (Deliv): its account properties as its module keeps them (MariaDB, a site of the
    /// test's own), and a delivery estimate request naming its store by id or by alias.
    /// </summary>
    public class DlvTests
    {
        [Fact]
        public void ThePropertiesAreKeptAndAnAccountWithoutThemIsNamedByTheSite()
        {
            var site = new CarrierSite(8853, "DLV");
            var module = new DeliveryTimeLogging.dam();
            var account = new Account { SiteName = site.Site, CarrierAbbreviation = "DLV", AccountName = "Main", AccountNumber = "A1" };

            var defaults = Assert.IsType<DlvAccountProperties>(module.GetAccountRepository().GetProperties(account));
            Assert.Equal(site.Site, defaults.StoreAlias);

            account.AccountProperties = new AccountProperties { Item = new DlvAccountProperties { TransactionMode = DlvTransactionMode.Production, StoreID = "S-42", StoreAlias = "downtown", StoreOffersDelivery = true, LatestReadyTime = "17:00" } };
            module.GetAccountRepository().ModifyAccount(account);
            account.AccountProperties = new AccountProperties { Item = new DlvAccountProperties { TransactionMode = DlvTransactionMode.Production, StoreID = "S-43", StoreAlias = "uptown", StoreOffersDelivery = true } };
            module.GetAccountRepository().ModifyAccount(account);

            var read = Assert.IsType<DlvAccountProperties>(module.GetAccountRepository().GetProperties(new Account { SiteName = site.Site, CarrierAbbreviation = "DLV", AccountName = "Main", AccountNumber = "A1" }));
            Assert.Equal("S-43", read.StoreID);
            Assert.Equal("uptown", read.StoreAlias);
            Assert.True(read.StoreOffersDelivery);
        }

        [Fact]
        public void AnEstimateOrderNamesItsStoreByIdOrAlias()
        {
            var order = new WeltaZo.Carriers.Dlv.Proxy.DeliveryEstimateOrder { customer_zipcode = "10001", ready_by = "2024-03-01T15:00:00Z" };

            var byId = new WeltaZo.Carriers.Dlv.Proxy.DeliveryEstimateOrderWithId(order) { store_id = "S-42" };
            var byAlias = new WeltaZo.Carriers.Dlv.Proxy.DeliveryEstimateOrderWithAlias(order) { store_id_alias = "downtown" };

            Assert.Equal("10001", byId.customer_zipcode);
            Assert.Equal("2024-03-01T15:00:00Z", byAlias.ready_by);
            var writer = new WeltaZo.Carriers.Dlv.Api.JsonRequestWriter(typeof(WeltaZo.Carriers.Dlv.Proxy.DeliveryEstimateOrderWithAlias));
            writer.Write(new System.IO.MemoryStream(), byAlias);
            Assert.True(writer.Succeeded);
            Assert.Contains("\"store_id_alias\":\"downtown\"", writer.Json);
            Assert.Contains("\"customer_zipcode\":\"10001\"", writer.Json);
        }
    }
}
