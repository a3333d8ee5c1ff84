/*
 * Defines the cache keys used by the rating code. Each class derives from CacheKey, hands its
 * identifying values to the base constructor, and keeps the values it was given in properties so
 * code can read the key back. Some keys add a fixed component such as "C2C", "rategroup" or
 * ".Country.Rating". Others reshape a value before it reaches the base: an empty account number
 * becomes "*", a null account number becomes empty, dates become minute-precision text and an
 * integer id becomes its decimal string. In those cases the property still holds the raw input.
 */
using App.Shipping.Support;

namespace Fz
{
    /// <summary>
    ///     A cache key built from the site name and site service code
    /// </summary>
    /// <remarks>
    ///     Combining the property Value and Sub keys should give a globally unique cache
    ///     key for this specific cache type (i.e. what cache is expecting when you provide an API implementation)
    /// </remarks>
    internal class SiteServiceCacheKey : CacheKey
    {
        private string siteName;
        private string siteServiceCode;

        /// <summary>
        /// The base gets the two values as they are, with no prefix. Its components therefore match
        /// those of SiteServiceSettingsCacheKey, CarrierServiceCacheKey or RateShopGroupCacheKey
        /// built from the same two strings, and nothing in these constructors tells them apart.
        /// </summary>
        public SiteServiceCacheKey(string siteName, string siteServiceCode)
            : base(siteName, siteServiceCode)
        {
            SiteName = siteName;
            SiteServiceCode = siteServiceCode;
        }

        /// <summary>
        /// The setters are private, so the stored values cannot change after construction; the same
        /// holds for the other keys with private setters.
        /// </summary>
        public string SiteName
        {
            get { return siteName; }

            private set { siteName = value; }
        }

        public string SiteServiceCode
        {
            get { return siteServiceCode; }

            private set { siteServiceCode = value; }
        }
    }

    /// <summary>
    ///     A cache key built from the site name and site service code for site service settings
    /// </summary>
    internal class SiteServiceSettingsCacheKey : CacheKey
    {
        private string siteName;
        private string siteServiceCode;

        /// <summary>
        /// Same two components, in the same order and with the same lack of prefix as
        /// SiteServiceCacheKey.
        /// </summary>
        public SiteServiceSettingsCacheKey(string siteName, string siteServiceCode)
            : base(siteName, siteServiceCode)
        {
            SiteName = siteName;
            SiteServiceCode = siteServiceCode;
        }

        public string SiteName
        {
            get { return siteName; }

            private set { siteName = value; }
        }

        public string SiteServiceCode
        {
            get { return siteServiceCode; }

            private set { siteServiceCode = value; }
        }
    }

    /// <summary>
    /// Passes four components to the base in constructor order: site, service code, account name,
    /// account number. All are passed as given, with no null or empty handling, unlike
    /// SiteAccountNumberCacheKey.
    /// </summary>
    internal class SiteAccountCacheKey : CacheKey
    {
        private string siteName;
        private string siteServiceCode;

        /// <summary>
        ///     Cache key per site+carrier+service, together with the site account name and account number
        /// </summary>
        public SiteAccountCacheKey(string siteName, string siteServiceCode, string siteAccountName, string siteAccountNumber)
            : base(siteName, siteServiceCode, siteAccountName, siteAccountNumber)
        {
            SiteName = siteName;
            SiteServiceCode = siteServiceCode;
            SiteAccountName = siteAccountName;
            SiteAccountNumber = siteAccountNumber;
        }

        public string SiteName
        {
            get { return siteName; }

            private set { siteName = value; }
        }

        public string SiteServiceCode
        {
            get { return siteServiceCode; }

            private set { siteServiceCode = value; }
        }

        private string siteAccountName;
        private string siteAccountNumber;

        public string SiteAccountName
        {
            get { return siteAccountName; }

            private set { siteAccountName = value; }
        }

        public string SiteAccountNumber
        {
            get { return siteAccountNumber; }

            private set { siteAccountNumber = value; }
        }
    }

    /// <summary>
    ///     A cache key for caching country rating configurations
    /// </summary>
    internal class CountryRatingCacheKey : CacheKey
    {
        private string input;

