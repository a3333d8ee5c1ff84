/*
 * Builds a hold-at-location search request for the location web service from credentials, account
 * settings and one address. Each of the three constructors stores the credentials and account
 * properties and converts its own address type into the location service's Address once, up front.
 * CreateRequest then combines these stored values with fixed search settings into one
 * SearchLocationsRequest. Each call returns a new request with a fresh transaction id, today's
 * date and a search radius read again from configuration.
 */
using System;
using System.Configuration;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location;
using WeltaZo.Integration.DataObjects.Shipping;
using Address = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location.Address;

namespace WeltaZo.Carriers.Fdx.Fws.HoldAtLocation
{
    /// <summary>
    /// Class to construct the FDX search location request object
    /// </summary>
    internal class HalSearchLocationsRequestBuilder
    {
        /// <summary>
        /// Supplies the parent credential key and password. The per-account user credential,
        /// account number and meter number come from _accountProperties.
        /// </summary>
        private readonly cwp.FdxCredential _fwsCredentials;
        private readonly FdxAccountProperties _accountProperties;
        private readonly Address _holdAtAddress;

        /// <summary>
        /// Constructor takes in necessary Fws properties and a Ds Address containing the new HAL address to use
        /// </summary>
        public HalSearchLocationsRequestBuilder(cwp.FdxCredential fwsCredentials, FdxAccountProperties accountProperties,
            WeltaZo.Integration.DataObjects.Shipping.Address holdAtLocation)
        {
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
            // The address is converted here rather than in CreateRequest. Later calls therefore
            // only see the location-service Address type, whichever overload built the object.
            _holdAtAddress = ConvertDsAddressToFdxAddress(holdAtLocation);
        }

        /// <summary>
        /// Constructor takes in necessary Fws properties and an Fws HoldAtLocation Ship.Address containing the new HAL address to use
        /// </summary>
        public HalSearchLocationsRequestBuilder(cwp.FdxCredential fwsCredentials, FdxAccountProperties accountProperties,
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address holdAtLocation)
        {
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
            _holdAtAddress = ConvertFdxAddressToFdxAddress(holdAtLocation);
        }

        /// <summary>
        /// Constructor takes in necessary Fws properties and an Open Ship Address containing the new HAL address to use
        /// </summary>
        public HalSearchLocationsRequestBuilder(cwp.FdxCredential fwsCredentials, FdxAccountProperties accountProperties,
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Address holdAtLocation)
        {
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
            _holdAtAddress = ConvertFdxAddressToFdxAddress(holdAtLocation);
        }

        /// <summary>
        /// Creates an FDX Search Location request used to find nearby HalLocations that match the provided address
        /// </summary>
        public SearchLocationsRequest CreateRequest()
        {
            // The paired xxxSpecified flags are set to true because the XML-serialized proxy
            // leaves out a value-type field unless its Specified flag is true. Without them, the
            // region, match action, search criterion, distance and date would not be sent.
            var request = new SearchLocationsRequest
            {
                WebAuthenticationDetail = new WebAuthenticationDetail
                {
                    ParentCredential = new WebAuthenticationCredential
                    {
                        Key = _fwsCredentials.Key,
                        Password = _fwsCredentials.Password
                    },
                    UserCredential = new WebAuthenticationCredential
                    {
                        Key = _accountProperties.FwsUserKey,
                        Password = _accountProperties.FwsUserPwd
                    }
                },
                ClientDetail = new ClientDetail
                {
                    AccountNumber = _accountProperties.FwsAccountNumber,
                    MeterNumber = _accountProperties.MeterNumber,
                    Region = ExpressRegionCode.US,
                    RegionSpecified = true
                },
                TransactionDetail = new TransactionDetail
                {
                    CustomerTransactionId = Ex.IdentifierGenerator.ES(7)
                },
                Version = new VersionId
                {
                    ServiceId = "locs",
                    Major = 12,
                    Intermediate = 0,
                    Minor = 0
                },
                MultipleMatchesAction = MultipleMatchesActionType.RETURN_FIRST,
                MultipleMatchesActionSpecified = true,
                LocationsSearchCriterion = LocationsSearchCriteriaType.ADDRESS,
                LocationsSearchCriterionSpecified = true,
                Constraints = new SearchLocationConstraints
                {
                    RadiusDistance = new Distance
                    {
                        Value = HalSearchRadiusDistanceInMiles,
                        ValueSpecified = true,
                        Units = DistanceUnits.MI,
                        UnitsSpecified = true
                    },
                    RequiredLocationCapabilities = new[]
                    {
                        new LocationCapabilityDetail
                        {
                            // Restricts results to locations that support holding a package for
                            // pickup. RETURN_FIRST above means that an address with several
                            // matches yields only the first one.
                            TransferOfPossessionType = LocationTransferOfPossessionType.HOLD_AT_LOCATION,
                            TransferOfPossessionTypeSpecified = true
                        }
                    }
                },
                EffectiveDate = DateTime.Today,
                EffectiveDateSpecified = true,
                Address = _holdAtAddress,
            };

            // Nothing is cached, so two calls give two separate requests with different
            // transaction ids.
            return request;
        }

