/*
 * Rates a package by first trying NE.Qd and falling back to a direct call to
 * PwtClient.CallRateApiV4 when that throws PackageRateNotFoundRatingException. The constructor
 * does all the lookups up front and stores them in readonly fields: carrier service, ship weight,
 * site settings and account, plus the request and package details the fallback needs. GetRate
 * forwards the same constructor arguments to NE.Qd, and on the fallback path maps the API result
 * through CreatePackageRate. GetShipWeight returns the weight computed once at construction, and
 * CreatePackageRate embeds that weight in the rate.
 */
namespace bfo
{
    using System;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Rating;
    using WeltaZo.Integration.DataObjects.Shipping;

    /// <summary>
    ///   Calculate the shipping weight for a package.</summary>
    internal class ManifestWeightCalculator : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
    {
        #region constructors

        public ManifestWeightCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            this.siteName = siteName;
            this.siteServiceCode = siteServiceCode;
            this.carrierAbbreviation = carrierAbbreviation;
            this.siteAccountName = siteAccountName;
            this.siteAccountNumber = siteAccountNumber;
            this.shipToStreetAddress = shipToStreetAddress;
            this.shipToCity = shipToCity;
            this.shipToState = shipToState;
            this.shipToZip = shipToZip;
            this.shipToCountry = shipToCountry;
            this.originCountry = originCountry;
            this.countryIsoType = countryIsoType;
            this.actualWeight = actualWeight;
            this.length = length;
            this.width = width;
            this.height = height;
            this.shipDate = shipDate;
            this.shipWeightCalculator = shipWeightCalculator;
            this.declaredValue = declaredValue;
            this.isResidential = isResidential;
            this.isSaturdayDelivery = isSaturdayDelivery;

            // The carrier service must be resolved before the request and package details below,
            // because both read its ServiceTypeCode.
            carrierService = Fz.CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode);
            // The weight is computed once here, passing 0 and false as the last two arguments, and
            // cached in packageWeight. GetShipWeight and CreatePackageRate reuse this value rather
            // than recomputing it.
            packageWeight = shipWeightCalculator.CalculateShipWeight(shipDate, actualWeight, length, width, height, 0, new bool?(false));

            // The site's settings supply both the account used by GetRate and the origin address
            // whose PostalCode goes into the fallback request.
            WeltaZo.Integration.Managers.Site siteSettings = at.dD.dK.eA(siteName);
            account = siteSettings.GetAccountByIdentifier(carrierAbbreviation, siteAccountName, siteAccountNumber);

