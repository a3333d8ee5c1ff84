/*
 * Static conversions that turn carrier values into ints without throwing: a zone string parsed as
 * hex, a declared value clamped and rounded, and a weight rounded up. A failure yields 0 or null,
 * so a caller cannot tell a failed conversion from a real zero.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System;

    internal class PricingZoneMethods
    {
        static PricingZoneMethods()
        {
        }

        private PricingZoneMethods()
        {
        }

        // CHANGE: Static Method to convert Pricing Zone to int
        public static int ConvertPricingZone(string pricingZone)
        {
            int intPricingZone = 0;

            if (!string.IsNullOrEmpty(pricingZone))
            {
                try
                {
                    // Base 16: "1A" gives 26, while "G1" throws FormatException and falls through
                    // to 0.
                    intPricingZone =
                        Convert.ToInt32(pricingZone, 16);
                }
                catch
                {
                    intPricingZone = 0;
                }
            }
            else
            {
                return 0;
            }

            return intPricingZone;
        }

        // CHANGE: Static Method to convert decimal to int nullable
        public static int? ConvertDeclaredValue(decimal declaredValue)
        {
            // Only the upper end is clamped; a value below int.MinValue reaches Convert, overflows
            // and returns null.
            if (declaredValue > int.MaxValue)
            {
                return int.MaxValue;
            }

            try
            {
                // Rounds half to even: 2.5 becomes 2 and 3.5 becomes 4.
                return Convert.ToInt32(declaredValue);
            }
            catch
            {
                return null;
            }
        }

        // CHANGE: Static Method to round decimal weight up to int
        public static int ConvertActualWeight(decimal actualWeight)
        {
            try
            {
                // Ceiling turns 2.1 into 3 and -2.1 into -2; a result beyond int range overflows
                // and returns 0.
                return Convert.ToInt32(Math.Ceiling(actualWeight));
            }
            catch
            {
                return 0;
            }
        }
    }
}
