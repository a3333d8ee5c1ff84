using WeltaZo.Integration.DataObjects.Management;
using Xunit;

namespace WeltaZo.Tests.Core.Other
{
    /// <summary>
    /// The account properties of the other package's carriers as their modules keep them: what the
    /// management console saves for an account is what the carrier reads back (MariaDB, a site of the
    /// test's own for each carrier).
    /// </summary>
    public class AccountRepositoryTests
    {
        static T SaveAndRead<T>(int carrierId, string carrier, ShippingServices.CarrierModule module, T properties) where T : class
        {
            var site = new CarrierSite(carrierId, carrier);
            var account = new Account { SiteName = site.Site, CarrierAbbreviation = carrier, AccountName = "Main", AccountNumber = "A1", AccountProperties = new AccountProperties { Item = properties } };
            module.GetAccountRepository().ModifyAccount(account);
            return Assert.IsType<T>(module.GetAccountRepository().GetProperties(new Account { SiteName = site.Site, CarrierAbbreviation = carrier, AccountName = "Main", AccountNumber = "A1" }));
        }

        [Fact]
        public void DelPropertiesAreKept()
        {
            var read = SaveAndRead(8803, "DEL", new dpo.DeliveryCarrierModule(), new DelAccountProperties { TransactionMode = AccountType.Prod, PickupContactName = "Dock 4", LabelRef1Text = "PO" });
            Assert.Equal(AccountType.Prod, read.TransactionMode);
            Assert.Equal("Dock 4", read.PickupContactName);
            Assert.Equal("PO", read.LabelRef1Text);
        }

        [Fact]
        public void RrdPropertiesAreKept()
        {
            var read = SaveAndRead(8804, "RRD", new bbW.RrdCarrierModule(), new RrdAccountProperties { ShipperId = "42", TrackingNumberBegin = "1", TrackingNumberEnd = "9999" });
            Assert.Equal("42", read.ShipperId);
            Assert.Equal("9999", read.TrackingNumberEnd);
        }

        [Fact]
        public void CalPropertiesAreKept()
        {
            var read = SaveAndRead(8805, "CAL", new drE.dsP(), new CalAccountProperties { AccountMode = CalAccountMode.External, OwsAccountNumber = "37", FtpUploadPrefix = "in/" });
            Assert.Equal(CalAccountMode.External, read.AccountMode);
            Assert.Equal("37", read.OwsAccountNumber);
            Assert.Equal("in/", read.FtpUploadPrefix);
        }

        [Fact]
        public void GsoPropertiesAreKept()
        {
            var read = SaveAndRead(8806, "GSO", new GsoAccounts.cas(), new GsoAccountProperties { GsoUserName = "ship", BillingAccountNumber = "123", AddnShipperReference = "Dept" });
            Assert.Equal("ship", read.GsoUserName);
            Assert.Equal("123", read.BillingAccountNumber);
            Assert.Equal("Dept", read.AddnShipperReference);
        }

        [Fact]
        public void LsoPropertiesAreKept()
        {
            var read = SaveAndRead(8807, "LSO", new bRZ.bTe(), new LsoAccountProperties { CustomerNumber = "77", LsoMode = LsoMode.Shipment, NoonServiceEnabled = true, TrackingNumberBegin = "000000", TrackingNumberCurrent = "000001", TrackingNumberEnd = "999999" });
            Assert.Equal("77", read.CustomerNumber);
            Assert.Equal(LsoMode.Shipment, read.LsoMode);
            Assert.True(read.NoonServiceEnabled);
        }
    }
}
