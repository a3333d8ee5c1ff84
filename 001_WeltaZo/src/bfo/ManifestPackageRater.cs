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
        protected readonly bhT rateRequest;
        protected readonly bhi packageRequest;
        protected readonly PackageWeight packageWeight;
        protected readonly WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator;

        public ManifestPackageRater(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator)
        {
            this.siteName = siteName;
            this.serviceCode = serviceCode;
            service = Fz.CarrierServiceInfo.GetCarrierService(siteName, serviceCode);
            this.shipFrom = shipFrom;
            this.shipTo = shipTo;
            this.package = package;
            this.shipDate = shipDate;
            this.shipWeightCalculator = shipWeightCalculator;
            rateRequest = new bhT(service.kw, shipFrom.Zip, shipTo.Zip, bin.bio, string.Empty, string.Empty, shipDate);
            packageRequest = new bhi(service.kw, package.DimLength, package.DimWidth, package.DimHeight, package.ActualWeight, package.DeclaredValue);
            // The package weight is computed once here, from the constructor's ship date and
            // dimensions. OD returns this cached value for both the table rate and the service
            // rate.
            packageWeight = shipWeightCalculator.Mv(shipDate, package.ActualWeight, package.DimLength, package.DimWidth, package.DimHeight, 0, false);
        }

        /// <summary>
        /// Table rating is tried first. Only PackageRateNotFoundRatingException falls back to web
        /// rating; any other exception propagates.
        /// </summary>
        public PackageRate Og()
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
            return new NE.Oz(siteName, service.bK, service.kq, shipFrom, shipTo, package, shipDate, shipWeightCalculator).Og();
        }

        protected virtual PackageRate RateFromService()
        {
            bir result = bkZ.aEs(rateRequest, packageRequest, PwtTransactionMode.Production);
            if (!result.aMz)
            {
                // A failed web rate is surfaced as a bfn exception carrying the service's message
                // instead of returning a partial rate.
                throw new bfn(result.biA);
            }

            return new PackageRate()
            {
                PubRate = result.biE,
                NegRate = result.biE,
                ShipDate = shipDate,
                CarrierAbbreviation = service.bK,
                CarrierServiceCode = service.kq,
                CarrierServiceDescription = service.ks,
                ServiceLevel = result.biC ? result.biJ.biS : service.IL,
                SiteServiceCode = serviceCode,
                SiteServiceDescription = string.Empty,
                Zone = new Zone() { ZoneNumber = result.biG },
                PackageWeight = OD()
            };
        }

        public PackageWeight OD()
        {
            return packageWeight;
        }
    }
}
