using WeltaZo.Integration.DataObjects.Management;
using Xunit;

namespace WeltaZo.Tests.Core.Xpo
{
    /// <summary>
    /// The XPO carrier: its account properties as its module keeps them (MariaDB, a site of the test's
    /// own), and a bill of lading answer read into its proxy (the booking's ids, or the service's error).
    /// </summary>
    public class XpoTests
    {
        [Fact]
        public void ThePropertiesAreKept()
        {
            var site = new CarrierSite(8854, "XPO");
            var module = new UW.Ww();
            var properties = new XpoAccountProperties { ShipperNumber = "SH-9", TransactionMode = AccountType.Prod, LabelFormat = XpoLabelFormat.Zpl, ShipperReferenceField = "rstOrders.OrderNumber" };
            module.GetAccountRepository().ModifyAccount(new Account { SiteName = site.Site, CarrierAbbreviation = "XPO", AccountName = "Main", AccountNumber = "A1", AccountProperties = new AccountProperties { Item = properties } });

            var read = Assert.IsType<XpoAccountProperties>(module.GetAccountRepository().GetProperties(new Account { SiteName = site.Site, CarrierAbbreviation = "XPO", AccountName = "Main", AccountNumber = "A1" }));
            Assert.Equal("SH-9", read.ShipperNumber);
            Assert.Equal(AccountType.Prod, read.TransactionMode);
            Assert.Equal(XpoLabelFormat.Zpl, read.LabelFormat);
        }

        [Fact]
        public void ABillOfLadingAnswerGivesTheBookingOrTheError()
        {
            var booked = new WM.JsonObject("{\"code\":\"201\",\"data\":{\"bolInfo\":{\"bolInstId\":\"B-1\",\"proNbr\":\"123456789\"}}}").GetAs<WeltaZo.Carriers.Xpo.Proxy.Create.CreateBillOfLadingResponse>();
            Assert.Null(booked.error);
            Assert.Equal("B-1", booked.data.bolInfo.bolInstId);
            Assert.Equal("123456789", booked.data.bolInfo.proNbr);

            var refused = new WM.JsonObject("{\"code\":\"400\",\"error\":{\"errorCode\":\"E1\",\"message\":\"Consignee zip invalid\"}}").GetAs<WeltaZo.Carriers.Xpo.Proxy.Create.CreateBillOfLadingResponse>();
            Assert.Equal("Consignee zip invalid", refused.error.message);
            Assert.False(new WM.JsonObject("not json").TryParse<WeltaZo.Carriers.Xpo.Proxy.Create.CreateBillOfLadingResponse>());
        }
    }
}
