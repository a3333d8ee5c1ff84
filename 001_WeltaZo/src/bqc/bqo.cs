/*
 * Describes one UMI shipping service and decides which special services and surcharges apply to
 * it. UmiService reads a cached map of per-service USPS data and classifies its own code by
 * abbreviation and mail class. For domestic mail classes only, it assembles the confirmation,
 * return, non-standard size and peak-season surcharges that the service is configured to offer.
 * NonStandardDimensions sorts package sizes into cube, extra-length and length bands, and
 * SpecialServiceNames holds the names linking those results to configured services.
 * UmiSpecialServiceRater adds shipment-level surcharges not already on a shipment, and it folds
 * every peak-season charge into the rate before pricing a special service.
 */
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace bqc
{
    /// <summary>
    /// This class is used to wrap UMI supported services operations.
    /// </summary>
    internal class UmiService : at.ShippingService
    {
        #region Semi-Constant Variables
        /// <summary>
        /// Per-abbreviation USPS data taken from the cache. The Usps* properties look entries up by
        /// Abbreviation.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, UmiServiceMapping> serviceMap;
        /// <summary>
        /// Mail classes treated as domestic, M2 through M7, matched exactly against ServiceCode.
        /// </summary>
        private readonly System.Collections.Generic.IEnumerable<string> domesticMailClasses = new string[]
        {
            "M2",
            "M3",
            "M4",
            "M5",
            "M6",
            "M7"
        };

        #endregion

        #region Static Members
        /// <summary>
        /// Service codes eligible for non-standard size surcharges and size-based peak surcharges,
        /// matched case-insensitively by IsNonStandardService.
        /// </summary>
        private static readonly System.Collections.Generic.IEnumerable<string> nonStandardServiceCodes = new string[]
        {
            "UPSMI1",
            "UPSMI2",
            "UPSMIPS",
            "UPSMIBPM",
            "UPSMIMM",
            "UPSMIPSLWM",
            "UPSMIPSLWI"
        };

        /// <summary>
        /// Loads the service map.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static Dictionary<string, UmiServiceMapping> LoadServiceMap(App.Shipping.Support.CacheKey key)
        {
            // Builds one mapping per key, filling only the base service code, USPS service code
            // and processing category. The other mapping fields stay null, so properties such as
            // UspsServiceName return null for a mapped service.
            return WeltaZo.Carriers.Umi.UmiDataAccess.GetServiceMaps().ToDictionary(x => x.Key, x => new UmiServiceMapping { ServiceCode = x.Value.BaseServiceCode, UspsServiceCode = x.Value.UspsService, UspsProcessingCategory = x.Value.ProcessingCategoryDataMatrix });
        }

        /// <summary>
        /// Determines if the service is supported for the indicated ship date.
        /// </summary>
        /// <returns></returns>
        private static bool IsSupportedOnShipDate(string serviceCode, DateTime shipDate)
        {
            // Answers whether the data access reports a peak-season surcharge for this code on
            // this date. When it is false, GetPeakSurcharges adds no peak names.
            return WeltaZo.Carriers.Umi.UmiDataAccess.HasPeakSeasonSurcharge(serviceCode, shipDate);
        }
        #endregion

        #region Constructor(s)
        public UmiService(string siteName, string siteServiceCode)
            : base(siteName, "UMI", siteServiceCode)
        {
            // The service map comes from CacheAccessor.GetOrLoad under UmiServiceMapCacheKey, with
            // LoadServiceMap supplied as the loader.
            var cacheKey = new UmiServiceMapCacheKey();
            this.serviceMap = App.Shipping.Support.CacheAccessor.GetOrLoad(cacheKey, LoadServiceMap);
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Returns a list of shipment level special services to be added.
        /// </summary>
        /// <param name="shipment">The shipment.</param>
        public virtual List<SpecialService> GetSpecialServices(WeltaZo.Core.Shipment shipment)
        {
            var services = new List<SpecialService>();
            #region Add Shipment Lvl Specials
            // The fuel surcharge is the only shipment-level special here. It is added only when
            // the service has a special by that name.
            if (GetSpecialServiceByName(SpecialServiceNames.FuelSurcharge) != null)
                services.Add(GetSpecialServiceByName(SpecialServiceNames.FuelSurcharge));
            #endregion
            return services;
        }

        /// <summary>
        /// Returns a list of special services to be added.
        /// </summary>
        /// <returns></returns>
        public virtual List<SpecialService> GetSpecialServices(WeltaZo.Core.Shipment shipment, Package package)
        {
            // Falls back to today when the package has no ship time. Otherwise the time of day is
            // dropped so date checks compare whole days.
            var shipDate = package.ShipDateTime == null ? System.DateTime.Today : package.ShipDateTime.Date;
            var services = new List<SpecialService>();
            #region Add Package Lvl Specials

            // International services get an empty list; every package-level special below is
            // domestic only.
            if (IsDomestic)
            {
                SpecialService confirmation;
                // Each special is added only when GetSpecialServiceByName finds it for this
                // service, so a name the service does not offer is skipped silently.
                if ((confirmation = GetSpecialServiceByName(SpecialServiceNames.DeliveryConfirmation)) != null)
                {
                    services.Add(confirmation);
                    // Return Service Requested needs confirmation to be present. It is skipped for
                    // base-international services, for flats (UPSMISF) and for services offering
                    // any endorsement.
                    if (!base.IsInternational && !IsFlats && !HasEndorsement)
                    {
                        SpecialService returnService;
                        if ((returnService = GetSpecialServiceByName(SpecialServiceNames.ReturnServiceRequested)) != null)
                            services.Add(returnService);
                    }
                }
                string nonStandardName = null;
                // At most one non-standard charge comes from this package's own dimensions; an
                // empty name means none applies.
                if (String.IsNullOrEmpty(nonStandardName = UmiService.GetNonStandardSurcharge(Abbreviation, package, shipDate)) == false)
                {
                    SpecialService nonStandard;
                    if ((nonStandard = GetSpecialServiceByName(nonStandardName)) != null)
                        services.Add(nonStandard);
                }

                // Peak names use the shipment's first rating package and its ship-to address
                // rather than this package. With no rating package the list is empty.
                var peakNames = GetPeakSurcharges(shipment.RatingPackageInfo.FirstOrDefault(),
                                    shipment.RatingShipTo,
                                    shipDate);
                foreach (string peakName in peakNames)
                {
                    SpecialService peak;
                    if ((peak = GetSpecialServiceByName(peakName)) != null)
                        services.Add(peak);
                }
            }

            #endregion
            return services;
        }

        /// <summary>
        /// Returns a collection of special services.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> GetPeakSurcharges(PackageInfo packageInfo, AddressInfo shipTo, System.DateTime shipDate)
        {
            var names = new List<string>();
            #region Entry Validation
            // Non-domestic services and a missing package give no peak names.
            if (IsDomestic == false)
                return names;
            if (packageInfo == null)
                return names;
            #endregion

            if (IsSupportedOnShipDate(Abbreviation, shipDate))
            {
                // Once the date check passes, the base peak surcharge is always listed. Size,
                // weight and zone names can be added on top of it.
                names.Add(SpecialServiceNames.PeakSeasonSurcharge);
                // Size peaks follow the non-standard order: cube wins over either length band, and
                // both length bands give the same Peak Season Length name.
                if (IsNonStandardService(Abbreviation))
                {
                    if (UmiService.NonStandardDimensions.IsOverCube(Abbreviation, packageInfo))
                        names.Add(SpecialServiceNames.PeakSeasonCube);
                    else if (UmiService.NonStandardDimensions.IsOverExtraLength(Abbreviation, packageInfo))
                        names.Add(SpecialServiceNames.PeakSeasonLength);
                    else if (UmiService.NonStandardDimensions.IsOverLength(Abbreviation, packageInfo))
                        names.Add(SpecialServiceNames.PeakSeasonLength);
                }

                // Strictly over PeakWeightThreshold: 10.5 lb adds Peak Season Weight, exactly 10
                // lb does not.
                if (packageInfo.ActualWeight > PeakWeightThreshold)
                    names.Add(SpecialServiceNames.PeakSeasonWeight);

                // Ship-to states outside the contiguous states add the zone peak name.
                if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsContiguousUsState(shipTo.State) == false)
                    names.Add(SpecialServiceNames.PeakSeasonZone);
            }


            return names;
        }

        /// <summary>
        /// Determines if the special service is a peak special.
        /// </summary>
        /// <returns></returns>
        public bool IsPeakSpecialService(string specialServiceName)
        {
            // Null or empty names are never peak. Any name starting with Peak, in any case,
            // counts, which covers all five peak names in SpecialServiceNames.
            if(String.IsNullOrEmpty(specialServiceName))
                return false;
            return specialServiceName.StartsWith("Peak", System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines if the service is a priority mail service.
        /// </summary>
        /// <returns></returns>
        public bool IsPriorityMail
        {
            get
            {
                // These abbreviation checks are exact and case-sensitive, unlike
                // IsNonStandardService.
                if (Abbreviation == "UMIPM")
                    return true;
                if (Abbreviation == "UPSMI2")
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Determines if the service is a priority select service.
        /// </summary>
        /// <returns></returns>
        public bool IsPrioritySelect
        {
            get
            {
                if (Abbreviation == "UMIPS")
                    return true;
                if (Abbreviation == "UPSMIPS")
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Determines if the service is a parcel select lightweight service.
        /// </summary>
        /// <returns></returns>
        public bool IsParcelSelectLightweight
        {
            get
            {
                // Both lightweight codes are also in the non-standard list, so they can draw size
                // surcharges.
                if (Abbreviation == "UPSMIPSLWM")
                    return true;
                if (Abbreviation == "UPSMIPSLWI")
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Determines if the service is a flats service.
        /// </summary>
        /// <returns></returns>
        public bool IsFlats
        {
            get
            {
                // UPSMISF is the only flats code; GetSpecialServices uses it to withhold Return
                // Service Requested.
                if (Abbreviation == "UPSMISF")
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Determines if the service is a returns service.
        /// </summary>
        /// <returns></returns>
        public bool IsReturnService
        {
            get
            {
                if (Abbreviation == "UPSMIRS")
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Determines if the service is not a domestic mail class.
        /// </summary>
        /// <returns></returns>
        public bool IsInternational
        {
            get
            {
                // The negation of IsDomestic, so any mail class outside M2–M7 counts as
                // international.
                return !IsDomestic;
            }
        }

        public bool IsDomestic
        {
            get
            {
                // Domestic status comes from ServiceCode (the mail class), while the other code
                // checks use Abbreviation.
                return domesticMailClasses.Contains(ServiceCode);
            }
        }

        public string UspsServiceCode
        {
            get
            {
                // Every Usps* property returns an empty string when the abbreviation is not in the
                // map.
                if (!serviceMap.ContainsKey(this.Abbreviation))
                    return String.Empty;
                return this.serviceMap[this.Abbreviation].UspsServiceCode;
            }
        }

        public string UspsServiceName
        {
            get
            {
                if (!serviceMap.ContainsKey(this.Abbreviation))
                    return String.Empty;
                return this.serviceMap[this.Abbreviation].UspsServiceName;
            }
        }

        public string UspsMailClass
        {
            get
            {
                if (!serviceMap.ContainsKey(this.Abbreviation))
                    return String.Empty;
                return this.serviceMap[this.Abbreviation].UspsMailClass;
            }
        }

        public string UspsProcessingCategory
        {
            get
            {
                if (!serviceMap.ContainsKey(this.Abbreviation))
                    return String.Empty;
                return this.serviceMap[this.Abbreviation].UspsProcessingCategory;
            }
        }

        public string UspsRateIndicator
        {
            get
            {
                if (!serviceMap.ContainsKey(this.Abbreviation))
                    return String.Empty;
                return this.serviceMap[this.Abbreviation].UspsRateIndicator;
            }
        }

        public string UspsPriceType
        {
            get
            {
                if (!serviceMap.ContainsKey(this.Abbreviation))
                    return String.Empty;
                return this.serviceMap[this.Abbreviation].UspsPriceType;
            }
        }

        public bool HasEndorsement
        {
            get
            {
                // True when the service offers any of these five endorsements, in which case
                // GetSpecialServices leaves out Return Service Requested.
                if (IsSpecialServiceSupported("Address Service Requested"))
                    return true;
                if (IsSpecialServiceSupported("Change Service Requested"))
                    return true;
                if (IsSpecialServiceSupported("Forwarding Service Requested"))
                    return true;
                if (IsSpecialServiceSupported("Return Service Requested"))
                    return true;
                if (IsSpecialServiceSupported("Time Sensitive Material Enclosed"))
                    return true;
                return false;
            }
        }
        #endregion

        #region Private Members

        public static string GetNonStandardSurcharge(string serviceCode, WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo, System.DateTime shipDate)
        {
            // Checks run in priority order, so a package over the cube limit gets only the cube
            // charge even if it is also long, e.g. 12 × 12 × 25. The two length bands do not
            // overlap.
            if (IsNonStandardService(serviceCode))
            {
                if (UmiService.NonStandardDimensions.IsOverCube(serviceCode, packageInfo))
                    return SpecialServiceNames.NonStandardCube;
                else if (UmiService.NonStandardDimensions.IsOverExtraLength(serviceCode, packageInfo))
                    return SpecialServiceNames.NonStandardExtraLength;
                else if (UmiService.NonStandardDimensions.IsOverLength(serviceCode, packageInfo))
                    return SpecialServiceNames.NonStandardLength;
            }
            return string.Empty;
        }

        public static string GetNonStandardSurcharge(string serviceCode, WeltaZo.Integration.DataObjects.Shipping.Package package, System.DateTime shipDate)
        {
            // Same rules as the PackageInfo overload, reading the shipping package's Length, Width
            // and Height.
            if (IsNonStandardService(serviceCode))
            {
                if (UmiService.NonStandardDimensions.IsOverCube(serviceCode, package))
                    return SpecialServiceNames.NonStandardCube;
                else if (UmiService.NonStandardDimensions.IsOverExtraLength(serviceCode, package))
                    return SpecialServiceNames.NonStandardExtraLength;
                else if (UmiService.NonStandardDimensions.IsOverLength(serviceCode, package))
                    return SpecialServiceNames.NonStandardLength;
            }
            return string.Empty;
        }

        public static bool IsNonStandardService(string serviceCode)
        {
            return (nonStandardServiceCodes
                    .Any(
                        x =>
                                        {
                                            // Case-insensitive comparison, so upsmi1 matches
                                            // UPSMI1.
                                            return String.Compare(x, serviceCode, true) == 0;
                                        }
                        )
                );
        }

        internal static class NonStandardDimensions
        {
            /// <summary>
            /// The cube limit is compared with length × width × height; the band limits are
            /// compared with the longest side.
            /// </summary>
            public static int MaxCubicInches = 3456;
            public static int ExtraLengthMinimum = 30;
            public static int ExtraLengthMaximum = 48;
            public static int LengthMinimum = 22;
            public static int LengthMaximum = 30;

            public static bool IsOverLength(string serviceCode, WeltaZo.Integration.DataObjects.Shipping.Package package)
            {
                // A missing package is never over a limit.
                if (package == null)
                    return false;

                return IsOverLength(serviceCode, package.Length, package.Width, package.Height);
            }

            public static bool IsOverLength(string serviceCode, WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo)
            {
                if (packageInfo == null)
                    return false;

                return IsOverLength(serviceCode, packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight);
            }

            public static bool IsOverExtraLength(string serviceCode, WeltaZo.Integration.DataObjects.Shipping.Package package)
            {
                if (package == null)
                    return false;

                return IsOverExtraLength(serviceCode, package.Length, package.Width, package.Height);
            }

            public static bool IsOverExtraLength(string serviceCode, WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo)
            {
                if (packageInfo == null)
                    return false;

                return IsOverExtraLength(serviceCode, packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight);
            }

            public static bool IsOverCube(string serviceCode, WeltaZo.Integration.DataObjects.Shipping.Package package)
            {
                if (package == null)
                    return false;

                return IsOverCube(serviceCode, package.Length, package.Width, package.Height);
            }

            public static bool IsOverCube(string serviceCode, WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo)
            {
                if (packageInfo == null)
                    return false;
                return IsOverCube(serviceCode, packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight);
            }

            public static bool IsOverLength(string serviceCode, int length, int width, int height)
            {
                // The longest side must be over LengthMinimum and at most LengthMaximum. A longest
                // side of 25 matches, 22 does not, and 31 belongs to the extra-length band
                // instead.
                var dimensions = new int[] { length, width, height };
                return dimensions
                        .OrderByDescending(x => x)
                        .ElementAt(0) > LengthMinimum && dimensions.OrderByDescending(x => x).ElementAt(0) <= LengthMaximum;
            }

            public static bool IsOverExtraLength(string serviceCode, int length, int width, int height)
            {
                // The longest side must be over 30 and at most 48; beyond 48 neither length band
                // matches.
                var dimensions = new int[] { length, width, height };
                return dimensions
                        .OrderByDescending(x => x)
                        .ElementAt(0) > ExtraLengthMinimum && dimensions.OrderByDescending(x => x).ElementAt(0) <= ExtraLengthMaximum;
            }

            public static bool IsOverCube(string serviceCode, int length, int width, int height)
            {
                // Strictly greater: 12 × 12 × 24 = 3456 is not over, while 12 × 12 × 25 = 3600 is.
                return length * width * height > MaxCubicInches;
            }
        }
        #endregion

        #region Constant Fields
        internal static class SpecialServiceNames
        {
            /// <summary>
            /// These names are looked up with GetSpecialServiceByName, so each must match a
            /// configured special service name. The peak names must keep the Peak prefix for
            /// IsPeakSpecialService to pick them up.
            /// </summary>
            public static string FuelSurcharge = "Fuel Surcharge";
            public static string DeliveryConfirmation = "Delivery Confirmation";
            public static string ReturnServiceRequested = "Return Service Requested";
            public static string NonStandardCube = "Non-Standard Cube Charge";
            public static string NonStandardExtraLength = "Non-Standard Extra Length Charge";
            public static string NonStandardLength = "Non-Standard Length Charge";
            public static string PeakSeasonSurcharge = "Peak Season Surcharge";
            public static string PeakSeasonWeight = "Peak Season Weight";
            public static string PeakSeasonLength = "Peak Season Length";
            public static string PeakSeasonCube = "Peak Season Cube";
            public static string PeakSeasonZone = "Peak Season Zone";
        }

        private const int BaseWeightThreshold = 9;
        /// <summary>
        /// Used by GetPeakSurcharges with a strict greater-than comparison.
        /// </summary>
        private const int PeakWeightThreshold = 10;
        #endregion
    }

    internal class UmiServiceMapCacheKey : App.Shipping.Support.CacheKey
    {
        #region Constructor(s)
        /// <summary>
        /// Every instance is built from the same one-element key array, so each UmiService
        /// constructor asks the cache for the same service map entry.
        /// </summary>
        public UmiServiceMapCacheKey() : base(new string[] { "Umi.Usps.ServiceMap" }) { }
        #endregion
    }

    internal class UmiServiceMapping
    {
        #region Private Members
        /// <summary>
        /// Holds one service's USPS mapping; LoadServiceMap fills only ServiceCode, UspsServiceCode
        /// and UspsProcessingCategory.
        /// </summary>
        private string serviceCode;
        private string mailClass;
        private string uspsServiceCode;
        private string uspsServiceName;
        private string uspsMailClass;
        private string uspsProcessingCategory;
        private string uspsRateIndicator;
        private string uspsPriceType;
        #endregion

        #region Constructor(s)
        public UmiServiceMapping()
        { }
        #endregion

        #region Public Members
        public string ServiceCode
        {
            get { return this.serviceCode; }
            set { this.serviceCode = value; }
        }

        public string MailClass
        {
            get { return this.mailClass; }
            set { this.mailClass = value; }
        }

        public string UspsServiceCode
        {
            get { return this.uspsServiceCode; }
            set { this.uspsServiceCode = value; }
        }

        public string UspsServiceName
        {
            get { return this.uspsServiceName; }
            set { this.uspsServiceName = value; }
        }

        public string UspsMailClass
        {
            get { return this.uspsMailClass; }
            set { this.uspsMailClass = value; }
        }

        public string UspsProcessingCategory
        {
            get { return this.uspsProcessingCategory; }
            set { this.uspsProcessingCategory = value; }
        }

        public string UspsRateIndicator
        {
            get { return this.uspsRateIndicator; }
            set { this.uspsRateIndicator = value; }
        }

        public string UspsPriceType
        {
            get { return this.uspsPriceType; }
            set { this.uspsPriceType = value; }
        }
        #endregion
    }

    /// <summary>
    /// This class provides access to UMI service rates.
    /// </summary>
    internal class UmiSpecialServiceRater : at.ShippingBindingDalsalorInformation
    {
        #region Constructor(s)
        /// <summary>
        /// This constructor is used to create a new object instance.
        /// </summary>
        public UmiSpecialServiceRater(WeltaZo.Core.Shipment shipment) : base(shipment) { }
        #endregion

        #region Private Members

        protected override System.Collections.Generic.List<WeltaZo.Integration.DataObjects.Shipping.SpecialService> GetMandatorySpecialServices()
        {
            // Builds a UmiService for the shipment's site and carrier code and takes its
            // shipment-level specials, which here can only be the fuel surcharge.
            var services = new UmiService(Shipment.SiteName, GetCarrierServiceCode(Shipment)).GetSpecialServices(Shipment);
            var result = new List<SpecialService>();
            foreach (SpecialService specialService in services)
            {
                // Specials already on the shipment are skipped so none is added twice.
                if (!Shipment.HasShipmentSpecialService(specialService.SpecialServiceName))
                    result.Add(specialService);
            }
            return result;
        }

        protected override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge DoRating(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            var calculator = new UmiRatingFactory();
            // peakRate starts from the value ShipmentHelpers.fK returns for the package rate. It
            // collects peak charges before the requested special is priced.
            var peakRate = App.Shipping.Support.ShipmentHelpers.fK(rate);

            var umiService = new UmiService(serviceInfo.SiteName, serviceInfo.RequestedService);

            // Each peak special in the list is rated against peakRate as it currently stands, and
            // its charges are added in. Later peak specials are therefore priced on a rate that
            // already includes the earlier ones.
            foreach (WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo service in specialServiceInfoList)
            {
                if (umiService.IsPeakSpecialService(service.SpecialServiceName))
                {
                    var result = calculator.CreateSpecialServiceRateCalculator(serviceInfo, service, peakRate, specialServiceInfoList)
                                        .GetRate();

                    // Public and negotiated charges accumulate separately into the matching rate
                    // fields.
                    peakRate.PubRate += result.PublicCharge;
                    peakRate.NegRate += result.NegotiatedCharge;
                }
            }

            // The requested special is priced last, against the rate with every listed peak charge
            // added.
            return calculator.CreateSpecialServiceRateCalculator(serviceInfo, specialServiceInfo, peakRate, specialServiceInfoList)
                        .GetRate();
        }

        #endregion
    }
}
