using System;
using System.Data;

using WeltaZo.Integration.Resources;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Bx = WeltaZo.Integration.Utilities;
using Fz = WeltaZo.Integration.Cache.Runtime;
#endif
using App.Shipping.Support;
using WeltaZo.Data;

namespace byk
{
    /// <summary>
    /// A class to ServiceMaps.
    /// </summary>
    internal sealed class ServiceMapFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceMapFactory"/> class.
        /// </summary>
		private ServiceMapFactory() { }

        /// <summary>
        /// Returns the cached map for a service-type code, loading it from the database on a miss.
        /// It can return null when no row matches.
        /// </summary>
        public static ServiceMap GetServiceMap(string stc)
        {
            return CacheAccessor.GetOrLoad<ServiceMap>(new PosServiceMapCacheKey(stc), GetServiceMap);
        }

        /// <summary>
        /// Cache loader passed to the cache manager. It only accepts a PosServiceMapCacheKey and
        /// throws for any other key type.
        /// </summary>
        private static ServiceMap GetServiceMap(CacheKey key)
        {
            PosServiceMapCacheKey mapKey = key as PosServiceMapCacheKey;
            if (mapKey == null)
            { throw new Exception(@"Invalid cache key for POS service map"); }

            // The positional "?" placeholder is filled from the single parameter added below, so
            // there must be exactly one parameter.
            string query = @"SELECT * FROM USPS_STC WHERE STC = ?";

            StatementParameters pc = new StatementParameters();
            pc.Add(@"@STC", mapKey.STC);
            using (IDataReader reader = Database.ExecuteReader(
                DataSources.WeltaZo, query, pc))
            {
                // Only the first matching row is used; any further rows with the same code are
                // ignored.
                if (reader.Read())
                {
                    return new ServiceMap()
                        {
                            STC                = reader["STC"].ToString(),
                            FullDescription    = reader["FullDescription"].ToString(),
                            ClassOfMail        = reader["ClassOfMail"].ToString(),
                            BannerText         = reader["BannerText"].ToString(),
                            ExtraServiceCode1  = reader["ExtraServiceCode1"].ToString(),
                            ExtraServiceCode2  = reader["ExtraServiceCode2"].ToString(),
                            ExtraServiceCode3  = reader["ExtraServiceCode3"].ToString(),
                            ExtraServiceCode4  = reader["ExtraServiceCode4"].ToString(),
                            ExtraServiceCode5  = reader["ExtraServiceCode5"].ToString()
                        };
                }
            }

            // Reached when no row matches the code, so callers must handle a null map.
            return null;
        }
    }

    /// <summary>
    /// Holds one row of the service-type table: its descriptions and up to five extra-service
    /// codes, each kept as text.
    /// </summary>
    internal class ServiceMap
    {
        private string _stc;
        private string _fullDescription;
        private string _classOfMail;
        private string _bannerText;

        private string _extraServiceCode1;
        private string _extraServiceCode2;
        private string _extraServiceCode3;
        private string _extraServiceCode4;
        private string _extraServiceCode5;

        public string STC
        {
            get { return _stc; }
            set { _stc = value; }
        }

        public string FullDescription
        {
            get { return _fullDescription; }
            set { _fullDescription = value; }
        }

        public string ClassOfMail
        {
            get { return _classOfMail; }
            set { _classOfMail = value; }
        }

        public string BannerText
        {
            get { return _bannerText; }
            set { _bannerText = value; }
        }

        public string ExtraServiceCode1
        {
            get { return _extraServiceCode1; }
            set { _extraServiceCode1 = value; }
        }

        public string ExtraServiceCode2
        {
            get { return _extraServiceCode2; }
            set { _extraServiceCode2 = value; }
        }

        public string ExtraServiceCode3
        {
            get { return _extraServiceCode3; }
            set { _extraServiceCode3 = value; }
        }

        public string ExtraServiceCode4
        {
            get { return _extraServiceCode4; }
            set { _extraServiceCode4 = value; }
        }

        public string ExtraServiceCode5
        {
            get { return _extraServiceCode5; }
            set { _extraServiceCode5 = value; }
        }
    }

    /// <summary>
    /// The cache key combines the code with a fixed suffix, so service maps stay separate from
    /// other entries cached under the same code.
    /// </summary>
    internal class PosServiceMapCacheKey : CacheKey
    {
        private readonly string _stc;

        public PosServiceMapCacheKey(string stc) 
			: base(stc, @"pos.servicemap")
        {
            _stc = stc;
        }

        public string STC
        {
            get { return _stc; }
        }
    }
}
