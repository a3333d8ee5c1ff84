using WeltaZo.Carriers.Mireto.Zipline;
using WeltaZo.Integration.DataObjects.Management;
using Xunit;

namespace WeltaZo.Tests.Core.Mireto
{
    /// <summary>
    /// The MIRETO carrier's Zipline order as its client builds it from a shipment and the site it ships from
    /// (MariaDB, a site of the test's own); the order is caught before it goes out.
    /// </summary>
    public class MiretoTests
    {
        [Fact]
        public void TheOrderTakesTheCustomerTheSiteAsStoreThePackageAndTheOptionsChosen()
        {
            var site = new CarrierSite(8810, "MIRETO");
            var shipment = site.NewShipment("MIRETO", "ZL", CarrierSite.Option("Direct Signature Required"), CarrierSite.Option("Picture of Delivery Required"),
                CarrierSite.Option("Product Detail", value1: "SKU-9", value2: "19.99", value3: "Lamp"), CarrierSite.Option("Delivery Instructions", value2: "Back door"));
            var client = new Client();

            Assert.Equal("Z-77", client.CreateOrder(shipment, shipment.ShipmentInfo.Packages[0], null, "O1-1").Payload.Id);

            var order = client.Sent;
            Assert.Equal("O1", order.OrderNumber);
            Assert.Equal("Lee Ann Park", order.Customer.ContactName);
            Assert.Equal("3125550100", order.Customer.PhoneNumber);
            Assert.Equal("60601-1234", order.Customer.Address.Zipcode);
            Assert.Equal("Back door", order.Customer.Comments);
            Assert.Equal(site.Site, order.Store.Code);
            Assert.Equal("1 Main Street", order.Store.Address.Line1);
            Assert.Equal("Columbus", order.Store.Address.City);
            Assert.Equal(10, order.Package.Height);
            Assert.Equal(6, order.Package.Depth);
            Assert.Equal(4.2, order.Package.Weight, 6);
            Assert.Equal("SKU-9", order.Package.SKU);
            Assert.Equal("Lamp", order.Package.Name);
            Assert.Equal(19.99, order.Package.Price, 6);
            Assert.True(order.IsCustomerPresenceRequired);
            Assert.True(order.PodRequirements.Signature);
            Assert.True(order.PodRequirements.Picture);
        }

        class Client : ApiClient
        {
            public OrderRequest Sent;

            public Client() : base(new Credentials(MiretoTransactionMode.Demo)) { }

            protected override OrderResponse CreateOrder(OrderRequest request, string transId)
            {
                Sent = request;
                return new OrderResponse { Payload = new Payload { Id = "Z-77" } };
            }
        }
    }
}
