#region

using System;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.EnhancedTypes;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using FdxRater.Helpers;
using Define = FdxRater.Resources.Defines;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

#endregion

namespace WeltaZo.Carriers.Fdx
{
    /// <summary>
    /// Fdx Rate Calculator
    /// </summary>
    class RateIntegration : IRateCalculator, IFdxRateHelper
    {
        readonly DateTime _shipDate;
        readonly AccountIdentifier _accountIdentifier;
        readonly FdxAccountProperties _fdxAccountProperties;
        readonly SiteService _serviceInfo;
        readonly AddressInfo _shipToAddress;
        readonly AddressInfo _shipFromAddress;
        readonly PackageInfo _packageInfo;
        PackageRate rate;
        protected readonly ModuleHelpers UnitHelper;
        readonly string _siteName;
        /// <summary>
        /// Creates a new RateCalulator.
        /// </summary>
        /// <param name="siteName">Name of the sender's WeltaZo site.</param>
        /// <param name="siteServiceCode">The service code for the rate request.</param>
        /// <param name="carrierAbbreviation">Abbreviation for the carrier.  For instance, Fdx</param>
        /// <param name="siteAccountName">Name of the carrier account</param>
        /// <param name="siteAccountNumber">Number of the carrier account</param>
        /// <param name="shipToStreetAddress">Destination Street Address</param>
        /// <param name="shipToCity">Destination City</param>
        /// <param name="shipToState">Destination State</param>
        /// <param name="shipToZip">Destination Zip</param>
        /// <param name="shipToCountry">Destination Country.</param>
        /// <param name="countryIsoType"> Destination Country Type</param>
        /// <param name="originCountry">Origin Country.</param>
        /// <param name="actualWeight">Desired shipping weight.</param>
        /// <param name="length"> Desired length.</param>
        /// <param name="width">Desired width.</param>
        /// <param name="height">Desired height.</param>
        /// <param name="shipDate">Desired shipment date.</param>
        /// <param name="declaredValue">Declared value of the shipment.</param>
        /// <param name="isResidential">Is this a residential origin? - Allows request to consider address classification base rates.</param>
        /// <param name="isSaturdayDelivery">Is Saturday Delivery requested</param>
        public RateIntegration
            (
            string siteName,
            string siteServiceCode,
            string carrierAbbreviation,
            string siteAccountName,
            string siteAccountNumber,
            string shipToStreetAddress,
            string shipToCity,
            string shipToState,
            string shipToZip,
            string shipToCountry,
            string originCountry,
            CountryIsoType countryIsoType,
            decimal actualWeight,
            int length,
            int width,
            int height,
            DateTime shipDate,
            decimal declaredValue,
            bool isResidential,
            bool isSaturdayDelivery
            )
        {
            // Resolves the site service, origin address and account once, so that GetPackageRate
            // only builds and sends the request.
            _shipDate = shipDate;
            _siteName = siteName;
            SettingsManager sm = ModuleSettings.Current.GetSiteSettings(siteName);
            Integration.DataObjects.Management.SiteService service = sm.GetSiteService(siteServiceCode);
            if (service == null)
            {
                // An unknown service code fails at construction, before any rate request is made.
                throw ExceptionFactory.Create(MessageKeys.Exceptions.NotFound, "Site Service");
            }

            _serviceInfo = ModuleUtility.ToSiteService(service);
            _shipToAddress = (new AddressInfo
            {
                StreetAddress = shipToStreetAddress,
                City = shipToCity,
                State = shipToState,
                Zip = shipToZip,
                Country = shipToCountry,
                CountryIsoType = countryIsoType,
                IsResidential = isResidential,
                IsSaturdayDelivery = isSaturdayDelivery
            });
            _shipFromAddress = ModuleUtility.ToAddressInfo(sm.SiteAddress);
            _packageInfo = (new PackageInfo
            {
                ActualWeight = actualWeight,
                DimHeight = height,
                DimLength = length,
                DimWidth = width,
                DeclaredValue = declaredValue
            });
            var account = sm.FindAccount(carrierAbbreviation, siteAccountName, siteAccountNumber);
            _accountIdentifier = (new AccountIdentifier
            {
                SiteName = siteName,
                CarrierAbbreviation = account.CarrierAbbreviation,
                SiteAccountName = account.AccountName,
                SiteAccountNumber = account.AccountNumber
            });

            // This is null when the account's stored properties are not FedEx properties. Unlike
            // shipping, there is no fallback to defaults here.
            _fdxAccountProperties = account.AccountProperties.Item as FdxAccountProperties;

            UnitHelper = new ModuleHelpers(siteName, siteServiceCode, _accountIdentifier.SiteAccountNumber);
            // This result is discarded. IsUnboxed is still its default here, because
            // PreloadUnboxedSetting can only run after construction.
            UnitHelper.CalculatePackageWeight(shipDate, _packageInfo.ActualWeight, _packageInfo.DimLength, _packageInfo.DimWidth, _packageInfo.DimHeight, 0, _packageInfo.IsUnboxed);
            rate = null;
        }
        /// <summary>
        /// Sets the Shipment as a Box or a Crate
        /// </summary>
        /// <param name="isUnboxed">If true, will use as a Crate</param>
        public void PreloadUnboxedSetting(bool isUnboxed)
        {
            // Must be called before GetPackageRate or GetUnitCalculationUsed for the crate setting
            // to take effect.
            if (_packageInfo != null)
            {
                _packageInfo.IsUnboxed = isUnboxed;
            }
        }

