using System;
using System.Text.RegularExpressions;
using WeltaZo.Plugins.Data;
using WeltaZo.Plugins.Data.Dapper;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Plugins.Utility;
#endif

namespace WeltaZo.Plugins.Helpers
{
    public sealed class CanadaInfo
    {
        static CanadaInfo()
        {
        }

        private CanadaInfo()
        {
        }

        /// <summary>
        /// Accepts the full name and the 2- and 3-letter codes in any case, and "124" exactly.
        /// There is no trimming, so " CA" is false.
        /// </summary>
        public static bool IsCanada(string country)
        {
            if (String.IsNullOrEmpty(country))
                return false;

            if (country.Equals("CANADA", StringComparison.OrdinalIgnoreCase)
                || country.Equals("CA", StringComparison.OrdinalIgnoreCase)
                || country.Equals("CAN", StringComparison.OrdinalIgnoreCase)
                || country.Equals("124"))
                return true;

            return false;
        }

        /// <summary>
        /// Canadian Postal Code Formatting
        /// A1B 2C3
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsValidPostalCodeFormat(string value)
        {
            if (String.IsNullOrEmpty(value)) return false;

            // The letters D, F, I, O, Q and U are never allowed, and W and Z are also barred in
            // the first position. A single optional space or hyphen separates the halves. For
            // example, "K1A 0B1", "k1a-0b1" and "K1A0B1" pass, while "K1A  0B1" fails.
            if (Regex.IsMatch(value, "^[ABCEGHJ-NPRSTVXY][0-9][ABCEGHJ-NPRSTV-Z][ -]?[0-9][ABCEGHJ-NPRSTV-Z][0-9]$",
                  RegexOptions.IgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True for any code, name or abbreviation that GetProvinceCode maps, including "NF" and
        /// dotted forms such as "P.E.I.".
        /// </summary>
        public static bool IsValidProvince(string value)
        {
            if (IsProvinceCode(value)) return true;
            if (GetProvinceCode(value) != null) return true;
            return false;
        }

        public static string GetProvinceCode(string value)
        {
            if (String.IsNullOrEmpty(value))
                return null;

            // The code check trims, but the return value does not. For example, " on " returns "
            // ON ", and "NF" is returned as "NF", not "NL".
            if (IsProvinceCode(value))
                return value.ToUpper();

            if (String.Compare(value, "Alberta", true) == 0)
                return "AB";

            if (String.Compare(value, "British Columbia", true) == 0)
                return "BC";

            if (String.Compare(value, "Manitoba", true) == 0)
                return "MB";

            if (String.Compare(value, "New Brunswick", true) == 0)
                return "NB";

            if (String.Compare(value, "Newfoundland and Labrador", true) == 0)
                return "NL";

            if (String.Compare(value, "Nova Scotia", true) == 0)
                return "NS";

            if (String.Compare(value, "Ontario", true) == 0)
                return "ON";

            if (String.Compare(value, "Prince Edward Island", true) == 0)
                return "PE";

            if (String.Compare(value, "Quebec", true) == 0)
                return "QC";

            if (String.Compare(value, "Saskatchewan", true) == 0)
                return "SK";

            if (String.Compare(value, "Northwest Territories", true) == 0)
                return "NT";

            if (String.Compare(value, "Nunavut", true) == 0)
                return "NU";

            if (String.Compare(value, "Yukon", true) == 0)
                return "YT";

            // This comes after the exact names, so any other text starting with "Newfoundland"
            // also maps to NL, e.g. "Newfoundland".
            if (value.StartsWith("Newfoundland", StringComparison.InvariantCultureIgnoreCase))
                return "NL";

            // Periods are removed only for the abbreviation checks below. For example, "Sask."
            // becomes "SASK", which maps to SK, and "Ont." maps to ON.
            value = value.Replace(".", string.Empty);

            if (String.Compare(value, "ALB", true) == 0)
                return "AB";

            // BC, NB, NL, NS and YT reach these checks only in dotted forms such as "B.C.". Plain
            // codes have already returned above.
            if (String.Compare(value, "BC", true) == 0)
                return "BC";

            if (String.Compare(value, "MAN", true) == 0)
                return "MB";

            if (String.Compare(value, "NB", true) == 0)
                return "NB";

            if (String.Compare(value, "NL", true) == 0)
                return "NL";

            if (String.Compare(value, "NS", true) == 0)
                return "NS";

            if (String.Compare(value, "ONT", true) == 0)
                return "ON";

            if (String.Compare(value, "PEI", true) == 0)
                return "PE";

            if (String.Compare(value, "QUE", true) == 0)
                return "QC";

            if (String.Compare(value, "SASK", true) == 0)
                return "SK";

            if (String.Compare(value, "NWT", true) == 0)
                return "NT";

            if (String.Compare(value, "NVT", true) == 0)
                return "NU";

            if (String.Compare(value, "YT", true) == 0)
                return "YT";

            return null;
        }

        private static bool IsProvinceCode(string value)
        {
            if (String.IsNullOrEmpty(value))
                return false;

            // Case-insensitive, with surrounding spaces ignored. NF is accepted as a code
            // alongside NL.
            switch (value.Trim().ToUpper())
            {
                case "AB":
                case "BC":
                case "MB":
                case "NB":
                case "NF":
                case "NL":
                case "NT":
                case "NS":
                case "NU":
                case "ON":
                case "PE":
                case "QC":
                case "SK":
                case "YT":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Matches full names, "PEI" and any text starting with "Newfoundland". Unlike
        /// GetProvinceCode, it does not accept codes and does not strip periods.
        /// </summary>
        private static bool IsProvinceName(string value)
        {
            if (String.Compare(value, "Alberta", true) == 0)
                return true;

            if (String.Compare(value, "British Columbia", true) == 0)
                return true;

            if (String.Compare(value, "Manitoba", true) == 0)
                return true;

            if (String.Compare(value, "New Brunswick", true) == 0)
                return true;

            if (String.Compare(value, "Newfoundland and Labrador", true) == 0)
                return true;

            if (String.Compare(value, "Nova Scotia", true) == 0)
                return true;

            if (String.Compare(value, "Ontario", true) == 0)
                return true;

            if (String.Compare(value, "Prince Edward Island", true) == 0)
                return true;

            if (String.Compare(value, "Quebec", true) == 0)
                return true;

            if (String.Compare(value, "Saskatchewan", true) == 0)
                return true;

            if (String.Compare(value, "Northwest Territories", true) == 0)
                return true;

            if (String.Compare(value, "Nunavut", true) == 0)
                return true;

            if (String.Compare(value, "Yukon", true) == 0)
                return true;

            if (String.Compare(value, "PEI", true) == 0)
                return true;

            if (value.StartsWith("Newfoundland", StringComparison.InvariantCultureIgnoreCase))
                return true;

            return false;
        }


    }
}
