/*
 * Wraps carrier, service, account, rate-shop, site-name and site-address queries in CacheManager
 * lookups. Most public methods build a key from their arguments and call CacheManager.Get with a
 * private loader and an expiry 60 minutes ahead (20 minutes for site names). The loader casts the
 * key back to its own type and runs the DataServices, AppHelper or SiteInfo query. Some methods
 * return the cached DataSet unchanged. Others shape the first row into a SiteServiceSummary or
 * GenericCarrierAccountInfo, or turn the rows into lists of names or pairs. All members are static
 * and the constructor is private, so callers use the class without creating instances.
 */
#region Namespace Imports

using System;
using System.Collections.Generic;
using System.Data;

using WeltaZo.Plugins;
using WeltaZo.Web.Core;


#endregion

namespace WeltaZo.Web.Components
{
    public sealed class SiteCarrierHelper
    {
        /// <summary>
        /// Filled from the first result row by LoadServiceData. When no row comes back, every
        /// property keeps its default and SiteServiceCode stays null, which GetSiteServiceSummary
        /// treats as not found.
        /// </summary>
        public class SiteServiceSummary
        {    
            public bool ServiceIsInternational
            {
                get;
                set;
            }

            /// <summary>
            /// Holds 0 when the ServiceLevel column does not hold a boxed int, for example DBNull.
            /// </summary>
            public int ServiceLevel
            {
                get;
                set;
            }

            public string CarrierAbbreviation
            {
                get;
                set;
            }

            public string CarrierName
            {
                get;
                set;
            }

            public string CarrierServiceCode
            {
                get;
                set;
            }

            public string CarrierServiceName
            {
                get;
                set;
            }

            public string SiteServiceCode
            {
                get;
                set;
            }

            public string SiteServiceName
            {
                get;
                set;
            }

            public string ServiceTypeCode
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Built from the first result row by GetGenericCarrierAccountInfo. Rated and
        /// FreightRateActive are true only when their columns read exactly "Y", so "y" or "N" both
        /// give false.
        /// </summary>
        public class GenericCarrierAccountInfo
        {
            public string CarrierAbbreviation
            {
                get;
                set;
            }

            public string AccountNumber
            {
                get;
                set;
            }

            public bool Rated { get; set; }

            public bool FreightRateActive { get; set; }

            /// <summary>
            /// GenericCarrierAccountRequiresTrackingNumber compares this value, case-sensitively,
            /// with "TrackingNumber".
            /// </summary>
            public string TrackingNumberType { get; set; }
        }


        static SiteCarrierHelper()
        {
        }
        /// <summary>
        /// Private, so the class cannot be instantiated from outside and callers use only the
        /// static methods.
        /// </summary>
        private SiteCarrierHelper()
        {
        }

        public static DataSet ListCarrierAbbreviationBySiteService(string siteName, string requestedService)
        {
            // Returns the raw DataSet from LoadCarrierAbbreviationBySiteService for this site and
            // service pair, with no shaping.
            return CacheManager.Get(new SiteCarrierLookupCacheKey(siteName, requestedService),
                new CacheManager.Load<DataSet>(LoadCarrierAbbreviationBySiteService),
                DateTime.Now.AddMinutes(60));
        }
        
        public static IEnumerable<SiteServiceInfo> ListSiteCarrierServiceInfo(string siteName, string carrierAbbreviation)
        {
            // Yields one SiteServiceInfo per row. The result is an empty list, not null, when the
            // carrier has no rows.
            return CacheManager.Get(new SiteCarrierServiceDataLookupCacheKey(siteName, carrierAbbreviation),
                new CacheManager.Load<IEnumerable<SiteServiceInfo>>(LoadCarrierServiceData),
                DateTime.Now.AddMinutes(60));
        }

        public static DataSet ListSiteServiceCodesBySiteCarrier(string siteName, string carrierAbbreviation)
        {
            return CacheManager.Get(new SiteServiceLookupCacheKey(siteName, carrierAbbreviation),
                new CacheManager.Load<DataSet>(LoadSiteServiceCodesBySiteCarrier),
                DateTime.Now.AddMinutes(60));
        }

        public static DataSet ListSiteAccounts(string siteName, string carrierAbbreviation)
        {
            return CacheManager.Get(new SiteAccountLookupCacheKey(siteName, carrierAbbreviation),
                new CacheManager.Load<DataSet>(LoadSiteAccounts),
                DateTime.Now.AddMinutes(60));
        }

        /// <summary>
        /// Always returns a SiteServiceSummary object, even when nothing matched. Callers wanting
        /// null for a missing service should use GetSiteServiceSummary.
        /// </summary>
        public static SiteServiceSummary ListServiceData(string siteName, string requestedService)
        {
            return CacheManager.Get(new SiteServiceDataLookupCacheKey(siteName, requestedService),
                new CacheManager.Load<SiteServiceSummary>(LoadServiceData),
                DateTime.Now.AddMinutes(60));
        }

