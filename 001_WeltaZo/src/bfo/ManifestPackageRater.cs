/*
 * Rates one package for a carrier service, trying local rate tables first and calling the PWT rate
 * API only when the tables have no rate. The constructor resolves the service, builds both API
 * request objects and computes the ship weight once. GetShipWeight returns that same weight, and
 * it is also attached to an API-based rate.
 */
using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;

namespace bfo
{
    internal class ManifestPackageRater : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
    {
        protected readonly string siteName;
        protected readonly AddressInfo shipFrom;
        protected readonly AddressInfo shipTo;
        protected readonly PackageInfo package;
        protected readonly DateTime shipDate;
        protected readonly Fz.CarrierServiceInfo service;
        protected readonly string serviceCode;
        protected readonly PwtRateRequest rateRequest;
        protected readonly PwtPackageDetails packageRequest;
        protected readonly PackageWeight packageWeight;
        protected readonly WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator;

        public ManifestPackageRater(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator)
        {
            this.siteName = siteName;
            this.serviceCode = serviceCode;
            // The service's ServiceTypeCode feeds both request objects, and its carrier
            // abbreviation and service code drive table rating.
            service = Fz.CarrierServiceInfo.GetCarrierService(siteName, serviceCode);
            this.shipFrom = shipFrom;
            this.shipTo = shipTo;
            this.package = package;
            this.shipDate = shipDate;
            this.shipWeightCalculator = shipWeightCalculator;
            rateRequest = new PwtRateRequest(service.ServiceTypeCode, shipFrom.Zip, shipTo.Zip, PwtSignatureOption.None, string.Empty, string.Empty, shipDate);
            packageRequest = new PwtPackageDetails(service.ServiceTypeCode, package.DimLength, package.DimWidth, package.DimHeight, package.ActualWeight, package.DeclaredValue);
            // Computed once here rather than per call, so the constructor fails if the weight
            // calculator throws.
            packageWeight = shipWeightCalculator.CalculateShipWeight(shipDate, package.ActualWeight, package.DimLength, package.DimWidth, package.DimHeight, 0, false);
        }

        /// <summary>
        /// Only PackageRateNotFoundRatingException triggers the API fallback; any other exception
        /// from table rating reaches the caller.
        /// </summary>
        public PackageRate GetRate()
        {
            try
            {
                return RateFromTables();
            }
            catch (PackageRateNotFoundRatingException)
            {
                return RateFromService();
            }
        }

        protected virtual PackageRate RateFromTables()
        {
            // Table rating receives the carrier service code resolved from the service, not the
            // site service code held in serviceCode.
            return new NE.Oz(siteName, service.CarrierAbbreviation, service.ServiceCode, shipFrom, shipTo, package, shipDate, shipWeightCalculator).GetRate();
        }

        protected virtual PackageRate RateFromService()
        {
            // The call always uses production mode. An unsuccessful result becomes a
            // PwtApiException carrying the API's error description.
            EllaVel.Shipping.USPS.Pwt.PwtRateResult result = EllaVel.Shipping.USPS.Pwt.PwtClient.CallRateApiV4(rateRequest, packageRequest, PwtTransactionMode.Production);
            if (!result.IsSuccess)
            {
                throw new EllaVel.Shipping.USPS.Pwt.PwtApiException(result.ErrorDescription);
            }

            // Published and negotiated rates are both set from the same total postage. The service
            // level comes from the API's commitment days when a commitment is returned, or else
            // from the service definition. The site service description is left empty.
            return new PackageRate()
            {
                PubRate = App.Shipping.Support.ShipmentHelpers.ft(result.TotalPostage),
                NegRate = App.Shipping.Support.ShipmentHelpers.ft(result.TotalPostage),
                ShipDate = shipDate,
                CarrierAbbreviation = service.CarrierAbbreviation,
                CarrierServiceCode = service.ServiceCode,
                CarrierServiceDescription = service.ServiceName,
                ServiceLevel = result.Commitment != null ? result.Commitment.Days : service.ServiceLevel,
                SiteServiceCode = serviceCode,
                SiteServiceDescription = string.Empty,
                Zone = new Zone() { ZoneNumber = App.Shipping.Support.ShipmentHelpers.fr(result.Zone) },
                PackageWeight = GetShipWeight()
            };
        }

        public PackageWeight GetShipWeight()
        {
            return packageWeight;
        }
    }
}
