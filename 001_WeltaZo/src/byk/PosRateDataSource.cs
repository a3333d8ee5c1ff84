using System;
using System.Xml;
using WeltaZo.Data;

using Fz;
using Bx;

using WeltaZo.Integration.Resources;

namespace byk
{
    internal sealed class PosRateDataSource
    {
        private PosRateDataSource(){}

        /// <summary>
        /// Uses the local clock of the server as the ship date.
        /// </summary>
        public static XmlDocument GetPosRateExtensions()
        {
            return GetPosRateExtensions(DateTime.Now);
        }

        public static XmlDocument GetPosRateExtensions(DateTime shipDate)
        {
            return GetPosRate(shipDate);
        }

        private static XmlDocument GetPosRate(DateTime shipDate)
        {
            // The key keeps only the calendar day, so all ship times within one day share one
            // cached document. The query still receives the full ship date and time.
            var key = new CacheKey(shipDate);
            // The entry expires at the end of the ship date. A cache miss runs BuildPosRateCache.
            return br.bh<XmlDocument>(key, new br.Load<XmlDocument>(BuildPosRateCache), key.ExpiresOn);
        }

        private static XmlDocument BuildPosRateCache(bB key)
        {
            var cacheKey = key as CacheKey;

            if (cacheKey == null)
            {
                throw new Exception("Invalid cache key for POS Rate Extension");
            }

            using (Bx.DatabaseClient dataProxy = new Bx.DatabaseClient(DataSources.WeltaZo))
            {
                StatementParameters parameters = new StatementParameters();
                parameters.Add("@shipDate", cacheKey.ShipDate);

                // A null ExpirationDate means the record is open-ended. If several records cover
                // the date, the first row read is used.
                using (System.Data.IDataReader reader = dataProxy.Cn("select [Data] from PosRateExtension where @shipDate between EffectiveDate and IsNull(ExpirationDate, @shipDate);", parameters))
                {
                    if (reader.Read())
                    {
                        string data = reader[0].ToString();
                        // With a null XmlResolver, external entities and DTDs in the stored XML
                        // are not fetched.
                        XmlDocument root = new XmlDocument() { XmlResolver = null };
                        root.LoadXml(data);
                        return root;
                    }
                }
            }

            // Returns null when no record covers the ship date.
            return null;
        }

        #region SubClasses
        internal class CacheKey : bB
        {
            private readonly DateTime _shipDate;

            public CacheKey(DateTime shipDate)
                : base(new string[] { shipDate.Date.ToString("yyyyMMdd"), "pos.rate.ext" })
            {
                _shipDate = shipDate;
            }

            public DateTime ShipDate
            {
                get { return _shipDate; }
            }

            public DateTime ExpiresOn
            {
                // For any time on a given day this gives 23:59:59 of that same day.
                get { return _shipDate.Date.AddDays(1).AddSeconds(-1); }
            }
        }
        #endregion
    }
}
