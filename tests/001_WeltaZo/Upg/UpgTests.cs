using System;
using System.Linq;
using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Tests.Core;
using WeltaZo.Tests.Database;
using Xunit;
using Ship = WeltaZo.Carriers.Upg.FreightShip;

namespace WeltaZo.Tests.Upg
{
    /// <summary>
    /// The UPG carrier (DALSALOR ground freight): the ship request built from a shipment, the ship
    /// results read back, its rules and its modules as the factories create them.
    /// </summary>
    public class UpgTests
    {
        public UpgTests()
        {
            // The core caches in HttpRuntime.Cache, whose first use hands the configuration over to the web's.
            System.Web.HttpRuntime.Cache.Get("UPG");
            ClientConfiguration.Restore();
        }

        static SpecialService Service(string name, string option, string value2 = null)
        {
            return new SpecialService
            {
                SpecialServiceName = name,
                SpecialServiceOptions = new[] { new SpecialServiceOption { Name = name, Value = option, SpecialServiceParameters = new[] { new SpecialServiceParameter { Name = "Value2", Value = value2 } } } }
            };
        }

        static WeltaZo.Core.Shipment Freight(params FreightItem[] items)
        {
            return new WeltaZo.Core.Shipment(new Shipment
            {
                ShipmentIdentifier = new ShipmentIdentifier { SiteName = "S", OrderNumber = "O1", ShipmentNumber = "1" },
                FreightDetail = new ShipmentFreightDetail { TotalHandlingUnits = 2, TotalHandlingUnitsUOM = "Skids", AdditionalWeight = 15, HazmatContact = "Ann", HazmatPhone = "5550100", FreightItems = items }
            }, 1);
        }

        static Ship.FreightShipRequest NewRequest()
        {
            return new Ship.FreightShipRequest { Shipment = new Ship.ShipmentType { ShipmentServiceOptions = new Ship.ShipmentServiceOptionsType() } };
        }

        [Fact]
        public void TheFreightItemsGiveTheCommoditiesHandlingUnitsAndTotalWeight()
        {
            var request = NewRequest();
            new WeltaZo.Carriers.Upg.FreightShipCommodityBuilder(Freight(
                new FreightItem { Weight = 120, NmfcItem = "NMFC 1234-05", FreightClass = "70", SubUnits = 0, SubUnitsUOM = "Cartons" },
                new FreightItem { Weight = 80, NmfcItem = "5678", FreightClass = "85", SubUnits = 4, SubUnitsUOM = "drum", HazmatFlag = true })).Customize(request);

            Assert.Equal("215", request.Shipment.ShipmentTotalWeight.Value);
            Assert.Equal(new[] { "2", "SKD" }, new[] { request.Shipment.HandlingUnitOne.Quantity, request.Shipment.HandlingUnitOne.Type.Code });
            Assert.Equal(new[] { "123405:1:CTN:", "5678:4:DRM:Y" }, request.Shipment.Commodity.Select(x => x.NMFCCommodityCode + ":" + x.NumberOfPieces + ":" + x.PackagingType.Code + ":" + x.DangerousGoodsIndicator));
            Assert.Equal("Ann", request.Shipment.ShipmentServiceOptions.DangerousGoods.Name);
            Assert.Throws<aDE.UpgRuleException>(() => new WeltaZo.Carriers.Upg.FreightShipCommodityBuilder(Freight()).Customize(NewRequest()));
        }

        [Fact]
        public void AThirdPartyBillingOptionBillsTheThirdPartyAddressWithItsShipperNumber()
        {
            var shipment = Freight(new FreightItem { Weight = 1 });
            shipment.ShipmentInfo.SpecialServices = new[] { Service("Billing Options", "t", "TP77"), Service("Collect On Delivery", "", null) };
            shipment.ShipmentInfo.SpecialServices[1].SpecialServiceOptions[0].SpecialServiceParameters = new[] { new SpecialServiceParameter { Name = "Amount", Value = "12.5" } };
            shipment.ShipmentInfo.ReferenceAddresses = new[] { new Address { AddressType = AddressType.ThirdParty, CompanyName = "Payer Co", AddressLine1 = "9 Elm", City = "Austin", State = "TX", PostalCode = "78701", CountryName = "United States" } };
            var request = NewRequest();
            var accessorials = new ShipmentReferenceLookup(shipment.ShipmentInfo);

            new WeltaZo.Carriers.Upg.FreightShipPaymentBuilder(shipment, accessorials, new UpgAccountProperties { ShipperNumber = "OWN1" }).Customize(request);
            new WeltaZo.Carriers.Upg.FreightShipServiceOptionsBuilder(shipment, accessorials, new UpgAccountProperties()).Customize(request);

            Assert.Equal("30", request.Shipment.PaymentInformation.ShipmentBillingOption.Code);
            Assert.Equal(new[] { "TP77", "Payer Co", "US" }, new[] { request.Shipment.PaymentInformation.Payer.ShipperNumber, request.Shipment.PaymentInformation.Payer.Name, request.Shipment.PaymentInformation.Payer.Address.CountryCode });
            Assert.Equal(new[] { "02", "R", "12.50" }, new[] { request.Shipment.ShipmentServiceOptions.COD.CODBillingOption.Code, request.Shipment.ShipmentServiceOptions.COD.CODPaymentMethod.Code, request.Shipment.ShipmentServiceOptions.COD.CODValue.MonetaryValue });
        }

