/*
 * Decides whether a shipment's service, billing option and selected accessorials are allowed for
 * its origin and destination, using answers from AgentServiceManager. Before any lookup, country
 * names are turned into ISO alpha-2 codes through UnLocodeCache. Lane and billing answers are kept
 * in StaticCache per country pair and code. State, city and postal answers are fetched again on
 * every call. In each lookup a refusal from the server becomes a pass unless the matching
 * offline-enforcement setting is on. The embedded classes carry those answers and the cache keys
 * that lead back to them.
 */
using System;
using System.Linq;
using WeltaZo.Common.Cache;
using WeltaZo.Common.Utilities;
using WeltaZo.Integration.DataObjects.Carriers;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Enumerations;

namespace WeltaZo.Carriers.Dalsalor
{
    /// <summary>
    /// Pacakge worldwide service validation class
    /// This class validates service availability for destination country,
    /// serivce availability for origin and destination country pair, accessorial 
    /// availablity for origin country and accessorial availablity for destination country pair
    /// and validity of service for 2-letter state code, city and postal code combinations.
    /// </summary>
    internal sealed class WorldwideServiceValidator
    {
        static WorldwideServiceValidator()
        {
        }

        /// <summary>
        /// The private constructor keeps the class from being instantiated, so every entry point is
        /// called statically.
        /// </summary>
        private WorldwideServiceValidator()
        {
        }

        #region Validation Methods
        /// <summary>
        /// Validates shipment's service a service type code against its origin and destination
        /// </summary>
        /// <param name="shipment">Shipment object</param>
        /// <returns>True if the service is courier or meets all the preconditions</returns>
        public static bool IsServiceValid(Shipment shipment)
        {
            // A missing shipment fails here, unlike the overload below, where missing parts pass.
            if (shipment == null)
            {
                return false;
            }
            // Only site services are checked; any other kind of requested service item leaves
            // service null and passes as a custom service.
            SiteService service = (shipment.RequestedService.Item as SiteService);
            if (service == null)
            {
                return true; // Custom service case
            }

            // The site name from the shipment identifier and the site service code build the
            // definition whose type code and type drive both checks below.
            return IsServiceValid(new ServiceDefinition(shipment.ShipmentIdentifier.SiteName, service.SiteServiceCode), shipment.ShipFromAddress, shipment.ShipToAddress);
        }

