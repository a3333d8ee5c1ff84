using RatingLookups;
using Bx;
using System;
using System.Configuration;

using CarrierData = WeltaZo.Integration.DataObjects;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using CarrierUtilities = WeltaZo.Integration.Utilities;
#endif
using Fz;
using LN;
using App.Shipping.Support;

namespace App.ServiceCaching
{
    /// <summary>
    /// This class is responsible for caching and retrieves the service configuration
    /// </summary>
    internal sealed class SiteRateSettingsFactory
    {        
        /// <summary>
        /// Tries to retrieve the service configuration from cache, if not, it will create it and cache it.
        /// </summary>
        /// <param name="service">The carrier service to used</param>
        /// <returns>The site rate settings</returns>
        public static ServiceConfiguration GetService(CarrierServiceInfo service)
        {
            // Expiry is set as an absolute time, CacheDuration seconds from now.
            return CacheAccessor.GetOrLoad<ServiceConfiguration>(new ServiceInfoCacheKey(service), CreateSettings, DateTime.Now.AddSeconds(CacheDuration));
        }

        public static ServiceConfiguration GetService(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return CacheAccessor.GetOrLoad<ServiceConfiguration>(new SiteAccountNumberCacheKey(siteName, siteServiceCode, siteAccountNumber), CreateSettings, DateTime.Now.AddSeconds(CacheDuration));
        }

        /// <summary>
        /// Creates the site rate settings
        /// </summary>
        /// <param name="key">The inbound key which represents the database key.</param>
        /// <returns>The site rate settings</returns>
        private static ServiceConfiguration CreateSettings(CacheKey key)
        {
            // Only ServiceKey and SiteKey are handled; any other key type yields null settings.
            if (key is ServiceInfoCacheKey)
            {
                return new ServiceConfiguration((key as ServiceInfoCacheKey).Info);
            }

            if (key is SiteAccountNumberCacheKey)
            {
                SiteAccountNumberCacheKey byInfoKey = (key as SiteAccountNumberCacheKey);
                return new ServiceConfiguration(
                    byInfoKey.SiteName,
                    byInfoKey.SiteServiceCode,
                    byInfoKey.SiteAccountNumber);
            }

            return null;
        }        

        static SiteRateSettingsFactory()
        {
        }
        /// <summary>
        /// Only the static members are meant to be used.
        /// </summary>
        private SiteRateSettingsFactory()
        {
        }

        /// <summary>
        /// The setting is read on every call. Missing, unparsable, zero or negative values fall
        /// back to 3360 seconds (56 minutes).
        /// </summary>
        private static double CacheDuration
        {
            get
            {
                string stringAppSetting = ConfigurationManager.AppSettings["ServiceConfigurationCacheDuration"];
                double intAppSetting;

                // double.TryParse uses the current culture, so a value such as "1.5" may parse
                // differently by locale.
                if (!string.IsNullOrEmpty(stringAppSetting) && double.TryParse(stringAppSetting, out intAppSetting))
                {
                    if (intAppSetting > 0)
                    {
                        return intAppSetting;
                    }
                }

                return 3360d;
            }
        }
    }
}