        public static bool GenericCarrierAccountRequiresTrackingNumber(string siteName, string carrierAbbreviation, string accountNumber)
        {
            var genCarrierAccount = GetGenericCarrierAccountInfo(siteName, carrierAbbreviation, accountNumber);
            // A missing account (null) is replaced by a new object whose TrackingNumberType is
            // null, so the result is false rather than an exception. For example, a row whose
            // TrackingNumberType is "TrackingNumber" gives true, while "trackingnumber" or no row
            // at all gives false.
            return ((genCarrierAccount ?? (genCarrierAccount = new GenericCarrierAccountInfo())).TrackingNumberType == "TrackingNumber");
        }

        public static GenericCarrierAccountInfo GetGenericCarrierAccountInfo(string siteName, string carrierAbbreviation, string accountNumber)
        {
            DataSet resultDs = CacheManager.Get(new GenericCarrierAccountInfoLookupCacheKey(siteName, carrierAbbreviation, accountNumber),
                new CacheManager.Load<DataSet>(LoadGenericCarrierAccountInfoData),
                DateTime.Now.AddMinutes(60));

            // Only the first row of the first table is read; any further rows are ignored.
            if (AppHelper.HasRows(resultDs))
            {
                return new GenericCarrierAccountInfo()
                {
                    CarrierAbbreviation = resultDs.Tables[0].Rows[0]["CarrierAbbreviation"].ToString(),
                    AccountNumber = resultDs.Tables[0].Rows[0]["AccountNumber"].ToString(),
                    Rated = ("Y" == resultDs.Tables[0].Rows[0]["Rated"].ToString()),
                    FreightRateActive = ("Y" == resultDs.Tables[0].Rows[0]["FreightRateActive"].ToString()),
                    TrackingNumberType = resultDs.Tables[0].Rows[0]["TrackingNumberType"].ToString(),
                };                
            }

            // Returned when AppHelper.HasRows reports no rows, so callers must handle null.
            return null;

        }

        public static SiteServiceSummary GetSiteServiceSummary(string siteName, string requestedService)
        {
            // Null or empty input returns null before any cache lookup, so no entry is created for
            // such keys.
            if (string.IsNullOrEmpty(siteName) || string.IsNullOrEmpty(requestedService))
            {
                return null;
            }

            // Uses the same key type and loader as ListServiceData for the same site and service.
            var serviceSummary = CacheManager.Get(new SiteServiceDataLookupCacheKey(siteName, requestedService),
                new CacheManager.Load<SiteServiceSummary>(LoadServiceData),
                DateTime.Now.AddMinutes(60));

            // LoadServiceData never returns null, and whenever a row exists it sets
            // SiteServiceCode to a trimmed string. A null code here therefore means no row came
            // back. A row with an empty or blank code still counts as found and yields "".
            if (serviceSummary.SiteServiceCode == null)
            {
                return null;
            }

            return serviceSummary;
        }

        public static DataSet ListServicesInRateShopGroup(string siteName, string rateShopGroupName)
        {
            return CacheManager.Get(new RateShopServiceLookupCacheKey(siteName, rateShopGroupName),
                new CacheManager.Load<DataSet>(LoadServicesInRateShopGroup),
                DateTime.Now.AddMinutes(60));
        }

        /// <summary>
        /// Returns null, without querying, if the key is not a RateShopServiceLookupCacheKey.
        /// </summary>
        private static DataSet LoadServicesInRateShopGroup(CacheKey key)
        {
            DataSet returnDs = null;

            var combiKey = key as RateShopServiceLookupCacheKey;
            if (combiKey != null)
            {
                returnDs = new DataServices().ListServicesInRateShopGroup(combiKey.SiteName, combiKey.RateShopGroupName);
            }

            return returnDs;
        }

        public static IEnumerable<KeyValuePair<string, string>> ListSiteCarrierAbbreviations(string siteName)
        {
            return CacheManager.Get(new SiteCarrierAbbreviationsCacheKey(siteName),
                new CacheManager.Load<IEnumerable<KeyValuePair<string, string>>>(LoadSiteCarrierAbbreviations),
                DateTime.Now.AddMinutes(60));
        }

        public static IEnumerable<string> ListRateShopGroups(string siteName)
        {
            return CacheManager.Get(new SiteRateShopGroupsCacheKey(siteName),
                new CacheManager.Load<IEnumerable<string>>(LoadRateShopGroups),
                DateTime.Now.AddMinutes(60));
        }

