/*
 * Answers rate quotes for a site. The request is validated, the site is checked, and the requested
 * service is resolved either to a single carrier service, priced through the rating service's
 * package rate call, or to a rate-shop group, priced through its rate-shop call. The Make…
 * builders map the API request into the integration shape, and ConvertRateResponse maps replies
 * back, replacing rates with freight-out amounts when a shipping setting asks for it. Failures are
 * raised as exceptions through the base helpers, and the legacy overload wraps its single package
 * and delegates.
 */
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using WeltaZo.Plugins.DataOut;
using WeltaZo.Plugins.FreightOut;
using WeltaZo.Web.Components;
using WeltaZo.Web.Extensions.API.Requests.Rate;
using WeltaZo.Web.Extensions.API.Responses;
using Newtonsoft.Json.Serialization;
using System;
using System.Linq;
using PackageInfo = WeltaZo.Integration.DataObjects.Rating.PackageInfo;
using RateRequest = WeltaZo.Web.Extensions.API.Requests.Rate.RateRequest;
using RateResponse = WeltaZo.Web.Extensions.API.Responses.RateResponse;

namespace WeltaZo.Web.Extensions.API.Services
{
    public class RateService : BaseService
    {
        /// <summary>
        /// The legacy request carries one Package, which becomes a one-element Packages list; every
        /// other field is copied across.
        /// </summary>
        public static RateResponse DoRate(LegacyRateRequest inputRateRequest)
        {
            return DoRate(new RateRequest
            {
                InHandDate = inputRateRequest.InHandDate,
                IsResidential = inputRateRequest.IsResidential,
                IsSaturdayDelivery = inputRateRequest.IsSaturdayDelivery,
                RequestedService = inputRateRequest.RequestedService,
                ShipDate = inputRateRequest.ShipDate,
                ShipTo = inputRateRequest.ShipTo,
                SiteName = inputRateRequest.SiteName,
                TransactionId = inputRateRequest.TransactionId,
                Packages = new System.Collections.Generic.List<RatePackage> { inputRateRequest.Package }
            });
        }

