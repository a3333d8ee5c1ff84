/*
 * Turns a service type code, a lookup of named accessorials and an optional package weight into a
 * service code string, and throws a CarrierModuleException when none can be found. MapServiceCode
 * first normalizes the type code. When a "Content - Hazmat" accessorial is present, it tries the
 * fixed hazmat table in GetHazmatServiceTypeCode. Otherwise, or when that table has no entry, bHg
 * and GetExtraServiceCode turn each accessorial into an integer extra-service code, and
 * GetServiceCode resolves the type plus that code list. Insurance tiers rest on the accessorial
 * amount as converted by ShipmentHelpers.ft, compared strictly against 500.00.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using at;

namespace ServiceCodes
{
    internal sealed partial class ServiceCodeMapper
    {
        /// <summary>
        /// Picks a code in a fixed order: the hazmat table first, then GetServiceCode over the
        /// extra-service list, then a retry for "EX" with only code 986. A null or empty
        /// serviceTypeCode skips all of this and goes straight to the exception.
        /// </summary>
        public static string MapServiceCode(string serviceTypeCode, App.Shipping.Support.ShipmentReferenceLookup accessorials, decimal? packageActualWeight)
        {
            // A null weight counts as not under one pound. For example, 0.5m gives true, while
            // 1.0m and null both give false.
            var isLessThanOnePound = packageActualWeight.HasValue && packageActualWeight.Value < 1.0m;

            if (!string.IsNullOrEmpty(serviceTypeCode))
            {
                // "EM" is matched case-insensitively and becomes "EX"; any other code is
                // upper-cased, so "pm" becomes "PM". The later checks compare against upper-case
                // literals, so they depend on this step.
                var serviceType = string.Compare("EM", serviceTypeCode, true) == 0 ? "EX" : serviceTypeCode.ToUpper();

                if (IsHazmat(accessorials))
                {
                    // An empty result, for example for a type outside EX, PM, FC, GA, PS and LW,
                    // does not fail here; control falls through to the general mapping below.
                    var hazmatSTC = GetHazmatServiceTypeCode(serviceType, isLessThanOnePound, accessorials);

                    if (!string.IsNullOrEmpty(hazmatSTC))
                        return hazmatSTC;
                }

                // With addTracking left at its default, the list always holds 920, and it also
                // holds 986 when the type is "EX".
                var items = bHg(serviceType, accessorials);

                var stc = GetServiceCode(serviceType, items, isLessThanOnePound);

                if (!string.IsNullOrEmpty(stc))
                    return stc;

                if (serviceType == "EX" && !items.Contains(986))
                {
                    var newItems = new[] { 986 };
                    var finalSTC = GetServiceCode(serviceType, newItems, isLessThanOnePound);

                    if (!string.IsNullOrEmpty(finalSTC))
                        return finalSTC;
                }
            }

            // Reached when the type code is null or empty, or when no lookup above produced a
            // non-empty code.
            throw new WeltaZo.Integration.Exceptions.CarrierModuleException(
                "Transaction failed. Unable to determine STC");
        }

        private static bool IsHazmat(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            return accessorials.ContainsName("Content - Hazmat");
        }

        private static string GetHazmatValue(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            var hazmat = accessorials.FindByName("Content - Hazmat");

            if (hazmat != null)
                return hazmat.OptionValue ?? string.Empty;

            return string.Empty;
        }

        /// <summary>
        /// A missing "Insurance" accessorial yields 0.00, so every "&gt; 500.00" test that uses it
        /// picks the lower tier.
        /// </summary>
        private static decimal GetInsuredValue(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            var insurance = accessorials.FindByName("Insurance");

            if (insurance != null)
                return App.Shipping.Support.ShipmentHelpers.ft(insurance.Amount);

            return 0.00m;
        }

        /// <summary>
        /// Within each type, the order of the checks sets precedence when several accessorials are
        /// present. For "EX" with both Insurance and Adult Signature Required, the result is "764"
        /// because adult signature is tested first. For "PM", signature confirmation is tested
        /// before adult signature instead. Weight only matters for "FC" and "GA".
        /// </summary>
        private static string GetHazmatServiceTypeCode(string serviceTypeCode, bool isLessThanOnePound, App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            if (string.IsNullOrEmpty(serviceTypeCode))
                return string.Empty;

            if (!IsHazmat(accessorials))
                return string.Empty;

            if (serviceTypeCode == "EX")
            {
                if (accessorials.ContainsName("Adult Signature Required") ||
                    accessorials.ContainsName("Adult Signature Restricted Delivery"))
                    return "764";

                if (accessorials.ContainsName("Insurance Restricted Delivery"))
                    return "763";

                if (accessorials.ContainsName("Insurance"))
                    return "762";

                if (accessorials.ContainsName("Signature Confirmation") ||
                    accessorials.ContainsName("Signature Confirmation Restricted Delivery"))
                    return "761";

                return "760";
            }

            if (serviceTypeCode == "PM")
            {
                if (accessorials.ContainsName("Signature Confirmation") ||
                    accessorials.ContainsName("Signature Confirmation Restricted Delivery"))
                    return "063";

                if (accessorials.ContainsName("Adult Signature Required") ||
                    accessorials.ContainsName("Adult Signature Restricted Delivery"))
                    return "075";

                if (accessorials.ContainsName("Insurance"))
                {
                    // The test is strictly greater, so an insured value of exactly 500.00 gives
                    // "120" and 500.01 gives "323".
                    if (GetInsuredValue(accessorials) > 500.00m)
                        return "323";

                    return "120";
                }

                return "116";
            }

            if (serviceTypeCode == "FC" || serviceTypeCode == "GA")
            {
                // Packages under one pound use the 16x/18x codes; all others, including those with
                // unknown weight, use the 36x/38x codes below.
                if (isLessThanOnePound)
                {
                    // Any one of the four signature variants is enough, and it takes precedence
                    // over insurance.
                    if (accessorials.ContainsAnyName(new[] { "Signature Confirmation", "Signature Confirmation Restricted Delivery", "Adult Signature Required",
                            "Adult Signature Restricted Delivery" }))
                        return "166";

                    if (accessorials.ContainsName("Insurance"))
                    {
                        if (GetInsuredValue(accessorials) > 500.00m)
                            return "186";

                        return "185";
                    }

                    return "184";
                }

                if (accessorials.ContainsAnyName(new[] { "Signature Confirmation", "Signature Confirmation Restricted Delivery", "Adult Signature Required",
                        "Adult Signature Restricted Delivery" }))
                    return "383";

                if (accessorials.ContainsName("Insurance"))
                {
                    if (GetInsuredValue(accessorials) > 500.00m)
                        return "365";

                    return "363";
                }

                return "362";
            }

            if (serviceTypeCode == "PS")
            {
                // "PS" has a single insurance code with no value tier, so GetInsuredValue is not
                // consulted.
                if (accessorials.ContainsName("Insurance"))
                    return "483";

                return "395";
            }

            if (serviceTypeCode == "LW")
            {
                if (accessorials.ContainsName("Insurance"))
                {
                    if (GetInsuredValue(accessorials) > 500.00m)
                        return "787";

                    return "786";
                }

                return "785";
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds one entry per accessorial that GetExtraServiceCode recognizes, in lookup order,
        /// and drops the unrecognized ones. Entries are not deduplicated except for 920. For
        /// example, "EX" with Signature Confirmation and Insurance gives [981, 925, 986, 920].
        /// </summary>
        public static int[] bHg(string serviceTypeCode, App.Shipping.Support.ShipmentReferenceLookup accessorials, bool addTracking = true)
        {
            var list = new List<Int32>();

            foreach (App.Shipping.Support.ReferenceValue acc in accessorials)
            {
                var stcInt = GetExtraServiceCode(serviceTypeCode, acc);

                if (stcInt.HasValue)
                    list.Add(stcInt.Value);
            }

            // 986 is appended for "EX" whether or not an accessorial already mapped to 986, such
            // as "PO to Addressee".
            if (serviceTypeCode == "EX")
                list.Add(986);

            if (addTracking)
            {
                // The contains check keeps 920 from being added a second time when "Delivery
                // Confirmation" or "USPS Tracking" already produced it.
                if (!list.Contains(920))
                    list.Add(920);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Matches the accessorial name case-insensitively against a fixed list and returns null
        /// when nothing matches. The first match wins. Because the "EX" rules come first, Signature
        /// Confirmation on "EX" gives 981 instead of 921, and Insurance on "EX" gives 925 whatever
        /// the amount.
        /// </summary>
        private static Int32? GetExtraServiceCode(string serviceTypeCode, App.Shipping.Support.ReferenceValue item)
        {
            if (serviceTypeCode == "EX" && string.Compare(item.ServiceName, "Signature Confirmation", true) == 0)
            {
                return 981;
            }

            if (serviceTypeCode == "EX" && string.Compare(item.ServiceName, "Insurance", true) == 0)
            {
                return 925;
            }

            if (string.Compare(item.ServiceName, "Delivery Confirmation", true) == 0)
            {
                return 920;
            }

            // For types other than "EX", the code depends on the item's own amount: an amount of
            // 600 gives 931, and exactly 500.00 gives 930.
            if (string.Compare(item.ServiceName, "Insurance", true) == 0)
            {
                if (App.Shipping.Support.ShipmentHelpers.ft(item.Amount) > 500.00m)
                {
                    return 931;
                }

                return 930;
            }

            if (string.Compare(item.ServiceName, "Adult Signature Required", true) == 0)
            {
                return 922;
            }
            if (string.Compare(item.ServiceName, "Adult Signature Restricted Delivery", true) == 0)
            {
                return 923;
            }

            if (string.Compare(item.ServiceName, "Certified  Mail Adult Signature Required", true) == 0)
            {
                return 912;
            }

            if (string.Compare(item.ServiceName, "Certified Mail", true) == 0)
            {
                return 910;
            }

            if (string.Compare(item.ServiceName, "Certified Mail Adult Signature Restricted Delivery", true) == 0)
            {
                return 913;
            }

            if (string.Compare(item.ServiceName, "Certified Mail Restricted Delivery", true) == 0)
            {
                return 911;
            }

            if (string.Compare(item.ServiceName, "Collect on Delivery", true) == 0)
            {
                return 915;
            }

            if (string.Compare(item.ServiceName, "Collect on Delivery Restricted Delivery", true) == 0)
            {
                return 917;
            }

            if (string.Compare(item.ServiceName, "Cremated Remains", true) == 0)
            {
                return 858;
            }

            if (string.Compare(item.ServiceName, "Hazardous Materials", true) == 0)
            {
                return 857;
            }

            if (string.Compare(item.ServiceName, "Hold For Pickup", true) == 0)
            {
                return 985;
            }

            // These named insurance tiers map directly and ignore the item's amount.
            if (string.Compare(item.ServiceName, "Insurance <= $500", true) == 0)
            {
                return 930;
            }

            if (string.Compare(item.ServiceName, "Insurance > $500", true) == 0)
            {
                return 931;
            }

            if (string.Compare(item.ServiceName, "Insurance > $500 Restricted Delivery", true) == 0)
            {
                return 934;
            }

            if (string.Compare(item.ServiceName, "Live Animals", true) == 0)
            {
                return 856;
            }

            if (string.Compare(item.ServiceName, "Open and Distribute", true) == 0)
            {
                return 430;
            }

            if (string.Compare(item.ServiceName, "Parcel Return Service", true) == 0)
            {
                return 420;
            }

            if (string.Compare(item.ServiceName, "PO to Addressee", true) == 0)
            {
                return 986;
            }

            if (string.Compare(item.ServiceName, "Priority Mail Express Insurance", true) == 0)
            {
                return 925;
            }

            if (string.Compare(item.ServiceName, "Restricted Delivery", true) == 0)
            {
                return 950;
            }

            if (string.Compare(item.ServiceName, "Return Receipt", true) == 0)
            {
                return 955;
            }

            if (string.Compare(item.ServiceName, "Return Receipt Electronic", true) == 0)
            {
                return 957;
            }

            if (string.Compare(item.ServiceName, "Return Receipt for Merchandise", true) == 0)
            {
                return 960;
            }

            if (string.Compare(item.ServiceName, "Signature Confirmation", true) == 0)
            {
                return 921;
            }

            if (string.Compare(item.ServiceName, "Signature Confirmation Restricted Delivery", true) == 0)
            {
                return 924;
            }

            if (string.Compare(item.ServiceName, "Signature Service", true) == 0)
            {
                return 981;
            }

            if (string.Compare(item.ServiceName, "Special Handling", true) == 0)
            {
                return 970;
            }

            if (string.Compare(item.ServiceName, "Special Handling - Fragile", true) == 0)
            {
                return 852;
            }

            if (string.Compare(item.ServiceName, "Special Handling - Perishable", true) == 0)
            {
                return 853;
            }

            if (string.Compare(item.ServiceName, "USPS Tracking", true) == 0)
            {
                return 920;
            }

            // A null result tells bHg to leave this accessorial out of the list.
            return null;
        }
    }
}
