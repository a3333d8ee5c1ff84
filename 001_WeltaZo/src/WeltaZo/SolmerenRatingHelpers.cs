/*
 * Converts between the general rating data objects and the Solmeren rating types, mostly through
 * ShipmentHelpers.Convert. Canned success and fault responses are built as general RatingResponse
 * objects and then converted. FindPotentialServices resolves the destination country, the heaviest
 * package weight and the dates, then asks Fz.ServiceInfoProvider for services and converts each
 * one. The class holds no state, so its static methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using WeltaZo.Integration.DataObjects.Rating.SolmerenRating;
using WeltaZo.Integration.Resources;
using App.Shipping.Support;
using Message = WeltaZo.Integration.DataObjects.Rating.SolmerenRating.Message;

namespace WeltaZo
{
    public class SolmerenRatingHelpers
    {
        static SolmerenRatingHelpers() { }
        /// <summary>
        /// The private constructor blocks instances, so callers use only the static members.
        /// </summary>
        private SolmerenRatingHelpers() { }

        #region Failure Responses

        public static RatingResponse GetSuccess()
        {
            // GetSuccess converts the whole response in one Convert call. The two methods below go
            // through ConvertToSolmerenResponse, which copies Result and converts each message.
            return ShipmentHelpers.Convert<Integration.DataObjects.Rating.RatingResponse, RatingResponse>(Integration.DataObjects.Rating.RatingResponseBuilder.GetSuccess());
        }
        public static RatingResponse GetSuccessNoResults()
        {
            return ConvertToSolmerenResponse(Integration.DataObjects.Rating.RatingResponseBuilder.GetSuccess(MessageManager.GetMessage(MessageKeys.Feedback.SuccessNoResults)));
        }
        public static RatingResponse GetFaultResponse(Exception ex)
        {
            return ConvertToSolmerenResponse(Integration.DataObjects.Rating.RatingResponseBuilder.GetFaultResponse(ex));
        }

        #endregion

        #region Response

        public static RatingResponse ConvertToSolmerenResponse(Integration.DataObjects.Rating.RatingResponse response)
        {
            var solmeren = new RatingResponse();

            // A null input gives back an empty response with default Result and no Messages array,
            // rather than throwing.
            if (response == null) { return solmeren; }

            solmeren.Result = response.Result;

            var list = new List<Message>();
            // Messages are converted one at a time into the Solmeren Message type, keeping their
            // original order in the array.
            foreach (var item in response.Messages)
            {
                Message message = ShipmentHelpers.Convert<Integration.DataObjects.Rating.Message, Message>(item);
                list.Add(message);
            }
            solmeren.Messages = list.ToArray();

            return solmeren;
        }

        #endregion

        #region Service Info
        public static ServiceInfo ConvertServiceInfo(Integration.DataObjects.Rating.ServiceInfo item)
        {
            return ShipmentHelpers.Convert<Integration.DataObjects.Rating.ServiceInfo, ServiceInfo>(item);
        }

        #endregion

        #region TotalRatesRequest

        public static SolmerenRateRequest ConvertToSolmerenRateRequest(SolmerenRateAvailableRequest item)
        {
            return ShipmentHelpers.Convert<SolmerenRateAvailableRequest, SolmerenRateRequest>(item);
        }

        public static Integration.DataObjects.Rating.AddressInfo ConvertToRatingAddress(AddressInfo item)
        {
            return ShipmentHelpers.Convert<AddressInfo, Integration.DataObjects.Rating.AddressInfo>(item);
        }

        /// <summary>
        /// Scalar rate fields are copied directly, while PackageWeight and Zone go through Convert
        /// because their types differ between the two namespaces. item must not be null.
        /// </summary>
        public static SolmerenRate ConvertToSolmerenRate(Integration.DataObjects.Rating.PackageRate item)
        {
            return new SolmerenRate()
            {
                CarrierAbbreviation = item.CarrierAbbreviation,
                CarrierServiceDescription = item.CarrierServiceDescription,
                CarrierServiceCode = item.CarrierServiceCode,
                FreightClass = item.FreightClass,
                FreightDeficitRatePerHundred = item.FreightDeficitRatePerHundred,
                FreightDeficitWeight = item.FreightDeficitWeight,
                FreightDiscount = item.FreightDiscount,
                FreightMinimumCharge = item.FreightMinimumCharge,
                FreightRatePerHundred = item.FreightRatePerHundred,
                FreightTotalWeight = item.FreightTotalWeight,
                IsFreightRate = item.IsFreightRate,
                PackageWeight = ShipmentHelpers.Convert<Integration.DataObjects.Rating.PackageWeight, PackageWeight>(item.PackageWeight),
                PubRate = item.PubRate,
                NegRate = item.NegRate,
                ServiceLevel = item.ServiceLevel,
                ShipDate = item.ShipDate,
                Zone = ShipmentHelpers.Convert<Integration.DataObjects.Rating.Zone, Zone>(item.Zone)
            };
        }
        #endregion

        #region Package Info

        /// <summary>
        /// The result is a fully built List, so items is enumerated once and each element goes
        /// through the single-item overload below.
        /// </summary>
        public static IEnumerable<Integration.DataObjects.Rating.PackageInfo> ConvertToRatingPackageInfo(IEnumerable<PackageInfo> items)
        {
            var list = new List<Integration.DataObjects.Rating.PackageInfo>();
            foreach (var item in items)
            {
                list.Add(ConvertToRatingPackageInfo(item));
            }
            return list;
        }
        public static Integration.DataObjects.Rating.PackageInfo ConvertToRatingPackageInfo(PackageInfo item)
        {
            return ShipmentHelpers.Convert<PackageInfo, Integration.DataObjects.Rating.PackageInfo>(item);
        }
        #endregion

        #region Service Packages

        public static List<ServiceInfo> FindPotentialServices(AddressInfo shipTo, RatingDates dates, PackageInfo[] packages)
        {
            var country = GetCountryOrDefault(shipTo);
            // This is the heaviest single package, not a sum. For packages of 2, 5 and 3 it is 5.
            var totalWeight = packages.Max(x => x.ActualWeight);

            // Only the date part of ShipDate is used. The fallback DateTime.Now keeps the current
            // time of day.
            DateTime shipDate = dates.ShipDate != null ? dates.ShipDate.Date : DateTime.Now;
            DateTime? inHandDate = null;
            // The in-hand date stays null unless one is given, and it is passed to the provider as
            // is.
            if (dates.InhandDate != null)
            {
                inHandDate = dates.InhandDate.Date;
            }

            var services = Fz.ServiceInfoProvider.ListAvailableServices(shipDate, totalWeight, country, inHandDate);
            // A null result from the provider becomes an empty list, so callers can always
            // enumerate the return value.
            if (services == null)
            {
                return new List<ServiceInfo>();
            }

            var discounts = new List<ServiceInfo>();

            foreach (var item in services)
            {
                ServiceInfo info = ShipmentHelpers.Convert<Integration.DataObjects.Rating.ServiceInfo, ServiceInfo>(item);
                discounts.Add(info);
            }

            return discounts;
        }

        /// <summary>
        /// Returns the resolved CountryName, not the input text. Anything the lookup cannot resolve
        /// falls back to RatingDefaults.DefaultCountry.
        /// </summary>
        public static string GetCountryOrDefault(WeltaZo.Integration.DataObjects.Rating.SolmerenRating.AddressInfo item)
        {
            var country = RatingLookups.CountryLookup.ResolveCountry(item.Country);
            if (country != null) { return country.CountryName; }
            return WeltaZo.Business.Rating.RatingDefaults.DefaultCountry;
        }

        #endregion

        /// <summary>
        /// Removes every non-digit and keeps at most the first five digits. "12345-6789" becomes
        /// "123456789" and then "12345", while "K1A 0B6" gives "106", which is neither padded nor
        /// rejected. Null or empty input returns an empty string.
        /// </summary>
        public static string FormatToFiveDigitZip(string input)
        {
            if (string.IsNullOrEmpty(input)) { return string.Empty; }

            var numbers = Regex.Replace(input, @"[^\d]", string.Empty);

            if (numbers.Length > 5)
            {
                return numbers.Substring(0, 5);
            }
            return numbers;
        }
    }
}
