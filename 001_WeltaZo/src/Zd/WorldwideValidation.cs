/*
 * Checks a shipment against worldwide rules for its lane, its origin and destination locations,
 * its billing option and its special-commodity accessorials, with each rule answered by a call on
 * aAO.aCS. Every country name is looked up through Hu.Hv, and its IsoAlpha2 is used as the code.
 * Lane and billing results go through CacheAccessor.GetOrLoad under typed keys, while location and
 * accessorial checks query on every call. A failed check stands only while its matching aAO.aCS
 * flag is on; otherwise the result is flipped to valid or the check is skipped.
 */
using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using Fz;
using DataSources = WeltaZo.Integration.Resources.DataSources;
using Shipment = WeltaZo.Integration.DataObjects.Shipping.Shipment;

namespace Zd
{
    /// <summary>
    /// Utility class for performing worldwide validations on service lanes, locations, 
    /// billing options, and accessorials.  
    /// Failed validations are reported as passed when the corresponding validation is not enforced.
    /// </summary>
    internal sealed class WorldwideValidation
    {
        static WorldwideValidation()
        {

        }

        /// <summary>
        /// The constructor is private, so callers can only use the static methods.
        /// </summary>
        private WorldwideValidation()
        {
        }

        /// <summary>
        /// Validates the service lane and the locations of the shipment. 
        /// Returns false when the shipment is null. Returns true when the requested service is not a 
        /// site service, when validation is not required or when all validations pass. 
        /// </summary>
        /// <param name="shipment">Shipment to validate</param>
        /// <returns>true if validations passed without failure</returns>
        public static bool Validate(Shipment shipment)
        {
            if (shipment == null)
            {
                return false;
            }

            // Only a SiteService request is checked, and any other requested service kind passes.
            // The site name and site service code build the aeo for the overload below.
            var serviceType = shipment.RequestedService.Item as SiteService;
            if (serviceType == null)
            {
                return true;
            }

            return Validate(new aeo(shipment.ShipmentIdentifier.SiteName, serviceType.SiteServiceCode)
                                              , shipment.ShipFromAddress
                                              , shipment.ShipToAddress);
        }

