using System;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

namespace cjN
{
    /// <summary>
    /// The FIM carrier module (FedEx International MailService): accounts, the package shipper that
    /// asks FIMS for the label, the voider, the close and the stored FIMS label.
    /// </summary>
    internal class cjT : ShippingServices.CarrierModule
    {
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new FimClients.FimManagementAccess();
        }

        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package)
        {
            return new App.Shipping.Fim.FimPackageShipper(shipment, package);
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor()
        {
            return new FimClients.FimVoider();
        }

        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return new WeltaZo.CarrierCoreServices.ShipmentClose();
        }

        /// <summary>
        /// The label FIMS gave when the package shipped (a PDF).
        /// </summary>
        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            using (var labelStore = new zq.ShippingDocumentTBL())
            {
                return new PackageLabel
                {
                    Package = package,
                    PackageIdentifier = package.PackageIdentifier,
                    LabelType = labelType,
                    Encoding = LabelEncoding.Pdf,
                    Label = labelStore.getDocument(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber)
                };
            }
        }
    }

    /// <summary>
    /// The FIM rating module: packages are rated from the rate tables at one pound times the ship
    /// weight (FimRater).
    /// </summary>
    internal class cjU : Fz.DefaultRatingModule
    {
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip,
            string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight,
            decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            string originCountry = new NE.PS(siteName, siteServiceCode).Qc(countryIsoType);
            return new FimClients.FimRater(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry,
                originCountry, countryIsoType, actualWeight, length, width, height, shipDate, CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
        }
    }
}
