using System;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources.Logging;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Resources.Security;
#endif
using WeltaZo.Carriers.Dhl.Proxy.ValidateResponse;
using Fz;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Collections.Management;
using WeltaZo.Integration.Ratings;
using Utilities = WeltaZo.Integration.Resources.Utilities;
#endif
using System.Security.Cryptography.X509Certificates;
using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Constants = WeltaZo.Integration.DataObjects.Constants;
#endif
using WeltaZo.Integration.Resources;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;

namespace dfx
{
    /// <summary>
    /// Rates a single DHL package.
    /// </summary>
    internal class DhlRate : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
    {
        #region Protected Variables

        protected PackageRate _packageRate;
        protected string _siteName;
        protected string _serviceCode;
        protected PackageInfo _packageInfo;
        protected Package[] _packages;
        protected AddressInfo _shipFrom;
        protected AddressInfo _shipTo;
        protected DateTime _shipDate;
        protected Fz.CarrierServiceInfo _service;
        protected readonly DhlAccountProperties _accountProperties;
        #endregion

        /// <summary>
        /// Builds a single package numbered 1 from the package dimensions, so every quote from this
        /// class covers exactly one piece. The shipWeightCalculator argument is not used here.
        /// </summary>
        public DhlRate(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator)
        {
            _siteName = siteName;
            // The DHL account is looked up by the ship-from ZIP code; a null result is only
            // reported later, when Og runs.
            _accountProperties = DhlIntegration.DhlAccountManager.GetAccountByZip(shipFrom.Zip);
            _shipTo = shipTo;
            _shipFrom = shipFrom;
            _shipDate = shipDate;
            _service = Fz.CarrierServiceInfo.GetCarrierService(siteName, serviceCode);
            _serviceCode = serviceCode;
            _packageInfo = package;
            var pkg = new Package
            {
                ActualWeight = package.ActualWeight,
                Length = package.DimLength,
                Width = package.DimWidth,
                Height = package.DimHeight
                , PackageIdentifier = new PackageIdentifier
                {
                    PackageNumber = 1,
                    SiteName = siteName
                }
            };
            _packages = new [] {pkg};
        }

        #region Methods
        /// <summary>
        /// Throws a RatingException when no DHL account is found for the origin ZIP, before any
        /// call to the carrier.
        /// </summary>
        public PackageRate GetRate()
        {
            if (_accountProperties == null)
            {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "DHL account setup"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            bool isDoc;
            bool reqDALSALORRate;
            // Service code "P" is sent as a document shipment and asks for the extra rate flag;
            // every other code goes as a non-document.
            if (_service.ServiceTypeCode == "P")
            {
                isDoc = true;
                reqDALSALORRate = true;
            }
            else
            {
                isDoc = false;
                reqDALSALORRate = false;
            }

            using (var service = new dfx.DhlShipmentService(_accountProperties))
            {
                var quote = service.ValidateShipment(isDoc, 0, reqDALSALORRate, _shipFrom, _shipTo, _shipDate, _packages);
                // Rejects the quote when dkK says the product code is not available, so the lookup
                // below is only reached for an offered product.
                if (!dfx.DhlQuoteValidator.IsServiceAvailable(quote, _service.ServiceTypeCode))
                {
                    throw new WeltaZoException(string.Format("Carrier and/or service ({0}) is not available to destination", _serviceCode));
                }
                // Only the first booking detail is read. The product code match ignores case, and
                // FirstOrDefault can give null if nothing matches.
                var rateResult = quote.BkgDetails[0].QtdShp.FirstOrDefault(x => x.GlobalProductCode.Equals(_service.ServiceTypeCode, StringComparison.OrdinalIgnoreCase));
                Process(rateResult, _shipDate);
            }
            return _packageRate;
        }

        /// <summary>
        /// Only valid after Og has run; before that it throws PackageRateNotFoundRatingException.
        /// </summary>
        public PackageWeight GetShipWeight()
        {
            if (_packageRate == null)
            {
                throw new PackageRateNotFoundRatingException();
            }
            return _packageRate.PackageWeight;
        }

        /// <summary>
        /// The published and negotiated rates both take the same DHL shipping charge, and the zone
        /// is always 0. When DHL gives no transit days, ServiceLevel falls back to eW.HT on the
        /// service value, with 1 as the default. ShipWeight is the larger of the dimensional weight
        /// and the actual weight rounded up. For example, 4.2 lb actual becomes 5; a dim weight of
        /// 6 gives 6, and a dim weight of 5 gives 5.
        /// </summary>
        private void Process(QtdShpType rateResult, DateTime shipDate)
        {
            _packageRate = new PackageRate
            {
                PubRate = Convert.ToDecimal(rateResult.ShippingCharge),
                NegRate = Convert.ToDecimal(rateResult.ShippingCharge),
                CarrierAbbreviation = _service.CarrierAbbreviation,
                CarrierServiceCode = _service.ServiceCode,
                CarrierServiceDescription = _service.ServiceName,
                ShipDate = shipDate,
                ServiceLevel = rateResult.TotalTransitDaysSpecified ? rateResult.TotalTransitDays : App.Shipping.Support.ShipmentHelpers.fr(_service.ServiceLevel, 1),
                SiteName = _siteName,
                SiteServiceCode = _serviceCode,
                SiteServiceDescription = _service.ServiceName,
                Zone = new Zone { ZoneNumber = 0 },
                RouteCode = string.Empty,
                PackageWeight = new PackageWeight
                {
                    ActualWeight = _packageInfo.ActualWeight,
                    DimHeight = _packageInfo.DimHeight,
                    DimLength = _packageInfo.DimLength,
                    DimWidth = _packageInfo.DimWidth,
                    DimWeight = rateResult.DimensionalWeight,
                    ShipWeight = rateResult.DimensionalWeight <= Math.Ceiling(_packageInfo.ActualWeight) ? Math.Ceiling(_packageInfo.ActualWeight) : rateResult.DimensionalWeight
                }
            };
        }

        #endregion
    }
}
