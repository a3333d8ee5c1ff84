namespace App.Shipping.Support
{
    #region Dalsalor Cache Keys

    /// <summary>
    /// Key text is "WeekCacheKey.dalsalor.wfsc.&lt;week&gt;", so week "12" gives
    /// "WeekCacheKey.dalsalor.wfsc.12".
    /// </summary>
    internal class WeekCacheKey : CacheKey
    {
        private readonly string week;

        public WeekCacheKey(string week) : base(new string[]{"dalsalor.wfsc", week})
        {
            this.week = week;
        }

        /// <summary>
        /// week
        /// </summary>
        public string Week { get { return week; } }
    }

    /// <summary>
    /// Key text is "CarrierCacheKey.&lt;carrierAbbreviation&gt;", e.g. "CarrierCacheKey.DALSALOR". The
    /// abbreviation is used as passed, with no case change.
    /// </summary>
    internal class CarrierCacheKey : CacheKey
    {
        private readonly string carrierAbbreviation;

        public CarrierCacheKey(string carrierAbbreviation) : base(new string[]{carrierAbbreviation})
        {
            this.carrierAbbreviation = carrierAbbreviation;
        }

        /// <summary>
        /// carrierAbbreviation
        /// </summary>
        public string CarrierAbbreviation { get { return carrierAbbreviation; } }
    }

    internal class CarrierPropertyCacheKey : CacheKey
    {
        private readonly string carrierAbbreviation;

        private readonly string propertyName;

        /// <summary>
        /// Takes the same parts as CarrierPropertyDefaultCacheKey; only the type-name prefix keeps
        /// the two apart.
        /// </summary>
        public CarrierPropertyCacheKey(string carrierAbbreviation, string propName) : base(new string[]{carrierAbbreviation, propName})
        {
            this.carrierAbbreviation = carrierAbbreviation;
            propertyName = propName;
        }

        /// <summary>
        /// carrierAbbreviation
        /// </summary>
        public string CarrierAbbreviation { get { return carrierAbbreviation; } }

        /// <summary>
        /// PropertyName
        /// </summary>
        public string PropertyName { get { return propertyName; } }
    }

    internal class CarrierPropertyDefaultCacheKey : CacheKey
    {
        private readonly string carrierAbbreviation;

        private readonly string propertyName;

        /// <summary>
        /// defaultValue is not part of the key text, so keys that differ only in their default
        /// share one cache entry.
        /// </summary>
        private readonly int defaultValue;

        public CarrierPropertyDefaultCacheKey(string carrierAbbreviation, string propName, int defaultValue) : base(new string[]{carrierAbbreviation, propName})
        {
            this.carrierAbbreviation = carrierAbbreviation;
            propertyName = propName;
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// carrierAbbreviation
        /// </summary>
        public string CarrierAbbreviation { get { return carrierAbbreviation; } }

        /// <summary>
        /// PropertyName
        /// </summary>
        public string PropertyName { get { return propertyName; } }

        /// <summary>
        /// defaultValue
        /// </summary>
        public int DefaultValue { get { return defaultValue; } }
    }

    internal class CustomerPreferenceCacheKey : CacheKey
    {
        private readonly string siteName;

        private readonly string preferenceCode;

        /// <summary>
        /// The literal "csutomer.preference" is part of every key string; changing it changes every
        /// key, and entries stored under the old text are no longer found.
        /// </summary>
        public CustomerPreferenceCacheKey(string siteName, string preferenceCode) : base(new string[]{"csutomer.preference", siteName, preferenceCode})
        {
            this.siteName = siteName;
            this.preferenceCode = preferenceCode;
        }

        /// <summary>
        /// siteName
        /// </summary>
        public string SiteName { get { return siteName; } }

        /// <summary>
        /// preferenceCode
        /// </summary>
        public string PreferenceCode { get { return preferenceCode; } }
    }
    
    /// <summary>
    /// Key text is "SiteCacheKey.&lt;siteName&gt;".
    /// </summary>
    internal class SiteCacheKey : CacheKey
    {
        private readonly string siteName;

        public SiteCacheKey(string siteName) : base(new string[]{siteName})
        {
            this.siteName = siteName;
        }

        /// <summary>
        /// siteName
        /// </summary>
        public string SiteName { get { return siteName; } }
    }

    internal class SiteCarrierServiceCacheKey : CacheKey
    {
        private readonly string siteName;

        private readonly string carrierAbbreviation;

        private readonly string siteServiceCode;

        /// <summary>
        /// Parts are ordered site, carrier, service; ("S1","DALSALOR","GND") gives
        /// "SiteCarrierServiceCacheKey.S1.DALSALOR.GND".
        /// </summary>
        public SiteCarrierServiceCacheKey(string siteName, string carrierAbbreviation, string siteServiceCode) : base(new string[]{siteName, carrierAbbreviation, siteServiceCode})
        {
            this.siteName = siteName;
            this.carrierAbbreviation = carrierAbbreviation;
            this.siteServiceCode = siteServiceCode;
        }

        /// <summary>
        /// siteName
        /// </summary>
        public string SiteName { get { return siteName; } }

        /// <summary>
        /// carrierAbbreviation
        /// </summary>
        public string CarrierAbbreviation { get { return carrierAbbreviation; } }

        /// <summary>
        /// siteServiceCode
        /// </summary>
        public string SiteServiceCode { get { return siteServiceCode; } }
    }

    internal class SiteServiceCacheKey : CacheKey
    {
        private readonly string siteName;

        private readonly string siteServiceCode;

        /// <summary>
        /// Has no carrier part; the type prefix keeps this two-part key apart from other two-part
        /// keys.
        /// </summary>
        public SiteServiceCacheKey(string siteName, string siteServiceCode) : base(new string[]{siteName, siteServiceCode})
        {
            this.siteName = siteName;
            this.siteServiceCode = siteServiceCode;
        }

        /// <summary>
        /// siteName
        /// </summary>
        public string SiteName { get { return siteName; } }

        /// <summary>
        /// siteServiceCode
        /// </summary>
        public string SiteServiceCode { get { return siteServiceCode; } }
    }

    internal class AccessorialCacheKey : CacheKey
    {
        private readonly string siteName;

        private readonly string carrierAbbreviation;

        private readonly string siteServiceCode;

        private readonly string accessorialName;

        /// <summary>
        /// A null part joins as empty text: (S1, DALSALOR, null, COD) gives
        /// "AccessorialCacheKey.S1.DALSALOR..COD".
        /// </summary>
        public AccessorialCacheKey(string siteName, string carrierAbbreviation, string siteServiceCode, string accessorialName) : base(new string[]{siteName, carrierAbbreviation, siteServiceCode, accessorialName})
        {
            this.siteName = siteName;
            this.carrierAbbreviation = carrierAbbreviation;
            this.siteServiceCode = siteServiceCode;
            this.accessorialName = accessorialName;
        }

        /// <summary>
        /// siteName
        /// </summary>
        public string SiteName { get { return siteName; } }

        /// <summary>
        /// carrierAbbreviation
        /// </summary>
        public string CarrierAbbreviation { get { return carrierAbbreviation; } }

        /// <summary>
        /// siteServiceCode
        /// </summary>
        public string SiteServiceCode { get { return siteServiceCode; } }

        /// <summary>
        /// accessorialName
        /// </summary>
        public string AccessorialName { get { return accessorialName; } }
    }

    internal class CountryCarrierCacheKey : CacheKey
    {
        private readonly string countryName;

        private readonly string carrierAbbreviation;

        /// <summary>
        /// Country comes before carrier in the key text.
        /// </summary>
        public CountryCarrierCacheKey(string countryName, string carrierAbbreviation) : base(new string[]{countryName, carrierAbbreviation})
        {
            this.countryName = countryName;
            this.carrierAbbreviation = carrierAbbreviation;
        }

        /// <summary>
        /// countryName
        /// </summary>
        public string CountryName { get { return countryName; } }

        /// <summary>
        /// carrierAbbreviation
        /// </summary>
        public string CarrierAbbreviation { get { return carrierAbbreviation; } }
    }
    #endregion

}
