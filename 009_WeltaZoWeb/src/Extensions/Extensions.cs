/*
 * Static helpers that normalise input values: they pad US ZIP codes, parse dates with fallbacks,
 * filter text to printable ASCII, pick currency codes, read dictionary entries, choose the first
 * non-blank string and convert loosely typed values to enums. Blank input gets a default (empty
 * string, USD, DateTime.MinValue, a supplied default or null) instead of an error. HasValue is the
 * shared emptiness test used by both enum converters. CarrierCodeConverter maps identification
 * codes to EIN or SSN through a static table filled once in its static constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Web.Extensions
{
    internal static class Helpers
    {
        /// <summary>
        /// Only US ZIPs shorter than five characters are padded with leading zeros, e.g. "501"
        /// becomes "00501"; other countries and longer values pass unchanged and null becomes
        /// empty.
        /// </summary>
        internal static string FormatZip(string country, string zip)
        {
            if (!string.IsNullOrEmpty(zip))
            {
                if (CountryHelper.IsUnitedStates(country))
                {
                    if (zip.Length < 5)
                    {                    
                        return zip.PadLeft(5, '0');
                    }
                }
            }

            return (zip ?? string.Empty);
        }

        internal static DateTime ConvertStringToDateTime(string dateString, DateTime defaultValue)
        {
            // The fixed ISO-style patterns are tried first; if none matches, the general
            // culture-based parse is tried, and only then is the default returned.
            var formats = new string[] {
            "yyyy-MM-ddTHH:mm:ss",
            "yyyy-MM-ddTHH:mm:ss.fff",
            "yyyy-MM-ddTHH:mm:ssZ",
            "yyyy-MM-ddTHH:mm:ss.fffZ"
            };

            DateTime dateValue;
            if (DateTime.TryParseExact(dateString, formats, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dateValue))
            {
                return dateValue;
            }

            if (DateTime.TryParse(dateString, out dateValue))
            {
                return dateValue;
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns DateTime.MinValue when the string cannot be parsed by either attempt.
        /// </summary>
        internal static DateTime ConvertStringToDateTime(string dateString)
        {
            return ConvertStringToDateTime(dateString, DateTime.MinValue);
        }

        internal static string StringOfText(string input, int max)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            // Keeps only ASCII whitespace, punctuation, letters and digits, then truncates to max
            // characters; e.g. "Café+1!" gives "Caf1!" because é is above 127 and + is a symbol,
            // not punctuation.
            return new string(input.Where(x => (char.IsWhiteSpace(x) || char.IsPunctuation(x) || char.IsLetterOrDigit(x)) && x < 128).Take(max).ToArray());
        }

        public static bool StringIsDigits(string value)
        {
            // Null or empty is not treated as digits; char.IsDigit also accepts non-ASCII decimal
            // digits.
            return (!string.IsNullOrEmpty(value) && value.All(x => char.IsDigit(x)));
        }

        internal static string FormatCurrencyType(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                if (input.StartsWith("USD", StringComparison.InvariantCultureIgnoreCase))
                {
                    return "USD";
                }

                // Anything longer than three characters is cut to its first three and upper-cased,
                // e.g. "eur " gives "EUR"; a value of three or fewer characters is returned
                // exactly as given.
                if (input.Length > 3)
                {
                    return input.Substring(0, 3).ToUpper();
                }

                return input;
            }

            return "USD";
        }

        internal static string GetDocumentTypeValue(string value)
        {
            // Only the exact values "1" and "2" pass through; any other value becomes empty.
            if (value.Equals("1")|| value.Equals("2"))
            {
                return value;
            }
            return string.Empty;
        }

        internal static string GetValue(Dictionary<string, string> dictionary, string lookupKey)
        {
            string retValue;
            if (dictionary.TryGetValue(lookupKey, out retValue))
            {
                return retValue;
            }

            return string.Empty;
        }

        public static string GetFirstValueOrEmpty(params string[] values)
        {
            return GetFirstValueOrNull(values) ?? string.Empty;
        }

        public static string GetFirstValueOrNull(params string[] values)
        {
            if (values == null)
            {
                return null;
            }

            // Null, empty and whitespace-only entries are skipped, e.g. (null, " ", "x") yields
            // "x"; the result is null when every entry is blank.
            return values.FirstOrDefault(x => string.IsNullOrWhiteSpace(x) == false);
        }

        public static T GetEnumValue<T>(object value, T defaultValue)
        {
            if (HasValue(value) == false)
            {
                return defaultValue;
            }

            // Enum.IsDefined with a string matches member names exactly, so the value must spell a
            // defined name to be parsed; otherwise the default is returned.
            if (Enum.IsDefined(typeof(T), value.ToString()) == false)
            {
                return defaultValue;
            }

            return (T)Enum.Parse(typeof(T), value.ToString(), true);
        }

        public static T? GetOptionalEnumValue<T>(object value) where T : struct
        {
            if (HasValue(value) == false)
            {
                return null;
            }

            if (Enum.IsDefined(typeof(T), value.ToString()) == false)
            {
                return null;
            }

            return (T)Enum.Parse(typeof(T), value.ToString(), true);
        }

        /// <summary>
        /// Null, DBNull and anything whose string form is empty all count as no value.
        /// </summary>
        public static bool HasValue(object value)
        {
            if (value == null)
            {
                return false;
            }

            if (value == DBNull.Value)
            {
                return false;
            }

            if (value.ToString().Length == 0)
            {
                return false;
            }

            return true;
        }
    }

    internal sealed class CarrierCodeConverter
    {
        private static readonly Dictionary<string, IdentificationNumberType> lookup;

        static CarrierCodeConverter()
        {
            lookup = new Dictionary<string, IdentificationNumberType>();
            lookup.Add("E", IdentificationNumberType.EIN);
            lookup.Add("79", IdentificationNumberType.EIN);
            lookup.Add("4", IdentificationNumberType.SSN);
            lookup.Add("04", IdentificationNumberType.SSN);
        }

        /// <summary>
        /// Codes "E" and "79" map to EIN and "4" and "04" map to SSN; any other code falls back to
        /// EIN.
        /// </summary>
        public static IdentificationNumberType GetIdentificationNumberType(string code)
        {
            if (lookup.ContainsKey(code))
            {
                return lookup[code];
            }

            return IdentificationNumberType.EIN;
        }
    }
}