        /// <summary>
        /// Input is the first component and ".Country.Rating" the second, so the second part is
        /// this fixed text rather than a service code.
        /// </summary>
        public CountryRatingCacheKey(string input)
            : base(input, ".Country.Rating")
        {
            Input = input;
        }

        public string Input
        {
            get { return input; }
            // Input has a public setter, but the components were handed to the base in the
            // constructor. Changing Input later changes only this property.
            set { input = value; }
        }
    }

    internal class CountryToCountryCacheKey : CacheKey
    {
        private string originName;

        private string destinationName;

        /// <summary>
        /// "C2C" leads, then origin, then destination, so a pair and its reverse give different
        /// components. For example, ("US","CA") gives C2C, US, CA, while ("CA","US") gives C2C, CA,
        /// US.
        /// </summary>
        public CountryToCountryCacheKey(string originName, string destinationName)
            : base("C2C", originName, destinationName)
        {
            OriginName = originName;
            DestinationName = destinationName;
        }

        /// <summary>
        /// As with CountryRatingCacheKey, setting these properties after construction does not
        /// alter the components already given to the base.
        /// </summary>
        public string OriginName
        {
            get { return originName; }
            set { originName = value; }
        }

        public string DestinationName
        {
            get { return destinationName; }
            set { destinationName = value; }
        }
    }

    /// <remarks>
    ///     Cache key using site + service code for the site rating service account number call
    /// </remarks>
    internal class SiteAccountNumberCacheKey : CacheKey
    {
        private string siteName;

        private string siteServiceCode;

        private string siteAccountNumber;

        /// <summary>
        /// A null or empty account number goes to the base as "*". For example, (site, svc, null)
        /// and (site, svc, "") both give site, svc, *.
        /// </summary>
        public SiteAccountNumberCacheKey(string siteName, string siteServiceCode, string siteAccountNumber)
            : base(siteName, siteServiceCode, string.IsNullOrEmpty(siteAccountNumber) ? "*" : siteAccountNumber)
        {
            SiteName = siteName;
            SiteServiceCode = siteServiceCode;

            // Stores the raw value, so SiteAccountNumber can be null or empty even though the base
            // received "*".
            SiteAccountNumber = siteAccountNumber;
        }

        public string SiteName
        {
            get { return siteName; }

            private set { siteName = value; }
        }

        public string SiteServiceCode
        {
            get { return siteServiceCode; }

            private set { siteServiceCode = value; }
        }

        public string SiteAccountNumber
        {
            get { return siteAccountNumber; }

            private set { siteAccountNumber = value; }
        }
    }

    /// <summary>
    ///     A cache key built from the carrier abbreviation and service code of a service info
    /// </summary>
    internal class ServiceInfoCacheKey : CacheKey
    {
        private CarrierServiceInfo info;

        /// <summary>
        /// Reads info.CarrierAbbreviation and info.ServiceCode before the body runs, so a null info throws before Info is
        /// assigned.
        /// </summary>
        public ServiceInfoCacheKey(CarrierServiceInfo info)
            : base(info.CarrierAbbreviation, info.ServiceCode)
        {
            Info = info;
        }

        /// <summary>
        /// Holds the whole CarrierServiceInfo, but only its carrier abbreviation and service code
        /// were read into the base, once, when the key was built.
        /// </summary>
        public CarrierServiceInfo Info
        {
            get { return info; }

            private set { info = value; }
        }
    }

    /// <summary>
    ///     A cache key for rate surcharge rate groups
    /// </summary>
    internal class RateGroupCacheKey : CacheKey
    {
        private string carrierAbbreviation;

        private string shipFromIsoAlpha2;

        private string shipToIsoAlpha2;

        /// <summary>
        /// "rategroup" leads, then carrier, origin and destination country codes. Origin and
        /// destination are order-sensitive, as in CountryToCountryCacheKey.
        /// </summary>
        public RateGroupCacheKey(string carrierAbbreviation, string shipFromIsoAlpha2, string shipToIsoAlpha2)
            : base("rategroup", carrierAbbreviation, shipFromIsoAlpha2, shipToIsoAlpha2)
        {
            CarrierAbbreviation = carrierAbbreviation;
            ShipFromIsoAlpha2 = shipFromIsoAlpha2;
            ShipToIsoAlpha2 = shipToIsoAlpha2;
        }

