using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Xunit;

namespace WeltaZo.Tests.Core.Rsd
{
    /// <summary>
    /// The RSD carrier (Roadie): its account properties as its module keeps them (MariaDB, a site of the
    /// test's own), and its package void: a package Roadie gave a tracking number is voided only with
    /// its shipment.
    /// </summary>
    public class RsdTests
    {
        [Fact]
        public void ThePropertiesAreKept()
        {
            var site = new CarrierSite(8855, "RSD");
            var module = new aWR.aZy();
            var properties = new RsdAccountProperties { TransactionMode = AccountType.Prod, StoreNumber = "77", DefaultPickupContactName = "Dock", PickupReadyEarliest = "09:00", DeliverBetweenLatest = "18:00" };
            module.GetAccountRepository().ModifyAccount(new Account { SiteName = site.Site, CarrierAbbreviation = "RSD", AccountName = "Main", AccountNumber = "A1", AccountProperties = new AccountProperties { Item = properties } });

            var read = Assert.IsType<RsdAccountProperties>(module.GetAccountRepository().GetProperties(new Account { SiteName = site.Site, CarrierAbbreviation = "RSD", AccountName = "Main", AccountNumber = "A1" }));
            Assert.Equal(AccountType.Prod, read.TransactionMode);
            Assert.Equal("77", read.StoreNumber);
            Assert.Equal("09:00", read.PickupReadyEarliest);
            Assert.Equal("18:00", read.DeliverBetweenLatest);
        }

        [Fact]
        public void APackageWithARoadieTrackingNumberIsNotVoidedAlone()
        {
            var shipment = new WeltaZo.Core.Shipment(new Shipment
            {
                ShipmentIdentifier = new ShipmentIdentifier { SiteName = "S", OrderNumber = "O1", ShipmentNumber = "1" },
                Packages = new[] { new Package { PackageIdentifier = new PackageIdentifier { PackageNumber = 1 }, ShipResult = new PackageShipResult { TrackingNumber = "RD-1" } } },
            }, 1);

            Assert.Throws<WeltaZoException>(() => new aWR.aZy().GetPackageProcessor().Process(shipment, 1));
        }
    }
}
