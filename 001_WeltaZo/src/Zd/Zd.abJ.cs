/*
 * Cache key for a peak season surcharge lookup, built from origin, destination, service type, ship
 * date and three flags. Its typed properties let the cache loader read those inputs back from the
 * key it receives.
 */
using Fz;

namespace Zd
{
    class PeakSeasonSurchargeKey : App.Shipping.Support.CacheKey
    {
        string _originCode;
        string _destinationCode;
        string _serviceTypeCode;
        System.DateTime _shipDate;
        bool _res;
        bool _ah;
        bool _lps;

        /// <summary>
        /// The base parts are the three codes, the date as yyyyMMdd and each flag as "Y" or "N".
        /// For example, a residential shipment with no other flags gives parts ending "Y", "N",
        /// "N". Null codes are placed in the parts array as null.
        /// </summary>
        public PeakSeasonSurchargeKey(string originCode,
            string destinationCode,
            string serviceTypeCode,
            System.DateTime shipDate,
            bool res,
            bool ah,
            bool lps)
            : base(new string[] { originCode, destinationCode, serviceTypeCode, shipDate.ToString("yyyyMMdd"), res ? "Y" : "N", ah ? "Y" : "N", lps ? "Y" : "N" })
        {
            OriginCode = originCode;
            DestinationCode = destinationCode;
            ServiceTypeCode = serviceTypeCode;
            ShipDate = shipDate;
            IsResidential = res;
            HasAdditionalHandling = ah;
            HasLargePackageSurcharge = lps;
        }

        public string OriginCode
        {
            get { return _originCode; }
            private set { _originCode = value; }
        }

        public string DestinationCode
        {
            get { return _destinationCode; }
            private set { _destinationCode = value; }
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

        public bool IsResidential
        {
            get { return _res; }
            private set { _res = value; }
        }

        public bool HasAdditionalHandling
        {
            get { return _ah; }
            private set { _ah = value; }
        }

        public bool HasLargePackageSurcharge
        {
            get { return _lps; }
            private set { _lps = value; }
        }
    }
}