        public string CarrierAbbreviation
        {
            get { return carrierAbbreviation; }

            private set { carrierAbbreviation = value; }
        }

        public string ShipFromIsoAlpha2
        {
            get { return shipFromIsoAlpha2; }

            private set { shipFromIsoAlpha2 = value; }
        }

        public string ShipToIsoAlpha2
        {
            get { return shipToIsoAlpha2; }

            private set { shipToIsoAlpha2 = value; }
        }
    }

    /// <summary>
    ///     Cache key using carrier and service code for the carrier service config
    /// </summary>
    internal class CarrierServiceCacheKey : CacheKey
    {
        private string carrierAbbreviation;
        private string serviceCode;

        /// <summary>
        /// Same two-part shape as SiteServiceCacheKey, with a carrier abbreviation in the first
        /// position instead of a site name.
        /// </summary>
        public CarrierServiceCacheKey(string carrierAbbreviation, string serviceCode)
            : base(carrierAbbreviation, serviceCode)
        {
            CarrierAbbreviation = carrierAbbreviation;
            ServiceCode = serviceCode;
        }

        public string CarrierAbbreviation
        {
            get { return carrierAbbreviation; }

            private set { carrierAbbreviation = value; }
        }

        public string ServiceCode
        {
            get { return serviceCode; }

            private set { serviceCode = value; }
        }
    }

    /// <summary>
    ///     Cache key using origin zip for the origin driver service results
    /// </summary>
    internal class OriginZipCacheKey : CacheKey
    {
        private string originZip;

        /// <summary>
        /// The origin zip is the only component and is passed as given.
        /// </summary>
        public OriginZipCacheKey(string originZip)
            : base(originZip)
        {
            OriginZip = originZip;
        }

        public string OriginZip
        {
            get { return originZip; }

            private set { originZip = value; }
        }
    }

    /// <summary>
    ///     Cache key using carrier abbreviation and service id for the
    ///     service hook info
    /// </summary>
    internal class CarrierServiceIdCacheKey : CacheKey
    {
        private string carrierAbbreviation;
        private int carrierServiceId;

        /// <summary>
        /// The id becomes its decimal string for the base, so 42 gives "42"; the property keeps the
        /// int.
        /// </summary>
        public CarrierServiceIdCacheKey(string carrierAbbreviation, int carrierServiceID)
            : base(carrierAbbreviation, carrierServiceID.ToString())
        {
            CarrierAbbreviation = carrierAbbreviation;
            CarrierServiceId = carrierServiceID;
        }

        public string CarrierAbbreviation
        {
            get { return carrierAbbreviation; }

            private set { carrierAbbreviation = value; }
        }

        public int CarrierServiceId
        {
            get { return carrierServiceId; }

            private set { carrierServiceId = value; }
        }
    }

    /// <summary>
    ///     A cache key for carrier service special service setups
    /// </summary>
    internal class SiteSpecialServiceCacheKey : CacheKey
    {
        private string siteName;
        private string siteServiceCode;
        private string specialServiceName;
        private string accountNumber;
        private System.DateTime effectiveDate;

        /// <summary>
        /// A null account number becomes an empty string in the base, so null and empty give the
        /// same components, while the property keeps null. The date is formatted to the minute, so
        /// 14:05:10 and 14:05:59 on the same day both end in "1405" and give the same date
        /// component. EffectiveDate keeps the full value.
        /// </summary>
        public SiteSpecialServiceCacheKey(string siteName, string siteServiceCode, string specialServiceName, string accountNumber,
            System.DateTime effectiveDate)
            : base(siteName, siteServiceCode, specialServiceName, accountNumber ?? string.Empty,
                effectiveDate.ToString("yyyyMMddHHmm"))
        {
            SiteName = siteName;
            SiteServiceCode = siteServiceCode;
            SpecialServiceName = specialServiceName;
            AccountNumber = accountNumber;
            EffectiveDate = effectiveDate;
        }

        public string SiteName
        {
            get { return siteName; }

            private set { siteName = value; }
        }

