/*
 * Rates one RSD package by sending an estimate request to the carrier's web service and turning
 * the returned price into a PackageRate. The constructor resolves the destination country, package
 * weight, site service, origin address and site account once and stores them in readonly fields.
 * It fails early when the site service or the RSD account properties are missing.
 * GetNegotiatedRate then builds the request from those fields, clamping the pickup and
 * deliver-between times into time-of-day windows taken from the account properties or defaults,
 * and it rejects destinations beyond a configured maximum distance.
 */
using System;
using WeltaZo.Core;
using WeltaZo.Core.Rating;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Rsd.Native
{
    internal class RsdRatingManager : RatingManagerBase
    {
        protected readonly CarrierServiceData CarrierServiceData;
        protected readonly WeltaZo.Integration.DataObjects.Shipping.SiteService SiteServiceConfig;
        protected readonly DateTime ShipDate;
        protected readonly WeltaZo.Integration.DataObjects.Rating.PackageWeight PackageWeight;
        protected readonly AddressInfo ShipToAddressInfo;
        protected readonly WeltaZo.Integration.DataObjects.Rating.Country ShipToCountry;
        protected readonly WeltaZo.Integration.DataObjects.Rating.PackageInfo PackageInfo;
        protected readonly WeltaZo.Integration.DataObjects.Rating.AccountIdentifier AccountIdentifier;
        protected readonly WeltaZo.Integration.DataObjects.Shipping.Address OriginAddress;
        /// <summary>
        /// Never null after construction, because the constructor throws RatingException otherwise,
        /// so the request helpers read it without checks.
        /// </summary>
        protected readonly WeltaZo.Integration.DataObjects.Management.RsdAccountProperties AccountProperties;

        public RsdRatingManager(string siteName,
                       string siteServiceCode,
                       string carrierAbbreviation,
                       string siteAccountName,
                       string siteAccountNumber,
                       string shipToStreetAddress,
                       string shipToCity,
                       string shipToState,
                       string shipToZip,
                       string shipToCountry,
                       string originCountry,
                       CountryIsoType countryIsoType,
                       decimal actualWeight,
                       int length,
                       int width,
                       int height,
                       DateTime shipDate,
                       decimal declaredValue,
                       bool isResidential,
                       bool isSaturdayDelivery)
        {
            ShipDate = shipDate;
            
            // The country is resolved using the given ISO type, and the address keeps its alpha-2
            // code, so later code sees alpha-2 whatever type the caller passed.
            ShipToCountry = CountryLookup.GetCountry(shipToCountry, countryIsoType);

            ShipToAddressInfo = new AddressInfo
            {
                StreetAddress = shipToStreetAddress,
                City = shipToCity,
                State = shipToState,
                Zip = shipToZip,
                Country = ShipToCountry.IsoAlpha2,
                CountryIsoType = CountryIsoType.ISO3166_1_alpha2,
                IsResidential = isResidential,
                IsSaturdayDelivery = isSaturdayDelivery
            };

            var package = new WeltaZo.Integration.DataObjects.Rating.PackageInfo
            {
                ActualWeight = actualWeight,
                DimHeight = height,
                DimLength = length,
                DimWidth = width,
                DeclaredValue = decimal.Round(declaredValue, 2)
            };

            PackageInfo = package;
            CarrierServiceData = CarrierServiceData.GetCarrierServiceData(siteName, siteServiceCode);
            // Calculated once here; GetPackageWeight returns this same object, and its ShipWeight
            // is copied into each rate.
            PackageWeight = new PackageWeightCalculator(CarrierServiceData).GetPackageWeight(shipDate, PackageInfo.ActualWeight, PackageInfo.DimLength, PackageInfo.DimWidth, PackageInfo.DimHeight, 0, false);

            SiteConfiguration siteConfiguration = SiteConfigurationManager.Instance.GetSiteConfiguration(siteName);

            WeltaZo.Integration.DataObjects.Management.SiteService tempSiteService = siteConfiguration.GetSiteService(siteServiceCode);

            // Thrown before the account is looked up, so a bad site service code is reported even
            // when the account is also wrong.
            if (tempSiteService == null)
                throw RatingUtility.WrapException(Integration.Resources.MessageKeys.Exceptions.NotFound, "Site Service");

            SiteServiceConfig = CarrierUtility.GetSiteService(tempSiteService);
            OriginAddress = siteConfiguration.ShipFromAddress;
            WeltaZo.Integration.DataObjects.Management.Account tempSiteAccount = siteConfiguration.GetSiteAccount(carrierAbbreviation, siteAccountName, siteAccountNumber);

            AccountIdentifier = new WeltaZo.Integration.DataObjects.Rating.AccountIdentifier
            {
                SiteName = siteName,
                CarrierAbbreviation = tempSiteAccount.CarrierAbbreviation,
                SiteAccountName = tempSiteAccount.AccountName,
                SiteAccountNumber = tempSiteAccount.AccountNumber
            };

            // An account whose properties are of another carrier's type gives null here and then
            // fails with the Required-parameter message below.
            AccountProperties = tempSiteAccount.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.RsdAccountProperties;

            if (AccountProperties == null)
            {
                throw new RatingException(Integration.Resources.MessageManager.GetMessage(Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.RsdAccountProperties"),
                    Integration.Resources.MessageManager.GetMessageNumber(Integration.Resources.MessageKeys.Exceptions.Parameters.Required));
            }
        }

        #region Public Members

        /// <summary>
        /// Each call sends a new estimate request, and nothing is cached between calls. The
        /// distance check comes before pricing, so an out-of-range destination throws instead of
        /// returning a rate.
        /// </summary>
        public PackageRate GetNegotiatedRate()
        {
            RsdRateWebClient client = new RsdRateWebClient(AccountProperties.TransactionMode);

            Api.EstimateRequest estimateRequest = GetEstimateRequest();

            Api.EstimateResponse estimateResponse = client.EstimateRate(estimateRequest);

            if (IsDestinationUnavailable(estimateResponse.EstimatedDistance))
            {
                throw RatingUtility.WrapException(Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, CarrierServiceData.CarrierServiceCode);
            }

            PackageRate rate = GetPackageRate(estimateResponse.Price, estimateResponse.RouteCode);

            return rate;
        }

        public WeltaZo.Integration.DataObjects.Rating.PackageWeight GetPackageWeight()
        {
            return PackageWeight;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// The three times are computed in order because each depends on the one before: pickup
        /// from the ship date, window start from pickup, and window end from start. The helpers
        /// return DateTimeKind.Local values, so XmlDateTimeSerializationMode.Utc converts each to
        /// UTC and writes it with a Z suffix.
        /// </summary>
        protected Api.EstimateRequest GetEstimateRequest()
        {
            DateTime pickupDate = GetPickupDate(ShipDate);

            DateTime deliverBetweenStart = GetDeliverBetweenStartDate(pickupDate);

            DateTime deliverBetweenEnd = GetDeliverBetweenEndDate(deliverBetweenStart);

            Api.EstimateRequest output = new Api.EstimateRequest();

            output.DeliverBetween = new Api.DeliverBetween
            {
                Start = System.Xml.XmlConvert.ToString(deliverBetweenStart, System.Xml.XmlDateTimeSerializationMode.Utc),
                End = System.Xml.XmlConvert.ToString(deliverBetweenEnd, System.Xml.XmlDateTimeSerializationMode.Utc)
            };

            output.DeliveryLocation = new Api.DeliveryLocation
            {
                Address = new Api.Address
                {
                    City = ShipToAddressInfo.City,
                    State = ShipToAddressInfo.State,
                    Street1 = ShipToAddressInfo.StreetAddress,
                    Zip = new ZipCode(ShipToAddressInfo.Zip).Zip5
                }
            };

            // The whole package is sent as a single item of quantity 1.
            output.Items = new[]
            {
                new Api.Item
                {
                    Description="Package",
                    Height = PackageInfo.DimHeight,
                    Length = PackageInfo.DimLength,
                    Quantity = 1,
                    Value = GetEstimateValue(),
                    Weight = Convert.ToDouble(PackageInfo.ActualWeight),
                    Width = PackageInfo.DimWidth
                }
            };

            output.PickupAfter = System.Xml.XmlConvert.ToString(pickupDate, System.Xml.XmlDateTimeSerializationMode.Utc);

            output.PickupLocation = new Api.PickupLocation
            {
                Address = new Api.Address
                {
                    City = OriginAddress.City,
                    Name = OriginAddress.CompanyName,
                    State = OriginAddress.State,
                    Street1 = OriginAddress.AddressLine1,
                    Street2 = OriginAddress.AddressLine2,
                    Zip = new ZipCode(OriginAddress.PostalCode).Zip5
                }
            };

            return output;
        }

        /// <summary>
        /// Clamps the pickup time into the account's deliver-between window, which defaults to
        /// 6:00–20:00. The bounds are placed on today's date, not on the pickup's date. With
        /// defaults, a 05:00 pickup today gives 06:00 today, 21:00 today gives 06:00 tomorrow, and
        /// 14:00 stays 14:00.
        /// </summary>
        protected DateTime GetDeliverBetweenStartDate(DateTime pickupDate)
        {
            DateTime earliestTime = DateTime.Today + GetTimeSpan(AccountProperties.DeliverBetweenEarliest, "6:00");
            DateTime latestTime = DateTime.Today + GetTimeSpan(AccountProperties.DeliverBetweenLatest, "20:00");

            if (pickupDate < earliestTime)
                return new DateTime(earliestTime.Year, earliestTime.Month, earliestTime.Day, earliestTime.TimeOfDay.Hours, earliestTime.TimeOfDay.Minutes, earliestTime.TimeOfDay.Seconds, DateTimeKind.Local);

            if (pickupDate > latestTime)
            {
                DateTime nextDay = earliestTime.AddDays(1);
                return new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, nextDay.TimeOfDay.Hours, nextDay.TimeOfDay.Minutes, nextDay.TimeOfDay.Seconds, DateTimeKind.Local);
            }

            return new DateTime(pickupDate.Year, pickupDate.Month, pickupDate.Day, pickupDate.TimeOfDay.Hours, pickupDate.TimeOfDay.Minutes, pickupDate.TimeOfDay.Seconds, DateTimeKind.Local);
        }

        /// <summary>
        /// Ends the window at DeliverBetweenLatest on the start's own date, with a default of 22:00
        /// here against 20:00 for the start clamp. If that leaves under two hours, two hours are
        /// added. A 21:00 start gives 22:00, which is only one hour, so the end becomes 00:00 the
        /// next day; a 14:00 start ends at 22:00.
        /// </summary>
        protected DateTime GetDeliverBetweenEndDate(DateTime deliverBetweenStart)
        {
            DateTime deliverBetween = deliverBetweenStart.Date + GetTimeSpan(AccountProperties.DeliverBetweenLatest, "22:00");

            if ((deliverBetween - deliverBetweenStart).TotalHours < 2)
            {
                deliverBetween += new TimeSpan(2, 0, 0);
            }

            return new DateTime(deliverBetween.Year, deliverBetween.Month, deliverBetween.Day, deliverBetween.TimeOfDay.Hours, deliverBetween.TimeOfDay.Minutes, deliverBetween.TimeOfDay.Seconds, DateTimeKind.Local);
        }

        /// <summary>
        /// Same clamping as the deliver-between start, but against the PickupReady bounds. Only a
        /// ship time inside the window gets the buffer: 10:00:00 with the default 90 seconds
        /// becomes 10:01:30, while clamped times are used as they are.
        /// </summary>
        protected DateTime GetPickupDate(DateTime shipDate)
        {
            DateTime earliestTime = DateTime.Today + GetTimeSpan(AccountProperties.PickupReadyEarliest, "6:00");
            DateTime latestTime = DateTime.Today + GetTimeSpan(AccountProperties.PickupReadyLatest, "20:00");

            if (shipDate < earliestTime)
                return new DateTime(earliestTime.Year, earliestTime.Month, earliestTime.Day, earliestTime.TimeOfDay.Hours, earliestTime.TimeOfDay.Minutes, earliestTime.TimeOfDay.Seconds, DateTimeKind.Local);

            if (shipDate > latestTime)
            {
                DateTime nextDay = earliestTime.AddDays(1);
                return new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, nextDay.TimeOfDay.Hours, nextDay.TimeOfDay.Minutes, nextDay.TimeOfDay.Seconds, DateTimeKind.Local);
            }

            DateTime temp = shipDate.AddSeconds(PickupAfterBufferSeconds);
            return new DateTime(temp.Year, temp.Month, temp.Day, temp.TimeOfDay.Hours, temp.TimeOfDay.Minutes, temp.TimeOfDay.Seconds, DateTimeKind.Local);
        }

        /// <summary>
        /// Parses a time of day in HH:mm or H:mm with the invariant culture, so "7:30" and "07:30"
        /// both give 07:30. Values such as "19:30:00", "7:30 PM" or an empty value fall back to
        /// defaultTod. The default is parsed with ParseExact and would throw if it did not match
        /// these formats.
        /// </summary>
        protected TimeSpan GetTimeSpan(string propertyValue, string defaultTod)
        {
            string[] timeFormats = new string[] { "HH:mm", "H:mm" };

            if (!string.IsNullOrEmpty(propertyValue))
            {
                if (DateTime.TryParseExact(propertyValue, timeFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime propTime))
                {
                    return propTime.TimeOfDay;
                }
            }

            return DateTime.ParseExact(defaultTod, timeFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None).TimeOfDay;
        }

        /// <summary>
        /// Read from app settings on every access. Values that don't parse with the current
        /// culture, or are zero or negative, give 90 seconds: "120" gives 120, while "0" or "-5"
        /// give 90.
        /// </summary>
        protected double PickupAfterBufferSeconds
        {
            get
            {
                string setting = System.Configuration.ConfigurationManager.AppSettings["RsdPickupAfterBuffer"];

                if (!string.IsNullOrEmpty(setting))
                {
                    if (double.TryParse(setting, out double seconds))
                    {
                        if (seconds > 0)
                            return seconds;
                    }
                }

                return 90;
            }
        }

        /// <summary>
        /// A positive declared value is sent as is. Otherwise a positive
        /// RsdDefaultItemValueForEstimate setting is used, and failing both the value is 78.
        /// </summary>
        protected double GetEstimateValue()
        {
            if (PackageInfo.DeclaredValue > 0)
                return Convert.ToDouble(PackageInfo.DeclaredValue);

            string setting = System.Configuration.ConfigurationManager.AppSettings["RsdDefaultItemValueForEstimate"];

            if (!string.IsNullOrEmpty(setting))
            {
                if (double.TryParse(setting, out double result))
                {
                    if (result > 0)
                        return result;
                }
            }

            return 78;
        }

        #region Get Rate

        /// <summary>
        /// The published and negotiated rates are both the estimated price, and the zone is always
        /// 0. The account identifier is copied into a new object, so the returned rate does not
        /// share the field's instance.
        /// </summary>
        private PackageRate GetPackageRate(double price, string routeCode)
        {
            PackageRate rateInfo = new PackageRate
            {
                PubRate = Convert.ToDecimal(price),
                NegRate = Convert.ToDecimal(price),
                CarrierAbbreviation = SiteServiceConfig.CarrierAbbreviation,
                CarrierServiceCode = CarrierServiceData.CarrierServiceCode,
                CarrierServiceDescription = CarrierServiceData.CarrierServiceDescription,
                SiteServiceCode = SiteServiceConfig.SiteServiceCode,
                SiteServiceDescription = SiteServiceConfig.SiteServiceDescription,
                SiteName = AccountIdentifier.SiteName,
                ShipDate = ShipDate,
                ServiceLevel = CarrierServiceData.ServiceLevel,
                Zone = new WeltaZo.Integration.DataObjects.Rating.Zone
                {
                    ZoneNumber = 0
                },
                RouteCode = routeCode,
                PackageWeight = new WeltaZo.Integration.DataObjects.Rating.PackageWeight
                {
                    ActualWeight = PackageInfo.ActualWeight,
                    DimHeight = PackageInfo.DimHeight,
                    DimLength = PackageInfo.DimLength,
                    DimWidth = PackageInfo.DimWidth,
                    ShipWeight = GetPackageWeight().ShipWeight
                },
                AccountIdentifier = new WeltaZo.Integration.DataObjects.Rating.AccountIdentifier
                {
                    SiteName = AccountIdentifier.SiteName,
                    CarrierAbbreviation = AccountIdentifier.CarrierAbbreviation,
                    SiteAccountNumber = AccountIdentifier.SiteAccountNumber,
                    SiteAccountName = AccountIdentifier.SiteAccountName
                }
            };

            return rateInfo;
        }

        /// <summary>
        /// Only a positive distance is checked, against MaxDistanceForEstimate read from the RSD
        /// carrier settings on each call; a missing or non-positive maximum means no limit. With a
        /// maximum of 50, a distance of 50 is accepted and 50.1 is rejected.
        /// </summary>
        protected bool IsDestinationUnavailable(double distance)
        {
            if (distance > 0)
            {
                int? maxDistance = CarrierUtility.GetValueInt(new CarrierConfigSettings("RSD").GetSettingPath("MaxDistanceForEstimate"));

                if (maxDistance != null && maxDistance > 0)
                {
                    return distance > (double)maxDistance;
                }
            }

            return false;
        }

        #endregion

        #endregion

    }
}