        /// <summary>
        /// Validates the service lane between the origin and destination countries and the 
        /// origin and destination locations for the service type. 
        /// Returns true if any argument is missing, if the service needs no validation or if all checks pass.
        /// </summary>
        /// <param name="service">requested service type for shipment</param>
        /// <param name="origin">ship from address</param>
        /// <param name="destination">ship to address</param>
        /// <returns>true if validation is disabled or passes all checks</returns>
        public static bool Validate(aeo service, Address origin, Address destination)
        {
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

            if (service.aez)
            {
                //no validations required
                return true;
            }

            //Worldwide validation Lane
            if (!ValidateLane(origin.CountryName, destination.CountryName, service.kw).IsValid)
            {
                return false;
            }

            // The lane is checked first, and a failed lane returns before the location lookup
            // runs. kw is used as the service type code for both checks, and ku as the carrier
            // service type for the location rule.
            if (!ValidateLocation(service.kw, service.ku, origin, destination).IsValid)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the billing option of the shipment for its origin and destination countries. 
        /// </summary>
        /// <param name="shipment">shipment to validate</param>
        /// <returns>false if the shipment is null or the billing option fails validation</returns>
        public static bool ValidateBilling(Shipment shipment)
        {
            if (shipment == null)
            {
                return false;
            }

            // The billing code falls back to "P/P" when no billing option is found, so every
            // shipment is checked against some code.
            var billingPaymentCode = GetBillingPaymentCode(new App.Shipping.Support.ShipmentReferenceLookup(shipment));
            return ValidateBillingOption(shipment.ShipFromAddress.CountryName, shipment.ShipToAddress.CountryName,
                                            billingPaymentCode).IsValid;
        }

        /// <summary>
        /// Validates the special commodity accessorials of the shipment for its origin and destination.
        /// </summary>
        /// <param name="shipment">shipment to validate</param>
        /// <returns>true if validation is disabled or if no failures occur for the configured accessorials</returns>
        public static bool ValidateAccessorials(Shipment shipment)
        {
            if (shipment == null)
            {
                return false;
            }

            // Only accessorials that map to a special-commodity code are checked, and the first
            // failure returns false; a shipment with no such accessorial passes.
            var accessorials = new App.Shipping.Support.ShipmentReferenceLookup(shipment);

            foreach (var accessorial in accessorials)
            {
                var accessorialCode = GetAccessorialCode(accessorial);

                if (!string.IsNullOrEmpty(accessorialCode))
                {
                    if (!ValidateAccessorial(shipment.ShipFromAddress.CountryName, shipment.ShipFromAddress.State,
                                    shipment.ShipToAddress.CountryName, accessorialCode))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Matches only when ay equals "International Special Commodities" in any letter case and
        /// aM is exactly "039" or "040". Every other reference yields null and is skipped by the
        /// caller.
        /// </summary>
        private static string GetAccessorialCode(App.Shipping.Support.ReferenceValue selected)
        {
            if (selected.ay.Equals("International Special Commodities", StringComparison.OrdinalIgnoreCase)
                        && !string.IsNullOrEmpty(selected.aM))
            {
                switch (selected.aM)
                {
                    case "039":
                        return "ISG";
                    case "040":
                        return "ISM";
                }
            }

            return null;
        }

        private static bool ValidateAccessorial(string originCountry, string originState, string destinationCountry, string accessoryCode)
        {
            // When aAO.aCS.aCX() is false the rule is not consulted and the accessorial passes.
            if (!aAO.aCS.aCX())
            {
                return true;
            }

            // The origin region is "USHI" for state "HI", "USAK" for "AK" and "US48" for any other
            // state. The comparison is case-sensitive, so "hi" gives "US48", and the origin
            // country is not used.
            var originRegion = "US48";

            if (originState == "HI")
            {
                originRegion = "USHI";
            }

            if (originState == "AK")
            {
                originRegion = "USAK";
            }

            var destinationRegion = Hu.Hv(destinationCountry).IsoAlpha2;

            return aAO.aCS.aCY(originRegion, destinationRegion, accessoryCode);
        }

        private static string GetBillingPaymentCode(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            if (accessorials != null || accessorials.Count > 0)
            {
                // Find returns the first reference whose ay ends with "Billing Options", in any
                // case. Its aM is lowercased and mapped to one of seven codes; a missing
                // reference, an empty aM or an unknown letter all give "P/P".
                var billingOptions = accessorials.Find(x => x.ay.EndsWith("Billing Options", StringComparison.OrdinalIgnoreCase));

                if (billingOptions != null && !string.IsNullOrEmpty(billingOptions.aM))
                {
                    switch (billingOptions.aM.ToLower())
                    {
                        case "c":
                            return "C/B";
                        case "r":
                            return "F/C";
                        case "t":
                            return "T/P";
                        case "b":
                            return "FOB";
                        case "d":
                            return "F/D";
                        case "f":
                            return "C/F";
                        case "p":
                            return "SDV";
                    }
                }
            }

            return "P/P";
        }

        /// <summary>
        /// Result of a lane lookup, as returned by aAO.aCS.ahY and possibly adjusted by
        /// LoadLaneValidation.
        /// </summary>
        internal class LaneValidation
        {
            public string OriginCountry { get; set; }
            public string DestinationCountry { get; set; }
            public string ServiceTypeCode { get; set; }
            public bool IsValid { get; set; }
        }

        private static LaneValidation ValidateLane(string originCountry, string destinationCountry, string serviceTypeCode)
        {
            var origin = Hu.Hv(originCountry).IsoAlpha2;
            var destination = Hu.Hv(destinationCountry).IsoAlpha2;

            // Lane results are cached per origin code, destination code and service type code.
            return App.Shipping.Support.CacheAccessor.GetOrLoad(new LaneCacheKey(origin, destination, serviceTypeCode), LoadLaneValidation);
        }

        private static LaneValidation LoadLaneValidation(App.Shipping.Support.CacheKey key)
        {
            // The loader accepts only a LaneCacheKey and throws a plain Exception for any other
            // key type.
            if (!(key is LaneCacheKey cacheKey))
            {
                throw new Exception("Invalid cache key for Worldwide Validation Lane");
            }

            var ship = aAO.aCS.ahY(cacheKey.Origin, cacheKey.Destination, cacheKey.ServiceTypeCode);

            // When aAO.aCS.aCU() is false, a failed lane is marked valid before it is returned, so
            // the adjusted object is what GetOrLoad receives.
            if (!ship.IsValid && !aAO.aCS.aCU())
            {
                ship.IsValid = true;
            }

            return ship;
        }

        /// <summary>
        /// Result of a location lookup; besides IsValid it carries separate ground and air
        /// restriction flags that decide whether a failure stands.
        /// </summary>
        internal class LocationValidation
        {
            public string ServiceTypeCode { get; set; }
            public string OriginCountry { get; set; }
            public string OriginPostalCode { get; set; }
            public string OriginCity { get; set; }
            public string DestinationCountry { get; set; }
            public string DestinationPostalCode { get; set; }
            public string DestinationCity { get; set; }
            public bool IsValid { get; set; }
            public bool GroundRestricted { get; set; }
            public bool AirRestricted { get; set; }
        }

        private static LocationValidation ValidateLocation(string serviceTypeCode, CarrierServiceType serviceType, Address orign, Address destination)
        {
            var origin = Hu.Hv(orign.CountryName).IsoAlpha2;

            var destination1 = Hu.Hv(destination.CountryName).IsoAlpha2;

            var result = aAO.aCS.aia(serviceTypeCode, origin, orign.PostalCode, orign.City, destination1, destination.PostalCode, destination.City);

            // A failure stands only if aAO.aCS.aCV() is true and the flag matching the service
            // kind is set: AirRestricted for Air, GroundRestricted for every other
            // CarrierServiceType. For example, a failed Ground result with GroundRestricted false
            // becomes valid.
            if (!result.IsValid)
            {
                if (!aAO.aCS.aCV())
                {
                    result.IsValid = true;
                }
                else
                {
                   if (serviceType == CarrierServiceType.Air)
                    {
                        if (!result.AirRestricted)
                        {
                            result.IsValid = true;
                        }
                    }
                    else if (!result.GroundRestricted)
                    {
                        result.IsValid = true;
                    }
                }
            }

            return result;
        }

        internal class BillingValidation
        {
            public string OriginCountry { get; set; }
            public string DestinationCountry { get; set; }
            public string BillingCode { get; set; }
            public bool IsValid { get; set; }
        }

        private static BillingValidation ValidateBillingOption(string originCountry, string destinationCountry, string billingCode)
        {
            var origin = Hu.Hv(originCountry).IsoAlpha2;
            var destination = Hu.Hv(destinationCountry).IsoAlpha2;

            // Billing results are cached per origin code, destination code and billing code.
            return App.Shipping.Support.CacheAccessor.GetOrLoad(new BillingCacheKey(origin, destination, billingCode), LoadBillingValidation);
        }

        private static BillingValidation LoadBillingValidation(App.Shipping.Support.CacheKey key)
        {
            if (!(key is BillingCacheKey cacheKey))
            {
                throw new Exception("Invalid cache key for Worldwide Validation Billing");
            }

            BillingValidation ship = aAO.aCS.aib(cacheKey.Origin, cacheKey.Destination, cacheKey.BillingCode);

            // When aAO.aCS.aCW() is false, a failed billing option is marked valid before it is
            // returned.
            if (!ship.IsValid)
            {
                if (!aAO.aCS.aCW())
                {
                    ship.IsValid = true;
                }
            }
            return ship;
        }

        /// <summary>
        /// Holds the three lane lookup values for LoadLaneValidation. Both key classes pass their
        /// values plus a distinct suffix to the base, ".wv.lane" here and ".wv.bill" for billing,
        /// so keys built from the same three strings still differ.
        /// </summary>
        private class LaneCacheKey : App.Shipping.Support.CacheKey
        {
            private readonly string origin;
            private readonly string destination;
            private readonly string serviceTypeCode;

            public LaneCacheKey(string origin, string destination, string serviceTypeCode)
                : base(origin, destination, serviceTypeCode, ".wv.lane")
            {
                this.origin = origin;
                this.destination = destination;
                this.serviceTypeCode = serviceTypeCode;
            }

            public string Origin => origin;

            public string Destination => destination;

            public string ServiceTypeCode => serviceTypeCode;
        }

        /// <summary>
        /// Billing counterpart of LaneCacheKey; it exposes the values that LoadBillingValidation
        /// reads.
        /// </summary>
        private class BillingCacheKey : App.Shipping.Support.CacheKey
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

            public string Origin => origin;

            public string Destination => destination;

            public string BillingCode => billingCode;
        }
    }
}