        public static RateResponse DoRate(RateRequest inputRateRequest)
        {
            ValidateRequest(inputRateRequest);

            // Validation runs first, so an invalid body never reaches the site lookup. An unknown
            // site throws ServiceException here.
            if (SiteNameIsNotValid(inputRateRequest.SiteName))
            {
                HandleActionNotCompletedResponse("Site name is not valid", inputRateRequest.TransactionId);
            }

            // A non-null summary means RequestedService names a single carrier service configured
            // for the site. Null sends the request on to the rate-shop check.
            var serviceSummary = SiteCarrierHelper.GetSiteServiceSummary(inputRateRequest.SiteName,
                inputRateRequest.RequestedService);

            // A fresh Lazy is made on every call, and the cached instance is whichever was first
            // stored under a key; the rating service is resolved on its first Value use.
            Lazy<IRateService> LazyRate = new Lazy<IRateService>(() => ServiceLocator.GetRatingService());

            if (serviceSummary != null) // RATE requested
            {
                // Package-level Rate Request
                var packageRateRequest = MakePackageRateRequest(inputRateRequest, serviceSummary);

                // Make RATE request
                WeltaZo.Integration.DataObjects.Rating.RateResponse response = rateProxy.GetOrAdd("ApiRate", LazyRate).Value.Rate(packageRateRequest);

                // Each HandleActionNotCompletedResponse call throws, so the dereferences below run
                // only when the earlier checks passed.
                if (response == null || response.RatingResponse == null)
                {
                    HandleActionNotCompletedResponse(MessagesNullResponseFromServer, inputRateRequest.TransactionId);
                }

                // A failed result reports the last message returned by the service.
                if (!response.RatingResponse.Result)
                {
                    HandleActionNotCompletedResponse(response.RatingResponse.Messages.Last().Description.ToString(), inputRateRequest.TransactionId);
                }

                // On success only the first rate is returned. The built request is passed along so
                // freight-out can be applied.
                if (response.RatingResponse.Result && response.Rates != null && response.Rates.Length > 0)
                {
                    return ConvertRateResponse(response.RatingResponse, response.Rates[0], inputRateRequest, packageRateRequest);
                }

                // Success with no rates falls back to the single-package GetRate call, which uses
                // only the first package and first service of the built request.
                var simpleRateResponse = rateProxy.GetOrAdd("ApiRate", LazyRate).Value.GetRate(ConvertRateRequestToPackageRateRequest(packageRateRequest));

                if (simpleRateResponse == null || simpleRateResponse.RatingResponse == null)
                {
                    HandleActionNotCompletedResponse(MessagesNullResponseFromServer, inputRateRequest.TransactionId);
                }

                if (simpleRateResponse.PackageRate != null)
                {
                    return ConvertRateResponse(
                        simpleRateResponse.RatingResponse,
                        simpleRateResponse.PackageRate,
                        inputRateRequest, packageRateRequest);
                }

                // When there is no PackageRate, the service's last message becomes the error.
                HandleActionNotCompletedResponse(simpleRateResponse.RatingResponse.Messages.Last().Description.ToString(), inputRateRequest.TransactionId);
            }
            else if (SiteCarrierHelper.ListRateShopGroups(inputRateRequest.SiteName).Contains(inputRateRequest.RequestedService))
            {
                // Site-level Rate Shop Request
                var rateShopRequest = MakeRateShopRequest(inputRateRequest);

                // Call RATE SHOP
                RateShopResponse response = rateProxy.GetOrAdd("Rate", LazyRate).Value.RateShop(rateShopRequest);

                // The rate-shop call above caches its service under "Rate", a key separate from
                // the package path's "ApiRate", so it is resolved on its own. A null reply or a
                // missing RatingResponse throws.
                if (response == null || response.RatingResponse == null)
                {
                    HandleActionNotCompletedResponse(MessagesNullResponseFromServer, inputRateRequest.TransactionId);
                }

                if (response.RateShopRate != null)
                {
                    // No service request is passed, so freight-out is never applied to rate-shop
                    // results.
                    return ConvertRateResponse(response.RatingResponse, response.RateShopRate, inputRateRequest);
                }

                // The first Error or Transaction message is preferred. The last message of any
                // type becomes the error only when no such message exists.
                Message errorMessage = response.RatingResponse.Messages.FirstOrDefault(x =>
                    x.Type == MessageType.Error || x.Type == MessageType.Transaction);

                if (errorMessage != null)
                {
                    HandleActionNotCompletedResponse(errorMessage.Description.ToString(), inputRateRequest.TransactionId);
                }
                else
                {
                    HandleActionNotCompletedResponse(response.RatingResponse.Messages.Last().Description.ToString(), inputRateRequest.TransactionId);
                }
            }
            else
            {
                // The name is neither a site service nor a rate-shop group, so it is echoed back
                // in the error.
                HandleActionNotCompletedResponse(string.Format("Requested Service {0} is not valid", inputRateRequest.RequestedService), inputRateRequest.TransactionId);
            }

            // Never reached, since every branch above returns or throws. It is needed because the
            // compiler cannot see that the helper always throws.
            return null;
        }

        /// <summary>
        /// Builds a failed response object instead of throwing, copying the message and transaction
        /// id as given.
        /// </summary>
        private static RateResponse ReturnActionNotCompletedResponse(string message,
            string transactionID)
        {
            return new RateResponse()
            {
                Success = false,
                Message = message,
                TransactionId = transactionID
            };
        }

