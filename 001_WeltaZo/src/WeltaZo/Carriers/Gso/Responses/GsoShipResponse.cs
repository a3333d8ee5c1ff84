/*
 * Reply to a GSO ship call, carrying the tracking number, service code, zone, charges and both
 * label formats as text. The request and response timestamps are parsed strictly and throw on bad
 * input. The scheduled ship date, delivery date and delivery time are parsed leniently into
 * nullable values, which are null when the text is blank or unreadable. DeliveryDateTime joins the
 * scheduled date and time into one value.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Responses
{
    [DataContract]
    public class GsoShipResponse
    {
        [DataMember]
        public int StatusCode;

        [DataMember]
        public string StatusDescription;

        [DataMember]
        public int AuthenticationResultCode;

        [DataMember(Name = "RequestDateTime")]
        private string requestDateTime;
        public DateTime RequestDateTime
        {
            get { return DateTime.Parse(requestDateTime); }
            set { requestDateTime = value.ToString("o"); }
        }

        [DataMember(Name = "ResponseDateTime")]
        private string responseDateTime;
        public DateTime ResponseDateTime
        {
            get { return DateTime.Parse(responseDateTime); }
            set { responseDateTime = value.ToString("o"); }
        }

        [DataMember]
        public string Message;

        [DataMember]
        public int ErrorCount;

        [DataMember]
        public Error[] ErrorDetail;

        [DataMember]
        public int AccountNumber;

        [DataMember]
        public string TrackingNumber;

        [DataMember]
        public string ServiceCode;

        [DataMember(Name = "ScheduledShipDate")]
        private string scheduledShipDate;
        /// <summary>
        /// Returns null for a missing, empty or unparsable string; otherwise returns the value
        /// DateTime.TryParse reads under the current culture.
        /// </summary>
        public DateTime? ScheduledShipDate
        {
            get
            {
                DateTime scheduledShipDateConverted;
                if (!String.IsNullOrEmpty(scheduledShipDate)
                    && DateTime.TryParse(scheduledShipDate, out scheduledShipDateConverted))
                    return scheduledShipDateConverted;

                return null;
            }
            // Stores the current culture's default text, or null when given no value.
            private set { scheduledShipDate = value.HasValue ? value.Value.ToString() : null; }
        }

        [DataMember(Name = "ScheduledDeliveryDate")]
        private string scheduledDeliveryDate;
        /// <summary>
        /// Adds the parsed time of day to the scheduled date: a date parsed as midnight plus a time
        /// of 17:30 gives 17:30 on that day. With no time, the bare date is returned. With no date,
        /// the result is null even if a time is present.
        /// </summary>
        public DateTime? DeliveryDateTime
        {
            get
            {
                return ScheduledDeliveryDate.HasValue
                    ? ScheduledDeliveryTime.HasValue
                        ? ScheduledDeliveryDate.Value.Add(ScheduledDeliveryTime.Value)
                        : ScheduledDeliveryDate.Value
                    : (DateTime?)null;
            }
        }

        public DateTime? ScheduledDeliveryDate
        {
            get
            {
                DateTime scheduledDeliveryDateConverted;
                if (!String.IsNullOrEmpty(scheduledDeliveryDate)
                    && DateTime.TryParse(scheduledDeliveryDate, out scheduledDeliveryDateConverted))
                    return scheduledDeliveryDateConverted;
                else
                    return null;
            }
            private set { scheduledDeliveryDate = value.HasValue ? value.Value.ToString() : null; }
        }

        [DataMember(Name = "ScheduledDeliveryTime")]
        private string scheduledDeliveryTime;
        public TimeSpan? ScheduledDeliveryTime
        {
            get
            {
                DateTime scheduledDeliveryTimeConverted;
                // Accepts a 12-hour clock with AM/PM or a 24-hour clock, read under the invariant
                // culture. Both "5:30 PM" and "17:30" yield 17:30, and only the time of day is
                // kept. Any other shape returns null.
                if (!String.IsNullOrEmpty(scheduledDeliveryTime)
                    && DateTime.TryParseExact(
                        scheduledDeliveryTime,
                        new string[] { "h:mm tt", "HH:mm tt", "hh:mm tt", "HH:mm" },
                        CultureInfo.InvariantCulture,
                        System.Globalization.DateTimeStyles.None,
                        out scheduledDeliveryTimeConverted
                    )
                )
                    return scheduledDeliveryTimeConverted.TimeOfDay;
                else
                    return null;
            }
            private set { scheduledDeliveryTime = value.HasValue ? value.Value.ToString() : null; }
        }

        [DataMember]
        public string DeliveryZone;

        [DataMember]
        public ShipmentCharges ShipmentCharges;

        /// <summary>
        /// Label content for paper and thermal printers, kept as the text received.
        /// </summary>
        [DataMember]
        public string PaperLabel;

        [DataMember]
        public string ThermalLabel;
    }
}
