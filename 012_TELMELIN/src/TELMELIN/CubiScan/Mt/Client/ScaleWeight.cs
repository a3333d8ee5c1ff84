using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace TELMELIN.CubiScan.Mt.Client
{
    /// <summary>
    /// A weight as a scale prints it: a number and its unit, e.g. "12.34 lb", "-0.450 kg" or
    /// "7.5oz". Weight gives it in pounds; text without a unit is taken as pounds.
    /// </summary>
    internal class ScaleWeight
    {
        private static readonly decimal KG_TO_LB_FACTOR = 2.20462M;
        private static readonly decimal G_TO_LB_FACTOR = 0.00220462M;
        private static readonly decimal OZ_TO_LB_FACTOR = 0.0625M;

        private static readonly Regex weightRegex = new Regex(@"(?<value>-?\s*\d*\.?\d+)\s*(?<unit>[A-Za-z]*)");

        public ScaleWeight(string input)
        {
            Match match = weightRegex.Match(input ?? string.Empty);
            if (!match.Success)
            {
                throw new InvalidOperationException(string.Format("Unexpected Response.  No weight found in \"{0}\".", input));
            }

            this.Value = decimal.Parse(match.Groups["value"].Value.Replace(" ", string.Empty), CultureInfo.InvariantCulture);
            this.Unit = match.Groups["unit"].Value.ToUpper();
        }

        public decimal Value { get; private set; }
        public string Unit { get; private set; }

        public decimal Weight
        {
            get
            {
                switch (this.Unit)
                {
                    case "KG":
                        return Math.Round(this.Value * KG_TO_LB_FACTOR, 4);
                    case "G":
                        return Math.Round(this.Value * G_TO_LB_FACTOR, 4);
                    case "OZ":
                        return Math.Round(this.Value * OZ_TO_LB_FACTOR, 4);
                    default:
                        return this.Value;
                }
            }
        }
    }

    /// <summary>
    /// The codes that lead a scale error message ("7/...").
    /// </summary>
    internal enum ScaleResponseCodes
    {
        UnknownException = 7
    }
}
