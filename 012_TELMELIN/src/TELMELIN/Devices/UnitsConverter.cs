/*
 * Converts lengths to whole inches and weights to pounds from a unit code and a decimal or text
 * amount. The text overloads parse the amount and call the decimal overloads, which multiply by a
 * fixed factor chosen by case-insensitive unit code. An unknown, null or empty code gives factor
 * one, so the amount passes through as if it were already inches or pounds.
 */
using System;
using System.Runtime.InteropServices;

namespace TELMELIN.Devices
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
	public sealed class UnitsConverter
	{
		/// <summary>
		/// The last constructor argument is the scale, so this factor is 0.0393701, and the next
		/// two are 0.393701 and 39.3701.
		/// </summary>
		private static decimal MM_ToInches_Factor = new decimal(393701, 0, 0, false, 7);

		private static decimal CM_ToInches_Factor = new decimal(393701, 0, 0, false, 6);

		private static decimal M_ToInches_Factor = new decimal(393701, 0, 0, false, 4);

		private static decimal G_ToPounds_Factor = new decimal(220462, 0, 0, false, 8);

		private static decimal OZ_ToPounds_Factor = new decimal(625, 0, 0, false, 4);

		private static decimal KG_ToPounds_Factor = new decimal(22046, 0, 0, false, 4);

		private UnitsConverter()
		{
		}

		public static int ConvertToInches(string uom, string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return 0;
			}
			decimal result = default(decimal);
			// A failed parse leaves result at zero, so unparsable text converts to 0 instead of
			// throwing.
			decimal.TryParse(value, out result);
			return ConvertToInches(uom, result);
		}

		public static int ConvertToInches(string uom, decimal value)
		{
			decimal inchesFactor = GetInchesFactor(uom);
			// Rounds up to a whole inch, so 10 CM gives 3.93701 and then 4.
			return Convert.ToInt32(Math.Ceiling(value * inchesFactor));
		}

		public static decimal ConvertToPounds(string uom, string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return decimal.Zero;
			}
			decimal result = default(decimal);
			decimal.TryParse(value, out result);
			return ConvertToPounds(uom, result);
		}

		public static decimal ConvertToPounds(string uom, decimal value)
		{
			// Unlike inches there is no rounding, so 2 KG gives 4.4092.
			return GetPoundsFactor(uom) * value;
		}

		private static decimal GetInchesFactor(string uom)
		{
			if (!string.IsNullOrEmpty(uom))
			{
				if (uom.Equals("M", StringComparison.InvariantCultureIgnoreCase))
				{
					return M_ToInches_Factor;
				}
				if (uom.Equals("CM", StringComparison.InvariantCultureIgnoreCase))
				{
					return CM_ToInches_Factor;
				}
				if (uom.Equals("MM", StringComparison.InvariantCultureIgnoreCase))
				{
					return MM_ToInches_Factor;
				}
			}
			return decimal.One;
		}

		private static decimal GetPoundsFactor(string uom)
		{
			if (!string.IsNullOrEmpty(uom))
			{
				if (uom.Equals("KG", StringComparison.InvariantCultureIgnoreCase) || uom.Equals("KGS", StringComparison.InvariantCultureIgnoreCase))
				{
					return KG_ToPounds_Factor;
				}
				if (uom.Equals("OZ", StringComparison.InvariantCultureIgnoreCase))
				{
					return OZ_ToPounds_Factor;
				}
				if (uom.Equals("G", StringComparison.InvariantCultureIgnoreCase))
				{
					return G_ToPounds_Factor;
				}
			}
			return decimal.One;
		}
	}

}
