/*
 * Turns an actual weight into the weight to charge: a service-specific rule in
 * GetServiceRoundedWeight wins when it returns a value, otherwise the weight is rounded to the
 * nearest tenth of a sixteenth and converted back to the original unit to four places.
 */
using LN;
using System;

namespace bfo
{
    internal class OunceRoundedRater : WeightCalculator
    {
        public OunceRoundedRater(string siteName, string siteServiceCode, string siteAccountNumber) : base(siteName, siteServiceCode, siteAccountNumber)
        {
        }
        public OunceRoundedRater(Fz.CarrierServiceInfo info) : base(info)
        {
        }

        /// <summary>
        /// For example, 2.03 becomes 32.48, then 32.5, then 2.03125, which the default to-even
        /// midpoint rule of Math.Round cuts to 2.0312.
        /// </summary>
        protected override decimal GetShipWeight(DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            decimal num = Math.Round(actualWeight * new decimal(16), 1);
            decimal? nullable = this.GetServiceRoundedWeight(actualWeight);
            if (nullable.HasValue)
            {
                return nullable.Value;
            }
            return Math.Round(num / new decimal(16), 4);
        }

        /// <summary>
        /// Null means no service rule applies. Type codes are matched case-sensitively, but the
        /// service code is not.
        /// </summary>
        protected decimal? GetServiceRoundedWeight(decimal actualWeight)
        {

            if (serviceInfo.ServiceTypeCode == "FC" || serviceInfo.ServiceTypeCode == "PS")
            {
                if (actualWeight < decimal.One)
                {

                    // Entries rise in steps of 0.0625 to 0.9375, then end at 0.9999.
                    decimal[] decimalList = new decimal[]
                    {
                        new decimal(625, 0, 0, false, 4),
                        new decimal(125, 0, 0, false, 3),
                        new decimal(1875, 0, 0, false, 4),
                        new decimal(25, 0, 0, false, 2),
                        new decimal(3125, 0, 0, false, 4),
                        new decimal(375, 0, 0, false, 3),
                        new decimal(4375, 0, 0, false, 4),
                        new decimal(5, 0, 0, false, 1),
                        new decimal(5625, 0, 0, false, 4),
                        new decimal(625, 0, 0, false, 3),
                        new decimal(6875, 0, 0, false, 4),
                        new decimal(75, 0, 0, false, 2),
                        new decimal(8125, 0, 0, false, 4),
                        new decimal(875, 0, 0, false, 3),
                        new decimal(9375, 0, 0, false, 4),
                        new decimal(9999, 0, 0, false, 4)
                    };
                    // Returns the first entry at or above the weight, so 0.07 becomes 0.125; a
                    // weight above 0.9999 matches none and drops to the check below.
                    foreach (decimal val in decimalList)
                    {
                        if (actualWeight <= val)
                        {
                            return new decimal?(val);
                        }
                    }
                }
            }
            if (string.Compare(serviceInfo.ServiceCode, "PWTPMP", true) == 0)
            {
                // A weight under 0.5 is charged as 0.5; any other weight rounds up to a whole
                // unit, so 1.2 becomes 2.
                if (actualWeight < new decimal(5, 0, 0, false, 1))
                {
                    return new decimal?(new decimal(5, 0, 0, false, 1));
                }
                else
                {
                    return new decimal?(Math.Ceiling(actualWeight));
                }
            }
            return null;
        }
    }

}
