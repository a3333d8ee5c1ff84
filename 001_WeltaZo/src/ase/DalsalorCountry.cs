using System.Linq;
using System.Text.RegularExpressions;
using WeltaZo.Carriers.Dalsalor.Routing;

namespace ase
{
    /// <summary>
    /// A destination country as DALSALOR routes it: how its states and postal codes are written
    /// and which paperless and delivery options it takes.
    /// </summary>
    internal class DalsalorCountry
    {
        private readonly string countryName;
        private readonly string isoAlpha2;

        public DalsalorCountry(string countryName)
        {
            this.countryName = countryName;
            this.isoAlpha2 = RatingLookups.CountryLookup.ResolveCountry(countryName)?.IsoAlpha2;
        }

        /// <summary>
        /// United States and Puerto Rico states must be known ones; other countries take any.
        /// </summary>
        public bool IsValidState(string state)
        {
            if (RatingLookups.CountryLookup.IsUsJurisdiction(this.countryName))
            {
                return RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsUsStateOrTerritory(state);
            }
            if (this.isoAlpha2 == "PR")
            {
                return RatingLookups.CountryLookup.IsPuertoRico(state ?? string.Empty);
            }
            return true;
        }

        /// <summary>
        /// The postal code must fit one of the country's formats; a country without formats takes
        /// any.
        /// </summary>
        public bool IsValidPostalCode(string postalCode)
        {
            var formats = DalsalorCountryRules.GetPostCodeFormats(this.countryName);
            var code = postalCode ?? string.Empty;
            return formats.Count == 0 || formats.Any(x => code.Length >= x.MinLength && Regex.IsMatch(code, x.FormatExpression));
        }

        public bool AllowsCommercialInvoiceRemoval
        {
            get { return DalsalorCountryRules.IsCirDestination(this.isoAlpha2); }
        }

        public bool AllowsPaperlessInvoice
        {
            get { return DalsalorCountryRules.RequiresCommercialInvoice(this.isoAlpha2); }
        }

        public bool AllowsDirectDeliveryOnly
        {
            get { return DalsalorCountryRules.IsDirectDeliveryOnly(this.isoAlpha2); }
        }

        public bool AllowsPaperlessNaftaCertificate
        {
            get { return DalsalorCountryRules.RequiresNaftaCertificateOfOrigin(this.isoAlpha2); }
        }
    }

    /// <summary>
    /// DALSALOR shipper account numbers: six letters or digits.
    /// </summary>
    internal static class DalsalorAccountNumber
    {
        public static bool IsValid(string accountNumber)
        {
            return accountNumber != null && Regex.IsMatch(accountNumber.Trim(), "^[A-Za-z0-9]{6}$");
        }
    }
}
