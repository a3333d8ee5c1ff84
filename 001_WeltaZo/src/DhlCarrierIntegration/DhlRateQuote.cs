/*
 * Rates one package for a DHL site service entirely inside the constructor. It loads the site, the
 * carrier account, its DHL account properties, the carrier service info and the site service. It
 * then builds an origin from the site's address and a destination from the ship-to fields, asks
 * DhlShipmentService.ValidateShipment for a quote, and checks that the service's product is
 * offered. It stores a PackageRate built from the quoted shipment whose product code matches.
 * GetRate and GetShipWeight only return that stored result, and they throw
 * PackageRateNotFoundRatingException when it was never set.
 */
using WeltaZo.Carriers.Dhl.Proxy.ValidateRequest;
using WeltaZo.Carriers.Dhl.Proxy.ValidateResponse;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace DhlCarrierIntegration
{
    using dm = WeltaZo.Integration.DataObjects.Management;
    using rt = WeltaZo.Integration.DataObjects.Rating;
    internal class DhlRateQuote : WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator
    {
        #region Protected members
        protected WeltaZo.Integration.DataObjects.Management.Account CarrierAccount;
        protected WeltaZo.Integration.Managers.Site Site;
        protected WeltaZo.Integration.DataObjects.Rating.AddressInfo OriginAddress;
        protected WeltaZo.Integration.DataObjects.Rating.AddressInfo DestinationAddress;
        protected WeltaZo.Integration.DataObjects.Shipping.SiteService SiteServiceInfo;
        protected Fz.CarrierServiceInfo ServiceInfo;
        protected WeltaZo.Integration.DataObjects.Rating.PackageRate RatePackage;

        protected readonly WeltaZo.Integration.DataObjects.Management.DhlAccountProperties AccountProperties;
        #endregion Protected members

        public DhlRateQuote(string siteName, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string siteServiceCode, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, DateTime shipDate, WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType, decimal actualWeight, Int32 length, Int32 width, Int32 height, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            this.Site = at.dD.dK.eA(siteName);
            this.CarrierAccount = Site.GetAccountByIdentifier(carrierAbbreviation, siteAccountName, siteAccountNumber);
            // The 'as' cast leaves AccountProperties null when the account carries properties of
            // another type, and that value is handed to DhlShipmentService below.
            this.AccountProperties = CarrierAccount.AccountProperties.Item as dm.DhlAccountProperties;
            ServiceInfo = Fz.CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode);

            WeltaZo.Integration.DataObjects.Management.SiteService siteService = Site.FindWSService(siteServiceCode);
            // This throws before the site service is converted, so a missing service code fails
            // with a NotFound message instead of a null dereference.
            if (siteService == null) throw App.Shipping.Support.ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.NotFound, "Site Service");
            this.SiteServiceInfo = App.Shipping.Support.ShipmentHelpers.fW(siteService);

            // Both addresses carry only city, state, zip and country, and both are tagged with the
            // US ISO type whatever their country.
            this.OriginAddress = new WeltaZo.Integration.DataObjects.Rating.AddressInfo() { City = Site.SiteAddress.City, Country = Site.SiteAddress.CountryName, State = Site.SiteAddress.State, Zip = Site.SiteAddress.PostalCode, CountryIsoType = WeltaZo.Integration.DataObjects.Rating.CountryIsoType.US };
            this.DestinationAddress = new WeltaZo.Integration.DataObjects.Rating.AddressInfo() { City = shipToCity, State = shipToState, Country = shipToCountry, CountryIsoType = WeltaZo.Integration.DataObjects.Rating.CountryIsoType.US, Zip = shipToZip };

            // Create the packages
            var package = new WeltaZo.Integration.DataObjects.Shipping.Package
            {
                ActualWeight = actualWeight,
                Height = height,
                Length = length,
                Width = width,
                PackageIdentifier = new WeltaZo.Integration.DataObjects.Shipping.PackageIdentifier { PackageNumber = 1 }
            };

            // The quote covers exactly one package, numbered 1.
            WeltaZo.Integration.DataObjects.Shipping.Package[] pkgs = new[] { package };

            // Call the Get quote
            using (dfx.DhlShipmentService rs = new dfx.DhlShipmentService(AccountProperties))
            {
                bool isGlobal = false;
                // This is an ordinal, case-sensitive match on "P". A null ServiceTypeCode leaves
                // isGlobal false.
                if ("P".Equals(ServiceInfo.ServiceTypeCode))
                {
                    isGlobal = true;
                }
                // The declared value is sent as a float, and the insurance flag is true only when
                // it is above zero.
                DCTResponseGetQuoteResponse response = (rs.ValidateShipment(isGlobal, System.Convert.ToSingle(declaredValue), declaredValue > 0 ? true : false, OriginAddress, DestinationAddress, shipDate, pkgs));
                var isProductAvailable = dfx.DhlQuoteValidator.IsServiceAvailable(response, ServiceInfo.ServiceTypeCode);
                // The error names the site service code, not the carrier product code.
                if (!isProductAvailable) throw App.Shipping.Support.ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, SiteServiceInfo.SiteServiceCode);

                // Only the first booking detail is searched. The product code match ignores case,
                // and the first match wins.
                QtdShpType retval = response.BkgDetails[0].QtdShp.FirstOrDefault(x => x.GlobalProductCode.Equals(ServiceInfo.ServiceTypeCode, StringComparison.OrdinalIgnoreCase));

                GenerateRateResult(retval, shipDate, package);
            }
        }

        public WeltaZo.Integration.DataObjects.Rating.PackageRate GetRate()
        {
            // RatePackage is set only by the constructor's call to GenerateRateResult.
            if (RatePackage == null) throw new WeltaZo.Integration.Exceptions.PackageRateNotFoundRatingException();
            return RatePackage;
        }

        public WeltaZo.Integration.DataObjects.Rating.PackageWeight GetShipWeight()
        {
            if (RatePackage == null) throw new WeltaZo.Integration.Exceptions.PackageRateNotFoundRatingException();
            return RatePackage.PackageWeight;
        }

        /// <summary>
        /// Entries are added in a fixed order: insurance, residential, then Saturday. Insurance is
        /// included only when the declared value is above zero, and its amount is rounded up to a
        /// whole number, so 12.30 becomes "13".
        /// </summary>
        private static WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo[] BuildSpecialServices(decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            var serviceInfoList = new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo>();
            if (declaredValue > 0) serviceInfoList.Add(new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo("Insurance", decimal.Ceiling(declaredValue).ToString(), string.Empty, string.Empty, string.Empty));
            if (isResidential) serviceInfoList.Add(new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo("Residential Delivery", string.Empty, string.Empty, string.Empty, string.Empty));
            if (isSaturdayDelivery) serviceInfoList.Add(new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo("Saturday Delivery", string.Empty, string.Empty, string.Empty, string.Empty));
            return serviceInfoList.ToArray();
        }

        private void GenerateRateResult(QtdShpType rateResult, DateTime shipDate, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            var accId = new WeltaZo.Integration.DataObjects.Rating.AccountIdentifier { SiteName = Site.SiteName, CarrierAbbreviation = CarrierAccount.CarrierAbbreviation, SiteAccountName = CarrierAccount.AccountName, SiteAccountNumber = CarrierAccount.AccountNumber };
            // The published and negotiated rates are both the quoted shipping charge. Zone is 0
            // and the route code is empty.
            this.RatePackage = new WeltaZo.Integration.DataObjects.Rating.PackageRate
            {
                AccountIdentifier = accId,
                PubRate = System.Convert.ToDecimal(rateResult.ShippingCharge),
                NegRate = System.Convert.ToDecimal(rateResult.ShippingCharge),
                CarrierAbbreviation = ServiceInfo.CarrierAbbreviation,
                CarrierServiceCode = ServiceInfo.ServiceCode,
                CarrierServiceDescription = ServiceInfo.ServiceName,
                ShipDate = shipDate,
                ServiceLevel = rateResult.TotalTransitDaysSpecified ? rateResult.TotalTransitDays : App.Shipping.Support.ShipmentHelpers.fr(ServiceInfo.ServiceLevel, 1),
                SiteName = accId.SiteName,
                SiteServiceCode = SiteServiceInfo.SiteServiceCode,
                SiteServiceDescription = SiteServiceInfo.SiteServiceDescription,
                Zone = new WeltaZo.Integration.DataObjects.Rating.Zone { ZoneNumber = 0 },
                RouteCode = string.Empty,
                PackageWeight = new WeltaZo.Integration.DataObjects.Rating.PackageWeight
                {
                    ActualWeight = package.ActualWeight,
                    DimHeight = package.Height,
                    DimLength = package.Length,
                    DimWidth = package.Width,
                    DimWeight = rateResult.DimensionalWeight,
                    ShipWeight = (rateResult.DimensionalWeight > System.Math.Ceiling(package.ActualWeight)) ? rateResult.DimensionalWeight : System.Math.Ceiling(package.ActualWeight)
                }
            };
        }
    }
}