        public static IEnumerable<string> ListSiteNames()
        {
            // Uses a plain CacheKey with a fixed name because the list does not depend on any
            // site, and it expires after 20 minutes instead of 60.
            return CacheManager.Get(new CacheKey("SiteNames.List"),
                new CacheManager.Load<IEnumerable<string>>(LoadSiteNames),
                DateTime.Now.AddMinutes(20));
        }

        private static IEnumerable<KeyValuePair<string, string>> LoadSiteCarrierAbbreviations(CacheKey key)
        {
            // Starts empty so that every early exit below still hands CacheManager a list rather
            // than null.
            List<KeyValuePair<string, string>> carriers = new List<KeyValuePair<string, string>>();

            var combiKey = key as SiteCarrierAbbreviationsCacheKey;
            if (combiKey == null)
            {
                return carriers;
            }

            if (string.IsNullOrEmpty(combiKey.SiteName))
            {
                return carriers;
            }

            using (DataSet ds = new DataServices().ListCarrierAbbreviationBySite(combiKey.SiteName))
            {
                if (AppHelper.HasRows(ds))
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Each pair is (CarrierAbbreviation, CarrierType). Rows are added in table
                        // order, and repeated abbreviations are kept.
                        KeyValuePair<string, string> kp = new KeyValuePair<string, string>(dr["CarrierAbbreviation"].ToString(), dr["CarrierType"].ToString());
                        carriers.Add(kp);
                    }
                }
            }

            return carriers;
        }

        private static IEnumerable<string> LoadSiteNames(CacheKey key)
        {
            return AppHelper.SiteNames();
        }

