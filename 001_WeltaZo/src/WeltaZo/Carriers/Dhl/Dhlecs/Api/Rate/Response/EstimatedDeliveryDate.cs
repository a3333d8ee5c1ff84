/*
 * Holds the delivery estimate from a rate response: a calculate flag, the expected ship date, a
 * transit figure and a deliveryBy value, mapped to their DataMember keys. RateResponse holds one
 * in estimatedDeliveryDate.
 */
namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response
{
    [System.Runtime.Serialization.DataContract]
    public class EstimatedDeliveryDate
    {
        private bool calculate;

        /// <summary>
        /// Dates stay as raw strings; nothing here parses them, so callers own the format and any
        /// parse failure.
        /// </summary>
        private string expectedShipDate;

        /// <summary>
        /// expectedTransit is an int, so a missing key reads as 0, the same as a stated zero.
        /// </summary>
        private int expectedTransit;

        private string deliveryBy;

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

        [System.Runtime.Serialization.DataMember(Name = "expectedShipDate")]
        public string ExpectedShipDate
        {
            get
            {
                return this.expectedShipDate;
            }
            set
            {
                this.expectedShipDate = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "expectedTransit")]
        public int ExpectedTransit
        {
            get
            {
                return this.expectedTransit;
            }
            set
            {
                this.expectedTransit = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "deliveryBy")]
        public string DeliveryBy
        {
            get
            {
                return this.deliveryBy;
            }
            set
            {
                this.deliveryBy = value;
            }
        }
    }
}
