/*
 * Data contract holding options for delivery-date estimation, sent as the estimatedDeliveryDate
 * member of RateRequest. Calculate is always serialized, while the other three members are dropped
 * when null or zero.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request
{
    [DataContract]
    public class EstimatedDeliveryDate
    {
        private bool calculate;
        /// <summary>
        /// Dates are plain strings with no parsing or format check, so callers must supply the text
        /// in whatever form the receiver expects.
        /// </summary>
        private string expectedShipDate;
        private int expectedTransit;
        private string deliveryBy;

        /// <summary>
        /// Always emitted, so false goes out explicitly instead of being left absent.
        /// </summary>
        [DataMember(Name = "calculate")]
        public bool Calculate
        {
            get { return calculate; }
            set { calculate = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "expectedShipDate")]
        public string ExpectedShipDate
        {
            get { return expectedShipDate; }
            set { expectedShipDate = value; }
        }

        /// <summary>
        /// ExpectedTransit = 0 omits the member, so a zero-day transit cannot be sent.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "expectedTransit")]
        public int ExpectedTransit
        {
            get { return expectedTransit; }
            set { expectedTransit = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "deliveryBy")]
        public string DeliveryBy
        {
            get { return deliveryBy; }
            set { deliveryBy = value; }
        }
    }
}
