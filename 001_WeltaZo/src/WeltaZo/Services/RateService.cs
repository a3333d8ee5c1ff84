using System;
using System.Collections.Generic;
using System.Linq;
using App.Shipping.Support;
using Fz;
using RatingLookups;
using ShipmentRules;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using WeltaZo.Licensing;
using WeltaZo.Platform.Rating;

namespace WeltaZo.Services
{
    /// <summary>
    /// The rating operations: a package rate from the carrier's rating module (the rate tables for
    /// the generic carriers), rates and rate shops through the rating engine, ship weights, zones,
    /// countries, the site services, special service rates and transit times. Every answer carries
    /// a RatingResponse; a failure gives the same response type holding the fault.
    /// </summary>
    public class RateService : IRateService
    {
        public GetCountryResponse GetCountry(GetCountryRequest request)
        {
            return Answer(() =>
            {
                LicenseManager.ValidateLicense();
                var country = CountryLookup.ResolveCountry(request.Input, request.CountryIsoType);
                if (country == null)
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Country " + request.Input);
                }
                return new GetCountryResponse { Country = country, RatingResponse = RatingResponseBuilder.GetSuccess() };
            });
        }

        public PackageRateResponse GetRate(PackageRateRequest request)
        {
            return Answer(() =>
            {
                var service = GetLicensedService(request.SiteName, request.ServiceInfo.RequestedService);
                var account = request.ServiceInfo.AccountIdentifier ?? new AccountIdentifier();
                var shipTo = request.ShipTo;
                var package = request.PackageInfo;
                var calculator = CarrierRatingServiceFactory.Create(request.SiteName, service.CarrierAbbreviation, service.IsGenericCarrier)
                    .CreateSiteRatingService(request.SiteName, service.CarrierAbbreviation, request.ServiceInfo.RequestedService,
                        account.SiteAccountName, account.SiteAccountNumber, shipTo.StreetAddress, shipTo.City, shipTo.State, shipTo.Zip,
                        shipTo.Country, shipTo.CountryIsoType, package.ActualWeight, package.DimLength, package.DimWidth, package.DimHeight,
                        GetShipDate(request), package.FreightClass, request.ServiceInfo.FreightCompany ?? string.Empty,
                        request.ServiceInfo.FreightDiscount == null ? 0 : request.ServiceInfo.FreightDiscount.Amount,
                        request.ServiceInfo.FreightWeight == null ? 0 : request.ServiceInfo.FreightWeight.TotalWeight,
                        package.DeclaredValue ?? 0, shipTo.IsResidential ?? false, shipTo.IsSaturdayDelivery ?? false);
                var unboxed = calculator as IUnboxedPackageRateCalculator;
                if (unboxed != null && package.IsUnboxed.HasValue)
                {
                    unboxed.SetUnboxed(package.IsUnboxed.Value);
                }
                return new PackageRateResponse { PackageRate = calculator.GetRate(), RatingResponse = RatingResponseBuilder.GetSuccess() };
            });
        }

        public RateResponse Rate(RateRequest request)
        {
            return Answer(() =>
            {
                LicenseManager.ValidateLicense();
                foreach (var service in request.ServiceInfo)
                {
                    LicenseManager.ValidateCarrier(service.SiteName, service.CarrierAbbreviation);
                }
                var dates = request.Dates;
                RateShopDatesValidator.Validate(ref dates);
                var rates = new WeltaZo.Platform.Rating.RatingEngine().GetRates(request.ServiceInfo, request.ShipTo, request.PackageInfo, dates, RateShopType.Default);
                return new RateResponse { Rates = rates.ToArray(), RatingResponse = RatingResponseBuilder.GetSuccess() };
            });
        }

        public ShipWeightResponse GetShipWeight(PackageRateRequest request)
        {
            return Answer(() =>
            {
                var service = GetLicensedService(request.SiteName, request.ServiceInfo.RequestedService);
                var account = request.ServiceInfo.AccountIdentifier ?? new AccountIdentifier();
                var shipDate = GetShipDate(request);
                var zone = GetZone(request, account, shipDate);
                var package = request.PackageInfo;
                var weight = CarrierRatingServiceFactory.Create(request.SiteName, service.CarrierAbbreviation, service.IsGenericCarrier)
                    .CreateShipWeightCalculator(request.SiteName, request.ServiceInfo.RequestedService, account.SiteAccountNumber)
                    .CalculateShipWeight(shipDate, package.ActualWeight, package.DimLength, package.DimWidth, package.DimHeight, zone.ZoneNumber, package.IsUnboxed);
                return new ShipWeightResponse { ShipWeight = weight, RatingResponse = RatingResponseBuilder.GetSuccess() };
            });
        }

