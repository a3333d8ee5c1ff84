using System;
using Fz;

namespace WeltaZo.Platform.Rating
{
    /// <summary>
    /// The transit time of a service to a destination: its service level, in days of transit from
    /// the ship date. When weekends are skipped, Saturdays and Sundays do not count as transit
    /// days, so two days from a Friday end on the Tuesday, four calendar days later. A service
    /// level of zero or less gives no transit time (zero).
    /// </summary>
    internal class TransitAggregator
    {
        protected readonly CarrierServiceInfo Service;
        protected readonly bool SkipWeekends;
        protected readonly DateTime ShipDate;

        public TransitAggregator(CarrierServiceInfo service, string siteName, string siteServiceCode, bool skipWeekends, string siteAccountNumber, DateTime shipDate)
        {
            Service = service;
            SkipWeekends = skipWeekends;
            ShipDate = shipDate;
        }

        public virtual TimeSpan Send(string shipToCity, string shipToState, string shipToCountry, string shipToZip)
        {
            DateTime delivery = ShipDate.Date;
            for (int days = Service.ServiceLevel; days > 0; )
            {
                delivery = delivery.AddDays(1);
                if (!SkipWeekends || (delivery.DayOfWeek != DayOfWeek.Saturday && delivery.DayOfWeek != DayOfWeek.Sunday))
                {
                    days--;
                }
            }
            return delivery - ShipDate.Date;
        }
    }
}
