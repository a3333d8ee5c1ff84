/*
 * Data contracts for a rate-quote response: a status code, a timestamp, data and an error, along
 * with the deficit-rating amounts it can carry.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Xpo.Proxy.Rate
{
    [DataContract]
    public class GetXpoLtlRateQuoteResponse
    {
        [DataMember]
        public string code;

        [DataMember]
        public long transactionTimestamp;

        [DataMember]
        public Data data;

        [DataMember]
        public RateError error;
    }

    public class RateError
    {
        [DataMember]
        public string errorCode;

        [DataMember]
        public string message;
    }

    [DataContract]
    public class Rate
    {
        /// <summary>
        /// Pairs an amount with its currency code. DeficitRatingInfo uses it for the deficit rate
        /// next to a separate integer amount.
        /// </summary>
        [DataMember]
        public double amt;
        [DataMember]
        public string currencyCd;
    }

    [DataContract]
    public class DeficitAmt
    {
        [DataMember]
        public int amt;
    }

    [DataContract]
    public class DeficitRatingInfo
    {
        [DataMember]
        public Rate deficitRate;
        [DataMember]
        public DeficitAmt deficitAmt;
    }
}