        [Fact]
        public void TheShipResultsGiveThePackageChargeTheShipmentsAccessorialsAndTheRestAsAdditionalFees()
        {
            var shipment = new Shipment { SpecialServices = new[] { Service("Fuel Surcharge", ""), Service("Liftgate Service Pickup", "") } };
            var results = new Ship.ShipmentResultsType
            {
                ShipmentNumber = "PRO123",
                BOLID = "B9",
                TotalShipmentCharge = new Ship.TotalShipmentChargeType { MonetaryValue = "400" },
                Rate = new[]
                {
                    new Ship.RateType { Type = new Ship.ShipCodeDescriptionType { Code = "AFTR_DSCNT" }, Factor = new Ship.FactorType { Value = "300" } },
                    new Ship.RateType { Type = new Ship.ShipCodeDescriptionType { Code = "2" }, Factor = new Ship.FactorType { Value = "40" } },
                    new Ship.RateType { Type = new Ship.ShipCodeDescriptionType { Code = "LIFTGATE" }, Factor = new Ship.FactorType { Value = "25" } },
                    new Ship.RateType { Type = new Ship.ShipCodeDescriptionType { Code = "COD" }, Factor = new Ship.FactorType { Value = "9" } }
                },
                Documents = new Ship.DocumentType { Image = new[] { Image("30", "TEFCRUw="), Image("21", "Qk9M") } }
            };

            var read = new aDE.aFd(results, new ShipmentReferenceLookup(shipment));

            Assert.Equal(300m, read.aFl);
            Assert.Equal(new[] { "Fuel Surcharge:40", "Liftgate Service Pickup:25", "Additional Fees and Charges:35" }, read.aFo.Select(x => x.SpecialServiceName + ":" + x.NegCharge.ToString("0")));
            Assert.Equal(new[] { "PRO123", "B9", "LABEL", "BOL" }, new[] { read.VZ, read.aFu, System.Text.Encoding.ASCII.GetString(read.aFx), System.Text.Encoding.ASCII.GetString(read.aFA) });
        }

        static Ship.ImageFormsType Image(string type, string image)
        {
            return new Ship.ImageFormsType { Type = new Ship.ImageCodeDescriptionType { Code = type }, GraphicImage = image };
        }

        [Fact]
        public void TheRulesRequireFreightItemsWithFourToEightDigitNmfcNumbers()
        {
            var shipment = new Shipment
            {
                SpecialServices = new[] { Service("Fuel Surcharge", "") },
                FreightDetail = new ShipmentFreightDetail { FreightItems = new[] { new FreightItem { NmfcItem = "12-3" } } }
            };
            var rules = new UpgServiceFactory().cT(new qg.qZ(qg.qX.qD, shipment, null)).ToList();

            Assert.Equal(new[] { true, false }, rules.Select(x => x.qN(new qg.qZ(qg.qX.qD, shipment, null))));
            shipment.FreightDetail.FreightItems[0].NmfcItem = "1234 5";
            Assert.True(rules.All(x => x.qN(new qg.qZ(qg.qX.qD, shipment, null))));
            shipment.FreightDetail.FreightItems = new FreightItem[0];
            Assert.False(rules[0].qN(new qg.qZ(qg.qX.qD, shipment, null)));
        }

        [Fact]
        public void TheUpgModuleKeepsItsAccountsProperties()
        {
            var site = new CarrierSite(8809, "UPG");
            var repository = CarrierServiceFactory.CreateCarrier(site.Site, "UPG").GetAccountRepository();
            repository.ModifyAccount(new Account { SiteName = site.Site, CarrierAbbreviation = "UPG", AccountName = "Main", AccountNumber = "A1", AccountProperties = new AccountProperties { Item = new UpgAccountProperties { ShipperNumber = "W12", TransactionMode = AccountType.Prod, BOLFormat = UpgBOLFormat.SeparatePages } } });
            var read = Assert.IsType<UpgAccountProperties>(repository.GetProperties(new Account { SiteName = site.Site, CarrierAbbreviation = "UPG", AccountNumber = "A1" }));
            Assert.Equal(new object[] { "W12", AccountType.Prod, UpgBOLFormat.SeparatePages }, new object[] { read.ShipperNumber, read.TransactionMode, read.BOLFormat });
        }
    }
}
