using App.Shipping.Support;
using CwtRating;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using RatingLookups;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Carriers.Rates
{
    /// <summary>
    /// Rates a single package of a shipment with the service requested on that shipment.
    /// </summary>
    internal sealed class PackageRateProvider : CarrierShipperBase
    {
        public PackageRateProvider(Shipment shipment, Package package) : base(shipment, package)
        {
        }

        protected override string BuildReference()
        {
            return new ProNumberResolver(CurrentShipment, CurrentPackage).GetProNumber();
        }

        protected override string BuildDescription()
        {
            return new DescriptionBuilder(CurrentShipment.ShipmentInfo).BuildDescription();
        }

        protected override List<SpecialService> GetAdditionalServices()
        {
            List<SpecialService> list = new SpecialServiceSelector(CurrentShipment.SiteName, GetServiceCode(CurrentShipment)).SelectServices(CurrentShipment, CurrentPackage);
            List<SpecialService> list2 = new List<SpecialService>();
            // Keeps only selected services the package does not already carry, so none is added
            // twice. An empty selection gives an empty list.
            foreach (SpecialService specialService in list)
            {
                if (!CurrentShipment.HasPackageSpecialService(CurrentPackage.PackageIdentifier.PackageNumber, specialService.SpecialServiceName))
                {
                    list2.Add(specialService);
                }
            }
            return list2;
        }

        protected override PackageRate GetPackageRate()
        {
            SiteService siteService = CurrentShipment.ShipmentInfo.RequestedService.Item as SiteService;
            // A requested service of any other type, or none at all, stops rating with an error
            // naming the order and shipment.
            if (siteService == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequired, (object)CurrentShipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, (object)CurrentShipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber);
            }
            // The code match ignores case. This service is rated by package count, not by weight
            // or size.
            if (siteService.CarrierServiceCode.Equals("EACS", StringComparison.InvariantCultureIgnoreCase))
            {
                // Counts the packages already shipped plus this one, so with two shipped the count
                // is 3. The dimensions are sent as zero.
                int shipCount = CurrentShipment.ShipmentInfo.Packages.Count((Package x) => x.Status == PackageStatus.Shipped) + 1;
                RateQuote rateQuote = new CarrierRateRequest(CurrentShipment.SiteName, siteService.SiteServiceCode, siteService.CarrierAbbreviation, CurrentShipment.ShipmentInfo.SiteAccount.SiteAccountName, CurrentShipment.ShipmentInfo.SiteAccount.SiteAccountNumber, CurrentShipment.ShipmentInfo.ShipToAddress.AddressLine1, CurrentShipment.ShipmentInfo.ShipToAddress.City, CurrentShipment.ShipmentInfo.ShipToAddress.State, CurrentShipment.ShipmentInfo.ShipToAddress.PostalCode, CurrentShipment.ShipmentInfo.ShipToAddress.CountryName, CurrentShipment.ShipmentInfo.ShipToAddress.CountryName, CountryIsoType.NotSpecified, (decimal)shipCount, 0, 0, 0, CurrentPackage.ShipDateTime.Date, null, 0m, false, false);
                return rateQuote.ToPackageRate();
            }
            // Every other service is rated on this package's actual weight, dimensions, ship date
            // and freight class.
            return RateServiceFactory.GetRatingService(CurrentShipment.SiteName, siteService.CarrierAbbreviation).GetRateQuote(CurrentShipment.SiteName, siteService.CarrierAbbreviation, siteService.SiteServiceCode, CurrentShipment.ShipmentInfo.SiteAccount.SiteAccountName, CurrentShipment.ShipmentInfo.SiteAccount.SiteAccountNumber, CurrentShipment.ShipmentInfo.ShipToAddress.AddressLine1, CurrentShipment.ShipmentInfo.ShipToAddress.City, CurrentShipment.ShipmentInfo.ShipToAddress.State, CurrentShipment.ShipmentInfo.ShipToAddress.PostalCode, CurrentShipment.ShipmentInfo.ShipToAddress.CountryName, CountryIsoType.NotSpecified, CurrentPackage.ActualWeight, CurrentPackage.Length, CurrentPackage.Width, CurrentPackage.Height, CurrentPackage.ShipDateTime.Date, CurrentPackage.FreightClass, string.Empty, 0m, 0m, 0m, false, false).ToPackageRate();
        }
    }
}
