/*
 * Delivery details from a GSO tracking reply. The dates arrive as strings in the private members.
 * Each DateTime property parses its string with DateTime.Parse under the current culture on every
 * read, so a missing or malformed value throws when the property is read, not during
 * deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Responses
{
    [DataContract]
    public class Delivery
    {
        [DataMember(Name = "ShipDate")]
        private string shipDate;
        public DateTime ShipDate
        {
            get { return DateTime.Parse(shipDate); }
            set { shipDate = value.ToString("o"); }
        }

        [DataMember(Name = "ScheduledDeliveryDate")]
        private string scheduledDeliveryDate;
        public DateTime ScheduledDeliveryDate
        {
            get { return DateTime.Parse(scheduledDeliveryDate); }
            // Unlike the other setters in this class, this one stores the current culture's
            // default text instead of the "o" round-trip form.
            set { scheduledDeliveryDate = value.ToString(); }
        }

        [DataMember(Name = "ScheduledDeliveryTime")]
        private string scheduledDeliveryTime;
        public DateTime ScheduledDeliveryTime
        {
            get { return DateTime.Parse(scheduledDeliveryTime); }
            set { scheduledDeliveryTime = value.ToString("o"); }
        }

        [DataMember(Name = "DeliveryDate")]
        private string deliveryDate;
        public DateTime DeliveryDate
        {
            get { return DateTime.Parse(deliveryDate); }
            set { deliveryDate = value.ToString("o"); }
        }

        [DataMember]
        public string TransitStatus;

        [DataMember]
        public string DeliveryTime;

        [DataMember]
        public string SignedBy;

        [DataMember]
        public string Signature;
    }
}
