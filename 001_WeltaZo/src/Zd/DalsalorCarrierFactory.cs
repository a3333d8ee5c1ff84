using System;
using System.Collections.Generic;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;

namespace Zd
{
    /// <summary>
    /// The DALSALOR carrier's module (the module the carrier factory names): its shipment and
    /// package shippers, labels, account data, validation rules and its close (invoice numbers, the
    /// package level detail upload, the summary barcode).
    /// </summary>
    internal class DalsalorCarrierFactory : ShippingServices.CarrierModule
    {
        public override ShippingServices.ShipmentShipper GetShipmentShipper(WeltaZo.Core.Shipment shipment)
        {
            return new DalsalorShipmentProcessor(shipment);
        }

        public override ShippingServices.PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            return new DalsalorPackageShipperDom(shipment, package);
        }

        /// <summary>
        /// The package's label from the DALSALOR label builders; the label refers to its package.
        /// </summary>
        public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
        {
            var packageLabel = CreatePackageLabel(package.PackageIdentifier, new awD.DalsalorLabelGenerator(shipment.ShipmentInfo, package, labelType).LabelData);
            if (packageLabel != null)
            {
                packageLabel.Package = package;
            }
            return packageLabel;
        }

        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new DalsalorAccountManager();
        }

        /// <summary>
        /// The standard close with the DALSALOR invoice numbers.
        /// </summary>
        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return new Renrefen.WeltaZo.Carriers.Providers.DalsalorInvoiceNumberProvider();
        }

        /// <summary>
        /// The close's package level detail file, uploaded through the carrier's link.
        /// </summary>
        public override ShippingServices.CloseTransmitter GetCloseTransmitter()
        {
            return new Renrefen.WeltaZo.Carriers.Providers.DalsalorShippingProvider("DALSALOR");
        }

        /// <summary>
        /// The close's documents with the DALSALOR summary barcode.
        /// </summary>
        public override ShippingServices.CloseDocumentProvider GetCloseDocumentProvider()
        {
            return new Renrefen.WeltaZo.Carriers.Providers.DalsalorCloseProvider();
        }

        public override qg.rh cT(qg.qZ context)
        {
            return new Shipping.Ltl.DalsalorLtlValidationRules(context);
        }
    }

    /// <summary>
    /// The DALSALOR rating module (the one the rating factory names): the carrier's weight rules,
    /// its domestic package rater, its route codes as zones and its package surcharges over the
    /// core's rating of the carrier's rate tables.
    /// </summary>
    internal class DalsalorRateFactory : Fz.DefaultRatingModule
    {
        public override WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new DalsalorRatingEngine(siteName, siteServiceCode, siteAccountNumber);
        }

        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            var serviceData = new NE.PS(siteName, siteServiceCode);
            if (string.IsNullOrEmpty(siteAccountNumber))
            {
                siteAccountNumber = serviceData.PW.SiteAccountNumber;
            }

            return new DalsalorPackageRaterDom(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, serviceData.Qc(countryIsoType), countryIsoType, actualWeight, length, width, height, shipDate, CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
        }

        public override WeltaZo.Carriers.Rating.Zones.IZoneCalculator CreateZoneCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, DateTime shipDate)
        {
            return new DalsalorCarrier(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate);
        }

        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceCalculator CreateSpecialServiceCalculator(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope)
        {
            return new DalsalorPackageRaterGeneric(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope);
        }
    }

    /// <summary>
    /// The DALSALOR account properties of a site account, kept in the DALSALOR account tables.
    /// </summary>
    internal class DalsalorAccountManager : App.Shipping.Support.AccountManagerBase
    {
        protected override void SaveAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            DalsalorAccounts.DalsalorAccountRepository.SaveDalsalorAccount(account);
        }

        protected override object CreateProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return DalsalorAccounts.DalsalorAccountRepository.GetDalsalorAccountProperties(account);
        }

        protected override void UpdateAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            DalsalorAccounts.DalsalorAccountRepository.SaveDalsalorAccount(account);
        }

        protected override void DeleteAccount(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            DalsalorAccounts.DalsalorAccountRepository.DeleteDalsalorAccount(account);
        }
    }
}
