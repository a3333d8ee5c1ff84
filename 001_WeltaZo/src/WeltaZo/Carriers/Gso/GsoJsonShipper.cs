#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Carriers.Exceptions;
using WeltaZo.Carriers.Utility;
#endif
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace WeltaZo.Carriers.Gso
{
    /// <summary>
    /// Shipper that books through the carrier's JSON API and then replaces the estimated charges
    /// with the carrier's own figures.
    /// </summary>
    internal class GsoJsonShipper : WeltaZo.Core.Processing.PackageShipper
    {
        protected WeltaZo.Integration.Managers.Site site;
        protected Account carrierAccount;
        protected cau service;

        public GsoJsonShipper(Shipment shipment, Package package)
            : base(shipment, package)
        {
            this.site = at.dD.dK.eA(shipment.SiteName);
            var requestedServiceInputs = (shipment.ShipmentInfo.RequestedService.Item as SiteService);
            this.service = new cau(this.site.SiteName, requestedServiceInputs.SiteServiceCode);
            this.carrierAccount = site.GetAccountByIdentifier(service.CarrierName, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
        }

        protected override string GetRouteCode()
        {
            return Rating.Rater.DeriveCarrierRouteCode(site.SiteAddress.PostalCode, Shipment.ShipmentInfo.ShipToAddress.PostalCode);
        }

        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
            var proxy = GsoAccounts.AccountHandlerFactory.CreateHandler(carrierAccount);

            // For COD, the carrier's shipping charge from a rate quote is added to each Amount, so
            // the collected sum covers freight. For example, 100.00 plus 12.50 becomes 112.50.
            if (Package.SpecialServices != null) {
                var cod = Package.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Collect on Delivery", StringComparison.InvariantCultureIgnoreCase));
                if (cod != null)
                {
                    var resp = proxy.PackageRate(site, Shipment, Package, service);
                    foreach(var option in cod.SpecialServiceOptions) {
                        var amt = option.SpecialServiceParameters.FirstOrDefault(x => x.Name.Equals("Amount", StringComparison.InvariantCultureIgnoreCase));
                        if (amt != null)
                        {
                            // This runs on every call, so calling it again on the same package
                            // adds the charge a second time.
                            amt.Value = (resp.TransportationAmount + App.Shipping.Support.ShipmentHelpers.ft(amt.Value)).ToString();
                        }
                    }
                }
            }                

            // Rates are read back by tracking number after booking, so this must run after the
            // shipment is created.
            var rate = proxy.CreateShipment(site, Shipment, Package, service, packageResults.ShipResult.TrackingNumber);
            if (rate != null)
            {
                // Update the fee rates that the package requests that we ultimately deferred to the API to populate
                packageResults.ShipResult.ShipPubRate = rate.TransportationAmount;
                packageResults.ShipResult.ShipNegRate = rate.TransportationAmount;
                packageResults.ShipResult.ShipWeight = rate.Units;
                shipmentResults.ShipResult.Zone = rate.Zone;

                if (rate.ExpectedDeliveryDate != null)
                {
                    packageResults.ShipResult.DeliveryDateTime = new PackageShipResultDeliveryDateTime()
                    {
                        Date = rate.ExpectedDeliveryDate.Value
                    };
                }

                var fuelCharge = packageResults.SpecialServiceCharges.FirstOrDefault(x => x.SpecialServiceName.Equals("Fuel Surcharge", StringComparison.InvariantCultureIgnoreCase));
                if (fuelCharge != null)
                {
                    fuelCharge.NegCharge = rate.FuelSurchargeAmount;
                    fuelCharge.PubCharge = rate.FuelSurchargeAmount;
                    // The fuel charge is taken out of the base rate and kept as its own line, so
                    // the total stays the same and the amount is not counted twice.
                    packageResults.ShipResult.ShipPubRate -= rate.FuelSurchargeAmount;
                    packageResults.ShipResult.ShipNegRate -= rate.FuelSurchargeAmount;
                }

                var collectOnDelivery = packageResults.SpecialServiceCharges.FirstOrDefault(x => x.SpecialServiceName.Equals("Collect on Delivery", StringComparison.InvariantCultureIgnoreCase));
                if (collectOnDelivery != null)
                {
                    collectOnDelivery.NegCharge = rate.CodFee;
                    collectOnDelivery.PubCharge = rate.CodFee;
                    // The COD fee is split out of the base rate the same way as the fuel charge.
                    packageResults.ShipResult.ShipPubRate -= rate.CodFee;
                    packageResults.ShipResult.ShipNegRate -= rate.CodFee;
                }
            }
        }

        /// <summary>
        /// Returns only the special services this service needs that the package does not already
        /// have.
        /// </summary>
        protected override System.Collections.Generic.List<WeltaZo.Integration.DataObjects.Shipping.SpecialService> GetSpecialServices()
        {
            var retVal = new List<SpecialService>();
            var pelretoSpecialServices = service.aeX(Shipment, Package);
            foreach (var spclNeeded in pelretoSpecialServices)
            {
                if (!Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, spclNeeded.SpecialServiceName))
                {
                    retVal.Add(spclNeeded);
                }
            }
            return retVal;
        }

        protected override string AssignTrackingNumber()
        {
            return new GsoAccounts.GsoTrackingNumberProvider(Shipment, Package).BuildProNumber();
        }

        /// <summary>
        /// Every special service is listed at zero cost; the real fees are filled in by gY after
        /// booking.
        /// </summary>
        protected override List<WeltaZo.Integration.SpecialServiceCharge> GetSpecialServiceRates(WeltaZo.Integration.DataObjects.Rating.PackageRate rate)
        {
            if (Package.SpecialServices == null)
            {
                return new List<WeltaZo.Integration.SpecialServiceCharge>();
            }

            // Packages with special services need a site service here; any other kind of requested
            // service throws.
            if (!(Shipment.ShipmentInfo.RequestedService.Item is SiteService))
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequired, Shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, Shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber);
            }

            var retVal = new List<WeltaZo.Integration.SpecialServiceCharge>();
            foreach (var special in Package.SpecialServices)
            {
                var rateResult = new WeltaZo.Integration.SpecialServiceCharge(special.SpecialServiceName)
                {
                    NegCharge = 0.0m,
                    PubCharge = 0.0m
                };

                retVal.Add(rateResult);
            }
            return retVal;
        }
    }
}
