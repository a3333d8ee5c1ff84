using System;
using System.Collections.Generic;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Compliance;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Resources.Translation;
using WeltaZo_LibApi.Rating;
using WeltaZo_LibModule.Dhl.Resources;
#endif
using at;
using WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request;
using RateRequest = WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request.RateRequest;

namespace WeltaZo_LibModule.Dhl.Rating
{
    /// <summary>
    /// Prices one package through the carrier's e-commerce rate call, or returns a zero quote when
    /// the site service is set up for that.
    /// </summary>
    class DhlPackageRater : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
    {
        private readonly decimal _actualWeight;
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
        private readonly DhlCarrierIntegration.DhlServiceRules _DhlRatingHelper;

        public DhlPackageRater(string siteName, string carrierAbbreviation, string siteServiceCode,
            string siteAccountName, string siteAccountNumber,
            string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry,
            CountryIsoType countryIsoType,
            decimal actualWeight, int length, int width, int height, DateTime shipDate, decimal declaredValue,
            bool isResidential,
            bool isSaturdayDelivery)
        {
            _actualWeight = actualWeight;
            _length = length;
            _width = width;
            _height = height;
            _carrierAbbreviation = carrierAbbreviation;
            _siteName = siteName;
            _siteServiceCode = siteServiceCode;
            _siteAccountName = siteAccountName;
            _siteAccountNumber = siteAccountNumber;
            _shipDate = shipDate;
            _shipToStreetAddress = shipToStreetAddress;
            _shipToCity = shipToCity;
            _shipToState = shipToState;
            _shipToZip = shipToZip;
            _shipToCountry = shipToCountry;
            _declaredValue = declaredValue;
            _isResidential = isResidential;
            _isSaturdayDelivery = isSaturdayDelivery;
            _DhlRatingHelper = new DhlCarrierIntegration.DhlServiceRules(siteName, siteServiceCode);
        }

        /// <summary>
        /// Under 1 lb the ship weight keeps four decimals; from 1 lb up it rounds up to whole
        /// pounds, e.g. 0.37 stays 0.37 and 2.1 becomes 3.
        /// </summary>
        public PackageWeight GetShipWeight()
        {
            var packageWeight = new PackageWeight
            {
                ActualWeight = _actualWeight,
                DimLength = _length,
                DimWidth = _width,
                DimHeight = _height,
                ShipWeight = _actualWeight < 1
                    ? Math.Round(_actualWeight, 4, MidpointRounding.AwayFromZero)
                    : Math.Ceiling(_actualWeight)
            };

            return packageWeight;
        }

        /// <summary>
        /// Throws a rating exception when the site service is missing, the account has no carrier
        /// properties, there are no products, or the carrier API fails.
        /// </summary>
        public PackageRate GetRate()
        {
            var siteManager = at.dD.dK.eA(_siteName);

            var siteService = siteManager.FindWSService(_siteServiceCode);

            if (siteService == null)
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound,
                    "Site Service");
            }

            var account = siteManager.GetAccountByIdentifier(_carrierAbbreviation, _siteAccountName, _siteAccountNumber);

            var accountProperties = account.AccountProperties.Item as DhlAccountProperties;

