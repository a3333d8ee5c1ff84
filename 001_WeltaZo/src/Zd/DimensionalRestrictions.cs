/*
 * Sorts service codes into fixed groups and tests package size and weight against fixed limits to
 * decide which surcharge name, if any, a package needs. The code lists are public static arrays.
 * EnsureServiceCodes fills them from the static constructor and again from each Is...Service check
 * whenever a list is null or empty, so callers may replace them. GetRequiredAccessorial, in
 * overloads for PackageInfo and Package, first requires a code from SurePostServiceCodes, then
 * asks the nested Dimensions class in a fixed order and returns the first matching name from
 * RequiredAccessorialNames, or an empty string. Dimensions turns each package type into plain
 * length, width, height and weight, and holds the limits as writable static ints, so a change to
 * one affects every caller.
 */
namespace Zd
{
    using WeltaZo.Integration.DataObjects.Rating;
    using WeltaZo.Integration.DataObjects.Shipping;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal sealed class DimensionalRestrictions
    {
        /// <summary>
        /// Each of the other default lists holds only codes that are also in this one, so a code
        /// that fails IsSurePostService fails every dimension check that calls it.
        /// </summary>
        public static IEnumerable<string> SurePostServiceCodes;
        /// <summary>
        /// IsNonMachinable returns true for any code in this list before it looks at size or
        /// weight.
        /// </summary>
        public static IEnumerable<string> NonMachinableServiceCodes;
        /// <summary>
        /// IsBalloonPricing tests membership here rather than in SurePostServiceCodes, but all
        /// defaults are in both.
        /// </summary>
        public static IEnumerable<string> BalloonPricingServiceCodes;
        public static IEnumerable<string> SurePostBasicServiceCodes;
        public static IEnumerable<string> SurePostOnePoundServiceCodes;
        public static IEnumerable<string> BoundPrintedMatterServiceCodes;
        public static IEnumerable<string> MediaMailServiceCodes;

        private DimensionalRestrictions()
        { }

        /// <summary>
        /// Runs before the first use of any static member, so the lists are filled even for a
        /// caller that reads a field directly without calling an Is...Service method.
        /// </summary>
        static DimensionalRestrictions()
        { EnsureServiceCodes(); }

        /// <summary>
        /// The first matching check wins. A 40x10x10 box has a longest side of 40 and a volume of
        /// 4000, so it matches both extra length and cube, but only the cube charge is returned. A
        /// null packageInfo or a code outside the SurePost list yields an empty string.
        /// </summary>
        public static string GetRequiredAccessorial(string serviceCode, PackageInfo packageInfo, DateTime shipDate)
        {
            if (IsSurePostService(serviceCode))
            {
                if (DimensionalRestrictions
                    .Dimensions
                    .IsNonStandardCube(serviceCode, packageInfo))
                {
                    return RequiredAccessorialNames.NonStandardCube;
                }
                else if (DimensionalRestrictions
                    .Dimensions
                    .IsNonStandardExtraLength(serviceCode, packageInfo))
                {
                    return RequiredAccessorialNames.NonStandardExtraLength;
                }
                else if (shipDate.Date < DateTime.Parse("07/02/2023").Date && DimensionalRestrictions
                    .Dimensions
                    .IsNonMachinable(serviceCode, packageInfo, 202303))
                {
                    // The non-machinable check runs only for ship dates before a fixed cutoff
                    // parsed from a string literal. It always passes version 202303, so
                    // IsNonMachinable uses its newer longest-side range. For later dates a package
                    // that is not cube or extra length goes on to the length check.
                    return RequiredAccessorialNames.NonMachinable;
                }
                else if (DimensionalRestrictions
                    .Dimensions
                    .IsNonStandardLength(serviceCode, packageInfo))
                {
                    return RequiredAccessorialNames.NonStandardLength;
                }
            }

            // Also reached when a SurePost package matches none of the checks, so an empty string
            // means that no surcharge name applies.
            return string.Empty;
        }

        /// <summary>
        /// Keeps the same order and rules as the PackageInfo overload, but Dimensions reads Length,
        /// Width and Height from the Package instead of the Dim fields.
        /// </summary>
        public static string GetRequiredAccessorial(string serviceCode, Package package, DateTime shipDate)
        {
            if (IsSurePostService(serviceCode))
            {
                if (DimensionalRestrictions
                    .Dimensions
                    .IsNonStandardCube(serviceCode, package))
                {
                    return RequiredAccessorialNames.NonStandardCube;
                }
                else if (DimensionalRestrictions
                    .Dimensions
                    .IsNonStandardExtraLength(serviceCode, package))
                {
                    return RequiredAccessorialNames.NonStandardExtraLength;
                }
                else if (shipDate.Date< DateTime.Parse("07/02/2023").Date && DimensionalRestrictions
                    .Dimensions
                    .IsNonMachinable(serviceCode, package, 202303))
                {
                    return RequiredAccessorialNames.NonMachinable;
                }
                else if (DimensionalRestrictions
                    .Dimensions
                    .IsNonStandardLength(serviceCode, package))
                {
                    return RequiredAccessorialNames.NonStandardLength;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Null or empty codes return false before any list is touched. Matching ignores case, so a
        /// lower-case code counts as a member.
        /// </summary>
        public static bool IsSurePostService(string serviceCode)
        {
            if (string.IsNullOrEmpty(serviceCode))
                return false;
            // Restores the default list if a caller has set it to null or empty, so the lookup
            // below never runs on a null list.
            EnsureServiceCodes();

            return
                DimensionalRestrictions
                .SurePostServiceCodes
                .Contains(serviceCode, StringComparer.InvariantCultureIgnoreCase);
        }

        public static bool IsNonMachinableService(string serviceCode)
        {
            if (string.IsNullOrEmpty(serviceCode))
                return false;
            EnsureServiceCodes();

            return
                DimensionalRestrictions
                .NonMachinableServiceCodes
                .Contains(serviceCode, StringComparer.InvariantCultureIgnoreCase);
        }

        public static bool IsBalloonPricingService(string serviceCode)
        {
            if (string.IsNullOrEmpty(serviceCode))
                return false;
            EnsureServiceCodes();

            return
                DimensionalRestrictions
                .BalloonPricingServiceCodes
                .Contains(serviceCode, StringComparer.InvariantCultureIgnoreCase);
        }

        public static bool IsSurePostBasicService(string serviceCode)
        {
            if (string.IsNullOrEmpty(serviceCode))
                return false;
            EnsureServiceCodes();

            return
                DimensionalRestrictions
                .SurePostBasicServiceCodes
                .Contains(serviceCode, StringComparer.InvariantCultureIgnoreCase);
        }

        public static bool IsSurePostOnePoundService(string serviceCode)
        {
            if (string.IsNullOrEmpty(serviceCode))
                return false;
            EnsureServiceCodes();

            return
                DimensionalRestrictions
                .SurePostOnePoundServiceCodes
                .Contains(serviceCode, StringComparer.InvariantCultureIgnoreCase);
        }

        public static bool IsBoundPrintedMatterService(string serviceCode)
        {
            if (string.IsNullOrEmpty(serviceCode))
                return false;
            EnsureServiceCodes();

            return
                DimensionalRestrictions
                .BoundPrintedMatterServiceCodes
                .Contains(serviceCode, StringComparer.InvariantCultureIgnoreCase);
        }

        public static bool IsMediaMailService(string serviceCode)
        {
            if (string.IsNullOrEmpty(serviceCode))
                return false;
            EnsureServiceCodes();

            return
                DimensionalRestrictions
                .MediaMailServiceCodes
                .Contains(serviceCode,
                StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// A SurePost returns service: one of ReturnsServiceCodes, which no service code of the
        /// carrier's list fills by default.
        /// </summary>
        public static bool IsReturnsService(string serviceCode)
        {
            if (string.IsNullOrEmpty(serviceCode))
                return false;

            // Does not call EnsureServiceCodes, so whatever a caller has assigned to
            // ReturnsServiceCodes is used as is.
            return ReturnsServiceCodes.Contains(serviceCode, StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// EnsureServiceCodes never sets this field. If it is set to null, Contains throws for any
        /// non-empty code.
        /// </summary>
        public static IEnumerable<string> ReturnsServiceCodes = new string[0];

        /// <summary>
        /// Builds a new array on every call, so a caller may change the result without affecting
        /// later calls.
        /// </summary>
        public static IEnumerable<string> GetEndorsements()
        {
            return
                new string[]
                {
                    "Address Service Requested",
                    "Forwarding Service Requested",
                    "Return Service Requested",
                    "Change Service Requested"
                };
        }

        /// <summary>
        /// Each list is replaced only when it is null or has no elements, so a caller's non-empty
        /// replacement is kept. Count() walks the whole sequence on every call from the
        /// Is...Service methods.
        /// </summary>
        private static void EnsureServiceCodes()
        {
            if (SurePostServiceCodes == null || SurePostServiceCodes.Count() == 0)
            {
                SurePostServiceCodes =
                    new string[]
                    {
                        "UPSSP",
                        "UPSSPT",
                        "UPSSP1",
                        "UPSSP1T",
                        "UPSSPBPM",
                        "UPSSPBPMT",
                        "UPSSPM",
                        "UPSSPMT"
                    };
            }
            if (NonMachinableServiceCodes == null || NonMachinableServiceCodes.Count() == 0)
            {
                NonMachinableServiceCodes =
                    new string[]
                    {
                        "UPSSPT",
                        "UPSSP1T",
                        "UPSSPBPMT",
                        "UPSSPMT"
                    };
            }
            if (BalloonPricingServiceCodes == null || BalloonPricingServiceCodes.Count() == 0)
            {
                BalloonPricingServiceCodes =
                    new string[]
                    {
                        "UPSSP1",
                        "UPSSPM",
                        "UPSSP1T",
                        "UPSSPMT"
                    };
            }
            if (SurePostBasicServiceCodes == null || SurePostOnePoundServiceCodes.Count() == 0)
            {
                SurePostBasicServiceCodes =
                    new string[]
                    {
                        "UPSSP",
                        "UPSSPT"
                    };
            }
            if (SurePostOnePoundServiceCodes == null || SurePostOnePoundServiceCodes.Count() == 0)
            {
                SurePostOnePoundServiceCodes =
                    new string[]
                    {
                        "UPSSP1",
                        "UPSSP1T"
                    };
            }
            if (BoundPrintedMatterServiceCodes == null || BoundPrintedMatterServiceCodes.Count() == 0)
            {
                BoundPrintedMatterServiceCodes =
                    new string[]
                    {
                        "UPSSPBPM",
                        "UPSSPBPMT"
                    };
            }
            if (MediaMailServiceCodes == null || MediaMailServiceCodes.Count() == 0)
            {
                MediaMailServiceCodes =
                    new string[]
                    {
                        "UPSSPM",
                        "UPSSPMT"
                    };
            }
        }

        /// <summary>
        /// GetRequiredAccessorial returns NonStandardCube, NonStandardExtraLength, NonMachinable or
        /// NonStandardLength from here. The fields are writable statics, so changing one changes
        /// every later result.
        /// </summary>
        public static class RequiredAccessorialNames
        {
            public static string Balloon =
                "Balloon";
            public static string UspsOversize =
                "USPS Oversize";
            public static string NonMachinable =
                "Non-Machinable Charge";
            public static string NonStandardCube =
                "Non-Standard Cube Charge";
            public static string NonStandardExtraLength =
                "Non-Standard Extra Length Charge";
            public static string NonStandardLength =
                "Non-Standard Length Charge";
            public static string DefaultEndorsement =
                "Carrier - Leave if No Response";
        }

        /// <summary>
        /// Each rule has overloads for Package and PackageInfo that return false on null and pass
        /// plain numbers to an int overload. The int overload holds the rule.
        /// </summary>
        public static class Dimensions
        {
            /// <summary>
            /// These limits are read on every call rather than copied, so assigning a new value
            /// changes all later checks at once.
            /// </summary>
            public static int MinLengthPlusGirthForUspsOverSize = 109;
            public static int MinLongestDimensionForNonMachinable = 34;
            public static int MaxLongestDimensionForNonMachinable = 48;
            /// <summary>
            /// IsNonMachinable uses this pair when its version argument is 202303 or more, and the
            /// pair without the suffix otherwise.
            /// </summary>
            public static int MinLongestDimensionForNonMachinable_202303 = 27;
            public static int MaxLongestDimensionForNonMachinable_202303 = 30;
            public static int MinSecondLongestDimensionForNonMachinable = 17;
            public static int MaxSecondLongestDimensionForNonMachinable = 30;
            public static int MinActualWeightForNonMachinable = 35;
            /// <summary>
            /// 3456 is 2 × 12 × 12 × 12. IsNonStandardCube compares it with length × width ×
            /// height.
            /// </summary>
            public static int TwoCubicFeetInInches = 3456;
            /// <summary>
            /// This range and the length range below meet without overlapping. A longest side of
            /// exactly 30 counts as length and 31 counts as extra length.
            /// </summary>
            public static int MinLongestForExtraLength = 30;
            public static int MaxLongestForExtraLength = 48;
            public static int MinLongestForLength = 22;
            public static int MaxLongestForLength = 30;

            /// <summary>
            /// A null package returns false, which is why GetRequiredAccessorial falls through to
            /// an empty string for a null package.
            /// </summary>
            public static bool IsNonStandardLength(string serviceCode, Package package)
            {
                if (package == null)
                {
                    return false;
                }

                return
                    IsNonStandardLength(serviceCode,
                    package.Length,
                    package.Width,
                    package.Height);
            }

            /// <summary>
            /// Reads DimLength, DimWidth and DimHeight where the Package overload reads Length,
            /// Width and Height.
            /// </summary>
            public static bool IsNonStandardLength(string serviceCode, PackageInfo packageInfo)
            {
                if (packageInfo == null)
                {
                    return false;
                }

                return
                    IsNonStandardLength(serviceCode,
                    packageInfo.DimLength,
                    packageInfo.DimWidth,
                    packageInfo.DimHeight);
            }

            public static bool IsNonStandardExtraLength(string serviceCode, Package package)
            {
                if (package == null)
                {
                    return false;
                }

                return IsNonStandardExtraLength
                        (serviceCode,
                        package.Length,
                        package.Width,
                        package.Height);
            }

            public static bool IsNonStandardExtraLength(string serviceCode, PackageInfo packageInfo)
            {
                if (packageInfo == null)
                {
                    return false;
                }

                return IsNonStandardExtraLength
                        (serviceCode,
                        packageInfo.DimLength,
                        packageInfo.DimWidth,
                        packageInfo.DimHeight);
            }

            public static bool IsNonStandardCube(string serviceCode, Package package)
            {
                if (package == null)
                {
                    return false;
                }

                return IsNonStandardCube
                        (serviceCode,
                        package.Length,
                        package.Width,
                        package.Height);
            }

            public static bool IsNonStandardCube(string serviceCode, PackageInfo packageInfo)
            {
                if (packageInfo == null)
                {
                    return false;
                }

                return IsNonStandardCube
                        (serviceCode,
                        packageInfo.DimLength,
                        packageInfo.DimWidth,
                        packageInfo.DimHeight);
            }

            /// <summary>
            /// The version is passed through unchanged. Only the int overload compares it with
            /// 202303.
            /// </summary>
            public static bool IsNonMachinable(string serviceCode, Package package, int version)
            {
                if (package == null)
                {
                    return false;
                }

                return IsNonMachinable
                        (serviceCode,
                        package.Length,
                        package.Width,
                        package.Height,
                        package.ActualWeight,
                        version);
            }

            public static bool IsNonMachinable(string serviceCode, PackageInfo packageInfo, int version)
            {
                if (packageInfo == null)
                {
                    return false;
                }

                return IsNonMachinable
                        (serviceCode,
                        packageInfo.DimLength,
                        packageInfo.DimWidth,
                        packageInfo.DimHeight,
                        packageInfo.ActualWeight,
                        version);
            }

            public static bool IsNonStandardLength(string serviceCode, int length, int width, int height)
            {
                if (DimensionalRestrictions.IsSurePostService(serviceCode))
                {
                    // Sorts the three sides in descending order and takes the first, so argument
                    // order does not matter. 10, 25, 5 gives 25.
                    var value =
                        new[] { length, width, height }
                        .OrderByDescending(x => x)
                        .ElementAt(0);

                    // The lower bound is exclusive and the upper bound inclusive. 22 returns
                    // false, 23 and 30 return true, and 31 belongs to the extra-length range.
                    if (value > MinLongestForLength && value <= MaxLongestForLength)
                    {
                        return true;
                    }
                }

                return false;
            }

            public static bool IsNonStandardExtraLength(string serviceCode, int length, int width, int height)
            {
                if (DimensionalRestrictions.IsSurePostService(serviceCode))
                {
                    var value =
                        new[] { length, width, height }
                        .OrderByDescending(x => x)
                        .ElementAt(0);

                    // 31 through 48 return true. 30 belongs to IsNonStandardLength, and 49 or more
                    // returns false here.
                    if (value > MinLongestForExtraLength && value <= MaxLongestForExtraLength)
                    {
                        return true;
                    }
                }

                return false;
            }

            public static bool IsNonStandardCube(string serviceCode, int length, int width, int height)
            {
                // Uses the product of the raw sides, not the sorted longest side. 12x12x24 is
                // exactly 3456 and returns false, while 12x12x25 is 3600 and returns true.
                return
                    DimensionalRestrictions
                    .IsSurePostService(serviceCode)
                    && (length * width * height) > TwoCubicFeetInInches;
            }

            /// <summary>
            /// The first passing test returns true, in this order: listed non-machinable code,
            /// weight, longest side, second longest side. A null or empty code or a code outside
            /// the SurePost list returns false.
            /// </summary>
            public static bool IsNonMachinable(
                string serviceCode, 
                int length, 
                int width, 
                int height, 
                decimal actualWeight, 
                int version)
            {
                if (string.IsNullOrEmpty(serviceCode))
                    return false;

                if (DimensionalRestrictions.IsSurePostService(serviceCode))
                {
                    // Every code in NonMachinableServiceCodes is also a SurePost code, so for
                    // these codes the size and weight tests never run.
                    if (DimensionalRestrictions.IsNonMachinableService(serviceCode))
                    {
                        return true;
                    }

                    // Strictly greater, so a weight of 35 falls through to the size tests and 35.1
                    // returns true.
                    if (actualWeight > MinActualWeightForNonMachinable)
                    {
                        return true;
                    }

                    // OrderByDescending is deferred, so each ElementAt below sorts the three
                    // values again. Index 0 is the longest side and index 1 the second longest.
                    var dimensions =
                    new[] { length, width, height }
                    .OrderByDescending(x => x);

                    // Only one range is tested, never both. With version 202303 a longest side of
                    // 40 is not caught here, even though it lies inside the older 34 to 48 range.
                    if (version >= 202303)
                    {
                        // Both bounds are exclusive, so with int sides only 28 or 29 match. The
                        // older range below matches 35 through 47.
                        if (dimensions.ElementAt(0) > MinLongestDimensionForNonMachinable_202303
                            && dimensions.ElementAt(0) < MaxLongestDimensionForNonMachinable_202303)
                        {
                            return true;
                        }
                    }
                    else if (dimensions.ElementAt(0) > MinLongestDimensionForNonMachinable
                        && dimensions.ElementAt(0) < MaxLongestDimensionForNonMachinable)
                    {
                        return true;
                    }

                    // Runs for either version once the longest-side test fails. A 20x18x5 package
                    // has a longest side of 20, outside both ranges, but 18 lies between 17 and
                    // 30, so it is non-machinable.
                    if (dimensions.ElementAt(1) > MinSecondLongestDimensionForNonMachinable
                        && dimensions.ElementAt(1) < MaxSecondLongestDimensionForNonMachinable)
                    {
                        return true;
                    }
                }

                return false;
            }

            public static bool IsBalloonPricing(string serviceCode, Package package)
            {
                if (package == null)
                {
                    return false;
                }

                return IsBalloonPricing(
                        serviceCode,
                        package.Length, package.Width, package.Height,
                        package.ActualWeight);
            }

            public static bool IsBalloonPricing(string serviceCode, PackageInfo packageInfo)
            {
                if (packageInfo == null)
                {
                    return false;
                }

                return IsBalloonPricing(
                        serviceCode,
                        packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight,
                        packageInfo.ActualWeight);
            }

            /// <summary>
            /// A null or empty code returns false. The code must be in BalloonPricingServiceCodes,
            /// and the size and weight limits are literals here rather than Dimensions fields.
            /// </summary>
            public static bool IsBalloonPricing(string serviceCode, int length, int width, int height, decimal actualWeight)
            {
                if (string.IsNullOrEmpty(serviceCode))
                    return false;

                // 30x14x14 gives 30 + 28 + 28 = 86, which is above 84, so it matches when the
                // weight is below 20. A weight of exactly 20 does not match.
                if (DimensionalRestrictions.IsBalloonPricingService(serviceCode)
                    && LengthPlusGirth(length, width, height) > 84
                    && actualWeight < 20)
                {
                    return true;
                }

                return false;
            }

            public static bool IsUspsOverSize(string serviceCode, Package package)
            {
                if (package == null)
                {
                    return false;
                }

                return IsUspsOverSize(
                    serviceCode,
                    package.Length, package.Width, package.Height);
            }

            public static bool IsUspsOverSize(string serviceCode, PackageInfo packageInfo)
            {
                if (packageInfo == null)
                {
                    return false;
                }

                return IsUspsOverSize(
                    serviceCode,
                    packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight);
            }

            public static bool IsUspsOverSize(string serviceCode, int length, int width, int height)
            {
                if (string.IsNullOrEmpty(serviceCode))
                    return false;
                // Limited to codes in SurePostOnePoundServiceCodes, and the bound is inclusive.
                // 40x18x17 gives 40 + 36 + 34 = 110, and exactly 109 also matches.
                if (DimensionalRestrictions.IsSurePostOnePoundService(serviceCode) && LengthPlusGirth(length, width, height) >= MinLengthPlusGirthForUspsOverSize)
                {
                    return true;
                }

                return false;
            }

            public static int LengthPlusGirth(int length, int width, int height)
            {
                // Width and height are doubled but length is not, so the result depends on
                // argument order. 10, 30, 30 gives 130, while 30, 10, 30 gives 110.
                return length + (2 * width) + (2 * height);
            }
        }
    }
}