        private static IEnumerable<string> LoadRateShopGroups(CacheKey key)
        {
            // A HashSet drops repeated group names: rows "A", "B", "A" give the two names A and B.
            // Its enumeration order is not the row order.
            HashSet<string> rsGroups = new HashSet<string>();

            var combiKey = key as SiteRateShopGroupsCacheKey;
            if (combiKey == null)
            {
                return rsGroups;
            }

            if (string.IsNullOrEmpty(combiKey.SiteName))
            {
                return rsGroups;
            }

            // The using block disposes the DataSet once the names are copied out. The
            // DataSet-returning loaders, in contrast, hand their DataSet to the cache and do not
            // dispose it.
            using (DataSet ds = new DataServices().ListRateShopGroups(combiKey.SiteName))
            {
                if (AppHelper.HasRows(ds))
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        rsGroups.Add(dr["GroupName"].ToString());
                    }
                }
            }

            return rsGroups;
        }

        private static DataSet LoadCarrierAbbreviationBySiteService(CacheKey key)
        {
            // Returns null if the key is of another type. Otherwise it returns the DataServices
            // result directly, and that result becomes the cached value.
            DataSet returnDs = null;

            var combiKey = key as SiteCarrierLookupCacheKey;
            if (combiKey != null)
            {
                returnDs = new DataServices().ListCarrierAbbreviationBySiteService(combiKey.SiteName, combiKey.RequestedService);
            }

            return returnDs;
        }

        private static DataSet LoadSiteServiceCodesBySiteCarrier(CacheKey key)
        {
            DataSet returnDs = null;

            // Fails the cast, and returns null, for a SiteAccountLookupCacheKey, even though that
            // key carries the same arguments.
            var combiKey = key as SiteServiceLookupCacheKey;
            if (combiKey != null)
            {
                returnDs = new DataServices().ListSiteServiceCodesBySiteCarrier(combiKey.SiteName, combiKey.CarrierAbbreviation);
            }

            return returnDs;
        }

        private static DataSet LoadSiteAccounts(CacheKey key)
        {
            DataSet returnDs = null;

            var combiKey = key as SiteAccountLookupCacheKey;
            if (combiKey != null)
            {
                returnDs = new DataServices().ListSiteAccounts(combiKey.SiteName, combiKey.CarrierAbbreviation);
            }

            return returnDs;
        }

        private static SiteServiceSummary LoadServiceData(CacheKey key)
        {
            // Created before the key check, so the method never returns null. With no match, all
            // fields keep their defaults.
            SiteServiceSummary ss = new SiteServiceSummary();

            SiteServiceDataLookupCacheKey combiKey = key as SiteServiceDataLookupCacheKey;
            if (combiKey != null)
            {
                using (DataSet resultDs = new DataServices().ListServiceData(combiKey.SiteName, combiKey.RequestedService))
                {
                    if (AppHelper.HasRows(resultDs))
                    {
                        // The comparison ignores case, so "I" and "i" both mark the service as
                        // international, and any other value, including "", does not.
                        ss.ServiceIsInternational = (string.Compare(resultDs.Tables[0].Rows[0]["ServiceIndicator"].ToString(), "I", true) == 0);
                        ss.CarrierAbbreviation = resultDs.Tables[0].Rows[0]["CarrierAbbreviation"].ToString();
                        ss.CarrierName = resultDs.Tables[0].Rows[0]["CarrierName"].ToString();
                        ss.CarrierServiceCode = resultDs.Tables[0].Rows[0]["CarrierServiceCode"].ToString();
                        ss.CarrierServiceName = resultDs.Tables[0].Rows[0]["ServiceName"].ToString();
                        // The as int? cast yields null for DBNull or for a value boxed as another
                        // numeric type, and GetValueOrDefault turns that into 0. A boxed 2 stays
                        // 2.
                        ss.ServiceLevel = (resultDs.Tables[0].Rows[0]["ServiceLevel"] as int?).GetValueOrDefault();
                        // Trimmed, so a code padded with spaces, such as "GND  ", is stored as
                        // "GND". DBNull becomes "", never null.
                        ss.SiteServiceCode = resultDs.Tables[0].Rows[0]["SiteServiceCode"].ToString().Trim();
                        ss.SiteServiceName = resultDs.Tables[0].Rows[0]["Description"].ToString().Trim();
                        ss.ServiceTypeCode = resultDs.Tables[0].Rows[0]["ServiceTypeCode"].ToString();
                    }
                }
            }

            return ss;
        }

        private static IEnumerable<SiteServiceInfo> LoadCarrierServiceData(CacheKey key)
        {
            List<SiteServiceInfo> ssi = new List<SiteServiceInfo>();

            SiteCarrierServiceDataLookupCacheKey combiKey = key as SiteCarrierServiceDataLookupCacheKey;
            if (combiKey != null)
            {
                using (DataSet resultDs = new DataServices().ListCarrierServiceData(combiKey.SiteName, combiKey.CarrierAbbreviation))
                {
                    if (AppHelper.HasRows(resultDs))
                    {
                        // Every row becomes a SiteServiceInfo, in table order.
                        for (int i = 0; i < resultDs.Tables[0].Rows.Count; i++)
                        {
                            ssi.Add(new SiteServiceInfo()
                            {
                                CarrierAbbreviation = resultDs.Tables[0].Rows[i]["CarrierAbbreviation"].ToString(),
                                CarrierName = resultDs.Tables[0].Rows[i]["CarrierName"].ToString(),
                                CarrierServiceCode = resultDs.Tables[0].Rows[i]["CarrierServiceCode"].ToString(),
                                CarrierServiceName = resultDs.Tables[0].Rows[i]["CarrierServiceCode"].ToString(),
                                ServiceLevel = (resultDs.Tables[0].Rows[i]["ServiceLevel"] as int?).GetValueOrDefault(),
                                SiteServiceCode = resultDs.Tables[0].Rows[i]["SiteServiceCode"].ToString(),
                                SiteServiceName = resultDs.Tables[0].Rows[i]["Description"].ToString(),
                                ServiceIsInternational = (string.Compare(resultDs.Tables[0].Rows[i]["ServiceIndicator"].ToString(), "I", true) == 0),
                                ServiceTypeCode = resultDs.Tables[0].Rows[i]["ServiceTypeCode"].ToString()
                            });
                        }
                    }
                }
            }

            return ssi;
        }

        private static DataSet LoadGenericCarrierAccountInfoData(CacheKey key)
        {
            DataSet returnDs = null;

            var combiKey = key as GenericCarrierAccountInfoLookupCacheKey;
            if (combiKey != null)
            {
                // The DataSet is cached as returned. GetGenericCarrierAccountInfo then reads its
                // first row on every call.
                returnDs = new DataServices().GetGenericCarrierAccountInfo(combiKey.SiteName, combiKey.CarrierAbbreviation, combiKey.AccountNumber);
            }

            return returnDs;
        }

        /// <summary>
        /// Returns whatever SiteInfo.GetSiteAddress produced, cached for 60 minutes under this site
        /// name.
        /// </summary>
        static public SiteAddress GetSiteAddress(string siteName)
        {
            return CacheManager.Get(new SiteAddressLookupCacheKey(siteName),
               new CacheManager.Load<SiteAddress>(LoadSiteAddressFromSiteName),
               DateTime.Now.AddMinutes(60));
        }

        static SiteAddress LoadSiteAddressFromSiteName(CacheKey key)
        {
            SiteAddressLookupCacheKey cacheKey = key as SiteAddressLookupCacheKey;

            // Only reached when some other key type is passed. It returns an empty address instead
            // of null.
            if (cacheKey == null)
                return new SiteAddress();

            return SiteInfo.GetSiteAddress(cacheKey.SiteName);
        }
    }
}
