/*
 * Parses a measuring-device payload into weight, dimensions and their units, and converts them to
 * pounds and whole inches on demand. Parse first tries a semicolon-separated key=value form with a
 * DIM entry, then a comma-separated form with a D entry. The matching dimension list is split,
 * sorted largest first and stored as length, width and height. If neither form matches, or the
 * input is null or empty, the result keeps zero values with LB and IN units.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;

namespace TELMELIN.Resources
{
    // Parse MT payload message
    // expected values:
    // Weight and dimensions:   D=11228.7X5536.9X10236.4,WT=3.000000,FT_TYPE=LBS_IN,RC=25,RM=ACTIVE,SV=v7.0.6.34.0
    // Dimensions only:         DIM=12,5,16;DS=6;T=1018;WT=0;WU=LB;DU=IN
    // WT is weight, WU is weight units, DU is dimension units
    internal class MtIntegrated
    {
        private static readonly decimal KG_TO_LB_FACTOR = 2.20462M;
        private static readonly decimal CM_TO_IN_FACTOR = 0.393701M;

        /// <summary>
        /// Private, so Parse is the only way to build an instance.
        /// </summary>
        private MtIntegrated()
        {
            this.WeightUnits = "LB"; // Default in case the fields is missing
            this.DimUnits = "IN";    // Default in case the fields is missing
        }

        public static MtIntegrated Parse(string raw)
        {
            MtIntegrated result = new MtIntegrated();
            if (!String.IsNullOrEmpty(raw))
            {
                NameValueCollection parseResult = new NameValueCollection();
                decimal[] dims = new decimal[0];

                // If MT added a specific key for the weight/dims then use it
                if (ParseForDims(raw, ref parseResult, ref dims))
                {
                    // ExtractDims always returns three values sorted largest first, so the largest
                    // becomes Length. For example, DIM=12,5,16 gives Length 16, Width 12 and
                    // Height 5.
                    result.Length = dims[0];
                    result.Width = dims[1];
                    result.Height = dims[2];

                    // NameValueCollection returns null for a missing key, so these lines replace
                    // the constructor defaults with null. In the comma form WU and DU are absent,
                    // and the getters' ?? fallbacks then supply LB and IN. A missing or
                    // non-numeric WT gives zero weight.
                    result.WeightUnits = parseResult["WU"];
                    result.DimUnits = parseResult["DU"];
                    result.Weight = DecimalOrZero(parseResult["WT"]);
                }
            }
            return result;
        }

        private static bool ParseForDims(string raw, ref NameValueCollection parseResult, ref decimal[] dims)
        {
            // The semicolon form is tried first. A comma-form payload split on semicolons has no
            // DIM key, so it falls through to the next step.
            parseResult = ParseValuePairString(raw, ";");
            string dim = parseResult["DIM"];
            if (!String.IsNullOrEmpty(dim))
            {
                dims = ExtractDims(dim, ',');
                return true;
            }

            // Splitting on commas keeps the D value intact, for example 11228.7X5536.9X10236.4,
            // which is then split on X.
            parseResult = ParseValuePairString(raw, ",");
            string p = parseResult["D"];
            if (!String.IsNullOrEmpty(p))
            {
                dims = ExtractDims(p, 'X');
                return true;
            }

            return false;
        }

        public string WeightUnits { get; private set; }
        public string DimUnits { get; private set; }

        public decimal Weight { get; private set; }
        public decimal Length { get; private set; }
        public decimal Width { get; private set; }
        public decimal Height { get; private set; }

        public decimal WeightInPounds
        {
            // Units are compared ignoring case. For example, 3 KG gives 3 × 2.20462 = 6.61386 lb,
            // rounded to four decimals, and any unit other than KG is returned unchanged.
            get {
                // NOTE: most likely only KG or LB will ever be returned and this conversion will not matter
                if (String.Compare(this.WeightUnits ?? "LB", "KG", true) == 0)
                {
                    // Convert to lb
                    return Math.Round(this.Weight * KG_TO_LB_FACTOR, 4);
                }
                else 
                {
                    return this.Weight;
                }
            }
        }
        public int LengthInInches
        {
            get
            {
                // For example, 30 CM gives 30 × 0.393701 = 11.81103, which rounds to 12 inches.
                // Any unit other than CM is rounded as it stands.
                if (String.Compare(this.DimUnits ?? "IN", "CM", true) == 0)
                {
                    // Convert to inches
                    return ConvertToDimension(this.Length * CM_TO_IN_FACTOR);
                }
                else
                { 
                    return ConvertToDimension(this.Length);
                }
            }
        }

        public int WidthInInches
        {
            get
            {
                if (String.Compare(this.DimUnits ?? "IN", "CM", true) == 0)
                {
                    // Convert to inches
                    return ConvertToDimension(this.Width * CM_TO_IN_FACTOR);
                }
                else
                {
                    return ConvertToDimension(this.Width);
                }
            }
        }

        public int HeightInInches
        {
            get
            {
                if (String.Compare(this.DimUnits ?? "IN", "CM", true) == 0)
                {
                    // Convert to inches
                    return ConvertToDimension(this.Height * CM_TO_IN_FACTOR);
                }
                else
                {
                    return ConvertToDimension(this.Height);
                }
            }
        }

        private static int ConvertToDimension(decimal value)
        {
            // Math.Round on a decimal uses banker's rounding, so 2.5 gives 2 and 3.5 gives 4. A
            // result of zero or less is reported as 1, so no dimension is ever below one inch.
            int iVal = (int)Math.Round(value);
            return iVal <= 0 ? 1 : iVal;
        }

        private static decimal DecimalOrZero(string value) 
        { 
            // decimal.TryParse uses the current culture, and null, empty or unparseable text gives
            // zero.
            if (decimal.TryParse(value, out decimal result))
            { 
                return result;
            }
            return decimal.Zero;
        }

        private static decimal[] ExtractDims(string value, char delimeter)
        {
            // Text without the delimiter, including a single number, leaves all three values at
            // zero. Non-numeric parts count as zero, empty parts are dropped, and only the three
            // largest values are kept after sorting.
            decimal[] result = new decimal[3] { 0, 0, 0 };
            if (!String.IsNullOrEmpty(value) && value.Contains(delimeter))
            {
                var dims = value.Split(new char[] { delimeter }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(x => DecimalOrZero(x)).OrderByDescending(x => x);
                if (dims.Count() >= 1)
                {
                    result[0] = dims.ElementAt(0);
                }
                if (dims.Count() >= 2)
                {
                    result[1] = dims.ElementAt(1);
                }
                if (dims.Count() >= 3)
                {
                    result[2] = dims.ElementAt(2);
                }
            }
            return result;
        }

        private static NameValueCollection ParseValuePairString(string message, string seperator)
        {
            var result = new NameValueCollection();
            // A piece with exactly one = becomes a key/value pair. A piece with no = or several is
            // stored under the text before its first = with an empty value. A repeated key makes
            // the indexer return its values joined by commas.
            var listvalues = Regex.Split(message, seperator);
            foreach (string value in listvalues)
            {
                var keyValuePair = Regex.Split(value, "=");
                if (keyValuePair.Length == 2)
                {
                    result.Add(keyValuePair[0], keyValuePair[1]);
                }
                else
                {
                    result.Add(keyValuePair[0], string.Empty);
                }
            }

            return result;
        }
    }
}
