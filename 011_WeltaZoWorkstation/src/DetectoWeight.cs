/*
 * Parses a scale reply with an optional whole-pound field ending in LB and an ounces field ending
 * in OZ into a decimal weight in pounds. Spaces are removed before matching, and only the first
 * match is used. A null, empty or unmatched reply leaves both parts zero.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace WeltaZo.Workstation {
	public partial class PeripheralUserControl {

	private class DetectoWeight {

		public DetectoWeight(string input) {

			if (string.IsNullOrEmpty(input)) return;

			var matches = detectoRegex.Matches(input.Replace(" ", string.Empty));

			if (matches.Count > 0) {

				this.Pounds = GetValue(matches[0].Groups["pounds"].Value);
				this.Ounces = GetValue(matches[0].Groups["ounces"].Value);

			}
		}

		public decimal Pounds { get; private set; }

		public decimal Ounces { get; private set; }

		public decimal Weight {
			get {
				// Ounces become pounds rounded to four places. For 2LB8OZ the weight is 2 + 8/16,
				// which gives 2.5.
				return this.Pounds + decimal.Round((this.Ounces / 16), 4);
			}
		}

		private static decimal GetValue(string input) {

			if (string.IsNullOrEmpty(input)) return decimal.Zero;

			var match = decimalValueRegex.Match(input);
			if (match != null) {
				decimal result;
				if (decimal.TryParse(match.Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result))
					return result;
			}

			return decimal.Zero;
		}

		private static Regex detectoRegex = new Regex(@"(?<pounds>\d+LB)?(?<ounces>\d+.\d+OZ|\d+OZ)", RegexOptions.None);
		private static Regex decimalValueRegex = new Regex(@"\d+.\d+|\d+", RegexOptions.Compiled);
	}
	}
}
