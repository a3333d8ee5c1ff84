/*
 * Cache key for whether a peak season applies to a service type on a date. The base key parts are
 * the service code and the ship date as yyyyMMdd, so the time of day is left out of the parts
 * while ShipDate keeps it.
 */
using Fz;

namespace Zd
{
    class PeakSeasonDateKey : App.Shipping.Support.CacheKey
    {
        string _serviceTypeCode;
        System.DateTime _shipDate;

        public PeakSeasonDateKey(string serviceTypeCode, System.DateTime shipDate)
            : base(new string[] { serviceTypeCode, shipDate.ToString("yyyyMMdd") })
        {
            ServiceTypeCode = serviceTypeCode;
            ShipDate = shipDate;
        }

        public string ServiceTypeCode
        {
            get { return _serviceTypeCode; }
            private set { _serviceTypeCode = value; }
        }

        public System.DateTime ShipDate
        {
            get { return _shipDate; }
            private set { _shipDate = value; }
        }
    }
}
