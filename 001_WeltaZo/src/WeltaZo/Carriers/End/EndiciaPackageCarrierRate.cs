namespace WeltaZo.Carriers.End {
    using System;
    using WeltaZo.Carriers.Rating.Calculators;
    using WeltaZo.Carriers.Rating.Weights;
    using WeltaZo.End.Persistence;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Rating;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// The Endicia postage of one package rated without a site account: the default Endicia
    /// account's quote for the service's mail class and shape (EndAccountRepository
    /// .GetDefaultAccountProperties); a missing default account is a RatingException.
    /// </summary>
    internal class EndiciaPackageCarrierRate : IPackageRateCalculator {
        private readonly Fz.CarrierServiceInfo service;
        private readonly AddressInfo shipFrom;
        private readonly AddressInfo shipTo;
        private readonly PackageInfo package;
        private readonly DateTime shipDate;
        private readonly IShipWeightCalculator shipWeightCalculator;

        public EndiciaPackageCarrierRate(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, IShipWeightCalculator shipWeightCalculator) {
            this.service = Fz.CarrierServiceInfo.GetCarrierService(siteName, serviceCode);
            this.shipFrom = shipFrom;
            this.shipTo = shipTo;
            this.package = package;
            this.shipDate = shipDate;
            this.shipWeightCalculator = shipWeightCalculator;
        }

        public PackageRate GetRate() {
            EndAccountProperties account = EndAccountRepository.GetDefaultAccountProperties();
            if (account == null) {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Endicia account setup"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            Country country = RatingLookups.CountryLookup.ResolveCountry(shipTo.Country, shipTo.CountryIsoType);
            using (var client = new cUD.cUR(account)) {
                var result = client.cUY(ServiceMapRepository.GetServiceMap(service.ServiceCode), shipFrom.Zip, shipTo.City, shipTo.State, shipTo.Zip, country == null ? shipTo.Country : country.IsoAlpha2,
                    shipDate, package.ActualWeight, package.DimLength, package.DimWidth, package.DimHeight, package.DeclaredValue.GetValueOrDefault());

                return new PackageRate {
                    PubRate = result.PostagePrice[0].TotalAmount,
                    NegRate = result.PostagePrice[0].TotalAmount,
                    CarrierAbbreviation = service.CarrierAbbreviation,
                    CarrierServiceCode = service.ServiceCode,
                    CarrierServiceDescription = service.ServiceName,
                    ShipDate = shipDate,
                    ServiceLevel = service.ServiceLevel,
                    Zone = new Zone { ZoneNumber = App.Shipping.Support.ShipmentHelpers.fr(result.Zone) },
                    RouteCode = string.Empty,
                    PackageWeight = GetShipWeight()
                };
            }
        }

        public PackageWeight GetShipWeight() {
            return shipWeightCalculator.CalculateShipWeight(shipDate, package.ActualWeight, package.DimLength, package.DimWidth, package.DimHeight, 0, package.IsUnboxed);
        }
    }
}