        /// <summary>
        /// This method will get you the cost of the package and all pertinent information. If there is an error in trying to get the cost, it will return null.
        /// </summary>
        /// <returns></returns>
        public PackageRate GetPackageRate()
        {
            var servicelevel = ModuleUtility.ParseServiceLevel(_serviceInfo.ServiceLevel);
            using (var helper = new FdxRates(_fdxAccountProperties))
            {
                // The rate is pre-filled with account and service identity; RateRequest completes
                // it by ref and may set it to null, which is then turned into
                // PackageRateNotFoundRatingException.
                rate = new PackageRate
                {
                    AccountIdentifier = _accountIdentifier,
                    CarrierAbbreviation = _serviceInfo.CarrierAbbreviation,
                    CarrierServiceCode = _serviceInfo.CarrierServiceCode,
                    CarrierServiceDescription = _serviceInfo.CarrierServiceDescription,
                    FreightClass = _packageInfo.FreightClass,
                    ShipDate = _shipDate,
                    SiteName = _siteName,
                    SiteServiceCode = _serviceInfo.SiteServiceCode,
                    SiteServiceDescription = _serviceInfo.SiteServiceDescription
                };
                helper.RateRequest(_siteName, _serviceInfo, _shipFromAddress, _shipToAddress, _packageInfo, ref rate, _shipDate);
              
                if (rate == null)
                {
                    throw new PackageRateNotFoundRatingException();
                }
                // A parsed service level of zero or less leaves the value that RateRequest set.
                if (servicelevel > 0)
                {
                    rate.ServiceLevel = servicelevel;
                }
                return rate;
            }
        }

        /// <summary>
        /// Retrieves the unit calculation utilized for the active request.
        /// </summary>
        /// <returns></returns>
        public PackageWeight GetUnitCalculationUsed()
        {
            // Before a rate is fetched, or when no weight came back, the weight is recalculated
            // from the package dimensions and the current unboxed setting.
            if (rate == null || rate.PackageWeight == null)
            {
                return UnitHelper.CalculatePackageWeight(_shipDate, _packageInfo.ActualWeight, _packageInfo.DimLength, _packageInfo.DimWidth, _packageInfo.DimHeight, 0, _packageInfo.IsUnboxed);
            }
            return rate.PackageWeight;
        }
    }
}
