/*
 * One service option in a rates reply. Its delivery date and time are kept as text and parsed on
 * each read, and it carries its own ShipmentCharges.
 */
using System.Runtime.Serialization;
using System;
namespace WeltaZo.Carriers.Gso.Responses
{
    [DataContract]
    public class DeliveryServiceType
    {

        [DataMember]
        public string ServiceCode;

        [DataMember]
        public string ServiceDescription;

        [DataMember(Name = "DeliveryDate")]
        private string deliveryDate;
        public DateTime DeliveryDate
        {
            get { return DateTime.Parse(deliveryDate); }
            set { deliveryDate = value.ToString("o"); }
        }

        [DataMember(Name = "DeliveryTime")]
        private string deliveryTime;
        public DateTime DeliveryTime
        {
            // A time-only string such as "2:05 PM" parses to that time on today's date. The setter
            // writes text in the same "h:mm tt" shape.
            get { return DateTime.Parse(deliveryTime); }
            set { deliveryTime = value.ToString("h:mm tt"); }
        }

        [DataMember]
        public ShipmentCharges ShipmentCharges;
    }
}
