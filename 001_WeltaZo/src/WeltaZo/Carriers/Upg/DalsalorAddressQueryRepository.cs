using System.Text.RegularExpressions;

namespace WeltaZo.Carriers.Upg
{
    /// <summary>
    /// Postal codes as the DALSALOR route and worldwide tables hold them.
    /// </summary>
    internal static class DalsalorAddressQueryRepository
    {
        /// <summary>
        /// A United Kingdom postcode as the route tables hold it (its outward code and the first
        /// digit of its inward code, DalsalorRoutes.GetUkPostCodeForDalsalorRoute).
        /// </summary>
        public static string GetPostalCodeNonCombined(string postalCode)
        {
            return Dalsalor.Routing.DalsalorRoutes.GetUkPostCodeForDalsalorRoute(postalCode);
        }

        /// <summary>
        /// True for a Canadian postal code: letter, digit, letter, an optional space, digit, letter,
        /// digit ("K1A 0B1").
        /// </summary>
        public static bool IsCanadaPostal(string postalCode)
        {
            return !string.IsNullOrEmpty(postalCode) && Regex.IsMatch(postalCode.Trim(), @"^[A-Za-z]\d[A-Za-z] ?\d[A-Za-z]\d$");
        }

        /// <summary>
        /// A postal code without its spaces and hyphens, cut to five characters ("12345-6789" gives
        /// "12345", DalsalorRoutes.FormatZip).
        /// </summary>
        public static string GetPostalCodeTruncated(string postalCode)
        {
            return Dalsalor.Routing.DalsalorRoutes.FormatZip(postalCode, 5);
        }
    }
}
