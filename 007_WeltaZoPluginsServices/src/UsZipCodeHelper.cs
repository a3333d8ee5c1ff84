/*
 * Normalizes a US ZIP code by keeping only ASCII digits and accepting exactly 5 or 9 of them. It
 * then exposes the five-digit part, the plus-four part and a hyphenated form. Invalid input gives
 * null parts and an empty string.
 */
using System.Linq;

namespace WeltaZo.Plugins.Services
{
    internal class UsZipCodeHelper
    {
        protected readonly string input;

        public UsZipCodeHelper(string zipcode)
        {
            input = StringWithDigitsOnly(zipcode);
        }

        public bool IsValid()
        {
            if (!string.IsNullOrEmpty(input))
            {
                // Length check
                // 5-digit
                if (input.Length == 5)
                    return true;

                // 9-digit
                if (input.Length == 9)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// First 5 digits
        /// </summary>
        public string ZipCode
        {
            get
            {
                if (!IsValid())
                    return null;

                if (input.Length > 5)
                    return input.Substring(0, 5);

                return input;
            }
        }

        /// <summary>
        /// Next 4 digits or String.Empty
        /// </summary>
        public string PlusFour
        {
            get
            {
                if (!IsValid())
                    return null;

                if (input.Length == 9)
                    return input.Substring(5, 4);

                return string.Empty;
            }
        }

        /// <summary>
        /// ZipCode-PlusFour
        /// </summary>
        public override string ToString()
        {
            // Example: "12345-67" leaves 7 digits, so ZipCode is null and the result is "".
            if (string.IsNullOrEmpty(ZipCode))
                return string.Empty;

            if (string.IsNullOrEmpty(PlusFour))
            {
                if (string.IsNullOrEmpty(ZipCode))
                    return string.Empty;

                return ZipCode;
            }

            return $"{ZipCode}-{PlusFour}";
        }

        private static string StringWithDigitsOnly(string input)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;

            // The x < 128 test drops non-ASCII digits that char.IsDigit accepts. Separators are
            // removed, so "12345-6789" becomes "123456789".
            return new string(input
              .Where(x => char.IsDigit(x) && x < 128)
              .ToArray());
        }
    }
}
