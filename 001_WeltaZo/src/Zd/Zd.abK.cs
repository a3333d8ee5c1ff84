/*
 * Plain data holder for one peak season surcharge: the service and codes it applies to, a date
 * range, a weight range, the flat, multiplier, minimum and maximum rates, and a priority and
 * sequence. No property is validated, so the start and end of a range may arrive in any order.
 */
using System;

namespace Zd
{
    class PeakSeasonSurcharge
    {
        public PeakSeasonSurcharge()
        { }

        public string SpecialServiceName { get; set; }

        public string AccessoryCode { get; set; }

        public string ServiceTypeCode { get; set; }

        public string OriginCode { get; set; }

        public string DestinationCode { get; set; }

        public string MovementDirection { get; set; }

        public string CalculationMethod { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public decimal StartWeight { get; set; }

        public decimal EndWeight { get; set; }

        public decimal FlatRate { get; set; }

        public decimal MultiplierRate { get; set; }

        public decimal MinimumRate { get; set; }

        public decimal MaximumRate { get; set; }

        public int Priority { get; set; }

        public int Sequence { get; set; }
    }
}
