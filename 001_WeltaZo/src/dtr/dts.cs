using System;
using WeltaZo.Carriers.Cal.OntracService.Api.Rate;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using PackageWeight = WeltaZo.Integration.DataObjects.Rating.PackageWeight;
using SiteService = WeltaZo.Integration.DataObjects.Management.SiteService;
using AccountIdentifier = WeltaZo.Integration.DataObjects.Rating.AccountIdentifier;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Constants;
#endif
using WeltaZo.Integration.Resources;

namespace dtr
{
    /// <summary>
    /// Rates one package through the carrier's rating service and maps the reply to a PackageRate.
    /// </summary>
    internal class dts : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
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
        public dts(string siteName
    , string carrierAbbreviation
    , string siteServiceCode
    , string siteAccountName
    , string siteAccountNumber
    , string shipToStreetAddress
    , string shipToCity
    , string shipToState
    , string shipToZip
    , string shipToCountry
    , decimal actualWeight
    , int length
    , int width
    , int height
    , DateTime shipDate
    , decimal declaredValue
    , bool isResidential
    , bool isSaturdayDelivery
    )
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
        }

        public PackageWeight GetShipWeight()
        {
            // ShipWeight rounds up unless the value is within 0.11 above a whole number: 5.05
            // gives 5 (ceiling minus weight is 0.95), 5.2 gives 6, and whole numbers stay as they
            // are.
            PackageWeight weight = new PackageWeight()
        {
            ActualWeight = _actualWeight,
            DimLength = _length,
            DimWidth = _width,
            DimHeight = _height,
            ShipWeight = Math.Ceiling(_actualWeight) - _actualWeight > 0.89m ? Math.Floor(_actualWeight) : Math.Ceiling(_actualWeight)
        };

            return weight;
        }

        /// <summary>
        /// Calculates this instance.
        /// </summary>
        public PackageRate GetRate()
        {
            // The service is checked before the account, so an unknown service code is reported
            // before any account error.
            WeltaZo.Integration.Managers.Site svc = at.dD.dK.eA(_siteName);

            SiteService service = svc.FindWSService(_siteServiceCode);
            if (service == null)
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Site Service");
            }
            Account account = svc.GetAccountByIdentifier(_carrierAbbreviation, _siteAccountName, _siteAccountNumber);
            // A null account from mm is not checked here.
            CalAccountProperties props = account.AccountProperties.Item as CalAccountProperties;

            if (props == null) throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.CalAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));

            var rateInfo = new dtP.dtO
            {
                dtV = _shipToZip,
                aHN = _height,
                ZG = _length,
                cig = svc.SiteAddress.PostalCode,
                dtY = _isResidential,
                cdf = _isSaturdayDelivery,
                kw = "C",
                Hj = _shipDate,
                bBg = Ex.IdentifierGenerator.ER(7),
                aQN = Convert.ToDouble(_actualWeight),
                aHK = _width
            };

            // The request is sent with the account's CAL properties.
            var service2 = new dtF.dtG(props);
            OnTracRateResponse ratingResponse = service2.aEs(rateInfo);

            // Any missing level of the reply is treated as no rate at all.
            if (ratingResponse == null || ratingResponse.Shipments == null || ratingResponse.Shipments.Shipment == null || ratingResponse.Shipments.Shipment.Rates == null || ratingResponse.Shipments.Shipment.Rates.Rate == null)
            {
                throw new drE.dth("No rates available");
            }

            Rate rate = ratingResponse.Shipments.Shipment.Rates.Rate;
            // An error text from the carrier is raised as a rule exception, error 903, with
            // "(Cal)" added.
            if (!string.IsNullOrEmpty(rate.Error))
            {
                throw new drE.dti(rate.Error);
            }

            // NegRate comes from TotalCharge and PubRate from GlobalRate; ShipWeight is the
            // carrier's billed weight, not the value OD computes.
            return new PackageRate
            {
                AccountIdentifier =
                    new AccountIdentifier
                    {
                        CarrierAbbreviation = service.CarrierAbbreviation,
                        SiteAccountName = account.AccountName,
                        SiteAccountNumber = account.AccountNumber,
                        SiteName = _siteName
                    },
                IsFreightRate = false,
                PackageWeight = new PackageWeight() { ActualWeight = _actualWeight, DimLength = _length, DimWidth = _width, DimHeight = _height, ShipWeight = Convert.ToDecimal(rate.BilledWeight) },
                NegRate = Convert.ToDecimal(rate.TotalCharge),
                PubRate = Convert.ToDecimal(rate.GlobalRate),
                Zone = new Zone() { ZoneNumber = rate.RateZone },
                ServiceLevel = GetTransitDays(_shipDate, rate.ExpectedDeliveryDate),
                SiteName = _siteName,
                ShipDate = _shipDate,
                SiteServiceCode = _siteServiceCode,
                SiteServiceDescription = service.SiteServiceDescription,
                CarrierAbbreviation = service.CarrierAbbreviation,
                CarrierServiceCode = service.CarrierServiceCode,
                CarrierServiceDescription = service.CarrierServiceDescription
            };
        }
        /// <summary>
        /// Number of calendar days between ship date and expected delivery; time of day is ignored,
        /// so 20240105 after a ship date of Jan 3 gives 2.
        /// </summary>
        protected int GetTransitDays(DateTime shipDate, string expectedDeliveryDate)
        {
            if (string.IsNullOrEmpty(expectedDeliveryDate)) return 0;

            try
            {
                // Expects exactly yyyyMMdd; any other format, like an empty value, gives 0 instead
                // of failing the rate.
                DateTime d = DateTime.ParseExact(expectedDeliveryDate, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                var span = d.Date - shipDate.Date;
                return span.Days;
            }
            catch { }

            return 0;
        }
    }
}
