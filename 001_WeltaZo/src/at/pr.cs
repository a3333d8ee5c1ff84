using System.Linq;
using System.Text.RegularExpressions;

namespace at
{
    /// <summary>
    /// A phone number as the carriers send it: a North American number (ten digits after an
    /// optional leading 1) with its extension ("x", "ext" or "#" followed by digits), or else the
    /// digits as given.
    /// </summary>
    internal class pr
    {
        private static readonly Regex Format = new Regex(@"^\D*1?\D*(\d{3})\D*(\d{3})\D*(\d{4})\s*(?:(?:x|ext\.?|extension|#)\s*(\d+))?\s*$", RegexOptions.IgnoreCase);

        private pr()
        {
        }

        /// <summary>
        /// Reads a phone number; null reads as empty.
        /// </summary>
        public static pr pQ(string phoneNumber)
        {
            var result = new pr { pz = new string((phoneNumber ?? string.Empty).Where(char.IsDigit).ToArray()), pD = string.Empty, pJ = string.Empty };
            var match = Format.Match(phoneNumber ?? string.Empty);
            if (match.Success)
            {
                result.jZ = true;
                result.pD = match.Groups[1].Value + match.Groups[2].Value + match.Groups[3].Value;
                result.pJ = match.Groups[4].Value;
            }
            return result;
        }

        /// <summary>
        /// True when the text is a North American number.
        /// </summary>
        public bool jZ { get; private set; }

        /// <summary>
        /// All the digits of the text.
        /// </summary>
        public string pz { get; private set; }

        /// <summary>
        /// The ten digits of a North American number; empty otherwise.
        /// </summary>
        public string pD { get; private set; }

        /// <summary>
        /// The extension's digits; empty when there is none.
        /// </summary>
        public string pJ { get; private set; }

        /// <summary>
        /// The number to send: the ten digits of a North American number, else all the digits.
        /// </summary>
        public string pG
        {
            get { return this.jZ ? this.pD : this.pz; }
        }
    }
}
