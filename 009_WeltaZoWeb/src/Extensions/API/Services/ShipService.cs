/*
 * Turns an API ship request into a shipment through the shipping service and maps the result back
 * into the API ShipResponse. DoShip runs its checks in a fixed order (request validation, site
 * name, package numbering, service resolution), then builds the shipment with ShipmentCreator,
 * adds export data where the destination needs it, and calls the shipping service. A requested
 * code that is not a site service but names one of the site's rate shop groups is first sent
 * through the rating service, and the site service code the rate shop returns is resolved instead.
 * Every failed check is reported through HandleActionNotCompletedResponse together with the
 * request's transaction id. The rating and shipping services are obtained through rateProxy and
 * shipProxy under the keys "ApiRate" and "ApiShip".
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Web.Components;
using WeltaZo.Web.Extensions.API.Requests;
using WeltaZo.Web.Extensions.API.Responses;

using DSPlugins = WeltaZo.Plugins.Helpers;
using ShipRequest = WeltaZo.Web.Extensions.API.Requests.Ship.ShipRequest;
using ShipResponse = WeltaZo.Web.Extensions.API.Responses.ShipResponse;
using DSShipRequest = WeltaZo.Integration.DataObjects.Shipping.ShipRequest;
using DSShipResponse = WeltaZo.Integration.DataObjects.Shipping.ShipResponse;

namespace WeltaZo.Web.Extensions.API.Services
{
    public class ShipService : BaseService
    {
        #region DoShip 
        /// <summary>
        /// Execute validations, call the shipping service and returns its response with valid tracking numbers.
        /// </summary>
        /// <param name="inputShipRequest">Request from API</param>
        /// <returns>ShipResponse</returns>
        public static ShipResponse DoShip(ShipRequest inputShipRequest)
        {
            // Validation comes first because every later step reads SiteName, Packages,
            // RequestedService or ShipTo from the request.
            ValidateRequest(inputShipRequest);
            
            if (SiteNameIsNotValid(inputShipRequest.SiteName))
                HandleActionNotCompletedResponse("Site name is not valid", inputShipRequest.TransactionId);

            // Together the start, duplicate and gap checks accept only the numbers 1..n in any
            // order; for example {3,1,2} passes, while {2,3} fails the start check.
            if (PackageNumbersSequenceInvalidStart(inputShipRequest))
                HandleActionNotCompletedResponse("Package numbers sequence must include 1", inputShipRequest.TransactionId);

            if (PackageNumbersHaveDuplicates(inputShipRequest))
                HandleActionNotCompletedResponse("Duplicate package numbers", inputShipRequest.TransactionId);

            if (PackageNumbersHaveGaps(inputShipRequest))
                HandleActionNotCompletedResponse("Package number sequence is not valid", inputShipRequest.TransactionId);

            // A null here leads either to the rate shop path below or to rejection.
            var requestedSiteService = ResolveRequestedService(inputShipRequest.SiteName, inputShipRequest.RequestedService);

            // Rate shop path: it is taken only when the code did not resolve directly and is one
            // of the site's rate shop groups. The rate shop then picks a site service code, which
            // is resolved in the same way as a directly requested code.
            if (requestedSiteService == null && SiteCarrierHelper.ListRateShopGroups(inputShipRequest.SiteName).Contains(inputShipRequest.RequestedService))
            {
                RateShopRequest rateShopRequest = MakeRateShopRequestForShip(inputShipRequest);
                // The rating service is looked up in rateProxy under "ApiRate"; the Lazy calls
                // ServiceLocator.GetRatingService only when its Value is first read.
                RateShopResponse rateResponse = rateProxy.GetOrAdd("ApiRate", new Lazy<IRateService>(() => ServiceLocator.GetRatingService())).Value.RateShop(rateShopRequest);

                // A response without RateShopRate carries no service code to ship with, so it is
                // reported as no available rate.
                if (rateResponse != null && rateResponse.RateShopRate != null)
                    requestedSiteService = ResolveRequestedService(inputShipRequest.SiteName, rateResponse.RateShopRate.SiteServiceCode);
                else
                    HandleActionNotCompletedResponse("Rate shop didn't return available rate.", inputShipRequest.TransactionId);
            }

            // Reached both for an unknown code and for a rate shop code that does not resolve for
            // the site.
            if (requestedSiteService == null) 
                HandleActionNotCompletedResponse("Requested service is not a valid service or rateshop.", inputShipRequest.TransactionId);

            // ShipmentCreator maps the API request and the resolved service into the integration
            // request; the same instance is used below for the destination check and the export
            // info.
            var shipmentCreator = new ShipmentCreator(inputShipRequest, requestedSiteService);
            DSShipRequest shippingRequest = shipmentCreator.CreateShipment();

            // Export data is needed for any country code other than "US", and also for US
            // destinations that DestinationApoFpoPTFAS flags from state and postal code.
            if (inputShipRequest.ShipTo.CountryCode != "US" || shipmentCreator.DestinationApoFpoPTFAS(inputShipRequest.ShipTo.State, inputShipRequest.ShipTo.PostalCode))
            {
                if (!IsRequestExportInfoIsValid(inputShipRequest))
                    HandleActionNotCompletedResponse("Export Info and Items are required for International shipments.", inputShipRequest.TransactionId);

                // Export info is written onto the shipment that CreateShipment already built, so
                // CreateShipment must run first.
                shipmentCreator.SetExportInfo(shippingRequest.Shipment, inputShipRequest);
            }

            // The shipping service comes from shipProxy under "ApiShip", created through
            // ServiceLocator on first use of the Lazy value.
            DSShipResponse shipResponse = shipProxy.GetOrAdd("ApiShip", new Lazy<IShippingService>(() => ServiceLocator.GetShippingService())).Value.Ship(shippingRequest);

            // A missing response or a missing inner ShippingResponse is reported with
            // MessagesNullResponseFromServer.
            if (shipResponse == null || shipResponse.ShippingResponse == null)
                HandleActionNotCompletedResponse(MessagesNullResponseFromServer, inputShipRequest.TransactionId);

            // Only a successful result is converted, because ConvertShipResponse reads Shipment,
            // Packages and CarrierLabel from the response.
            if (shipResponse.ShippingResponse.Result)
                return ConvertShipResponse(shipResponse, inputShipRequest);

            // On failure the description of the last message is passed on, together with the
            // transaction id.
            HandleActionNotCompletedResponse((shipResponse == null ? "" : shipResponse.ShippingResponse.Messages.Last().Description), inputShipRequest.TransactionId);
            return null;
        }

        /// <summary>
        /// True when the smallest package number is not 1; for example {2,3} gives a minimum of 2.
        /// A null request, or a null or empty package list, counts as valid here.
        /// </summary>
        private static bool PackageNumbersSequenceInvalidStart(ShipRequest shipRequest)
        {
            if (shipRequest == null || shipRequest.Packages == null || !shipRequest.Packages.Any()) return false;

            var packageNumberList = shipRequest.Packages.Select(p => p.PackageNumber)
                                                        .OrderBy(n => n);
            return packageNumberList.Min() != 1;
        }

        /// <summary>
        /// True when any package number occurs more than once; for example {1,2,2} groups 2 with a
        /// count of 2.
        /// </summary>
        private static bool PackageNumbersHaveDuplicates(ShipRequest shipRequest)
        {
            if (shipRequest == null || shipRequest.Packages == null || !shipRequest.Packages.Any()) return false;

            var duplicatedPackageNumbers = shipRequest.Packages
                                                      .GroupBy(p => p.PackageNumber)
                                                      .Where(g => g.Count() > 1)
                                                      .Select(g => g.Key);
            return duplicatedPackageNumbers.Any();
        }

        /// <summary>
        /// With distinct numbers, the count equals max - min + 1 only when no number is skipped.
        /// For example {1,2,4} expects 4 - 1 + 1 = 4 but has 3. Duplicates also make the counts
        /// differ: {1,2,2} has 3 against an expected 2.
        /// </summary>
        private static bool PackageNumbersHaveGaps(ShipRequest shipRequest)
        {
            if (shipRequest == null || shipRequest.Packages == null || !shipRequest.Packages.Any()) return false;

            var orderedNumberList = shipRequest.Packages
                                               .Select(p => p.PackageNumber)
                                               .OrderBy(n => n)
                                               .ToList();
            var minNumber = orderedNumberList.Min();
            var maxNumber = orderedNumberList.Max();
            var expectedCount = maxNumber - minNumber + 1;

            return orderedNumberList.Count != expectedCount;
        }

        /// <summary>
        /// Builds the rate shop request used only on DoShip's rate shop path, with the requested
        /// service acting as the rate shop group.
        /// </summary>
        private static RateShopRequest MakeRateShopRequestForShip(ShipRequest inputShipRequest)
        {
            // The ship date text is converted using the site's time zone, and
            // IncludeDefaultServiceLevel is set on every request.
            var request = new RateShopRequest
            {
                SiteName = inputShipRequest.SiteName,
                RateShopGroup = inputShipRequest.RequestedService,
                RateShopType = RateShopType.RateShop,
                RateShopDates = new RateShopDates
                {
                    ShipDate = new RateShopDate
                    {
                        Date = ConvertStringToDateTimeBasedOnSiteTimeZone(inputShipRequest.ShipDate, inputShipRequest.SiteName)
                    },
                    IncludeDefaultServiceLevel = true
                }
            };
            // InhandDate is set only when the in-hand text parses; otherwise the rate shop
            // receives the ship date alone.
            if (DateTime.TryParse(inputShipRequest.InHandDate, out DateTime inHandDate))
                request.RateShopDates.InhandDate = new RateShopDate { Date = inHandDate };

            // Saturday delivery is flagged when the in-hand date falls on a Saturday. The postal
            // code is formatted according to the country code, and the country is sent as an
            // alpha-2 code.
            request.ShipTo = new AddressInfo
            {
                IsSaturdayDelivery = !string.IsNullOrEmpty(inputShipRequest.InHandDate) && DateTime.Parse(inputShipRequest.InHandDate).DayOfWeek == DayOfWeek.Saturday,
                City = inputShipRequest.ShipTo.City,
                Country = inputShipRequest.ShipTo.CountryCode,
                CountryIsoType = CountryIsoType.Alpha2,
                IsResidential = inputShipRequest.IsResidentialDelivery.GetIndicator(),
                State = inputShipRequest.ShipTo.State,
                StreetAddress = inputShipRequest.ShipTo.AddressLine1,
                Zip = inputShipRequest.ShipTo.CountryCode.FormatZip(inputShipRequest.ShipTo.PostalCode)
            };

            var packageInfoList = new List<PackageInfo>();
            // Each request package yields one PackageInfo, in request order. Only weight, declared
            // value, dimensions and the unboxed indicator are passed on; package numbers are not.
            foreach (var package in inputShipRequest.Packages)
            {
                var packageInfo = new PackageInfo
                {
                    ActualWeight = package.ActualWeight,
                    DeclaredValue = package.DeclaredValue,
                    DimHeight = package.DimHeight,
                    DimLength = package.DimLength,
                    DimWidth = package.DimWidth,
                    IsUnboxed = package.IsUnboxed.GetIndicator()
                };
                packageInfoList.Add(packageInfo);
            }
            request.PackageInfo = packageInfoList.ToArray();

            return request;
        }

        /// <summary>
        /// Maps the integration ship response into the API ShipResponse. DoShip calls it only after
        /// Result is true, so Success comes out true and Message empty.
        /// </summary>
        private static ShipResponse ConvertShipResponse(DSShipResponse dsShipResponse, ShipRequest inputShipRequest)
        {
            // RequestedService, BillingAccountNumber and BillingType are echoed from the request,
            // and everything else comes from the service response. On the rate shop path,
            // RequestedService therefore holds the group name while ActualService holds the
            // carrier code actually used. The ship date fields read Packages[0], so at least one
            // package must be returned. Totals are rounded to 2 places with Math.Round's default
            // to-even rule, so 12.345 becomes 12.34 and 12.355 becomes 12.36. CountryCode is
            // looked up from the country name.
            var shipResponse = new ShipResponse
            {
                Success = dsShipResponse.ShippingResponse.Result,
                Message = dsShipResponse.ShippingResponse.Result ? "" : (dsShipResponse.ShippingResponse.Messages == null) ? "" : dsShipResponse.ShippingResponse.Messages.Last().Description.ToString(),
                TransactionId = inputShipRequest.TransactionId,
                ActualService = dsShipResponse.Shipment.ShipResult.ShippingService.CarrierServiceCode,
                ActualServiceName = dsShipResponse.Shipment.ShipResult.ShippingService.CarrierServiceDescription,
                BillingAccountNumber = inputShipRequest.BillingAccountNumber,
                BillingType = inputShipRequest.BillingType,
                CarrierAbbreviation = dsShipResponse.Shipment.ShipResult.ShippingService.CarrierAbbreviation,
                CarrierName = DSPlugins.SimpleCarrierInfoHelper.GetSimpleCarrierInfo(dsShipResponse.Shipment.ShipResult.ShippingService.CarrierAbbreviation).NameInfo.CarrierName,
                OrderNumber = dsShipResponse.Shipment.ShipmentIdentifier.OrderNumber,
                ReferenceS1 = dsShipResponse.Shipment.Reference.ReferenceS1,
                ReferenceS2 = dsShipResponse.Shipment.Reference.ReferenceS2,
                ReferenceS3 = dsShipResponse.Shipment.Reference.ReferenceS3,
                ReferenceS4 = dsShipResponse.Shipment.Reference.ReferenceS4,
                RequestedService = inputShipRequest.RequestedService,
                ShipDateHourMinute = dsShipResponse.Shipment.Packages[0].ShipDateTime.Date.ToString("HH:mm"),
                ShipDateTime = dsShipResponse.Shipment.Packages[0].ShipDateTime.Date,
                ShipDateYearMonthDay = dsShipResponse.Shipment.Packages[0].ShipDateTime.Date.ToString("yyyy-MM-dd"),
                ShipmentNumber = dsShipResponse.Shipment.ShipmentIdentifier.ShipmentNumber,
                ShipmentTotalActualWeight = dsShipResponse.Shipment.ShipResult.TotalActualWeight,
                ShipmentTotalShipWeight = dsShipResponse.Shipment.ShipResult.TotalShipWeight,
                ShipmentTotalAmountNeg = Math.Round(dsShipResponse.Shipment.ShipResult.GrandTotalNegRate, 2),
                ShipmentTotalAmountPub = Math.Round(dsShipResponse.Shipment.ShipResult.GrandTotalPubRate, 2),
                ShipToReference = dsShipResponse.Shipment.ShipToAddress.ReferenceNumber,
                SiteName = dsShipResponse.Shipment.SiteAccount.SiteName,
                TotalPackages = dsShipResponse.Shipment.ShipResult.TotalPackages,
                ShipTo = new ShippingPartyResponse
                {
                    AddressLine1 = dsShipResponse.Shipment.ShipToAddress.AddressLine1,
                    AddressLine2 = dsShipResponse.Shipment.ShipToAddress.AddressLine2,
                    AddressLine3 = dsShipResponse.Shipment.ShipToAddress.AddressLine3,
                    City = dsShipResponse.Shipment.ShipToAddress.City,
                    CompanyName = dsShipResponse.Shipment.ShipToAddress.CompanyName,
                    ContactName = dsShipResponse.Shipment.ShipToAddress.ContactName,
                    CountryCode = DSPlugins.CountryHelper.GetCountryInfo(dsShipResponse.Shipment.ShipToAddress.CountryName, false).IsoAlpha2,
                    EmailAddress = dsShipResponse.Shipment.ShipToAddress.EmailAddress,
                    PhoneNumber = dsShipResponse.Shipment.ShipToAddress.PhoneNumber,
                    PostalCode = dsShipResponse.Shipment.ShipToAddress.PostalCode,
                    State = dsShipResponse.Shipment.ShipToAddress.State
                },
                Packages = new List<ResponsePackage>()
            };

            // Each shipped package becomes one ResponsePackage. ShipWeight takes the package's
            // ActualWeight, and ShipTimestamp counts milliseconds since the Unix epoch; for
            // example, a date one day after the epoch gives 86,400,000.
            foreach (var pack in dsShipResponse.Shipment.Packages)
            {
                var respPackage = new ResponsePackage
                {
                    PackageNumber = pack.PackageIdentifier.PackageNumber,
                    TrackingNumber = pack.ShipResult.TrackingNumber,
                    AlTrackingNumber = pack.ShipResult.ReturnTrackingNumber,
                    ShipWeight = pack.ActualWeight,
                    ShipTimestamp = (long)(pack.ShipDateTime.Date - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds,
                    PubRate = pack.ShipResult.ShipPubRate,
                    NegRate = pack.ShipResult.ShipNegRate,
                    ReferenceP1 = pack.Reference.ReferenceP1,
                    ReferenceP2 = pack.Reference.ReferenceP2,
                    Height = pack.Height,
                    Width = pack.Width,
                    Length = pack.Length
                };

                // Labels are matched by package number; a package with no matching carrier label
                // is returned with Label left null.
                var carrierLabel = dsShipResponse.CarrierLabel.FirstOrDefault(l => l.PackageNumber.Equals(pack.PackageIdentifier.PackageNumber));
                if (carrierLabel != null)
                {
                    respPackage.Label = new Label
                    {
                        EncodedLabel = carrierLabel.Label,
                        Type = carrierLabel.LabelType.ToString()
                    };
                }

                shipResponse.Packages.Add(respPackage);
            }

            return shipResponse;
        }

        /// <summary>
        /// Returns a SiteService carrying the carrier abbreviation, carrier service code and site
        /// service code from the site's service summary, or null when the site has no summary for
        /// that code.
        /// </summary>
        private static SiteService ResolveRequestedService(string siteName, string requestedService)
        {
            var serviceSummary = SiteCarrierHelper.GetSiteServiceSummary(siteName, requestedService);
            
            return serviceSummary == null ? null : new SiteService
            {
                CarrierAbbreviation = serviceSummary.CarrierAbbreviation,
                CarrierServiceCode = serviceSummary.CarrierServiceCode,
                SiteServiceCode = serviceSummary.SiteServiceCode
            };
        }

        /// <summary>
        /// International shipments need an ExportInfo with at least one item; a null ExportInfo,
        /// null Items or empty Items all fail.
        /// </summary>
        private static bool IsRequestExportInfoIsValid(ShipRequest inputShipRequest)
        {
            if (inputShipRequest.ExportInfo == null)
                return false;

            if (inputShipRequest.ExportInfo.Items == null || inputShipRequest.ExportInfo.Items.Count == 0)
                return false;

            return true;
        }
        
        #endregion
    }
}
