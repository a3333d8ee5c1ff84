using WeltaZo.Carriers.Exceptions;
using WeltaZo.Carriers.Utility;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Carriers.Gso
{
    /// <summary>
    /// Shipper that books through the carrier's JSON API and then replaces the estimated charges
    /// with the carrier's own figures.
    /// </summary>
    internal class GsoJsonShipper : at.gx
    {
        protected at.lu site;
        protected Account carrierAccount;
        protected cau service;

        public GsoJsonShipper(Shipment shipment, Package package)
            : base(shipment, package)
        {
            this.site = at.dD.dK.eA(shipment.SiteName);
            var requestedServiceInputs = (shipment.ShipmentInfo.RequestedService.Item as SiteService);
            this.service = new cau(this.site.bX, requestedServiceInputs.SiteServiceCode);
            this.carrierAccount = site.mm(service.bK, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
        }

        protected override string gZ()
        {
            return caF.aBP.gZ(site.lA.PostalCode, gC.ShipmentInfo.ShipToAddress.PostalCode);
        }

        protected override void gY(at.mT shipmentResults, at.mG packageResults)
        {
            var proxy = bYR.bYS(carrierAccount);

            // For COD, the carrier's shipping charge from a rate quote is added to each Amount, so
            // the collected sum covers freight. For example, 100.00 plus 12.50 becomes 112.50.
            if (gE.SpecialServices != null) {
                var cod = gE.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Collect on Delivery", StringComparison.InvariantCultureIgnoreCase));
                if (cod != null)
                {
                    var resp = proxy.aEs(site, gC, gE, service);
                    foreach(var option in cod.SpecialServiceOptions) {
                        var amt = option.SpecialServiceParameters.FirstOrDefault(x => x.Name.Equals("Amount", StringComparison.InvariantCultureIgnoreCase));
                        if (amt != null)
                        {
                            // This runs on every call, so calling it again on the same package
                            // adds the charge a second time.
                            amt.Value = (resp.gN + at.eW.ft(amt.Value)).ToString();
                        }
                    }
                }
            }                

            // Rates are read back by tracking number after booking, so this must run after the
            // shipment is created.
            var rate = proxy.da(site, gC, gE, service, packageResults.mO.TrackingNumber);
            if (rate != null)
            {
                // Update the fee rates that the package requests that we ultimately deferred to the API to populate
                packageResults.mO.ShipPubRate = rate.gN;
                packageResults.mO.ShipNegRate = rate.gN;
                packageResults.mO.ShipWeight = rate.aED;
                shipmentResults.ni.Zone = rate.Nm;

                if (rate.bZo != null)
                {
                    packageResults.mO.DeliveryDateTime = new PackageShipResultDeliveryDateTime()
                    {
                        Date = rate.bZo.Value
                    };
                }

                var fuelCharge = packageResults.iC.FirstOrDefault(x => x.lk.Equals("Fuel Surcharge", StringComparison.InvariantCultureIgnoreCase));
                if (fuelCharge != null)
                {
                    fuelCharge.mA = rate.bZi;
                    fuelCharge.mx = rate.bZi;
                    // The fuel charge is taken out of the base rate and kept as its own line, so
                    // the total stays the same and the amount is not counted twice.
                    packageResults.mO.ShipPubRate -= rate.bZi;
                    packageResults.mO.ShipNegRate -= rate.bZi;
                }

                var collectOnDelivery = packageResults.iC.FirstOrDefault(x => x.lk.Equals("Collect on Delivery", StringComparison.InvariantCultureIgnoreCase));
                if (collectOnDelivery != null)
                {
                    collectOnDelivery.mA = rate.bZl;
                    collectOnDelivery.mx = rate.bZl;
                    // The COD fee is split out of the base rate the same way as the fuel charge.
                    packageResults.mO.ShipPubRate -= rate.bZl;
                    packageResults.mO.ShipNegRate -= rate.bZl;
                }
            }
        }

        /// <summary>
        /// Returns only the special services this service needs that the package does not already
        /// have.
        /// </summary>
        protected override List<SpecialService> gR()
        {
            var retVal = new List<SpecialService>();
            var pelretoSpecialServices = service.aeX(gC, gE);
            foreach (var spclNeeded in pelretoSpecialServices)
            {
                if (!gC.HasPackageSpecialService(gE.PackageIdentifier.PackageNumber, spclNeeded.SpecialServiceName))
                {
                    retVal.Add(spclNeeded);
                }
            }
            return retVal;
        }

        protected override string gT()
        {
            return new caz(gC, gE).gT();
        }

        /// <summary>
        /// Every special service is listed at zero cost; the real fees are filled in by gY after
        /// booking.
        /// </summary>
        protected override List<at.ms> hc(PackageRate rate)
        {
            if (gE.SpecialServices == null)
            {
                return new List<at.ms>();
            }

            // Packages with special services need a site service here; any other kind of requested
            // service throws.
            if (!(gC.ShipmentInfo.RequestedService.Item is SiteService))
            {
                throw at.eW.gi(MessageKeys.Exceptions.Shipping.ShippingServiceRequired, gC.ShipmentInfo.ShipmentIdentifier.OrderNumber, gC.ShipmentInfo.ShipmentIdentifier.ShipmentNumber);
            }

            var retVal = new List<at.ms>();
            foreach (var special in gE.SpecialServices)
            {
                var rateResult = new at.ms(special.SpecialServiceName)
                {
                    mA = 0.0m,
                    mx = 0.0m
                };

                retVal.Add(rateResult);
            }
            return retVal;
        }
    }
}