        private static RateResponse ConvertRateResponse(RatingResponse ratingResponse,
            PackageRate resultRate, RateRequest inputRateRequest, WeltaZo.Integration.DataObjects.Rating.RateRequest serviceRequest = null)
        {
            // Message is empty on success and when Messages is null. Otherwise it is the last
            // message's description.
            var output = new RateResponse()
            {
                Success = ratingResponse.Result,
                Message = ratingResponse.Result
                    ? ""
                    : ratingResponse.Messages == null
                        ? ""
                        : ratingResponse.Messages.Last().Description.ToString(),
                TransactionId = inputRateRequest.TransactionId
            };

            // Rates are rounded to two places with Math.Round's default round-half-to-even rule,
            // so 2.125 becomes 2.12 and 2.375 becomes 2.38.
            if (resultRate != null)
            {
                output.SiteName = resultRate.SiteName;
                output.ActualService = resultRate.CarrierServiceCode;
                output.ActualServiceName = resultRate.CarrierServiceDescription;
                output.NegRate = Math.Round(resultRate.NegRate, 2);
                output.PubRate = Math.Round(resultRate.PubRate, 2);
                output.RequestedService = inputRateRequest.RequestedService;
                output.Zone = resultRate.Zone.ZoneNumber;
            }

            // Runs only when the setting is on and a package-level request was supplied; the
            // rate-shop path supplies none. The package data is built from the first ServiceInfo,
            // with ActualService set to the requested service code, and from the already rounded
            // rates.
            if (ApplyFreightOutToRateResult() && serviceRequest != null)
            {
                // [---------- temporary hack until the indv rate plugins are updated
                var ps = new WeltaZo.Plugins.dsBaseClass.dsBaseClass()
                {
                    CarrierAbbrev = serviceRequest.ServiceInfo[0].CarrierAbbreviation,
                    RequestedService = serviceRequest.ServiceInfo[0].RequestedService,
                    ActualService = serviceRequest.ServiceInfo[0].RequestedService,
                    PubRate = output.PubRate,
                    NegRate = output.NegRate,
                    PackageTotalPubAmount = output.PubRate,
                    PackageTotalNegAmount = output.NegRate,
                };

                // [---------- temporary hack until the indv rate plugins are updated
                PackageDataOut pdo = DataOutMapper.MapPackage(ps);
                // The freight-out amounts read from pdo after this call replace both rates, and
                // they are not rounded again.
                FreightOutCalculator.CalculatePackageFreightOut(ps, pdo);

                output.PubRate = pdo.FreightOutAmountPub;
                output.NegRate = pdo.FreightOutAmountNeg;
            }

            return output;
        }

        private static bool ApplyFreightOutToRateResult()
        {
            // True only when ShippingSettingEquals matches ApplyFreightOutToQuickRate against the
            // string "True". Any other value leaves the rates untouched.
            if (SettingsHelper.ShippingSettingEquals("ApplyFreightOutToQuickRate", bool.TrueString))
            {
                return true;
            }

            return false;
        }

        private static PackageRateRequest ConvertRateRequestToPackageRateRequest(WeltaZo.Integration.DataObjects.Rating.RateRequest rateRequest)
        {
            // Only the first package and the first service are kept, and the ship date loses its
            // time of day.
            return new PackageRateRequest()
            {
                PackageInfo = rateRequest.PackageInfo[0],
                ServiceInfo = rateRequest.ServiceInfo[0],
                ShipDate = rateRequest.Dates.ShipDate.Date,
                ShipTo = rateRequest.ShipTo,
                SiteName = rateRequest.ServiceInfo[0].SiteName
            };
        }

        private static WeltaZo.Integration.DataObjects.Rating.RateShopRequest MakeRateShopRequest(RateRequest inputRateRequest)
        {
            // RateShopGroup takes the requested service name as it is. The ship date goes through
            // the site time-zone conversion, which throws ValidationException if it is not
            // yyyy-MM-dd.
            var rateShopRequest = new WeltaZo.Integration.DataObjects.Rating.RateShopRequest
            {
                SiteName = inputRateRequest.SiteName,
                RateShopGroup = inputRateRequest.RequestedService,
                RateShopType = RateShopType.SingleService,
                RateShopDates = new RateShopDates
                {
                    ShipDate = new RateShopDate { Date = ConvertStringToDateTimeBasedOnSiteTimeZone(inputRateRequest.ShipDate, inputRateRequest.SiteName) },
                    IncludeDefaultServiceLevel = true
                }
            };

            // The in-hand date is optional and parsed leniently. Null or unparsable text leaves
            // InhandDate unset rather than failing.
            if (DateTime.TryParse(inputRateRequest.InHandDate, out DateTime inHandDate))
            {
                rateShopRequest.RateShopDates.InhandDate = new RateShopDate { Date = inHandDate };
            }

            // CountryIsoType Alpha_2 declares CountryCode as a two-letter code, and the zip is
            // reformatted by country before sending.
            rateShopRequest.ShipTo= new AddressInfo
            {
                IsSaturdayDelivery = WeltaZo.Integration.Helpers.GetIndicator(inputRateRequest.IsSaturdayDelivery),
                City = inputRateRequest.ShipTo.City,
                Country = inputRateRequest.ShipTo.CountryCode,
                CountryIsoType = CountryIsoType.Alpha_2,
                IsResidential = WeltaZo.Integration.Helpers.GetIndicator(inputRateRequest.IsResidential),
                State = inputRateRequest.ShipTo.State,
                StreetAddress = inputRateRequest.ShipTo.StreetAddress,
                Zip = WeltaZo.Web.Helpers.FormatZip(inputRateRequest.ShipTo.CountryCode, inputRateRequest.ShipTo.Zip)
            };

            // One PackageInfo is made per input package, in order. FreightClass is set to an empty
            // string here but left unset in the package-rate builder.
            rateShopRequest.PackageInfo = inputRateRequest.Packages.Select(p => new PackageInfo
            {
                ActualWeight = p.ActualWeight,
                DeclaredValue = p.DeclaredValue,
                DimHeight = p.DimHeight,
                DimLength = p.DimLength,
                DimWidth = p.DimWidth,
                FreightClass = "",
                IsUnboxed = WeltaZo.Integration.Helpers.GetIndicator(p.IsUnboxed)
            }).ToArray();
            return rateShopRequest;
        }

