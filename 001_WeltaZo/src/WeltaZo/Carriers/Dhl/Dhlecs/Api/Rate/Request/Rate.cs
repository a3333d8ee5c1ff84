/*
 * Data contract holding rate-calculation options, sent as the rate member of RateRequest.
 * Calculate is always written, while the date, price cap and currency are omitted when null or
 * zero.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request
{
    [DataContract]
    public class Rate
    {
        private bool calculate;
        /// <summary>
        /// A plain string, so no date parsing or format check happens here.
        /// </summary>
        private string rateDate;
        private double maxPrice;
        private string currency;

        [DataMember(Name = "calculate")]
        public bool Calculate
        {
            get { return calculate; }
            set { calculate = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "rateDate")]
        public string RateDate
        {
            get { return rateDate; }
            set { rateDate = value; }
        }

        /// <summary>
        /// MaxPrice = 0.0 omits the member, so zero cannot be sent as a real cap; MaxPrice = 25.0
        /// writes maxPrice with the value 25.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "maxPrice")]
        public double MaxPrice
        {
            get { return maxPrice; }
            set { maxPrice = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "currency")]
        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }
    }
}
