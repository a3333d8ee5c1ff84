/*
 * Prices one package for a single carrier service. The constructor resolves the service, converts
 * the ship-to country to ISO alpha-2 and loads the account from the proxy cache. GetRate and
 * GetStpRate then map the service to the carrier's service and package types, build origin and
 * destination addresses, open a StpSoapAgent for one GetRates call and turn the first returned
 * rate into a PackageRate. GetShipWeight does no dimensional-weight calculation and always reports
 * the actual weight as the ship weight.
 */
using Fz;
using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using LN;
using NE;
using WeltaZo.Carriers.Stp.Proxy;

namespace aLe
{
    /// <summary>
    /// Rate quote for one package. The ship-to address is changed to ISO alpha-2 form in the
    /// constructor, and the account comes from WeltaZo.Carriers.Stp.ProxyCache.GetAccountProperties(); a missing account is a RatingException.
    /// </summary>
    internal class StpQuote : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
    {

        #region Private constant data / fields
        /// <summary>
        /// The resolved service is the source for the carrier service mapping and for the code,
        /// name and service level in the result.
        /// </summary>
        protected Fz.CarrierServiceInfo ki;
        protected DateTime MQ;
        /// <summary>
        /// The origin address; only its city, state and ZIP are sent.
        /// </summary>
        protected AddressInfo NG;
        /// <summary>
        /// The destination after ValidateShipToAddress, so its Country is always an ISO alpha-2
        /// code.
        /// </summary>
        protected AddressInfo NH;
        /// <summary>
        /// Weight and dimensions are read from here by both GetStpRate and GetShipWeight.
        /// </summary>
        protected PackageInfo rs;
        #endregion
        /// <summary>
        /// The account used to open each StpSoapAgent. The constructor guarantees it is non-null.
        /// </summary>
        protected readonly StpAccountProperties aMD;

