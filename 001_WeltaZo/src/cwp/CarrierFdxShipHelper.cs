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
        /// configured or certification version takes effect on the next call. Version 21 or above
        /// picks the cxP implementations and anything else picks dalneNor.
        /// </summary>
        public static void RegisterAccount(FdxAccountProperties properties)
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                new cxP.crq(properties).cnY();
                return;
            }

            new dalneNor.crq(properties).cnY();
        }

        public static cwt CreateAccountProvider(FdxAccountProperties properties)
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new cxP.cwS(properties);
            }

            return new dalneNor.cwS(properties);
        }

        public static cwu CreateServiceProvider()
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new cxP.cwV();
            }

            return new dalneNor.cwV();
        }

        public static WeltaZo.Component.System.CloseDocumentBase CreateCloseProvider()
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new cxP.coP();
            }

            return new dalneNor.coP();
        }

        public static WeltaZo.CarrierCoreServices.ShipmentClose CreateDocumentProvider()
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new cxP.coO();
            }

            return new dalneNor.coO();
        }

        public static NE.PJ CreateRateRequest(string siteName, string siteServiceCode, string carrierAbbreviation,
                              string siteAccountName, string siteAccountNumber, string shipToStreetAddress,
                              string shipToCity, string shipToState, string shipToZip, string shipToCountry,
                              string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length,
                              int width, int height, DateTime shipDate, decimal declaredValue,
                              bool isResidential, bool isSaturdayDelivery)
        {
            // Both branches pass shipToCountry for both country arguments, so the originCountry
            // parameter is not forwarded to either implementation.
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new cxP.cxd(siteName, siteServiceCode, carrierAbbreviation, siteAccountName,
                                   siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip,
                                   shipToCountry, shipToCountry, countryIsoType,
                                   actualWeight, length, width, height, shipDate, declaredValue, isResidential,
                                   isSaturdayDelivery);
            }

            return new dalneNor.cxd(siteName, siteServiceCode, carrierAbbreviation, siteAccountName,
                               siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip,
                               shipToCountry, shipToCountry, countryIsoType,
                               actualWeight, length, width, height, shipDate, declaredValue, isResidential,
                               isSaturdayDelivery);
        }

        public static at.hj CreateRateProvider()
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new cxP.cxj();
            }

            return new dalneNor.cxj();
        }

        public static at.jg CreateTrackingProvider()
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                return new cxP.cxw();
            }

            return new dalneNor.cxw();
        }

        /// <summary>
        /// Dangerous-goods shipments get their own shipper classes only on version 21 or above.
        /// Below that, the same shipper class handles every shipment.
        /// </summary>
        public static at.gw CreatePackageShipper(Shipment shipment, Package package)
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                if (HasDangerousGoods(shipment))
                {
                    return new cxP.cyf(shipment, package);
                }

                return new cxP.cxf(shipment, package);
            }

            return new dalneNor.cxf(shipment, package);
        }

        public static at.cZ CreateShipmentShipper(Shipment shipment)
        {
            if (FdxApiConfiguration.GetApiSettings().Version >= 21)
            {
                if (HasDangerousGoods(shipment))
                {
                    return new cxP.cyP(shipment);
                }

                return new cxP.cxu(shipment);
            }

            return new dalneNor.cxu(shipment);
        }

        /// <summary>
        /// Checks every package in the shipment, not just the one being shipped. The match is a
        /// case-sensitive substring test on the service name, and packages with null service lists
        /// are skipped.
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
