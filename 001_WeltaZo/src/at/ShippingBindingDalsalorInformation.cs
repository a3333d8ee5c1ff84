/*
 * Ships a shipment through its carrier module, then rates and records it, including accessorial
 * charges and a consolidation result. Execute fixes the order of steps. It ships each package
 * still in default status and adds mandatory special services. It then builds audit data and rates
 * accessorials against a package rate totalled from the shipped packages. Next it sets totals,
 * finalizes accounting and saves through rN.xV.hd. Last, it builds a ConsolidationResult, lets a
 * hook adjust it, applies the consolidated charge and passes the result to rN.xV.yr. Most steps
 * are protected virtual hooks, so a subclass can change one step without changing this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Rating;
using App.Shipping.Support;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;

namespace at
{
   internal class ShippingBindingDalsalorInformation : ShippingServices.ShipmentShipper
   {
      /// <summary>
      /// Set once in the constructor; every method reads the shipment through the Shipment
      /// property, not through its parameters.
      /// </summary>
      private readonly WeltaZo.Core.Shipment shipment;

      public ShippingBindingDalsalorInformation(WeltaZo.Core.Shipment shipment)
      {
         this.shipment = shipment;
      }

      public WeltaZo.Core.Shipment Shipment
      {
         get { return this.shipment; }
      }

      /// <summary>
      /// Ignores its parameter and reads the wrapped shipment; returns null when the requested
      /// service item is not a SiteService.
      /// </summary>
      protected virtual SiteService GetSiteService(WeltaZo.Core.Shipment shipment)
      {
         return (Shipment.ShipmentInfo.RequestedService.Item as SiteService);
      }

      /// <summary>
      /// Returns an empty string rather than null when the requested service is not a SiteService.
      /// </summary>
      protected virtual string GetCarrierServiceCode(WeltaZo.Core.Shipment shipment)
      {
         var siteService = (Shipment.ShipmentInfo.RequestedService.Item as SiteService);
         if (siteService == null) return string.Empty;

         return siteService.SiteServiceCode;
      }

      /// <summary>
      /// The base returns an empty list, so Execute adds no special services unless a subclass
      /// overrides this.
      /// </summary>
      protected virtual List<SpecialService> GetMandatorySpecialServices()
      {
         return new List<SpecialService>();
      }

      /// <summary>
      /// Builds one charge per special service, priced against the totalled package rate; returns
      /// an empty list when the shipment has no special services.
      /// </summary>
      protected virtual List<WeltaZo.Integration.SpecialServiceCharge> DoGetAccessorialCharges(PackageRate rate)
      {
         // This return comes before the SiteService check, so a missing service only throws when
         // there are special services to rate.
         if (Shipment.ShipmentInfo.SpecialServices == null) return new List<WeltaZo.Integration.SpecialServiceCharge>();

         var siteService = (Shipment.ShipmentInfo.RequestedService.Item as SiteService);
         if (siteService == null) throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShippingServiceRequired, Shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, Shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber);

         var result = new List<WeltaZo.Integration.SpecialServiceCharge>();

         // Every special service except the fuel surcharge (name compared ignoring case) is rated
         // on its own, in list order, with a fresh conversion of the shipment for each call.
         foreach (var specialServiceInfo in Shipment.ShipmentInfo.SpecialServices.Where(x => !x.SpecialServiceName.Equals("Fuel Surcharge", StringComparison.InvariantCultureIgnoreCase)))
         {
            var apiResult = Fz.CarrierRatingServiceFactory.Create(Shipment.SiteName, siteService.CarrierAbbreviation)
                                .CreateSpecialServiceRatingService(
                                  ShipmentHelpers.ConvertShipment(Shipment.ShipmentInfo),
                                   ShipmentHelpers.Convert(specialServiceInfo),
                                    rate,
                                     ShipmentHelpers.Convert(Shipment.ShipmentInfo, true))
                                .GetRate();


            var chargeAccessorial = ShipmentHelpers.ConvertSpecialServiceRate(apiResult);
            // Conversions that yield null are skipped, so the result can hold fewer charges than
            // there are special services.
            if (chargeAccessorial != null) result.Add(chargeAccessorial);
         }

         //FSC
         var fscSpecialService = Shipment.ShipmentInfo.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Fuel Surcharge", StringComparison.InvariantCultureIgnoreCase));
         // Only the first fuel surcharge entry is rated, after all the others, with the same rate
         // and special service list but through the overridable DoRating.
         if (fscSpecialService != null)
         {
            var fscResult = this.DoRating(ShipmentHelpers.ConvertShipment(Shipment.ShipmentInfo),
                                              ShipmentHelpers.Convert(fscSpecialService),
                                              rate,
                                              ShipmentHelpers.Convert(Shipment.ShipmentInfo, true));
            // Only a non-null rating is converted and added.
            if (fscResult != null) result.Add(ShipmentHelpers.ConvertSpecialServiceRate(fscResult));
         }

         return result;
      }

      /// <summary>
      /// Chooses the rating service by the carrier named in serviceInfo and returns its raw charge
      /// without conversion.
      /// </summary>
      protected virtual SpecialServiceCharge DoRating(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
      {
         var api = Fz.CarrierRatingServiceFactory.Create(Shipment.SiteName, serviceInfo.CarrierAbbreviation);
         var apiCallResult = api.CreateSpecialServiceRatingService(serviceInfo, specialServiceInfo, rate, specialServiceInfoList).GetRate();

         return apiCallResult;
      }

      /// <summary>
      /// Empty in the base; Execute calls it after the accessorial charges are attached and before
      /// accounting is finalized, so an override sees the charges and can set totals in time.
      /// </summary>
      protected virtual void SetTotalRateAccessorialAmounts(WeltaZo.Integration.ShipmentAuditData shipmentResults, ShipShipmentBehavior behavor)
      {
      }

      /// <summary>
      /// The base only turns off manifest printing; it runs before ApplyConsolidatedCharge, which
      /// therefore sees PrintManifest as false.
      /// </summary>
      protected virtual void SetConsolidatingFeesAccessorialAmount(WeltaZo.Integration.ShipmentAuditData shipmentResults, ConsolidationResult consolidationResult)
      {
         consolidationResult.PrintManifest = false;
      }

      /// <summary>
      /// Wraps one package and its site service in package audit data and saves it with the
      /// shipment results.
      /// </summary>
      protected virtual void DoRegisterConsolidation(WeltaZo.Integration.ShipmentAuditData shipmentResults, Package package, SiteService siteService)
      {
         var newRegisteredShipment = new WeltaZo.Integration.PackageAuditData(package, siteService);
         WeltaZo.Integration.Data.PackageDataProvider.SaveShipResults(shipmentResults, newRegisteredShipment);
      }

      /// <summary>
      /// Finalizes rating on the audit data for the wrapped shipment; Execute runs this before the
      /// results are saved.
      /// </summary>
      protected virtual void DoAdjustAccountingPrices(WeltaZo.Integration.ShipmentAuditData shipmentResults)
      {
         WeltaZo.Integration.ShipProcessor.FinalizeShipmentRating(shipmentResults, this.Shipment);
      }

      public override void Execute(ShipShipmentBehavior behavior)
      {
         // Prefers the service from an existing ship result over the requested one; this choice
         // selects the carrier module.
         var siteService = GetShippingService();
         ShippingServices.CarrierModuleService api = App.Shipping.Support.CarrierServiceFactory.CreateCarrier(Shipment.SiteName, siteService.CarrierAbbreviation);

         foreach (var package in Shipment.ShipmentInfo.Packages)
         {
            // Only packages still in the default status are shipped, so running Execute again
            // skips packages already in another status.
            if (package.Status == default(PackageStatus)) api.ShipPackage(Shipment, package);
         }

         var specialServices = GetMandatorySpecialServices();
         AddSpecialServices(specialServices);

         // The audit data takes the requested service item, not the one chosen by
         // GetShippingService above.
         var shipmentResults = new WeltaZo.Integration.ShipmentAuditData(Shipment, Shipment.ShipmentInfo.RequestedService.Item as SiteService);
         // The package rate is totalled from the package ship results as they stand at this point,
         // after the shipping loop.
         shipmentResults.SpecialServiceCharges = DoGetAccessorialCharges(BuildPackageRate(Shipment.ShipmentInfo));
         SetTotalRateAccessorialAmounts(shipmentResults, behavior);
         DoAdjustAccountingPrices(shipmentResults);
         // Saves the results only after totals and accounting are finalized.
         rN.xV.hd(shipmentResults);

         var consolidationResult = new ConsolidationResult(Shipment.ShipmentInfo.ShipmentIdentifier);
         SetConsolidatingFeesAccessorialAmount(shipmentResults, consolidationResult);
         WeltaZo.Integration.ShipProcessor.ApplyConsolidatedCharge(consolidationResult, shipmentResults, Shipment);
         // The consolidation result is built only after the shipment results are saved.
         rN.xV.yr(Shipment.ShipmentInfo, consolidationResult);
      }

      /// <summary>
      /// Returns the date part of the first non-void package with a ship result; otherwise
      /// DateTime.Now, which keeps the time of day.
      /// </summary>
      protected DateTime ShipDate
      {
         get
         {
            if (Shipment == null || Shipment.ShipmentInfo == null || Shipment.ShipmentInfo.Packages == null || Shipment.ShipmentInfo.Packages.Count() == 0) return DateTime.Now;

            var shippedPackage = Shipment.ShipmentInfo.Packages.FirstOrDefault(x => x.ShipResult != null && x.Status != PackageStatus.Void);
            if (shippedPackage != null) return shippedPackage.ShipResult.ShipDateTime.Date;

            return DateTime.Now;
         }
      }

      /// <summary>
      /// Totals over packages that have a ship result and are not void, e.g. two such packages
      /// weighing 3 and 4 with published rates 10 and 12 give weight 7 and rate 22; a void package
      /// adds nothing.
      /// </summary>
      private PackageRate BuildPackageRate(WeltaZo.Integration.DataObjects.Shipping.Shipment info)
      {
         var rate = new PackageRate();
         rate.PackageWeight = new PackageWeight();

         foreach (var package in info.Packages)
         {
            if (package.ShipResult != null && package.Status != PackageStatus.Void)
            {
               rate.PackageWeight.ActualWeight += package.ActualWeight;
               rate.PackageWeight.ShipWeight += package.ShipResult.ShipWeight;
               rate.PubRate += package.ShipResult.ShipPubRate;
               rate.NegRate += package.ShipResult.ShipNegRate;
            }
         }

         var firstShipped = info.Packages.FirstOrDefault(x => x.ShipResult != null && x.Status != PackageStatus.Void);
         if (firstShipped != null && firstShipped.ShipResult != null && firstShipped.ShipResult.ShipDateTime != null)
            rate.ShipDate = firstShipped.ShipResult.ShipDateTime.Date;
         else
            rate.ShipDate = DateTime.Now;

         // The zone is set only when the shipment itself has a ship result; otherwise it stays
         // unset.
         if (info.ShipResult != null) rate.Zone = new Zone() { ZoneNumber = info.ShipResult.Zone };

         return rate;
      }

      protected void AddSpecialServices(List<SpecialService> specialServices)
      {
         // A null list is ignored; each item is added to the shipment one at a time.
         if (specialServices == null) return;

         specialServices.ForEach(item => Shipment.AddShipmentSpecialService(item));
      }

      /// <summary>
      /// Falls back to the requested service item, which is null when it is not a SiteService.
      /// </summary>
      protected SiteService GetShippingService()
      {
         if (Shipment.ShipmentInfo.ShipResult != null && Shipment.ShipmentInfo.ShipResult.ShippingService != null)
            return Shipment.ShipmentInfo.ShipResult.ShippingService;

         return Shipment.ShipmentInfo.RequestedService.Item as SiteService;
      }
   }
}
