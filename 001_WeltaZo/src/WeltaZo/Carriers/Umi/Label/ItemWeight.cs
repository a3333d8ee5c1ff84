/*
 * Splits a weight in pounds into a whole-pound string and an ounce string rounded to one decimal
 * place. Both are set once, when the object is built.
 */
using System;

namespace WeltaZo.Carriers.Umi.Label
{
    public class ItemWeight
    {
        private string m_Pounds;
        private string m_Ounces;

        public ItemWeight(decimal weight)
        {
            this.Pounds = Convert.ToInt32(Math.Floor(weight)).ToString();
            // For example, 4.4092 lb gives Pounds "4" and 0.4092 × 16 = 6.5472 oz, which rounds to
            // "6.5".
            this.Ounces = Math.Round((weight - decimal.Truncate(weight)) * 16, 1).ToString();
        }

        public string Pounds
        {
            get { return m_Pounds; }
            private set { m_Pounds = value; }
        }

        public string Ounces
        {
            get { return m_Ounces; }
            private set { m_Ounces = value; }
        }
    }
}
