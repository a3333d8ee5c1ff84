using System;
using System.Collections.Concurrent;
using System.Linq;

using WeltaZo.Carriers.Stp.Proxy;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Cache;
#endif
using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Management.Core.Stp;
#endif
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.Stp
{
    internal sealed class ProxyBuilder
    {
        private ProxyBuilder()
        {
        }

        /// <summary>
        /// With no credentials given, the live provider is built with null user name and password.
        /// </summary>
        public static CreditCertificationProvider WS()
        {
            return WS(null, null);
        }

        /// <summary>
        /// When the STP certification entry is enabled, the test endpoint and configured
        /// credentials are used and the arguments are ignored; otherwise the live endpoint uses the
        /// given credentials.
        /// </summary>
        public static CreditCertificationProvider WS(string userName, string password)
        {
            if (StampsIsActive())
            {
                return new CreditCertification();
            }

            return new CreditCertificationProduction(userName, password);
        }

        private static bool StampsIsActive()
        {
            // SingleOrDefault throws if more than one STP entry exists, so duplicate configuration
            // fails here.
            CertificationInfo config = WeltaZoConfig.GetCertificationInfo().SingleOrDefault(c => c.Abbreviation.Equals("STP", StringComparison.CurrentCultureIgnoreCase));

            if (config != null
                && config.Enabled)
            {
                return true;
            }

            return false;
        }
    }

    internal abstract class CreditCertificationProvider : Credentials
    {
        private string endPointUrl;
        private string serviceUrl;

        public CreditCertificationProvider()
        {
        }

        public string EndPointUrl
        {
            get { return endPointUrl; }
            set { endPointUrl = value; }
        }
        public string ServiceUrl
        {
            get { return serviceUrl; }
            set { serviceUrl = value; }
        }
    }

    internal class CreditCertification : CreditCertificationProvider
    {
        public CreditCertification()
        {
            // If the entry is missing or disabled, Username and Password stay unset.
            CertificationInfo config = WeltaZoConfig.GetCertificationInfo().SingleOrDefault(c => c.Abbreviation.Equals("STP", StringComparison.CurrentCultureIgnoreCase));

            if (config != null
                && config.Enabled)
            {
                Username = config.Uid;
                Password = config.Pwd;
            }

            IntegrationID = new Guid("00000000-0000-0000-0000-000000000000");
            EndPointUrl = @"http://www.stamps.com/weltazo";
            ServiceUrl = @"https://swsim.testing.stamps.com/swsim/swsimv119.asmx";
        }
    }

    internal class CreditCertificationProduction : CreditCertificationProvider
    {
        public CreditCertificationProduction(string userName, string password)
        {
            Username = userName;
            Password = password;

            IntegrationID = new Guid("00000000-0000-0000-0000-000000000000");
            EndPointUrl = @"http://www.stamps.com/weltazo";
            ServiceUrl = @"https://swsim.stamps.com/swsim/swsimv119.asmx";
        }
    }

    internal sealed class ProxyCache
    {
        static ProxyCache()
        {
        }

        private ProxyCache()
        {
        }

        /// <summary>
        /// Any failure while loading or reading the cache is swallowed and returns null, so callers
        /// must handle null.
        /// </summary>
        public static StpAccountProperties GetAccountProperties()
        {
            try
            {
                return CacheAccessor.GetOrLoad<StpAccountProperties>(StampsAccountPropertiesKey, new CacheAccessor.Load<StpAccountProperties>(GetSpecificAccountProperties));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The key argument is unused; there is one global entry for all sites.
        /// </summary>
        public static StpAccountProperties GetSpecificAccountProperties(CacheKey key)
        {
            return StpData.StpAccountRepository.GetDefaultAccountProperties();
        }

        /// <summary>
        /// Call after changing the stored settings so the next read reloads them.
        /// </summary>
        public static void ClearAccountPropertiesCache()
        {
            CacheAccessor.Remove<StpAccountProperties>(StampsAccountPropertiesKey);
        }

        private static CacheKey StampsAccountPropertiesKey
        {
            // A new Key is built on each access, so the cache lookup has to rely on its contents
            // rather than the instance.
            get { return new CacheKey("Global", "StpAccountProperties"); }
        }
    }
}