            origin = siteSettings.SiteAddress;
            // The fallback request always uses no signature option and an empty string in its
            // sixth argument, whatever the shipment's options are.
            carrierServiceInput = new PwtRateRequest(carrierService.ServiceTypeCode, origin.PostalCode, shipToZip, PwtSignatureOption.None, siteName, String.Empty, shipDate);
            bundleInput = new PwtPackageDetails(carrierService.ServiceTypeCode, length, width, height, actualWeight, declaredValue);
        }

        #endregion constructors

        #region public methods

        /// <summary>
        ///   Get the PackageRate.
        /// </summary>
        /// <returns>
        ///   PackageRate</returns>
        public PackageRate GetRate()
        {
            // The 'as' cast yields null when Item is not PwtAccountProperties. It runs before the
            // try, so it is evaluated even when the primary rating path succeeds.
            PwtAccountProperties accountProperties = account.AccountProperties.Item as PwtAccountProperties;

            try
            {
                // Every constructor argument is forwarded unchanged. Only
                // PackageRateNotFoundRatingException switches to the fallback; any other exception
                // propagates to the caller.
                return new NE.Qd(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, shipWeightCalculator, declaredValue, isResidential, isSaturdayDelivery).GetRate();
            }
            catch (PackageRateNotFoundRatingException)
            {
                // Uses the request and package details built in the constructor, so the fallback
                // rates exactly the inputs captured at construction.
                EllaVel.Shipping.USPS.Pwt.PwtRateResult zoneAndWeightRate = EllaVel.Shipping.USPS.Pwt.PwtClient.CallRateApiV4(carrierServiceInput, bundleInput, accountProperties);

                if (!zoneAndWeightRate.IsSuccess)
                {
                    // A failed API call surfaces as PwtApiException carrying the API's
                    // ErrorDescription, rather than as a rate.
                    throw new EllaVel.Shipping.USPS.Pwt.PwtApiException(zoneAndWeightRate.ErrorDescription);
                }

                return CreatePackageRate(zoneAndWeightRate);
            }
        }

        /// <summary>
        ///   Get the PackageWeight.
        /// </summary>
        /// <returns>
        ///   PackageWeight</returns>
        public PackageWeight GetShipWeight()
        {
            return packageWeight;
        }

        #endregion public methods

        #region protected methods

        /// <summary>
        ///   Create PackageRate from ZoneAndWeightRateResult.
        /// </summary>
        /// <param name="result">
        ///   ZoneAndWeightRateResult</param>
        /// <returns>
        ///   PackageRate</returns>
        protected PackageRate CreatePackageRate(EllaVel.Shipping.USPS.Pwt.PwtRateResult result)
        {
            // PubRate and NegRate both come from the same TotalPostage, so the fallback path
            // reports no negotiated discount. ServiceLevel uses Commitment.Days when a commitment
            // is returned and otherwise the carrier service's default. RouteCode is always empty.
            return new PackageRate
            {
                PubRate = App.Shipping.Support.ShipmentHelpers.ft(result.TotalPostage),
                NegRate = App.Shipping.Support.ShipmentHelpers.ft(result.TotalPostage),
                CarrierAbbreviation = carrierService.CarrierAbbreviation,
                CarrierServiceCode = carrierService.ServiceCode,
                CarrierServiceDescription = carrierService.ServiceName,
                SiteServiceCode = siteServiceCode,
                SiteServiceDescription = carrierService.ServiceName,
                SiteName = siteName,
                ShipDate = shipDate,
                ServiceLevel = result.Commitment != null ? result.Commitment.Days : carrierService.ServiceLevel,
                Zone = new Zone { ZoneNumber = App.Shipping.Support.ShipmentHelpers.fr(result.Zone) },
                RouteCode = String.Empty,
                PackageWeight = GetShipWeight(),
                AccountIdentifier = new WeltaZo.Integration.DataObjects.Rating.AccountIdentifier
                {
                    SiteName = siteName,
                    CarrierAbbreviation = carrierService.CarrierAbbreviation,
                    SiteAccountNumber = siteAccountNumber,
                    SiteAccountName = siteAccountName
                }
            };
        }

        #endregion protected methods

        #region protected fields

        protected readonly string siteName;
        protected readonly string siteServiceCode;
        protected readonly string carrierAbbreviation;
        protected readonly string siteAccountName;
        protected readonly string siteAccountNumber;
        protected readonly string shipToStreetAddress;
        protected readonly string shipToCity;
        protected readonly string shipToState;
        protected readonly string shipToZip;
        protected readonly string shipToCountry;
        protected readonly string originCountry;
        protected readonly CountryIsoType countryIsoType;
        protected readonly decimal actualWeight;
        protected readonly int length;
        protected readonly int width;
        protected readonly int height;
        protected readonly DateTime shipDate;
        protected readonly WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator;
        /// <summary>
        /// Set once in the constructor from shipWeightCalculator and returned as-is by
        /// GetShipWeight.
        /// </summary>
        protected readonly PackageWeight packageWeight;
        protected readonly decimal declaredValue;
        protected readonly bool isResidential;
        protected readonly bool isSaturdayDelivery;

        /// <summary>
        /// Looked up from siteName and siteServiceCode; supplies the codes and names copied into
        /// every PackageRate built here.
        /// </summary>
        protected readonly Fz.CarrierServiceInfo carrierService;
        protected readonly WeltaZo.Integration.DataObjects.Shipping.Address origin;
        /// <summary>
        /// Built only for the fallback API call in GetRate.
        /// </summary>
        protected readonly PwtRateRequest carrierServiceInput;
        protected readonly PwtPackageDetails bundleInput;
        /// <summary>
        /// Found on the site by carrier abbreviation, account name and number; its
        /// AccountProperties authenticate the fallback call.
        /// </summary>
        protected readonly WeltaZo.Integration.DataObjects.Management.Account account;
        #endregion protected fields
    }
}
