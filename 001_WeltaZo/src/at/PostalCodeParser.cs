using System.Text.RegularExpressions;

namespace at
{
    /// <summary>
    /// Splits a US ZIP code ("12345", "12345-6789" or "123456789") into its five digits and its
    /// four-digit add-on.
    /// </summary>
    internal class PostalCodeParser
    {
        private static readonly Regex Format = new Regex(@"^\s*(\d{5})(?:-?(\d{4}))?\s*$");

        private readonly Match match;

        public PostalCodeParser(string postalCode)
        {
            this.match = Format.Match(postalCode ?? string.Empty);
        }

        /// <summary>
        /// True when the code is a ZIP or ZIP+4.
        /// </summary>
        public bool IsValid()
        {
            return this.match.Success;
        }

        /// <summary>
        /// The five digits; empty when the code is not a ZIP code.
        /// </summary>
        public string Zip5
        {
            get { return this.match.Success ? this.match.Groups[1].Value : string.Empty; }
        }

        /// <summary>
        /// The four-digit add-on; empty when there is none.
        /// </summary>
        public string Plus4
        {
            get { return this.match.Success ? this.match.Groups[2].Value : string.Empty; }
        }
    }
}
