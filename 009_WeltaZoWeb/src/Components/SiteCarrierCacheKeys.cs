/*
 * Defines the cache keys that SiteCarrierHelper uses for per-site carrier, service, account,
 * rate-shop and address lookups. Each key passes its lookup arguments and a fixed string to the
 * CacheKey base constructor. It also keeps the same arguments in properties that are set only in
 * the constructor. The helper builds a key and hands it, with a loader delegate, to
 * CacheManager.Get. The loader then casts the key back to its own type and reads those properties
 * to run the DataServices or SiteInfo query.
 */
#region Namespace Imports


#endregion

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Keyed by site name alone. LoadSiteCarrierAbbreviations returns an empty list without
    /// querying when SiteName is null or empty.
    /// </summary>
    internal class SiteCarrierAbbreviationsCacheKey : CacheKey
    {
        public SiteCarrierAbbreviationsCacheKey(string siteName) : base(siteName, "site.carrier.abbrev.list")
        {
            this.SiteName = siteName;
        }

        /// <summary>
        /// Has a private setter and is assigned only in the constructor, so the value a loader
        /// reads always matches the argument the key was built with.
        /// </summary>
        public string SiteName
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Read by LoadRateShopGroups, which returns an empty set if SiteName is null or empty.
    /// </summary>
    internal class SiteRateShopGroupsCacheKey : CacheKey
    {
        public SiteRateShopGroupsCacheKey(string siteName)
            : base(siteName, "site.rateshopgroup.list")
        {
            this.SiteName = siteName;
        }

        public string SiteName
        {
            get;
            private set;
        }
    }

    internal class SiteCarrierListCacheKey : CacheKey
    {
        public SiteCarrierListCacheKey(string siteName)
            : base(siteName, "site.carrier.list")
        {
            this.SiteName = siteName;
        }

        public string SiteName
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Both the site name and the group name go to the base constructor ahead of the fixed string,
    /// and LoadServicesInRateShopGroup reads both back from the properties.
    /// </summary>
    internal class RateShopServiceLookupCacheKey : CacheKey
    {
        public RateShopServiceLookupCacheKey(string siteName, string rateShopGroupName)
            : base(siteName, rateShopGroupName, "site.rateshop.service.lookup")
        {
            this.SiteName = siteName;
            this.RateShopGroupName = rateShopGroupName;
        }

        public string SiteName
        {
            get;
            private set;
        }

        public string RateShopGroupName
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Built by ListCarrierAbbreviationBySiteService and read by
    /// LoadCarrierAbbreviationBySiteService.
    /// </summary>
    internal class SiteCarrierLookupCacheKey : CacheKey
    {
        public SiteCarrierLookupCacheKey(string siteName, string requestedService)
            : base(siteName, requestedService, "site.carrier.lookup")
        {
            this.SiteName = siteName;
            this.RequestedService = requestedService;
        }

        public string SiteName
        {
            get;
            private set;
        }

        public string RequestedService
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Takes the same arguments as SiteAccountLookupCacheKey and differs only in its type and fixed
    /// string. Each loader checks the type with as, so handing it the other key makes the loader
    /// return null instead of querying.
    /// </summary>
    internal class SiteServiceLookupCacheKey : CacheKey
    {
        public SiteServiceLookupCacheKey(string siteName, string carrierAbbreviation)
            : base(siteName, carrierAbbreviation, "site.service.lookup")
        {
            this.SiteName = siteName;
            this.CarrierAbbreviation = carrierAbbreviation;
        }

        public string SiteName
        {
            get;
            private set;
        }

        public string CarrierAbbreviation
        {
            get;
            private set;
        }
    }

    internal class SiteAccountLookupCacheKey : CacheKey
    {
        public SiteAccountLookupCacheKey(string siteName, string carrierAbbreviation)
            : base(siteName, carrierAbbreviation, "site.account.lookup")
        {
            this.SiteName = siteName;
            this.CarrierAbbreviation = carrierAbbreviation;
        }

        public string SiteName
        {
            get;
            private set;
        }

        public string CarrierAbbreviation
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// The only key built from three lookup values. GetGenericCarrierAccountInfo creates it, and
    /// LoadGenericCarrierAccountInfoData passes all three values to DataServices.
    /// </summary>
    internal class GenericCarrierAccountInfoLookupCacheKey : CacheKey
    {
        public GenericCarrierAccountInfoLookupCacheKey(string siteName, string carrierAbbreviation, string accountNumber)
            : base(siteName, carrierAbbreviation, accountNumber, "gen.account.info.lookup")
        {
            this.SiteName = siteName;
            this.CarrierAbbreviation = carrierAbbreviation;
            this.AccountNumber = accountNumber;
        }

        public string SiteName
        {
            get;
            private set;
        }

        public string CarrierAbbreviation
        {
            get;
            private set;
        }

        public string AccountNumber
        {
            get;
            private set;
        }
    }   

    /// <summary>
    /// ListServiceData and GetSiteServiceSummary both build this key and pair it with the same
    /// loader, LoadServiceData.
    /// </summary>
    internal class SiteServiceDataLookupCacheKey : CacheKey
    {
        public SiteServiceDataLookupCacheKey(string siteName, string requestedService)
            : base(siteName, requestedService, "site.servicedata.lookup")
        {
            this.SiteName = siteName;
            this.RequestedService = requestedService;
        }

        public string SiteName
        {
            get;
            private set;
        }

        public string RequestedService
        {
            get;
            private set;
        }
    }

    internal class SiteCarrierServiceDataLookupCacheKey : CacheKey
    {
        public SiteCarrierServiceDataLookupCacheKey(string siteName, string carrierAbbreviation)
            : base(siteName, carrierAbbreviation, "site.carrier.servicedata.lookup")
        {
            this.SiteName = siteName;
            this.CarrierAbbreviation = carrierAbbreviation;
        }

        public string SiteName
        {
            get;
            private set;
        }

        public string CarrierAbbreviation
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Read by LoadSiteAddressFromSiteName, which returns a new empty SiteAddress if given any
    /// other key type.
    /// </summary>
    internal class SiteAddressLookupCacheKey : CacheKey
    {
        public SiteAddressLookupCacheKey(string siteName)
            : base(siteName, "core.siteInfo.getSiteAddress.lookup.bysitename")
        {
            this.SiteName = siteName;
        }

        public string SiteName
        {
            get;
            private set;
        }
    }
}