        /// <summary>
        /// Copies a ship address to a location address
        /// </summary>
        private Address ConvertFdxAddressToFdxAddress(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address shipRequestAddress)
        {
            // Copies all six address fields one-for-one. The ship and location proxy types share
            // this shape but are distinct classes, so no direct assignment is possible. A null
            // argument throws NullReferenceException at construction.
            var result = new Address
            {
                StreetLines = shipRequestAddress.StreetLines,
                City = shipRequestAddress.City,
                StateOrProvinceCode = shipRequestAddress.StateOrProvinceCode,
                PostalCode = shipRequestAddress.PostalCode,
                CountryCode = shipRequestAddress.CountryCode,
                CountryName = shipRequestAddress.CountryName
            };

            return result;
        }

        /// <summary>
        /// Copies an open ship address to a location address
        /// </summary>
        private Address ConvertFdxAddressToFdxAddress(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Address shipRequestAddress)
        {

            // Same field mapping as the ship overload, written again because the open-ship Address
            // is a separate proxy type with identical member names.
            var result = new Address
            {
                StreetLines = shipRequestAddress.StreetLines,
                City = shipRequestAddress.City,
                StateOrProvinceCode = shipRequestAddress.StateOrProvinceCode,
                PostalCode = shipRequestAddress.PostalCode,
                CountryCode = shipRequestAddress.CountryCode,
                CountryName = shipRequestAddress.CountryName
            };

            return result;
        }

        private Address ConvertDsAddressToFdxAddress(WeltaZo.Integration.DataObjects.Shipping.Address referenceAddress)
        {
            // Resolves the country from its display name. When the lookup returns null, the code
            // below falls back to CountryCode "US" and CountryName "United States". For example, a
            // misspelled country name is therefore sent as a United States address.
            var country = RatingLookups.CountryLookup.ResolveCountry(referenceAddress.CountryName);
            // StreetLines always has exactly three entries. Missing second and third lines become
            // empty strings, while AddressLine1 is passed through unchanged.
            var result = new Address
            {
                StreetLines = new[]
                {
                    referenceAddress.AddressLine1,
                    referenceAddress.AddressLine2 ?? string.Empty,
                    referenceAddress.AddressLine3 ?? string.Empty
                },
                City = referenceAddress.City,
                StateOrProvinceCode = referenceAddress.State,
                PostalCode = referenceAddress.PostalCode,
                CountryCode = country == null ? "US" : country.IsoAlpha2,
                CountryName = country == null ? "United States" : country.CountryName,
            };

            return result;
        }

        /// <summary>
        /// Evaluated on every access, so a change to the app setting affects the next CreateRequest
        /// call without rebuilding the builder.
        /// </summary>
        private decimal HalSearchRadiusDistanceInMiles
        {
            get
            {
                // 0.03125 miles is 1/32 of a mile, which is 0.03125 × 5280 = 165 feet. This
                // default only matches locations very close to the given address.
                const decimal defaultHalSearchRadiusInMiles = 0.03125M;

                var customHalSearchRadius = ConfigurationManager.AppSettings["FwsHalDistanceToSearch"];

                // Parsing uses the current culture. For example, "0.5" returns 0.5, while a
                // missing, empty or non-numeric setting such as "abc" falls through to the
                // default.
                if (!string.IsNullOrEmpty(customHalSearchRadius) && decimal.TryParse(customHalSearchRadius, out var value))
                {
                    return value;
                }

                return defaultHalSearchRadiusInMiles;
            }
        }
    }
}
