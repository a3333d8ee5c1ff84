using System;
using System.Data.OleDb;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Tests.Database;
using Xunit;
using Ship = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using OpenShip = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace WeltaZo.Tests.Fdx
{
    /// <summary>
    /// The FedEx (FDX) carrier's rules: the ship request its V21 web-service chain builds from a
    /// shipment, the results its shippers read from the carrier's reply, and its rate mapping (MariaDB,
    /// started by database/start.sh; a site of the test's own with FDX services and an FDX account).
    /// </summary>
    public class FdxTests
    {
        readonly string key = Guid.NewGuid().ToString("N").Substring(0, 10);

        string Site { get { return "F-" + key; } }

        public FdxTests()
        {
            System.Web.HttpRuntime.Cache.Get(key);
            ClientConfiguration.Restore();
            Execute(@"set @u = ?;
                insert into rstCarriers (CarrierID, CarrierName, CarrierAbbreviation) select 8001, 'FedEx', 'FDX' from dual where not exists (select 1 from rstCarriers where CarrierAbbreviation = 'FDX');
                set @fdx = (select min(CarrierID) from rstCarriers where CarrierAbbreviation = 'FDX');
                set @us = (select CountryId from rstCountries where IsoAlpha2 = 'US');
                insert into rstCarrierServices (Carrier_ID, ServiceCode, ServiceName, ServiceIndicator, ServiceLevel, ServiceType, EffectiveDate)
                    select @fdx, 'FDX1OB', 'Priority Overnight One Rate Box', 'D', 1, 'Package', '2000-01-01' from dual where not exists (select 1 from rstCarrierServices where ServiceCode = 'FDX1OB');
                set @cs = (select min(CarrierServiceID) from rstCarrierServices where ServiceCode = 'FDX1OB');
                insert into rstCompanyCarriers (Company_Id, Carrier_Id, Active) values (1, @fdx, 1);
                insert into rstCompanyServices (CompanyServiceCode, Active, Company_Id, Description, CompanyCarrier_ID, CarrierService_ID) values ('FDX1OB', 1, 1, 'Priority Overnight', last_insert_id(), @cs);
                set @cps = last_insert_id();
                insert into rstSites (SiteName, SiteAddress1, SiteCity, SiteState, SiteZip, SiteCountry_Id, Timezone, Active) values (concat('F-', @u), '1 Main Street', 'Memphis', 'TN', '38118', @us, 'America/Chicago', 1);
                set @site = last_insert_id();
                insert into rstSiteCarriers (Site_Id, Carrier_Id, Active) values (@site, @fdx, 1);
                set @sc = last_insert_id();
                insert into rstSiteServices (SiteServiceCode, Site_Id, Active, Description, SiteCarrier_ID, CompanyService_ID) values ('PO', @site, 1, 'Priority Overnight', @sc, @cps);
                insert into rstSiteAccounts (AccountName, AccountNumber, Site_Id, DefaultAccount, Active, HasShipment, SiteCarrier_ID) values ('Main', 'A1', @site, 1, 1, 0, @sc);
                insert into rstSiteAccountFdx (SiteAccount_Id, FwsAccountNumber, MeterNumber, FwsUserKey, FwsUserPwd, MeterType) values (last_insert_id(), '510087000', '119000000', 'UK', 'UP', 'Production');", key);
        }

        WeltaZo.Core.Shipment NewShipment()
        {
            var package = new Package
            {
                PackageIdentifier = new PackageIdentifier { SiteName = Site, OrderNumber = "O1", ShipmentNumber = "1", PackageNumber = 1 },
                ActualWeight = 4, Length = 10, Width = 8, Height = 6,
                ShipDateTime = new PackageShipDateTime { Date = DateTime.Today }
            };
            var info = new Shipment
            {
                ShipmentIdentifier = new ShipmentIdentifier { SiteName = Site, OrderNumber = "O1", ShipmentNumber = "1" },
                SiteAccount = new AccountIdentifier { SiteName = Site, CarrierAbbreviation = "FDX", SiteAccountName = "Main", SiteAccountNumber = "A1" },
                RequestedService = new RequestedService { Item = new SiteService { CarrierAbbreviation = "FDX", SiteServiceCode = "PO" } },
                ShipFromAddress = new Address { CompanyName = "Sender", AddressLine1 = "1 Main Street", City = "Memphis", State = "TN", PostalCode = "38118", CountryName = "United States", PhoneNumber = "9015550100" },
                ShipToAddress = new Address { CompanyName = "Receiver", ContactName = "Lee", AddressLine1 = "2 Lake Street", City = "Chicago", State = "IL", PostalCode = "60601", CountryName = "United States", PhoneNumber = "3125550100" },
                PackageCountForLabels = 1,
                Packages = new[] { package }
            };
            return new WeltaZo.Core.Shipment(info, 1);
        }

        [Fact]
        public void TheShipRequestCarriesTheServicePackagingAndOneRateOfTheServiceTable()
        {
            var shipment = NewShipment();
            var request = new cxP.cqB(new cwp.FdxCredential(), Properties(), shipment, shipment.ShipmentInfo.Packages[0], null, 4m).WS();

            Assert.Equal("510087000", request.ClientDetail.AccountNumber);
            Assert.Equal(Ship.ServiceType.PRIORITY_OVERNIGHT.ToString(), request.RequestedShipment.ServiceType);
            Assert.Equal(Ship.PackagingType.FEDEX_BOX.ToString(), request.RequestedShipment.PackagingType);
            Assert.Contains(Ship.ShipmentSpecialServiceType.FEDEX_ONE_RATE.ToString(), request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes);
            Assert.Equal(4m, request.RequestedShipment.TotalWeight.Value);
        }

        [Fact]
        public void AnExportShipRequestCarriesItsCustomsDetail()
        {
            var shipment = NewShipment();
            shipment.ShipmentInfo.ShipToAddress.CountryName = "Canada";
            shipment.ShipmentInfo.ShipmentExport = new ShipmentExport { IsDocumentsOnly = true, IsNAFTA = true, CurrencyType = "CAD" };
            var request = new cxP.cqB(new cwp.FdxCredential(), Properties(), shipment, shipment.ShipmentInfo.Packages[0], null, null).WS();

            Assert.Equal(Ship.InternationalDocumentContentType.DOCUMENTS_ONLY, request.RequestedShipment.CustomsClearanceDetail.DocumentContent);
            Assert.Equal(new[] { Ship.RegulatoryControlType.NAFTA }, request.RequestedShipment.CustomsClearanceDetail.RegulatoryControls);
            Assert.Null(request.RequestedShipment.TotalWeight);
        }

        [Fact]
        public void ARateRequestAsksForTheServiceOfTheServiceTableAndSaturdayDelivery()
        {
            var shipTo = new WeltaZo.Integration.DataObjects.Rating.AddressInfo { City = "Chicago", State = "IL", Zip = "60601", Country = "United States", IsSaturdayDelivery = true };
            var shipFrom = new WeltaZo.Integration.DataObjects.Rating.AddressInfo { City = "Memphis", State = "TN", Zip = "38118", Country = "United States" };
            var request = new cxP.cpi(new cwp.FdxCredential(), Properties(), Site, new SiteService { CarrierAbbreviation = "FDX", SiteServiceCode = "PO" }, shipFrom, shipTo,
                new WeltaZo.Integration.DataObjects.Rating.PackageInfo { ActualWeight = 4, DimLength = 10, DimWidth = 8, DimHeight = 6 }, new DateTime(2024, 5, 10)).WS();

            Assert.Equal("PRIORITY_OVERNIGHT", request.RequestedShipment.ServiceType);
            Assert.Equal("FEDEX_BOX", request.RequestedShipment.PackagingType);
            Assert.Equal(new[] { "SATURDAY_DELIVERY", "FEDEX_ONE_RATE" }, request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes);
        }

        [Fact]
        public void APackageTakesTheFedExTrackingIdAndTheUspsOneForItsReturn()
        {
            var shipper = new ExpressShipper(NewShipment());
            var ids = new Ship.CompletedPackageDetail
            {
                TrackingIds = new[]
                {
                    new Ship.TrackingId { TrackingIdType = Ship.TrackingIdType.USPS, TrackingNumber = "9400100000000000000000" },
                    new Ship.TrackingId { TrackingIdType = Ship.TrackingIdType.FEDEX, TrackingNumber = "794600000001" }
                }
            };
            var instruction = new Ship.CompletedPackageDetail
            {
                TrackingIds = new[] { new Ship.TrackingId { TrackingIdType = Ship.TrackingIdType.GROUND, TrackingNumber = "612900000002" } },
                OperationalDetail = new Ship.PackageOperationalDetail { OperationalInstructions = new[] { new Ship.OperationalInstruction { Number = 7, Content = "RT1" } } }
            };

            Assert.Equal("794600000001", shipper.TrackingNumber(ids));
            Assert.Equal("9400100000000000000000", shipper.ReturnTrackingNumber(ids));
            Assert.Equal("612900000002", shipper.TrackingNumber(instruction));
            Assert.Equal("RT1", shipper.ReturnTrackingNumber(instruction));
        }

        [Fact]
        public void APackageIsRatedByTheCarriersRateServiceWhichNeedsItsKey()
        {
            var error = Assert.Throws<WeltaZo.Integration.Exceptions.CarrierModuleException>(() => Fz.CarrierRatingServiceFactory.Create(Site, "FDX").CreateSiteRatingService(
                Site, "FDX", "PO", "Main", "A1", "2 Lake Street", "Chicago", "IL", "60601", "United States", WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Name,
                4, 10, 8, 6, new DateTime(2024, 5, 10), null, null, 0, 0, 0, false, false));

            Assert.Contains("FwsKeyV20", error.Message);
        }

        [Fact]
        public void AnOpenShipReplyGivesThePackagesChargesWeightTrackingNumberAndLabel()
        {
            var shipment = NewShipment();
            var package = shipment.ShipmentInfo.Packages[0];
            package.ShipResult = new PackageShipResult();
            shipment.ShipmentInfo.ShipResult = new ShipmentShipResult();
            var results = new WeltaZo.Integration.ShipmentAuditData(shipment, (SiteService)shipment.ShipmentInfo.RequestedService.Item);
            new DangerousGoodsShipper(shipment).Read(results, new OpenShip.CompletedShipmentDetail
            {
                CompletedPackageDetails = new[]
                {
                    new OpenShip.CompletedPackageDetail
                    {
                        SequenceNumber = "1",
                        TrackingIds = new[] { new OpenShip.TrackingId { TrackingIdType = OpenShip.TrackingIdType.FEDEX, TrackingNumber = "794600000003" } },
                        PackageRating = new OpenShip.PackageRating
                        {
                            PackageRateDetails = new[]
                            {
                                new OpenShip.PackageRateDetail { RateType = OpenShip.ReturnedRateType.PAYOR_LIST_PACKAGE, NetCharge = new OpenShip.Money { Amount = 30 }, BillingWeight = new OpenShip.Weight { Value = 5 } },
                                new OpenShip.PackageRateDetail { RateType = OpenShip.ReturnedRateType.PAYOR_ACCOUNT_PACKAGE, NetCharge = new OpenShip.Money { Amount = 21 } }
                            }
                        },
                        Label = new OpenShip.ShippingDocument { Parts = new[] { new OpenShip.ShippingDocumentPart { DocumentPartSequenceNumber = "1", Image = System.Text.Encoding.ASCII.GetBytes("^XA^XZ") } } }
                    }
                }
            });

            Assert.Equal("794600000003", package.ShipResult.TrackingNumber);
            Assert.Equal(30m, package.ShipResult.ShipPubRate);
            Assert.Equal(21m, package.ShipResult.ShipNegRate);
            Assert.Equal(5m, package.ShipResult.ShipWeight);
            Assert.Equal("^XA^XZ", System.Text.Encoding.ASCII.GetString(WeltaZo.Integration.Helpers.FreightLabelStorage.GetPackageLabel(package.PackageIdentifier, LabelType.ZPL).Label));
        }

        class DangerousGoodsShipper : WeltaZo.Carriers.Fdx.ShipShipment20
        {
            public DangerousGoodsShipper(WeltaZo.Core.Shipment shipment) : base(shipment) { }

            public void Read(WeltaZo.Integration.ShipmentAuditData results, OpenShip.CompletedShipmentDetail detail) { ProcessShipmentResults(results, detail); }
        }

        class ExpressShipper : WeltaZo.Carriers.Fdx140.Fws.V21.FdxExpressService
        {
            public ExpressShipper(WeltaZo.Core.Shipment shipment) : base(shipment, shipment.ShipmentInfo.Packages[0]) { }

            public string TrackingNumber(Ship.CompletedPackageDetail detail) { return GetTrackingNumber(detail); }

            public string ReturnTrackingNumber(Ship.CompletedPackageDetail detail) { return GetReturnTrackingNumber(detail); }
        }

        FdxAccountProperties Properties()
        {
            return DSFdx.FdxAccountData.GetAccountProperties(new Account { SiteName = Site, CarrierAbbreviation = "FDX", AccountNumber = "A1" });
        }

        static void Execute(string sql, params object[] values)
        {
            using (var connection = new OleDbConnection(WeltaZo.Integration.Resources.DataSources.WeltaZo))
            {
                connection.Open();
                var command = new OleDbCommand(sql, connection);
                foreach (object value in values) command.Parameters.AddWithValue("p", value);
                command.ExecuteNonQuery();
            }
        }
    }
}