        public string SiteServiceCode
        {
            get { return siteServiceCode; }

            private set { siteServiceCode = value; }
        }

        public string SpecialServiceName
        {
            get { return specialServiceName; }

            private set { specialServiceName = value; }
        }

        public string AccountNumber
        {
            get { return accountNumber; }

            private set { accountNumber = value; }
        }

        public System.DateTime EffectiveDate
        {
            get { return effectiveDate; }

            private set { effectiveDate = value; }
        }
    }

    /// <summary>
    ///     A cache key for special service setups of a requested carrier service
    /// </summary>
    internal class CarrierSpecialServiceCacheKey : CacheKey
    {
        private string siteName;
        private string carrierAbbreviation;
        private string requestedService;
        private string specialServiceName;
        private string accountNumber;
        private System.DateTime effectiveDate;

        /// <summary>
        /// accountNumber goes to the base as given, without the null-to-empty step used in
        /// SiteSpecialServiceCacheKey. The date is cut to minutes the same way.
        /// </summary>
        public CarrierSpecialServiceCacheKey(string siteName, string carrierAbbreviation, string requestedService, string specialServiceName,
            string accountNumber, System.DateTime effectiveDate)
            : base(siteName, carrierAbbreviation, requestedService, specialServiceName, accountNumber,
                effectiveDate.ToString("yyyyMMddHHmm"))
        {
            SiteName = siteName;
            CarrierAbbreviation = carrierAbbreviation;
            RequestedService = requestedService;
            SpecialServiceName = specialServiceName;
            AccountNumber = accountNumber;
            EffectiveDate = effectiveDate;
        }

        public string SiteName
        {
            get { return siteName; }

            private set { siteName = value; }
        }

        public string CarrierAbbreviation
        {
            get { return carrierAbbreviation; }

            private set { carrierAbbreviation = value; }
        }

        public string RequestedService
        {
            get { return requestedService; }

            private set { requestedService = value; }
        }

        public string SpecialServiceName
        {
            get { return specialServiceName; }

            private set { specialServiceName = value; }
        }

        public string AccountNumber
        {
            get { return accountNumber; }

            private set { accountNumber = value; }
        }

        public System.DateTime EffectiveDate
        {
            get { return effectiveDate; }

            private set { effectiveDate = value; }
        }
    }

    /// <summary>
    ///     A cache key for rate shopper group settings
    /// </summary>
    internal class RateShopGroupCacheKey : CacheKey
    {
        private string siteName;
        private string rateShopGroupName;

        /// <summary>
        /// Site name, then group name, again with no fixed prefix.
        /// </summary>
        public RateShopGroupCacheKey(string siteName, string rateShopGroupName)
            : base(siteName, rateShopGroupName)
        {
            SiteName = siteName;
            RateShopGroupName = rateShopGroupName;
        }

        public string SiteName
        {
            get { return siteName; }

            private set { siteName = value; }
        }

        public string RateShopGroupName
        {
            get { return rateShopGroupName; }

            private set { rateShopGroupName = value; }
        }
    }

    /// <summary>
    ///     New to the folder feature, this key will allow us to cache off
    ///     the file name to folder name mapping data as it rates/processes.
    /// </summary>
    internal class FileFolderCacheKey : CacheKey
    {
        #region Properties

        /// <summary>
        /// These fields are readonly, so only a constructor or field initializer of this class can
        /// set them.
        /// </summary>
        private readonly string carrierAbbreviation;
        private readonly string fileName;
        private readonly string folderName;
        private readonly long ticks;

        /// <summary>
        /// Each string getter returns an empty string in place of null.
        /// </summary>
        public string CarrierAbbreviation
        {
            get { return carrierAbbreviation ?? string.Empty; }
        }

        public string FileName
        {
            get { return fileName ?? string.Empty; }
        }

        public string FolderName
        {
            get { return folderName ?? string.Empty; }
        }

        /// <summary>
        /// Rebuilt from the stored tick count on each read. The DateTime(long) constructor leaves
        /// its Kind unspecified.
        /// </summary>
        public System.DateTime Timestamp
        {
            get { return new System.DateTime(ticks); }
        }

        #endregion Properties
    }
}