        public static bool IsServiceValid(ServiceDefinition service, Address origin, Address destination)
        {
            // Each missing input passes instead of failing, so this overload returns false only
            // when one of the two lookups below refuses.
            if (service == null)
            {
                return true;
            }
            if (origin == null)
            {
                return true;
            }
            if (destination == null)
            {
                return true;
            }
            // Courier services skip both lookups entirely.
            if (service.IsCourier) // Courier overrides
            {
                return true;
            }
            // The lane check runs first, and the state, city and postal lookup is made only when
            // the lane passes.
            if (GetValidationLane(origin.CountryName, destination.CountryName, service.ServiceTypeCode).IsValid == false)
            {
                return false;
            }
            if (GetStateCityPostalValidation(service.ServiceTypeCode, service.ServiceType, origin, destination).IsValid == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates billing option to required service level
        /// </summary>
        /// <param name="shipment">Shipment object</param>
        /// <returns>True if the valid shippers account is not require or meets all the preconditions</returns>
        public static bool IsBillingOptionValid(Shipment shipment)
        {
            if (shipment == null)
            {
                return false;
            }
            // With no billing accessorial, or with a letter outside the known set, the code falls
            // back to prepaid "P/P", so a billing lookup is still made for every shipment.
            string billingCode = GetBillingCode(new Accessorials.SelectedList(shipment));
            // The answer comes from the cached billing lookup, already turned valid when offline
            // billing enforcement is off.
            return GetValidationBilling(shipment.ShipFromAddress.CountryName, shipment.ShipToAddress.CountryName, billingCode).IsValid;
        }

        /// <summary>
        /// Validates accessorials to origin and destination country pair
        /// </summary>
        /// <param name="shipment">Shipment object</param>
        /// <returns>True if shipment has none of the accessorials listed or meets all preconditions for listed ones</returns>
        public static bool AreAccessorialsValid(Shipment shipment)
        {
            if (shipment == null)
            {
                return false;
            }
            Accessorials.SelectedList selectedAccessorials = new Accessorials.SelectedList(shipment);
            // Only accessorials that map to a code are checked. The first one refused stops the
            // loop with false, and a list where none map passes.
            foreach (Accessorials.Selected selected in selectedAccessorials)
            {
                string accessorialCode = GetAccessorialCode(selected);
                if (!String.IsNullOrEmpty(accessorialCode))
                {
                    if (!IsAccessorialAllowed(shipment.ShipFromAddress.CountryName, shipment.ShipFromAddress.State, shipment.ShipToAddress.CountryName, accessorialCode))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The name test ignores case but the value must match exactly: "039" gives "ISG" and "040"
        /// gives "ISM", while "39" or any other value gives null and is left unchecked.
        /// </summary>
        private static string GetAccessorialCode(Accessorials.Selected selected)
        {
            if (selected.Name.Equals("International Special Commodities", StringComparison.OrdinalIgnoreCase) == true)
            {
                if (!String.IsNullOrEmpty(selected.Value))
                {
                    switch (selected.Value)
                    {
                        case "039": return "ISG";
                        case "040": return "ISM";
                    }
                }
            }
            return null;
        }

        private static bool IsAccessorialAllowed(string originCountry, string originState, string destinationCountry, string accessoryCode)
        {
            // When the gateway does not use the carrier validation lane, every accessorial passes
            // without a lookup.
            if (AgentServiceManager.UsesCarrierValidationLane() == false)
            {
                return true; // Gateway is configured to bypass validation
            }

            // The origin region comes from the state, compared with exact case: "HI" gives "USHI",
            // "AK" gives "USAK", and any other state gives "US48".
            string originCountryCode = "US48";
            if (originState == "HI")
            {
                originCountryCode = "USHI";
            }
            if (originState == "AK")
            {
                originCountryCode = "USAK";
            }
            // The destination is sent as its ISO alpha-2 code, looked up from the country name.
            string destinationIsoAlpha2 = UnLocodeCache.GetUnRecord(destinationCountry).IsoAlpha2;
            return AgentServiceManager.IsAccessorialAvailable(originCountryCode, destinationIsoAlpha2, accessoryCode);
        }

        /// <summary>
        /// Gets the DALSALOR billing code for keyed
        /// </summary>
        /// <param name="accessorials">Selected accessorials</param>
        /// <returns>DALSALOR billing code for selected accessorial. Defaults to prepaid</returns>
        private static string GetBillingCode(Accessorials.SelectedList accessorials)
        {
            // Only the first accessorial whose name ends with "Billing Options", in any case, is
            // used. Its value is lower-cased before matching, so "T" and "t" both give "T/P".
            if ((accessorials != null) && (accessorials.Count > 0))
            {
                Accessorials.Selected billingOption = accessorials.Find(x => x.Name.EndsWith("Billing Options", StringComparison.OrdinalIgnoreCase));
                if ((billingOption != null) && (!String.IsNullOrEmpty(billingOption.Value)))
                {
                    switch (billingOption.Value.ToLower())
                    {
                        case "c": return "C/B";
                        case "r": return "F/C";
                        case "t": return "T/P";
                        case "b": return "FOB";
                        case "d": return "F/D";
                        case "f": return "C/F";
                        case "p": return "SDV";
                    }
                }
            }
            // No list, an empty list, no billing option, an empty value or an unmapped letter all
            // fall through to prepaid.
            return "P/P";
        }
        #endregion

        #region Cache Methods
        /// <summary>
        /// Gets Worldwide validation object from cache for origin country, destination country and service type code
        /// pair currently selected by the user for processing or from the server and stores in cache
        /// </summary>
        /// <param name="originCountry">UN locode for origin country</param>
        /// <param name="destinationCountry">UN locode for destination country</param>
        /// <param name="serviceTypeCode">Worldwide service type code for origin and destination country pair</param>
        /// <returns>Worldwide validation object</returns>
        private static WorldwideServiceValidator.ValidationLane GetValidationLane(string originCountry, string destinationCountry, string serviceTypeCode)
        {
            // Both countries are reduced to ISO alpha-2 codes so the cache key and the server
            // lookup use the same form.
            string originIsoAlpha2 = UnLocodeCache.GetUnRecord(originCountry).IsoAlpha2;
            string destinationIsoAlpha2 = UnLocodeCache.GetUnRecord(destinationCountry).IsoAlpha2;

            // The first call for a given origin, destination and service type code loads from the
            // server. Later calls get the stored object, including any change to IsValid made by
            // the loader.
            return StaticCache.GetOrLoad<WorldwideServiceValidator.ValidationLane>(new LaneCacheKey(originIsoAlpha2, destinationIsoAlpha2, serviceTypeCode), LoadValidationLane);
        }

        private static WorldwideServiceValidator.ValidationLane LoadValidationLane(CacheKey key)
        {
            // The loader casts the key back to recover its parts; a key of any other type is
            // rejected with an exception.
            LaneCacheKey objKey = key as LaneCacheKey;
            if (objKey == null)
            {
                throw new Exception("Invalid cache key for Worldwide Validation Lane");
            }
            WorldwideServiceValidator.ValidationLane worldwideValidateLaneObject = AgentServiceManager.GetWorldwideValidateLaneObject(objKey.Origin, objKey.Destination, objKey.ServiceTypeCode);
            // A refused lane becomes valid unless offline lane enforcement is on. Because the
            // result is then cached, the relaxed value is what later calls for the same lane see.
            if ((worldwideValidateLaneObject.IsValid == false) && (AgentServiceManager.EnforcesLaneValidationOffline() == false))
            {
                worldwideValidateLaneObject.IsValid = true;
            }
            return worldwideValidateLaneObject;
        }

        /// <summary>
        /// Gets Worldwide validation object from the server for service type code, origin and destination
        /// country, postal code and city currently selected by the user for processing
        /// </summary>
        /// <param name="serviceTypeCode">Worldwide service type code for origin and destination country pair</param>
        /// <param name="serviceType">Carrier service type</param>
        /// <param name="orign">Origin address</param>
        /// <param name="destination">Destination address</param>
        /// <returns>Worldwide validation object</returns>
        private static WorldwideServiceValidator.StateCityPostalValidation GetStateCityPostalValidation(string serviceTypeCode, CarrierServiceType serviceType, Address orign, Address destination)
        {
            string originIsoAlpha2 = UnLocodeCache.GetUnRecord(orign.CountryName).IsoAlpha2;
            string destinationIsoAlpha2 = UnLocodeCache.GetUnRecord(destination.CountryName).IsoAlpha2;
            // This answer is not cached: each call goes to the server with both countries as ISO
            // alpha-2 codes plus the postal codes and cities.
            WorldwideServiceValidator.StateCityPostalValidation worldWideStateCityPostalObject = AgentServiceManager.GetWorldwideStateCityPostalObject(serviceTypeCode, originIsoAlpha2, orign.PostalCode, orign.City, destinationIsoAlpha2, destination.PostalCode, destination.City);
            if (worldWideStateCityPostalObject.IsValid == false)
            {
                // With offline enforcement off, a refusal always becomes a pass.
                if (AgentServiceManager.EnforcesStateCityPostalValidationOffline() == false)
                {
                    worldWideStateCityPostalObject.IsValid = true;
                }
                else
                {
                    // With enforcement on, the refusal stands only if the restriction flag that
                    // matches the service type is set. ServiceLevel services look at
                    // ServiceLevelRestricted, and any other type looks at ServiceTypeRestricted.
                    // For example, a ServiceLevel service refused with only ServiceTypeRestricted
                    // set still passes.
                    if (serviceType == CarrierServiceType.ServiceLevel)
                    {
                        if (worldWideStateCityPostalObject.ServiceLevelRestricted == false)
                        {
                            worldWideStateCityPostalObject.IsValid = true;
                        }
                    }
                    else
                    {
                        if (worldWideStateCityPostalObject.ServiceTypeRestricted == false)
                        {
                            worldWideStateCityPostalObject.IsValid = true;
                        }
                    }
                }
            }
            return worldWideStateCityPostalObject;
        }

        /// <summary>
        /// Gets Billing Change validation object from cache for origin country, destination country and billing code
        /// pair currently selected by the user for processing or from the server and stores in cache
        /// </summary>
        /// <param name="originCountry">UN locode for origin country</param>
        /// <param name="destinationCountry">UN locode for destination country</param>
        /// <param name="billingCode">Worldwide accessorial billing code</param>
        /// <returns>Billing Change validation object</returns>
        private static WorldwideServiceValidator.ValidationBilling GetValidationBilling(string originCountry, string destinationCountry, string billingCode)
        {
            string originIsoAlpha2 = UnLocodeCache.GetUnRecord(originCountry).IsoAlpha2;
            string destinationIsoAlpha2 = UnLocodeCache.GetUnRecord(destinationCountry).IsoAlpha2;

            // Billing answers are cached per country pair and billing code, such as a pair with
            // "T/P", the same way as lanes.
            return StaticCache.GetOrLoad<WorldwideServiceValidator.ValidationBilling>(new BillingCacheKey(originIsoAlpha2, destinationIsoAlpha2, billingCode), LoadValidationBilling);
        }

        private static WorldwideServiceValidator.ValidationBilling LoadValidationBilling(CacheKey key)
        {
            BillingCacheKey objKey = key as BillingCacheKey;
            if (objKey == null)
            {
                throw new Exception("Invalid cache key for Worldwide Validation Billing");
            }
            WorldwideServiceValidator.ValidationBilling worldWideValidateBillingObject = AgentServiceManager.GetWorldwideValidateBillingObject(objKey.Origin, objKey.Destination, objKey.BillingCode);
            // Refused billing becomes valid unless offline billing enforcement is on, and the
            // relaxed result is the one kept in the cache.
            if ((worldWideValidateBillingObject.IsValid == false) && (AgentServiceManager.EnforcesBillingValidationOffline() == false))
            {
                worldWideValidateBillingObject.IsValid = true;
            }
            return worldWideValidateBillingObject;
        }
        #endregion

        #region Embedded Classes
        /// <summary>
        /// Holds the lane answer from the server; IsValid may be overwritten by LoadValidationLane
        /// before the object is cached.
        /// </summary>
        internal class ValidationLane
        {
            private string originCountry;
            private string destinationCountry;
            private string serviceTypeCode;
            private bool isValid;

            public string OriginCountry
            {
                get { return this.originCountry; }
                set { this.originCountry = value; }
            }

            public string DestinationCountry
            {
                get { return this.destinationCountry; }
                set { this.destinationCountry = value; }
            }

            public string ServiceTypeCode
            {
                get { return this.serviceTypeCode; }
                set { this.serviceTypeCode = value; }
            }

            public bool IsValid
            {
                get { return this.isValid; }
                set { this.isValid = value; }
            }
        }

        /// <summary>
        /// Holds the answer for the state, city and postal check. The two restriction flags are
        /// read only when offline enforcement is on and IsValid is false.
        /// </summary>
        internal class StateCityPostalValidation
        {
            private string serviceTypeCode;
            private string originCountry;
            private string originPostalCode;
            private string originCity;
            private string destinationCountry;
            private string destinationPostalCode;
            private string destinationCity;
            private bool isValid;
            /// <summary>
            /// Both flags start false, so an answer that leaves them unset passes even under
            /// enforcement.
            /// </summary>
            private bool serviceTypeRestricted = false;
            private bool serviceLevelRestricted = false;

            public string ServiceTypeCode
            {
                get { return this.serviceTypeCode; }
                set { this.serviceTypeCode = value; }
            }

            public string OriginCountry
            {
                get { return this.originCountry; }
                set { this.originCountry = value; }
            }

            public string OriginPostalCode
            {
                get { return this.originPostalCode; }
                set { this.originPostalCode = value; }
            }

            public string OriginCity
            {
                get { return this.originCity; }
                set { this.originCity = value; }
            }

            public string DestinationCountry
            {
                get { return this.destinationCountry; }
                set { this.destinationCountry = value; }
            }

            public string DestinationPostalCode
            {
                get { return this.destinationPostalCode; }
                set { this.destinationPostalCode = value; }
            }

            public string DestinationCity
            {
                get { return this.destinationCity; }
                set { this.destinationCity = value; }
            }

            public bool IsValid
            {
                get { return this.isValid; }
                set { this.isValid = value; }
            }

            public bool ServiceTypeRestricted
            {
                get { return this.serviceTypeRestricted; }
                set { this.serviceTypeRestricted = value; }
            }

            public bool ServiceLevelRestricted
            {
                get { return this.serviceLevelRestricted; }
                set { this.serviceLevelRestricted = value; }
            }
        }

        /// <summary>
        /// Holds the billing answer from the server; LoadValidationBilling may set IsValid to true
        /// before the object is cached.
        /// </summary>
        internal class ValidationBilling
        {
            private string originCountry;
            private string destinationCountry;
            private string billingCode;
            private bool isValid;

            public string OriginCountry
            {
                get { return this.originCountry; }
                set { this.originCountry = value; }
            }

            public string DestinationCountry
            {
                get { return this.destinationCountry; }
                set { this.destinationCountry = value; }
            }

            public string BillingCode
            {
                get { return this.billingCode; }
                set { this.billingCode = value; }
            }

            public bool IsValid
            {
                get { return this.isValid; }
                set { this.isValid = value; }
            }
        }

        /// <summary>
        /// Key for lane entries; it keeps its three parts so the loader can read them back when the
        /// cache hands the key over.
        /// </summary>
        private class LaneCacheKey : CacheKey
        {
            private readonly string origin;
            private readonly string destination;
            private readonly string serviceTypeCode;

            /// <summary>
            /// The ".wv.lane" suffix is the only part that differs from a billing key built from
            /// the same three strings.
            /// </summary>
            public LaneCacheKey(string origin, string destination, string serviceTypeCode)
                : base(origin, destination, serviceTypeCode, ".wv.lane")
            {
                this.origin = origin;
                this.destination = destination;
                this.serviceTypeCode = serviceTypeCode;
            }

            public string Origin
            {
                get { return this.origin; }
            }

            public string Destination
            {
                get { return this.destination; }
            }

            public string ServiceTypeCode
            {
                get { return this.serviceTypeCode; }
            }
        }

        /// <summary>
        /// Key for billing entries, read back by LoadValidationBilling. Its ".wv.bill" suffix sets
        /// it apart from a lane key built from the same three strings.
        /// </summary>
        private class BillingCacheKey : CacheKey
        {
            private readonly string origin;
            private readonly string destination;
            private readonly string billingCode;

            public BillingCacheKey(string origin, string destination, string billingCode)
                : base(origin, destination, billingCode, ".wv.bill")
            {
                this.origin = origin;
                this.destination = destination;
                this.billingCode = billingCode;
            }

            public string Origin
            {
                get { return this.origin; }
            }

            public string Destination
            {
                get { return this.destination; }
            }

            public string BillingCode
            {
                get { return this.billingCode; }
            }
        }
        #endregion
    }
}
