/*
 * Holds one carrier service's rate quote: published and negotiated amounts, total weight, service
 * level and freight class. Values can come from loosely typed sources such as data rows, and the
 * object constructor turns them into strings and decimals. The getters expose each value both as a
 * raw decimal and as display text.
 */
using System;

namespace WeltaZo.Web.Components
{
    public class FreightRate
    {
        /// <summary>
        /// Takes each value as an object and converts it. Null and DBNull become an empty string or
        /// 0, and text that does not parse as a number also becomes 0, so this constructor does not
        /// throw on bad numeric input.
        /// </summary>
        public FreightRate(object siteServiceCode,
                           object serviceDescription,
                           object pub,
                           object neg,
                           object totalWeight,
                           object serviceLevel)
            : this(GetStringOrEmpty(siteServiceCode),
                   GetStringOrEmpty(serviceDescription),
                   GetDecimalOrZero(pub),
                   GetDecimalOrZero(neg),
                   GetDecimalOrZero(totalWeight),
                   GetStringOrEmpty(serviceLevel))
        {
        }
        public FreightRate(string siteServiceCode,
                           string serviceDescription,
                           decimal pub,
                           decimal neg,
                           decimal totalWeight,
                           string serviceLevel)
        {
            this.siteServiceCode = siteServiceCode;
            this.serviceDescription = serviceDescription;
            // An empty service level is stored as "*". Callers therefore never see an empty
            // ServiceLevel from either constructor.
            this.serviceLevel = string.IsNullOrEmpty(serviceLevel) ? "*" : serviceLevel;
            this.pub = pub;
            this.neg = neg;
            this.totalWeight = totalWeight;
        }

        public string SiteServiceCode { get { return siteServiceCode; } }

        public string ServiceDescription { get { return serviceDescription; } }

        public string ServiceLevel { get { return serviceLevel; } }

        public decimal PubRateAsDecimal { get { return pub; } }

        public decimal NegRateAsDecimal { get { return neg; } }

        public decimal TotalWeightAsDecimal { get { return totalWeight; } }

        /// <summary>
        /// "#.00" drops the leading zero: 0.5 becomes ".50", 12 becomes "12.00" and 0 becomes
        /// ".00".
        /// </summary>
        public string PubRateAsString { get { return pub.ToString("#.00"); } }

        public string NegRateAsString { get { return neg.ToString("#.00"); } }

        /// <summary>
        /// "#" rounds to a whole number, so 10.6 becomes "11". Zero gives an empty string.
        /// </summary>
        public string TotalWeightAsString { get { return totalWeight.ToString("#"); } }

        public string FreightClass { get; set; }

        private static decimal GetDecimalOrZero(object value)
        {
            // The empty-string test catches blank values before parsing. TryParse without a
            // culture argument uses the current thread culture, so "12,5" and "12.5" can parse
            // differently from one server to another.
            if (value == null || value == DBNull.Value || String.IsNullOrEmpty(value.ToString())) { return 0.00M; }

            decimal result;
            if (decimal.TryParse(value.ToString(), out result)) { return result; }
            return 0.00M;
        }

        private static string GetStringOrEmpty(object value)
        {
            // Anything else that is not null is turned into text through its own ToString.
            if (value == null || value == DBNull.Value) { return String.Empty; }

            return value.ToString();
        }

        private string siteServiceCode;
        private string serviceDescription;
        private string serviceLevel;
        private decimal pub;
        private decimal neg;
        private decimal totalWeight;
    }

}