            if (accountProperties == null)
            {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required,
                    "Account.AccountProperties.DhlAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Either helper flag skips the carrier call entirely and returns a zero rate.
            if (_DhlRatingHelper.IsReturnService || _DhlRatingHelper.IsBexOrBgnService)
            {
                return GetPackageRateFromService(siteService, account);
            }

            var shipperNumber = accountProperties.EcsPickupNumber;
            var distributionCenter = accountProperties.EcsDistributionCenter;
            // A fresh package id is generated for every quote, and it also serves as the package
            // description.
            var packageId = dmL.DhlEcsCarrierConnectAdapter.RandomAlphaNumericGenerator();

            var request = CreateRateRequest(null, shipperNumber, _DhlRatingHelper.ServiceCode, distributionCenter,
                packageId);

            var dhlMgr = new dnI.DhlEcsClient(accountProperties.TransactionMode);

            try
            {
                var response = dhlMgr.GetRate(request);

                // A null response or product list raises a no-rates exception, which escapes the
                // catch below unless it derives from the API exception.
                if (response == null || response.Products == null)
                {
                    throw new DhlCarrierIntegration.ShipmentRuleException("no rates available");
                }

                if (response.Products.Count == 0)
                {
                    throw App.Shipping.Support.ShipmentHelpers.CreateException(
                       MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination,
                        siteService.SiteServiceCode);
                }

                // Only the first product is used; its amount fills both the negotiated and the
                // published rate.
                var packageRate = new PackageRate
                {
                    AccountIdentifier = new AccountIdentifier
                    {
                        CarrierAbbreviation = siteService.CarrierAbbreviation,
                        SiteAccountName = account.AccountName,
                        SiteAccountNumber = account.AccountNumber,
                        SiteName = _siteName
                    },
                    IsFreightRate = false,
                    PackageWeight = GetShipWeight(),
                    NegRate = Convert.ToDecimal(response.Products[0].Rate.Amount),
                    PubRate = Convert.ToDecimal(response.Products[0].Rate.Amount),
                    Zone = new Zone
                    {
                        ZoneNumber = TranslatePriceZoneToZone(response.Products[0].Rate.PriceZone)
                    },
                    ServiceLevel = CalculateServiceLevel(response.EstimatedDeliveryDate),
                    SiteName = _siteName,
                    ShipDate = _shipDate,
                    SiteServiceCode = _siteServiceCode,
                    SiteServiceDescription = siteService.SiteServiceDescription,
                    CarrierAbbreviation = siteService.CarrierAbbreviation,
                    CarrierServiceCode = siteService.CarrierServiceCode,
                    CarrierServiceDescription = response.Products[0].ProductName,
                };

                return packageRate;
            }
            catch (DhlCarrierIntegration.ShipperFailureException)
            {
                // Any carrier API error is reported as the service not being available to the
                // destination.
                throw App.Shipping.Support.ShipmentHelpers.CreateException(
                   MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, _siteServiceCode);
            }
        }

        /// <summary>
        /// Zero rate, zone and service level; the description comes from the site service, not the
        /// carrier.
        /// </summary>
        private PackageRate GetPackageRateFromService(SiteService siteService, Account account)
        {
            return new PackageRate
            {
                AccountIdentifier = new AccountIdentifier
                {
                    CarrierAbbreviation = siteService.CarrierAbbreviation,
                    SiteAccountName = account.AccountName,
                    SiteAccountNumber = account.AccountNumber,
                    SiteName = _siteName
                },
                IsFreightRate = false,
                PackageWeight = GetShipWeight(),
                NegRate = 0,
                PubRate = 0,
                Zone = new Zone
                {
                    ZoneNumber = 0
                },
                ServiceLevel = 0,
                SiteName = _siteName,
                ShipDate = _shipDate,
                SiteServiceCode = _siteServiceCode,
                SiteServiceDescription = siteService.SiteServiceDescription,
                CarrierAbbreviation = siteService.CarrierAbbreviation,
                CarrierServiceCode = siteService.CarrierServiceCode,
                CarrierServiceDescription = siteService.CarrierServiceDescription
            };
        }

        private int CalculateServiceLevel(WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response.EstimatedDeliveryDate edd)
        {
            // No estimated delivery date gives service level 0.
            return edd == null ? 0 : edd.ExpectedTransit;
        }

        private int TranslatePriceZoneToZone(string priceZone)
        {
            return App.Shipping.Support.ShipmentHelpers.fr(App.Shipping.Support.ShipmentHelpers.fe(priceZone));
        }

        private ConsigneeAddress BuildConsigneeAddress()
        {
            // The country is looked up by name, and its two-letter ISO code is what the carrier
            // receives.
            var countryInfo = RatingLookups.CountryLookup.ResolveCountry(_shipToCountry);

            return new ConsigneeAddress
            {
                Address1 = _shipToStreetAddress,
                Address2 = "",
                City = _shipToCity,
                CompanyName = _siteName,
                Country = countryInfo.IsoAlpha2,
                Email = "",
                Name = _DhlRatingHelper.RecipientName,
                PostalCode = _shipToZip,
                State = _shipToState
            };
        }