        public GetZoneResponse GetZone(PackageRateRequest request)
        {
            return Answer(() =>
            {
                GetLicensedService(request.SiteName, request.ServiceInfo.RequestedService);
                var zone = GetZone(request, request.ServiceInfo.AccountIdentifier ?? new AccountIdentifier(), GetShipDate(request));
                return new GetZoneResponse { Zone = zone, RatingResponse = RatingResponseBuilder.GetSuccess() };
            });
        }

        public RateShopResponse RateShop(RateShopRequest request)
        {
            return Answer(() => new RateShopResponse { RateShopRate = ShopRates(request).FirstOrDefault(), RatingResponse = RatingResponseBuilder.GetSuccess() });
        }

        public RateShopExtendedResponse RateShopExtended(RateShopRequest request)
        {
            return Answer(() => new RateShopExtendedResponse { RateShopRates = ShopRates(request).ToArray(), RatingResponse = RatingResponseBuilder.GetSuccess() });
        }

        public SpecialServiceRateResponse SpecialServiceRates(SpecialServiceRateRequest request)
        {
            return Answer(() =>
            {
                GetLicensedService(request.SiteName, request.RequestedService);
                return new SpecialServiceRateResponse { SpecialServiceRates = IP.IU(request.SiteName, request.RequestedService).ToArray(), RatingResponse = RatingResponseBuilder.GetSuccess() };
            });
        }

        public SpecialServiceRateResponse SpecialServicesRatesByName(SpecialServiceRateByNameRequest request)
        {
            return Answer(() =>
            {
                GetLicensedService(request.SiteName, request.RequestedService);
                return new SpecialServiceRateResponse { SpecialServiceRates = IP.IX(request.SiteName, request.RequestedService, request.SpecialServiceName).ToArray(), RatingResponse = RatingResponseBuilder.GetSuccess() };
            });
        }

        public TransitTimeResponse GetTransitTime(TransitTimeRequest request)
        {
            return Answer(() =>
            {
                var service = GetLicensedService(request.SiteName, request.RequestedService);
                var shipDate = DateTime.Today;
                var transit = new TransitAggregator(service, request.SiteName, request.RequestedService, true, request.SiteAccountNumber, shipDate)
                    .Send(request.ShipToCity, request.ShipToState, request.ShipToCountry, request.ShipToZip);
                return new TransitTimeResponse { TransitTime = new TransitTime { Days = transit.Days, DeliveryDate = shipDate + transit }, RatingResponse = RatingResponseBuilder.GetSuccess() };
            });
        }

        public ListServiceInfoResponse ListServiceInfo(ListServiceInfoRequest request)
        {
            return Answer(() =>
            {
                LicenseManager.ValidateLicense();
                return new ListServiceInfoResponse { ServiceInfo = ServiceInfoProvider.ListServiceInfo(request.ServiceInfoFilter).ToArray(), RatingResponse = RatingResponseBuilder.GetSuccess() };
            });
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The site service, once the licence is valid and names its carrier; an unknown service is
        /// not found.
        /// </summary>
        private static CarrierServiceInfo GetLicensedService(string siteName, string siteServiceCode)
        {
            LicenseManager.ValidateLicense();
            var service = CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode);
            LicenseManager.ValidateCarrier(siteName, service.CarrierAbbreviation);
            return service;
        }

        private static List<PackageRate> ShopRates(RateShopRequest request)
        {
            LicenseManager.ValidateLicense();
            var dates = request.RateShopDates;
            RateShopDatesValidator.Validate(ref dates);
            return new WeltaZo.Platform.Rating.RatingEngine().GetRates(request.SiteName, request.RateShopGroup, request.ShipTo, request.PackageInfo, dates, request.RateShopType);
        }

        private static Zone GetZone(PackageRateRequest request, AccountIdentifier account, DateTime shipDate)
        {
            var shipTo = request.ShipTo;
            return Jd.KJ.KK(request.SiteName, request.ServiceInfo.RequestedService, account.SiteAccountNumber, account.SiteAccountName,
                shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country, shipTo.CountryIsoType, null).GetZone(shipDate);
        }

        /// <summary>
        /// The request's ship date (now when it has none), which may not lie before today.
        /// </summary>
        private static DateTime GetShipDate(PackageRateRequest request)
        {
            var shipDate = request.ShipDate ?? DateTime.Now;
            ShipDateValidator.Validate(ref shipDate);
            return shipDate;
        }

        private static T Answer<T>(Func<T> job)
        {
            try
            {
                return job();
            }
            catch (Exception ex)
            {
                return RatingResponseBuilder.CreateFaultResponse<T>(ex);
            }
        }
    }
}