        private static WeltaZo.Integration.DataObjects.Rating.RateRequest MakePackageRateRequest(RateRequest inputRateRequest, SiteCarrierHelper.SiteServiceSummary siteServiceSummary)
        {
            var packageRateRequest = new WeltaZo.Integration.DataObjects.Rating.RateRequest();

            // RequestedService here is the carrier service code from the site summary, not the
            // name the caller sent.
            packageRateRequest.ServiceInfo = new ServiceInfo[]
            {
                new ServiceInfo
                {
                    CarrierAbbreviation = siteServiceSummary.CarrierAbbreviation,
                    IsSaturdayDelivery = WeltaZo.Integration.Helpers.GetIndicator(inputRateRequest.IsSaturdayDelivery),
                    RequestedService = siteServiceSummary.CarrierServiceCode,
                    SiteName = inputRateRequest.SiteName
                }
            };

            // Unlike the rate-shop builder, a non-empty in-hand date that DateTime.Parse cannot
            // read throws FormatException instead of being ignored.
            packageRateRequest.Dates = new RateShopDates
            {
                ShipDate = new RateShopDate { Date = ConvertStringToDateTimeBasedOnSiteTimeZone(inputRateRequest.ShipDate, inputRateRequest.SiteName) },
                InhandDate = !string.IsNullOrEmpty(inputRateRequest.InHandDate) ? new RateShopDate
                {
                    Date = DateTime.Parse(inputRateRequest.InHandDate)
                } : null,
                IncludeDefaultServiceLevel = true
            };

            packageRateRequest.ShipTo = new AddressInfo
            {
                IsSaturdayDelivery = WeltaZo.Integration.Helpers.GetIndicator(inputRateRequest.IsSaturdayDelivery),
                City = inputRateRequest.ShipTo.City,
                Country = inputRateRequest.ShipTo.CountryCode,
                CountryIsoType = CountryIsoType.Alpha_2,
                IsResidential = WeltaZo.Integration.Helpers.GetIndicator(inputRateRequest.IsResidential),
                State = inputRateRequest.ShipTo.State,
                StreetAddress = inputRateRequest.ShipTo.StreetAddress,
                Zip = WeltaZo.Web.Helpers.FormatZip(inputRateRequest.ShipTo.CountryCode, inputRateRequest.ShipTo.Zip)
            };

            // Every input package is copied, though the GetRate fallback later uses only the
            // first.
            packageRateRequest.PackageInfo = inputRateRequest.Packages.Select(p => new PackageInfo
            {
                ActualWeight = p.ActualWeight,
                DeclaredValue = p.DeclaredValue,
                DimHeight = p.DimHeight,
                DimLength = p.DimLength,
                DimWidth = p.DimWidth,
                IsUnboxed = WeltaZo.Integration.Helpers.GetIndicator(p.IsUnboxed)
            }).ToArray();

            return packageRateRequest;
        }

    }
}
