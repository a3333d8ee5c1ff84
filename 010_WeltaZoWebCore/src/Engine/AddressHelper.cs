/*
 * Normalizes postal codes for display. Only a nine-character code for a country that CountryHelper
 * recognizes as the United States is rewritten, and that rewrite goes through UsZipCodeParts.
 * UsZipCodeParts strips spaces, checks the text against a pattern of five digits, an optional
 * hyphen and four optional digits, and rebuilds it from the captured groups. Any input that fails
 * the pattern is returned exactly as given.
 */
using System;
using System.Text.RegularExpressions;

using WeltaZo.Plugins.Helpers;


namespace WeltaZo.Web.Core.Engine
{
    public sealed class AddressHelper
    {
        private AddressHelper() { }

        public static string ApplyWellKnowFormatting(string countryName, string postalCode)
        {
            if (string.IsNullOrEmpty(postalCode))
            {
                return postalCode;
            }

            // The length test runs on the raw text, before spaces are stripped. For example,
            // "123456789" becomes "12345-6789". "12345-678" also has nine characters, but it fails
            // the pattern because only three digits follow the hyphen, so it comes back unchanged.
            if (CountryHelper.IsUnitedStates(countryName) && postalCode.Length == 9)
            {
                return FormatUnitedStatesZipCode(postalCode);
            }
            return postalCode;
        }

        public static string FormatUnitedStatesZipCode(string zipCode)
        {
            var zipCodeParts = new UsZipCodeParts(zipCode);
            if (zipCodeParts.IsValid())
            {
                return zipCodeParts.ToString();
            }
            return zipCode;
        }
    }

    public class UsZipCodeParts
    {
        protected readonly string input;
        /// <summary>
        /// The hyphen and the four-digit group are optional independently, so "12345", "12345-",
        /// "123456789" and "12345-6789" all match.
        /// </summary>
        protected Regex regex = new Regex(@"^(?<zip>\d{5})(?<sep>-)?(?<plusfour>\d{4})?$", RegexOptions.Compiled);

        public UsZipCodeParts(string zipcode)
        {
            if (string.IsNullOrEmpty(zipcode))
            {
                input = string.Empty;
            }
            else
            {
                // Only the space character is removed. Tabs or other whitespace stay in the text
                // and make the pattern fail.
                input = zipcode.Replace(" ", string.Empty);
            }
        }

        public bool IsValid()
        {
            return regex.IsMatch(input);
        }

        public string ZipCode
        {
            get
            {
                if (!IsValid())
                {
                    return null;
                }
                // Indexing the first match is safe because IsValid has just matched. The pattern
                // runs again on every property read.
                return regex.Matches(input)[0].Groups["zip"].Value;
            }
        }

        public string PlusFour
        {
            get
            {
                if (!IsValid())
                {
                    return null;
                }
                return regex.Matches(input)[0].Groups["plusfour"].Value;
            }
        }

        /// <summary>
        /// An input of "12345-" matches with an empty plusfour group, so it is rendered as "12345"
        /// without the hyphen.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(ZipCode))
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(PlusFour))
            {
                if (string.IsNullOrEmpty(ZipCode))
                {
                    return string.Empty;
                }
                return ZipCode;
            }
            return string.Format("{0}-{1}", ZipCode, PlusFour);
        }
    }
}
