using System.Linq;
using System.Xml.Serialization;
using System;

namespace DhlCarrierIntegration
{
    using dm = WeltaZo.Integration.DataObjects.Management;
    using rt = WeltaZo.Integration.DataObjects.Rating;
    using di = WeltaZo.Core;
    using sp = WeltaZo.Integration.DataObjects.Shipping;
    using ex = WeltaZo.Integration.Exceptions;

    /// <summary>
    /// Waybill services get the DHL waybill handlers. All other services get the legacy or generic
    /// ones.
    /// </summary>
    internal class DhlCarrierFactory : App.Shipping.Support.CarrierFactoryBase
    {
        public override App.Shipping.Support.AccountProviderBase cS() { return new dfN(); }
        public override App.Shipping.Support.VoidHandler dm() { return new DhlVoidHandler(); }
        public override App.Shipping.Support.VoidShipmentHandler dl() { return new dkQ(); }
        public override App.Shipping.Support.PackageProviderBase dk(di.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            // The requested service Item is cast directly, so a non-SiteService item throws
            // InvalidCastException here.
            if ((new DhlServiceRules(shipment.SiteName, ((WeltaZo.Integration.DataObjects.Shipping.SiteService)shipment.ShipmentInfo.RequestedService.Item).SiteServiceCode)).IsWaybillService)
            {
                return new DhlShipmentRateRequest(shipment, package);
            }
            else
            {
                return new dmL.LegacyRateRequest(shipment, package);
            }
        }
        public override App.Shipping.Support.ShipmentProcessor dj(di.Shipment shipment)
        {
            if ((new DhlServiceRules(shipment.SiteName, ((WeltaZo.Integration.DataObjects.Shipping.SiteService)shipment.ShipmentInfo.RequestedService.Item).SiteServiceCode)).IsWaybillService)
            {
               return new dkL(shipment);
            }
            else
            {
                return new App.Shipping.Support.ShipmentProcessBase(shipment);
            }
        }

        public override App.Shipping.Support.MessageProviderBase dn() { return new dfR(); }

        public override qg.ValidationRuleSet cT(qg.ValidationContext context) { return new dkZ.dkY(context); }
        /// <summary>
        /// Returns the stored label as PDF, or as Text when the package has the "Printerless QR
        /// Code" special service.
        /// </summary>
        public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel cY(di.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, sp.LabelType labelType)
        {
            // Waybill labels are stored under package number 0. Package-service labels are stored
            // under their own number.
            int packageNumber = 0;
            if (new DhlServiceRules(shipment.SiteName, ((WeltaZo.Integration.DataObjects.Shipping.SiteService)shipment.ShipmentInfo.RequestedService.Item).SiteServiceCode).IsPackageService)
            {
                packageNumber = package.PackageIdentifier.PackageNumber;
            }
            zq.LabelStore Cache = new zq.LabelStore();
            WeltaZo.Integration.DataObjects.Shipping.PackageLabel retval = new WeltaZo.Integration.DataObjects.Shipping.PackageLabel
            {
                Package = package,
                PackageIdentifier = package.PackageIdentifier,
                LabelType = labelType,
                Encoding = sp.LabelEncoding.PDF,
                Label = Cache.Bf(
                            shipment.ShipmentInfo.ShipmentIdentifier.SiteName,
                            shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber,
                            shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber,
                            packageNumber

                            )
            };
            if (package.SpecialServices != null)
            {
                if (package.SpecialServices.Any(x => x.SpecialServiceName == "Printerless QR Code"))
                {
                    retval.Encoding = sp.LabelEncoding.Text;
                }
            }
            // A missing or empty label always throws. The message reports expiry when the delete
            // mark is now or past, and "not found" otherwise.
            if (retval.Label == null || retval.Label.Length == 0)
            {
                DateTime? MarkedForDelete = Cache.Bh(shipment.ShipmentInfo.ShipmentIdentifier.SiteName,
                                                    shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber,
                                                    shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber,
                                                    packageNumber);
                if (MarkedForDelete != null)
                {
                    // A mark at 10:00 checked at 10:05 gives -5 minutes, which reports expiry.
                    TimeSpan timeDiff = MarkedForDelete.Value.Subtract(System.DateTime.Now);
                    if (timeDiff.TotalMinutes <= 0) throw new ex.CarrierModuleException(string.Format("No label available. Package label expired at {0}", MarkedForDelete.Value));
                }
                throw new ex.CarrierModuleException("No label available. Package label not found");
            }
            return retval;
        }
        public override App.Shipping.Support.BalanceProviderBase @do() { return new dmL.dmN(bK); }
    }
}