        private List<CustomsDetail> BuildCustomsDetails()
        {
            // Customs lines are sent only when the helper enables them and the site has commodity
            // data; otherwise the list is empty, never null.
            if (_DhlRatingHelper.IsInternational)
            {
                var commodityInfo = DhlIntegration.DhlDataAccess.GetCommodityInformation(_siteName);

                if (commodityInfo.Keys.Count > 0)
                {
                    // A missing country of manufacture defaults to "US", and a lookup that finds
                    // nothing also falls back to "US".
                    var countryInfo = RatingLookups.CountryLookup.ResolveCountry(commodityInfo.GetValueOrDefault("CountryOfManufacture", "US"));

                    return new List<CustomsDetail>
                    {
                        new CustomsDetail
                        {
                            CountryOfOrigin = countryInfo == null ? "US" : countryInfo.IsoAlpha2,
                            Currency = "USD",
                            HsCode = commodityInfo.GetValueOrDefault("HarmonizedCode", string.Empty),
                            ItemDescription = commodityInfo.GetValueOrDefault("CommodityDescription", string.Empty),
                            ItemValue = Convert.ToDouble(commodityInfo.GetValueOrDefault("CommodityValue", "0")),
                            PackagedQuantity = Convert.ToInt32(commodityInfo.GetValueOrDefault("CommodityQuantity",
                                                               "1")),
                            SkuNumber = commodityInfo.GetValueOrDefault("PartNumber", string.Empty)
                        }
                    };
                }
            }
            return new List<CustomsDetail>();
        }

        private ReturnAddress BuildReturnAddress()
        {
            var siteManager = at.dD.dK.eA(_siteName);

            return new ReturnAddress
            {
                Address1 = siteManager.SiteAddress.AddressLine1,
                Address2 = siteManager.SiteAddress.AddressLine2,
                City = siteManager.SiteAddress.City,
                CompanyName = siteManager.SiteAddress.CompanyName,
                Country = "US",
                Email = "",
                Name = siteManager.SiteAddress.ContactName,
                PostalCode = siteManager.SiteAddress.PostalCode,
                State = siteManager.SiteAddress.State,
                Phone = App.Shipping.Support.ShipmentHelpers.fe(siteManager.SiteAddress.PhoneNumber),
            };
        }

        private RateRequest CreateRateRequest(DateTime? shipDate, string shipperNumber, string serviceTypeCode,
            string distributionCenter, string packageId)
        {
            var request = new RateRequest()
            {
                ConsigneeAddress = BuildConsigneeAddress(),
                CustomsDetails = BuildCustomsDetails(),
                DistributionCenter = distributionCenter,
                EstimatedDeliveryDate = new EstimatedDeliveryDate()
                {
                    Calculate = false,
                    DeliveryBy = (shipDate.HasValue ? shipDate.GetValueOrDefault() : DateTime.Today).AddDays(28)
                        .ToString("yyyy-MM-dd"),
                    ExpectedShipDate = (shipDate.HasValue ? shipDate.GetValueOrDefault() : DateTime.Today)
                        .ToString("yyyy-MM-dd"),
                    ExpectedTransit = 99
                },
                OrderedProductId = serviceTypeCode,
                PackageDetail = new PackageDetail()
                {
                    PackageId = packageId,
                    PackageDescription = packageId,
                    Service = "DELCON",
                    ShippingCost = new ShippingCost()
                    {
                        Currency = "USD"
                    },
                    Weight = GenerateDhlEcsWeight(),
                    Dimension = new Dimension()
                    {
                        Height = _height,
                        Width = _width,
                        Length = _length,
                        UnitOfMeasure = "IN"
                    }
                },
                Pickup = shipperNumber,
                Rate = new Rate()
                {
                    Calculate = true,
                    Currency = "USD",
                    RateDate = (shipDate.HasValue ? shipDate.GetValueOrDefault() : DateTime.Today).ToString("yyyy-MM-dd"),
                    MaxPrice = 9999999d
                },
                ReturnAddress = BuildReturnAddress()
            };

            return request;
        }

        /// <summary>
        /// Under 1 lb the weight goes in ounces, otherwise in pounds, both rounded to two decimals,
        /// e.g. 0.37 lb becomes 5.92 OZ and 2.345 lb becomes 2.35 LB.
        /// </summary>
        protected Weight GenerateDhlEcsWeight()
        {
            if (_actualWeight < 1)
            {
                var inweight = (double)_actualWeight * 16.0;
                return new Weight
                {
                    UnitOfMeasure = "OZ", Value = Math.Round(inweight, 2, MidpointRounding.AwayFromZero)
                };
            }

            var lbweight = Convert.ToDouble(_actualWeight);
            return new Weight
            {
                UnitOfMeasure = "LB", Value = Math.Round(lbweight, 2, MidpointRounding.AwayFromZero)
            };
        }
    }
}