        #region Constructor(s)
        /// <summary>
        /// Constructs instance of Quote for rate calculation of Stamps.com
        /// </summary>
        /// <param name="siteName">Name of the site to use for carrier account information</param>
        /// <param name="carrierAbbreviation">Abbreviation of the carrier to use</param>
        /// <param name="serviceCode">Service Code to use</param>
        /// <param name="shipFrom">Address from which the package will be shipped</param>
        /// <param name="shipTo">Address to where the package will be shipped</param>
        /// <param name="package">The packaging information</param>
        /// <param name="shipDate">The date the package is to be shipped</param>
        /// <param name="shipWeightCalculator">Ship weight calculator</param>
        public StpQuote(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator)
        {
            #region Parameter validation
            ki = Fz.CarrierServiceInfo.GetCarrierService(siteName, serviceCode);
            NG = shipFrom;
            // Converting the country here means ToStpAddress can test for the United States and
            // send Country without further lookups.
            NH = ValidateShipToAddress(shipTo);
            MQ = shipDate;
            rs = package;

            aMD = WeltaZo.Carriers.Stp.ProxyCache.GetAccountProperties();
            // Without an account no rate request can be authenticated, so construction fails early
            // as a RatingException with the required-parameter message.
            if (aMD == null)
            {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Stamps.com account setup"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            #endregion
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Gets the rate for the package
        /// </summary>
        /// <returns>Package rate</returns>
        public PackageRate GetRate()
        {
            // A package with no declared value is rated with a declared value of 0.
            return this.GetStpRate(rs.DeclaredValue ?? 0m).PackageRate;
        }

        public PackageWeight GetShipWeight()
        {
            // With no package, every weight and dimension is returned as zero.
            if (rs == null)
            {
                return new PackageWeight()
                {
                    ActualWeight = 0m,
                    ShipWeight = 0m,
                    DimHeight = 0,
                    DimLength = 0,
                    DimWeight = 0,
                    DimWeightFactor = 0,
                    DimWidth = 0
                };
            }

            // ShipWeight and DimWeight both equal ActualWeight and DimWeightFactor is 0. For
            // example, a 2.5 lb package of 10x8x6 reports 2.5 for every weight field.
            return new PackageWeight()
            {
                ActualWeight = rs.ActualWeight,
                ShipWeight = rs.ActualWeight,
                DimHeight = rs.DimHeight,
                DimLength = rs.DimLength,
                DimWeight = rs.ActualWeight,
                DimWeightFactor = 0,
                DimWidth = rs.DimWidth
            };
        }
        #endregion

        #region Protected/Private methods

        /// <summary>
        /// Returns both the generic PackageRate and the raw carrier rate, so callers can reuse the
        /// carrier rate later.
        /// </summary>
        public ServiceMappings.RateComparison GetStpRate(decimal declaredValue)
        {
            // A new agent, and so a new opened client, is created for each rate call and disposed
            // when the call ends.
            using (var dataService = new StpSoapAgent(aMD))
            {
                var serv = ServiceMappings.StampsServiceMapper.Map(ki);

                // The origin is always sent as a US address with blank street lines, using only
                // the 5-digit ZIP. For example, "12345-6789" is sent as "12345".
                var rateViewModelFrom = new Address()
                {
                    Address1 = "",
                    Address2 = "",
                    Address3 = "",
                    City = NG.City,
                    State = NG.State,
                    ZIPCode = new at.PostalCodeParser(NG.Zip).Zip5,
                    Country = "US"
                };

                var rateViewModelShipTo = this.ToStpAddress(this.NH);

                // The weight is converted to double as pounds. The declared value is rounded with
                // the default banker's rounding, so 10.125 becomes 10.12 and 10.135 becomes 10.14.
                var rates = dataService.GetRates(rateViewModelFrom, rateViewModelShipTo, serv.StampsServiceType, serv.StampsPackageType, MQ, (double)rs.ActualWeight, rs.DimLength, rs.DimWidth, rs.DimHeight, Decimal.Round(declaredValue, 2), null, null, null);

                // An empty or missing rate list is reported as a CarrierModuleException, not as a
                // zero rate.
                if (rates == null || rates.Length == 0)
                {
                    throw new CarrierModuleException("Stamps.com did not return a rate");
                }

                // Only the first returned rate is used; any others are ignored.
                return this.CreateRateResult(ki, rs, rates[0]);
            }
        }

        /// <summary>
        /// Builds the destination from NH's fields. For a US destination the ZIP must parse and
        /// only the 5-digit part is sent as ZIPCode; for other countries the raw Zip goes in
        /// PostalCode.
        /// </summary>
        private Address ToStpAddress(AddressInfo addressInfo)
        {
            if (RatingLookups.CountryLookup.IsUnitedStates(this.NH.Country))
            {
                var zipToValidate = new at.PostalCodeParser(this.NH.Zip);

                // A malformed US ZIP stops rating with a StampsRuleException before any service
                // call.
                if (!zipToValidate.IsValid())
                {
                    throw new WeltaZo.Carriers.Stp.StampsRuleException("ShipTo Zip Code is not a valid format");
                }

                return new Address()
                {
                    Address1 = "",
                    Address2 = "",
                    Address3 = "",
                    City = this.NH.City,
                    State = this.NH.State,
                    ZIPCode = zipToValidate.Zip5,
                    Country = this.NH.Country
                };
            }
            else
            {
                return new Address()
                {
                    Address1 = "",
                    Address2 = "",
                    Address3 = "",
                    City = this.NH.City,
                    State = this.NH.State,
                    PostalCode = NH.Zip,
                    Country = NH.Country
                };
            }
        }

        private ServiceMappings.RateComparison CreateRateResult(Fz.CarrierServiceInfo service, PackageInfo packageInfo, RateV42 rate)
        {
            // Published and negotiated rates are both set to the single amount the carrier
            // returns. The route code is the name of the carrier service type.
            var packageRate = new PackageRate()
            {
                PubRate = rate.Amount,
                NegRate = rate.Amount,
                CarrierAbbreviation = service.CarrierAbbreviation,
                CarrierServiceCode = service.ServiceCode,
                CarrierServiceDescription = service.ServiceName,
                ShipDate = MQ,
                ServiceLevel = App.Shipping.Support.ShipmentHelpers.fr(rate.DeliverDays, service.ServiceLevel),
                Zone = new Zone { ZoneNumber = rate.Zone },
                RouteCode = rate.ServiceType.ToString(),
                PackageWeight = GetShipWeight()
            };

            return new ServiceMappings.RateComparison()
            {
                PackageRate = packageRate,
                StampsRate = rate
            };
        }
        private static string GetServiceCode(string serviceCode)
        {
            // Drops the first three characters; for example, "ABC123" gives "123". A string
            // shorter than three characters throws ArgumentOutOfRangeException.
            return serviceCode.Substring(3);
        }

        /// <summary>
        /// Resolves the country from its value and ISO type, then returns a new AddressInfo marked
        /// Alpha2. It copies city, state, ZIP and the residential and Saturday flags.
        /// </summary>
        private AddressInfo ValidateShipToAddress(AddressInfo input)
        {
            WeltaZo.Integration.DataObjects.Rating.Country country = RatingLookups.CountryLookup.ResolveCountry(input.Country, input.CountryIsoType);

            return new AddressInfo()
            {
                City = input.City,
                CountryIsoType = CountryIsoType.Alpha2,
                Country = country.IsoAlpha2,
                IsResidential = input.IsResidential,
                IsSaturdayDelivery = input.IsSaturdayDelivery,
                State = input.State,
                Zip = input.Zip
            };
        }
        #endregion

    }
}
