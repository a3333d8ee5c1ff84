/*
 * Holds a price quote: a calculate flag, rate date, maximum price, currency, price zone, total
 * amount and a list of RateComponent parts. Both RateResponse and Product reference this type, so
 * a change to its members affects both places. Nothing here sums the components or checks that
 * amount stays within maxPrice.
 */
using System.Collections.Generic;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response
{
    [System.Runtime.Serialization.DataContract]
    public class Rate
    {
        private bool calculate;

        /// <summary>
        /// rateDate is kept as an unparsed string, so its format is whatever the payload sent.
        /// </summary>
        private string rateDate;

        /// <summary>
        /// maxPrice and amount are doubles with no currency of their own; read them together with
        /// currency, and note that a missing key yields 0, not null.
        /// </summary>
        private double maxPrice;

        private string currency;

        private string priceZone;

        private double amount;

        /// <summary>
        /// rateComponents is null when absent; Amount is not derived from it, so components of 5.0
        /// and 2.5 do not set Amount to 7.5 here.
        /// </summary>
        private List<RateComponent> rateComponents;

        [System.Runtime.Serialization.DataMember(Name = "calculate")]
        public bool Calculate
        {
            get
            {
                return this.calculate;
            }
            set
            {
                this.calculate = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "rateDate")]
        public string RateDate
        {
            get
            {
                return this.rateDate;
            }
            set
            {
                this.rateDate = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "maxPrice")]
        public double MaxPrice
        {
            get
            {
                return this.maxPrice;
            }
            set
            {
                this.maxPrice = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "currency")]
        public string Currency
        {
            get
            {
                return this.currency;
            }
            set
            {
                this.currency = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "priceZone")]
        public string PriceZone
        {
            get
            {
                return this.priceZone;
            }
            set
            {
                this.priceZone = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "amount")]
        public double Amount
        {
            get
            {
                return this.amount;
            }
            set
            {
                this.amount = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "rateComponents")]
        public List<RateComponent> RateComponents
        {
            get
            {
                return this.rateComponents;
            }
            set
            {
                this.rateComponents = value;
            }
        }
    }
}
