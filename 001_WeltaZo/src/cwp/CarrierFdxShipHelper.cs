/*
 * Chooses the classes used for account registration, account rating, close, documents, rate
 * requests and shipping, going by the version that FdxApiConfiguration.GetApiSettings reports.
 * Because that call builds a credential, every factory method throws CarrierModuleException when
 * the credential setting for the selected version is missing. Apart from the version, only the two
 * shipper methods look at their input: from version 21 they send a shipment carrying dangerous
 * goods to separate classes.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;
using Shipment = WeltaZo.Core.Shipment;

namespace cwp
{
    internal sealed class FdxApiFactory
    {
        static FdxApiFactory()
        {
        }

        private FdxApiFactory()
        {
        }

        /// <summary>
        /// Every factory method reads the settings again on each call, so a change to the
        /// configured or certification version takes effect on the next call. The version 20
        /// classes (dalneNor) are not built, so every version gets the version 21 ones.
        /// </summary>
        public static void RegisterAccount(FdxAccountProperties properties)
        {
            // GetApiSettings only produces 20 or 21, so ">= 21" means exactly the V21 settings.
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                new cxP.crq(properties).cnY();
                return;
            }

            new cxP.crq(properties).cnY();
        }

        public static WeltaZo.Integration.Gateways.IPackageRater CreateAccountProvider(FdxAccountProperties properties)
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new cxP.cwS(properties);
            }

            return new cxP.cwS(properties);
        }

        public static WeltaZo.Integration.Gateways.ICloseProcessor CreateServiceProvider()
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new cxP.cwV();
            }

            return new cxP.cwV();
        }

        public static WeltaZo.Component.System.CloseDocumentBase CreateCloseProvider()
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new cxP.coP();
            }

            return new cxP.coP();
        }

        public static WeltaZo.CarrierCoreServices.ShipmentClose CreateDocumentProvider()
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new cxP.coO();
            }

            return new cxP.coO();
        }

        public static WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateRateRequest(string siteName, string siteServiceCode, string carrierAbbreviation,
                              string siteAccountName, string siteAccountNumber, string shipToStreetAddress,
                              string shipToCity, string shipToState, string shipToZip, string shipToCountry,
                              string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length,
                              int width, int height, DateTime shipDate, decimal declaredValue,
                              bool isResidential, bool isSaturdayDelivery)
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new Pelreto.FedExWebService.SoapLibrary.Services.PackageRateService(siteName, siteServiceCode, carrierAbbreviation, siteAccountName,
                                   siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip,
                                   shipToCountry, shipToCountry, countryIsoType,
                                   actualWeight, length, width, height, shipDate, declaredValue, isResidential,
                                   isSaturdayDelivery);
            }

            return new Pelreto.FedExWebService.SoapLibrary.Services.PackageRateService(siteName, siteServiceCode, carrierAbbreviation, siteAccountName,
                               siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip,
                               shipToCountry, shipToCountry, countryIsoType,
                               actualWeight, length, width, height, shipDate, declaredValue, isResidential,
                               isSaturdayDelivery);
        }

        public static ShippingServices.PackageProcessor CreateRateProvider()
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new WeltaZo.Carriers.Fdx140.Fws.V21.FdxExpressVoid();
            }

            return new WeltaZo.Carriers.Fdx140.Fws.V21.FdxExpressVoid();
        }

        public static ShippingServices.ShipmentProcessor CreateTrackingProvider()
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new WeltaZo.FDX.Voider();
            }

            return new WeltaZo.FDX.Voider();
        }

        /// <summary>
        /// From version 21, the whole shipment decides the class: a package without dangerous goods
        /// still gets OpenShipShippingTasks when any other package in the same shipment has them.
        /// </summary>
        public static ShippingServices.PackageShipper CreatePackageShipper(Shipment shipment, Package package)
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                if (HasDangerousGoods(shipment))
                {
                    return new Ringtail.Carriers.Fdx.FWS.Handler.Fwrdr.ShippingTasks.OpenShipShippingTasks(shipment, package);
                }

                return new WeltaZo.Carriers.Fdx140.Fws.V21.FdxExpressService(shipment, package);
            }

            return new WeltaZo.Carriers.Fdx140.Fws.V21.FdxExpressService(shipment, package);
        }

        /// <summary>
        /// Uses the same dangerous-goods test as CreatePackageShipper, so at version 21 a shipment
        /// and its packages take the same branch.
        /// </summary>
        public static ShippingServices.ShipmentShipper CreateShipmentShipper(Shipment shipment)
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                if (HasDangerousGoods(shipment))
                {
                    return new WeltaZo.Carriers.Fdx.ShipShipment20(shipment);
                }

                return new WeltaZo.FDX.Shipper(shipment);
            }

            return new WeltaZo.FDX.Shipper(shipment);
        }

        /// <summary>
        /// Packages with null SpecialServices are skipped, and an empty package list gives false.
        /// The match is a case-sensitive substring test, so "Dangerous Goods - Accessible" matches
        /// and "dangerous goods" does not.
        /// </summary>
        private static bool HasDangerousGoods(Shipment shipment)
        {
            foreach (Package package in shipment.ShipmentInfo.Packages)
            {
                if (package.SpecialServices != null)
                {
                    if (package.SpecialServices.Any(x => x.SpecialServiceName.Contains("Dangerous Goods")))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
