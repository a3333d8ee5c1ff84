/*
 * Turns one decimal weight into display strings: the total to at most two decimals, the whole
 * units, and the fraction expressed in sixteenths.
 */
using System;

namespace WeltaZo.Modules.RrdGeneric
{
    internal class Weight
    {
        private string total;
        private string pounds;
        private string ounces;

        /// <summary>
        /// For 4.4092: Total is "4.41", Pounds is "4", and Ounces is 0.4092 × 16 = 6.5472, rounded
        /// to one decimal as "6.5".
        /// </summary>
        public Weight(decimal weight)
        {
            Total = weight.ToString("0.##");
            Pounds = Convert.ToInt32(Math.Floor(weight)).ToString();
            Ounces = Math.Round((weight - decimal.Truncate(weight)) * 16, 1).ToString();
        }

        public string Total
        {
            get { return total; }
            private set { total = value; }
        }

        public string Pounds
        {
            get { return pounds; }
            private set { pounds = value; }
        }

        public string Ounces
        {
            get { return ounces; }
            private set { ounces = value; }
        }
    }
}
