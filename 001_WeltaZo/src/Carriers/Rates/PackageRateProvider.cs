/*
 * Supplies the carrier-specific steps of package shipping for one shipment and package: the PRO
 * number, the route description, the special services still to apply and the rate quote. The rate
 * comes from a separate calculator for the "EACS" service and from a factory-chosen site rating
 * service for every other service. The only state used is the shipment and package handed to the
 * base class.
 */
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
    internal sealed class PackageRateProvider : WeltaZo.Core.Processing.PackageShipper
    {
        public PackageRateProvider(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package)
        {
        }

        protected override string AssignTrackingNumber()
        {
            return new ProNumberResolver(Shipment, Package).BuildProNumber();
        }

        protected override string GetRouteCode()
        {
            return new DescriptionBuilder(Shipment.ShipmentInfo).BuildDescription();
        }

        protected override List<SpecialService> GetSpecialServices()
        {
            // Collects the special services valid for this site service, then keeps only those the
            // shipment does not already record for this package number, so none is added twice;
            // the valid list's order is kept.
            List<SpecialService> list = new Eac.EacSurchargeAvailability(Shipment.SiteName, GetServiceCode(Shipment)).GetValidSpecialServices(Shipment, Package);
            List<SpecialService> list2 = new List<SpecialService>();
            foreach (SpecialService specialService in list)
            {
                if (!Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, specialService.SpecialServiceName))
                {
                    list2.Add(specialService);
                }
            }
            return list2;
        }

        protected override PackageRate GetRate()
        {
            SiteService siteService = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            // Null both when no requested service is set and when it is some other type; the
            // exception names the order and shipment numbers.
            if (siteService == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequired, (object)Shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, (object)Shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber);
            }
            // Case- and culture-insensitive, so "eacs" or "Eacs" also take this path.
            if (siteService.CarrierServiceCode.Equals("EACS", StringComparison.InvariantCultureIgnoreCase))
            {
                // Counts packages already marked shipped and adds one for this package, so with
                // two shipped the value is 3; it is passed to NE.So as a decimal, with no package
                // dimensions or freight class.
                int shipCount = Shipment.ShipmentInfo.Packages.Count((Package x) => x.Status == PackageStatus.Shipped) + 1;
                WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator rateQuote = new NE.So(Shipment.SiteName, siteService.SiteServiceCode, siteService.CarrierAbbreviation, Shipment.ShipmentInfo.SiteAccount.SiteAccountName, Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, Shipment.ShipmentInfo.ShipToAddress.AddressLine1, Shipment.ShipmentInfo.ShipToAddress.City, Shipment.ShipmentInfo.ShipToAddress.State, Shipment.ShipmentInfo.ShipToAddress.PostalCode, Shipment.ShipmentInfo.ShipToAddress.CountryName, Shipment.ShipmentInfo.ShipToAddress.CountryName, CountryIsoType.NotSpecified, (decimal)shipCount, 0, 0, 0, Package.ShipDateTime.Date, null);
                return rateQuote.GetRate();
            }
            // Every other service is rated with the package's actual weight, dimensions, freight
            // class and date-only ship date; the carrier abbreviation picks both the factory and
            // the rating service.
            return Fz.CarrierRatingServiceFactory.Create(Shipment.SiteName, siteService.CarrierAbbreviation).CreateSiteRatingService(Shipment.SiteName, siteService.CarrierAbbreviation, siteService.SiteServiceCode, Shipment.ShipmentInfo.SiteAccount.SiteAccountName, Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, Shipment.ShipmentInfo.ShipToAddress.AddressLine1, Shipment.ShipmentInfo.ShipToAddress.City, Shipment.ShipmentInfo.ShipToAddress.State, Shipment.ShipmentInfo.ShipToAddress.PostalCode, Shipment.ShipmentInfo.ShipToAddress.CountryName, CountryIsoType.NotSpecified, Package.ActualWeight, Package.Length, Package.Width, Package.Height, Package.ShipDateTime.Date, Package.FreightClass, string.Empty, 0m, 0m, 0m, false, false).GetRate();
        }
    }
}
