using System;
using App.Shipping.Support;
using Country = WeltaZo.Integration.DataObjects.Rating.Country;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.QualityGateway;
using Xunit;

namespace WeltaZo.Tests.Core
{
    public class ValidationTests
    {
        /// <summary>
        /// A new shipment to the United States on a rate shop group (so no carrier adds its rules),
        /// with the country already in the lookup cache.
        /// </summary>
        private static Shipment NewShipment(Package package)
        {
            CacheAccessor.Set(new Fz.CountryRatingCacheKey("United States"), new Country { CountryName = "United States", IsoAlpha2 = "US", IsoAlpha3 = "USA", IsoNumeric3 = "840" }, DateTime.Now.AddMinutes(5));
            return new Shipment
            {
                ShipmentIdentifier = new ShipmentIdentifier { SiteName = "Main", OrderNumber = "O1", ShipmentNumber = "1" },
                ShipToAddress = new Address { CompanyName = "Acme", City = "Dayton", State = "OH", PostalCode = "45402", CountryName = "United States" },
                RequestedService = new RequestedService { Item = "Cheapest" },
                Packages = new[] { package },
            };
        }

        private static Package NewPackage()
        {
            return new Package { Status = PackageStatus.New, Length = 12, Width = 10, Height = 8 };
        }

        private static string Message(MessageKey key)
        {
            return MessageManager.GetMessage(key);
        }

        [Fact]
        public void ShipmentRulesReportTheFirstFailureOfEachCategory()
        {
            var package = NewPackage();
            var shipment = NewShipment(package);
            new ShipmentPackageValidator(shipment, package).W();

            // A four-digit US postal code and no company or contact both break shipment rules;
            // only the first of the category is reported, under the summary.
            shipment.ShipToAddress.PostalCode = "4540";
            shipment.ShipToAddress.CompanyName = null;
            var error = Assert.Throws<WeltaZoException>(() => new ShipmentValidator(shipment).W());
            Assert.Equal(Message(MessageKeys.Exceptions.Validation.Failed), error.Message);
            Assert.Equal(Message(MessageKeys.Exceptions.Validation.Shipment.ShipToZipCodeFormat), error.InnerException.Message);
            Assert.Null(error.InnerException.InnerException);
        }

        [Fact]
        public void PackageRulesOfDifferentCategoriesAreAllReported()
        {
            var package = NewPackage();
            package.SpecialServices = new[] { new SpecialService { SpecialServiceName = "Saturday Delivery" } };
            package.PackageCommodityList = new[] { new PackageCommodity { CommodityQuantity = 0 } };
            var shipment = NewShipment(package);
            shipment.SpecialServices = new[] { new SpecialService { SpecialServiceName = "Saturday Delivery" } };

            var error = Assert.Throws<WeltaZoException>(() => new PackageValidator(shipment, package).W());
            // The last failure is the outermost inner exception.
            Assert.Equal(Message(MessageKeys.Exceptions.Validation.PackageCommodity.CommodityQuantityMustBeGreaterThanZero), error.InnerException.Message);
            Assert.Equal(Message(MessageKeys.Exceptions.Validation.Package.SpecialServiceOccurence), error.InnerException.InnerException.Message);
        }

        [Fact]
        public void ShipmentSpecialServicesAreCheckedAsShipmentServices()
        {
            var package = NewPackage();
            var shipment = NewShipment(package);
            shipment.RequestedService.Item = new SiteService { CarrierAbbreviation = "GEN", SiteServiceCode = "G1" };
            shipment.SpecialServices = new[] { new SpecialService { SpecialServiceName = "Inside Delivery", SpecialServiceOptions = new[] { new SpecialServiceOption() } } };
            var context = new qg.qZ(qg.qX.qF, shipment, package);

            // The site's definition of the service, as the special service lookup caches it.
            var definition = new SpecialService { SpecialServiceName = "Inside Delivery", SpecialServiceType = SpecialServiceType.Shipment, IsActive = true };
            CacheAccessor.Set(new AccessorialCacheKey("Main", "GEN", "G1", "Inside Delivery"), definition, DateTime.Now.AddMinutes(5));
            Assert.True(WeltaZo.QualityGateway.ShipmentRules.AreSpecialServiceParametersValid(context));

            definition.SpecialServiceType = SpecialServiceType.Package;
            Assert.Throws<WeltaZoException>(() => WeltaZo.QualityGateway.ShipmentRules.AreSpecialServiceParametersValid(context));
        }

        [Fact]
        public void LengthMustBeTheLargestDimension()
        {
            var package = NewPackage();
            var context = new qg.qZ(qg.qX.qG, NewShipment(package), package);
            Assert.True(qg.qy.qA(context));

            package.Width = 14;
            Assert.False(qg.qy.qA(context));
        }
    }
}
