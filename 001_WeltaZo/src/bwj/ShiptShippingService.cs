using System;
using WeltaZo.Carriers.Sds.Api;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Managers;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.Integration.DataObjects.Management;
using Fz;

using at;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using bxm;
#endif

namespace bwj
{
    internal class ShiptShippingService : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
    {
        private readonly decimal _weight;
        private readonly int _length;
        private readonly int _width;
        private readonly int _height;

        private readonly string _carrierAbbreviation;
        private readonly string _siteName;
        private readonly string _siteServiceCode;
        private readonly string _siteAccountName;
        private readonly string _siteAccountNumber;
        private readonly string _shipToStreetAddress;
        private readonly string _shipToCity;
        private readonly string _shipToState;
        private readonly string _shipToZip;
        private readonly string _shipToCountry;
        private readonly decimal _declaredValue;
        private readonly bool _isResidential;
        private readonly bool _isSaturdayDelivery;
        private readonly DateTime _shipDate;

        /// <summary>
        /// The parameters are checked in the constructor, so an invalid weight or size fails when
        /// the object is built, not when it is rated. Declared value and residential are passed to
        /// the check as 0 and false.
        /// </summary>
        public ShiptShippingService(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            this._weight = actualWeight;
            this._length = length;
            this._width = width;
            this._height = height;

            this._carrierAbbreviation = carrierAbbreviation;
            this._siteName = siteName;
            this._siteServiceCode = siteServiceCode;
            this._siteAccountName = siteAccountName;
            this._siteAccountNumber = siteAccountNumber;
            this._shipDate = shipDate;
            this._shipToStreetAddress = shipToStreetAddress;
            this._shipToCity = shipToCity;
            this._shipToState = shipToState;
            this._shipToZip = shipToZip;
            this._shipToCountry = shipToCountry;
            this._declaredValue = declaredValue;
            this._isResidential = isResidential;
            this._isSaturdayDelivery = isSaturdayDelivery;

            var rateService = new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber);
            rateService.CalculateShipWeight(shipDate, actualWeight, length, width, height, 0, false);
        }

        /// <summary>
        /// Ship weight rounds the actual weight up to a whole unit. For example, 2.1 becomes 3.
        /// </summary>
        public PackageWeight GetShipWeight()
        {
            return new PackageWeight
            {
                ActualWeight = this._weight,
                DimLength = this._length,
                DimWidth = this._width,
                DimHeight = this._height,
                ShipWeight = Math.Ceiling(this._weight)
            };
        }

        /// <summary>
        /// Each call sends a live estimate request with a new GUID as its reference. Repeated calls
        /// can therefore return different amounts.
        /// </summary>
        public PackageRate GetRate()
        {
            var accountManager = at.dD.dK.eA(this._siteName);
            var siteService = accountManager.FindWSService(this._siteServiceCode);
            if (siteService == null)
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Site Service");
            }

            var account = accountManager.GetAccountByIdentifier(this._carrierAbbreviation, this._siteAccountName, this._siteAccountNumber);
            // A null AccountProperties throws here, before the type check below.
            var sdsAccountProperties = account.AccountProperties.Item as SdsAccountProperties;
            if (sdsAccountProperties == null)
            {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.SdsAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            var apiClient = new SdsApiClient(sdsAccountProperties.TransactionMode);
            var estimateRequest = new RateEstimateRequest
            {
                DeliverBy = this._shipDate.ToString("yyyy-MM-dd"),
                DropoffAddress = new DropoffAddress
                {
                    Address = this._shipToStreetAddress,
                    City = this._shipToCity,
                    State = this._shipToState,
                    ZipCode = new PostalCodeParser(this._shipToZip).Zip5
                },
                ExternalReferenceId = Guid.NewGuid().ToString("N"),
                PickupStoreNumber = sdsAccountProperties.StoreNumber,
                Restrictions = null
            };
            var estimateResponse = apiClient.GetRateEstimate(estimateRequest);

            return new PackageRate
            {
                AccountIdentifier = new AccountIdentifier { CarrierAbbreviation = siteService.CarrierAbbreviation, SiteAccountName = account.AccountName, SiteAccountNumber = account.AccountNumber, SiteName = this._siteName },
                IsFreightRate = false,
                PackageWeight = new PackageWeight { ActualWeight = this._weight, DimLength = this._length, DimWidth = this._width, DimHeight = this._height, ShipWeight = Math.Ceiling(this._weight) },
                NegRate = App.Shipping.Support.ShipmentHelpers.ft(estimateResponse.EstimateAmount),
                PubRate = App.Shipping.Support.ShipmentHelpers.ft(estimateResponse.EstimateAmount),
                Zone = new Zone { ZoneNumber = 0 },
                ServiceLevel = App.Shipping.Support.ShipmentHelpers.fr(siteService.ServiceLevel),
                SiteName = this._siteName,
                ShipDate = this._shipDate,
                SiteServiceCode = this._siteServiceCode,
                SiteServiceDescription = siteService.SiteServiceDescription,
                CarrierAbbreviation = siteService.CarrierAbbreviation,
                CarrierServiceCode = siteService.CarrierServiceCode,
                CarrierServiceDescription = siteService.CarrierServiceDescription
            };
        }
    }
}
