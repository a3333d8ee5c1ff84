/*
 * Prices shipments for a freight carrier account through three classes. FreightCarrierShipment
 * adds automatic surcharges. When the account's FreightRateActive flag is set, it rates the whole
 * shipment as freight: freight items or packages become PackageInfo entries whose classes pass
 * through the behavior's FAK map, a GenFreightRate quote is taken, and grand totals are built from
 * that quote and from per-package results. For those accounts the base accounting-price adjustment
 * is skipped. FreightCarrierWeightCalculator picks the billable weight from the same account
 * properties. FreightCarrierSpecialServiceRate prices single special services and falls back to a
 * zero charge on rating errors.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

using NE;

using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using qg;
using at;
using Fz;
using App.Shipping.Support;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using RatingLookups;
namespace cbO
{
    /// <summary>
    /// Freight-carrier pricing on top of the base binding class: it supplies mandatory surcharges,
    /// rates freight shipments as a whole, and prices special services on a rate raised by
    /// adjustment charges.
    /// </summary>
    internal class FreightCarrierShipment : at.ShippingBindingDalsalorInformation
    {
        public FreightCarrierShipment(WeltaZo.Core.Shipment shipment)
            : base(shipment)
        { }

        /// <summary>
        /// Returns list of special service pub and neg rates.
        /// </summary>
        /// <returns></returns>
        protected override List<WeltaZo.Integration.DataObjects.Shipping.SpecialService> GetMandatorySpecialServices()
        {
            // The lookup service is keyed by the shipment's site, the account's carrier
            // abbreviation and the carrier service code, so names are resolved against that
            // service's list.
            var specialServiceListProvider = new at.ShippingService(this.Shipment.SiteName, this.Shipment.ShipmentInfo.SiteAccount.CarrierAbbreviation, this.GetCarrierServiceCode(this.Shipment));

            List<SpecialService> specialServices = new List<SpecialService>();
            // Automatic names already present on the shipment are skipped so they are not added
            // twice. Names the lookup cannot resolve (a null result) are dropped without error, so
            // the returned list may be empty.
            foreach (string special in this.GetAutomaticSpecialServiceNames())
            {
                if (!this.Shipment.HasShipmentSpecialService(special))
                {
                    SpecialService specialService = specialServiceListProvider.GetSpecialServiceByName(special);

                    if (specialService != null)
                    {
                        specialServices.Add(specialService);
                    }
                }
            }

            return specialServices;
        }

        /// <summary>
        /// Fuel Surcharge is always first. California Compliance Surcharge follows when either end
        /// of the shipment passes the checks below, so the list has one or two names.
        /// </summary>
        protected List<string> GetAutomaticSpecialServiceNames()
        {
            List<string> result = new List<string>();

            result.Add("Fuel Surcharge");

            if (this.IsOriginInCalifornia() || this.IsDestinationInCalifornia())
            {
                result.Add("California Compliance Surcharge");
            }

            return result;
        }

        protected bool IsOriginInCalifornia()
        {
            // The origin comes from the site's address and is compared case-sensitively with
            // exactly "CA", so "ca" or "California" does not match.
            return at.dD.dK.eA(this.Shipment.SiteName).SiteAddress.State == "CA";
        }

        protected bool IsDestinationInCalifornia()
        {
            // Only addresses whose country passes CountryLookup.IsUsJurisdiction are checked; any
            // other country returns false without reading the postal code.
            if (CountryLookup.IsUsJurisdiction(this.Shipment.ShipmentInfo.ShipToAddress.CountryName))
            {
                int zip = this.ParseZip5(this.Shipment.ShipmentInfo.ShipToAddress.PostalCode);

                // The parsed value is tested against three inclusive ranges. For example, "92101"
                // gives 92101, which lies in 91000–92899 and returns true, while 90950 falls in
                // the gap after 90899 and returns false.
                if ((zip >= 90000) && (zip <= 90899)) return true;
                if ((zip >= 91000) && (zip <= 92899)) return true;
                if ((zip >= 93000) && (zip <= 96199)) return true;
            }

            return false;
        }

        protected int ParseZip5(string zip)
        {
            if (!string.IsNullOrEmpty(zip))
            {
                // The code is left-padded with zeros to five characters and cut to its first five
                // before ShipmentHelpers.fr is applied, so "9021" becomes "09021" and "94105-1234"
                // becomes "94105". Null or empty input returns 0, which matches no range.
                return ShipmentHelpers.fr(zip.PadLeft(5, '0').Substring(0, 5));
            }

            return 0;
        }

        /// <summary>
        /// Gets the shipment rate quote.
        /// </summary>
        /// <param name="shipmentResults">The shipment results.</param>
        /// <param name="behavior">The behavior.</param>
        protected override void SetTotalRateAccessorialAmounts(WeltaZo.Integration.ShipmentAuditData shipmentResults, ShipShipmentBehavior behavior)
        {
            GenAccountProperties properties = this.CarrierAccountProperties;
            // The FAK map is built before the rating check, so a duplicate freight class in the
            // behavior throws even for accounts that do not rate freight.
            StringDictionary faks = this.GetFreightAdjustmentFactors(behavior);

            // Everything below runs only for freight-rated accounts; otherwise shipmentResults is
            // left untouched and Processed is not set here.
            if (properties.FreightRateActive.GetValueOrDefault())
            {
                List<PackageInfo> packages = new List<PackageInfo>();

                // Use frieght details from shipment if exists, otherwise generate a freight detail based on information
                if ((this.Shipment.ShipmentInfo.FreightDetail != null) && (this.Shipment.ShipmentInfo.FreightDetail.FreightItems != null) && (this.Shipment.ShipmentInfo.FreightDetail.FreightItems.Length > 0))
                {
                    // Freight items carry no dimensions, so their dimensions are sent as zero;
                    // only weight and the mapped class are passed.
                    foreach (FreightItem freightItem in this.Shipment.ShipmentInfo.FreightDetail.FreightItems)
                    {
                        PackageInfo packageInfo = new PackageInfo()
                        {
                            ActualWeight = freightItem.Weight,
                            DimHeight = 0,
                            DimLength = 0,
                            DimWidth = 0,
                            FreightClass = this.MapFreightClass(freightItem.FreightClass, faks)
                        };

                        packages.Add(packageInfo);
                    }
                }
                else
                {
                    // Without freight items, each package supplies its own weight, dimensions and
                    // class, mapped through the same FAK table.
                    foreach (Package package in this.Shipment.ShipmentInfo.Packages)
                    {
                        PackageInfo packageInfo = new PackageInfo()
                        {
                            ActualWeight = package.ActualWeight,
                            DimHeight = package.Height,
                            DimLength = package.Length,
                            DimWidth = package.Width,
                            FreightClass = this.MapFreightClass(package.FreightClass, faks)
                        };

                        packages.Add(packageInfo);
                    }
                }

                // Only city, state, postal code and country are sent, with the country tagged as a
                // three-character ISO code.
                AddressInfo destAddress = new AddressInfo();
                destAddress.City = this.Shipment.ShipmentInfo.ShipToAddress.City;
                destAddress.Country = this.Shipment.ShipmentInfo.ShipToAddress.CountryName;
                destAddress.CountryIsoType = CountryIsoType.ThreeCharacter;
                destAddress.State = this.Shipment.ShipmentInfo.ShipToAddress.State;
                destAddress.Zip = this.Shipment.ShipmentInfo.ShipToAddress.PostalCode;

                // Special services are excluded from this quote, and accessorial charges are read
                // from the returned rate by DoGetAccessorialCharges below. The ship date comes
                // from the first package. Company, discount and minimum rate can each be
                // overridden by the behavior.
                PackageRate rate = new WeltaZo.AppModules.Gen.GenFreightRate(this.Shipment.SiteName, this.Shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode, this.Shipment.ShipmentInfo.ShipResult.ShippingService.CarrierAbbreviation,
                                                               this.Shipment.ShipmentInfo.SiteAccount.SiteAccountName, this.Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, this.Shipment.ShipmentInfo.Packages[0].ShipDateTime.Date,
                                                               destAddress, packages, this.GetFreightCompany(properties, behavior),
                                                               this.GetFreightDiscount(properties, behavior), this.GetFreightMinimumRate(behavior))
                { IncludeSpecialServices = false }.GetRate();


                // The shipment-level rate and weight totals come straight from the freight quote
                // and replace any earlier values; the shipment handling charge is copied from the
                // shipment itself.
                shipmentResults.SpecialServiceCharges = this.DoGetAccessorialCharges(rate);
                shipmentResults.ShipResult.TotalShipPubRate = rate.PubRate;
                shipmentResults.ShipResult.TotalShipNegRate = rate.NegRate;
                shipmentResults.ShipResult.TotalShipWeight = rate.PackageWeight.ShipWeight;
                shipmentResults.ShipResult.ShipmentHandlingCharge = this.Shipment.ShipmentInfo.ShipmentHandlingCharge;


                // Accessorial charges are added onto whatever ShipmentSpecialServicePubRate and
                // ShipmentSpecialServiceNegRate already hold; unlike the package totals below,
                // these two are not set to zero first.
                foreach (WeltaZo.Integration.SpecialServiceCharge specialServiceResult in shipmentResults.SpecialServiceCharges)
                {
                    shipmentResults.ShipResult.ShipmentSpecialServicePubRate += specialServiceResult.PubCharge;
                    shipmentResults.ShipResult.ShipmentSpecialServiceNegRate += specialServiceResult.NegCharge;
                }

                decimal packageHandlingCharge = 0;

                // Package special-service totals are reset before summing, so running this method
                // again does not double them.
                shipmentResults.ShipResult.TotalPackageSpecialServicePubRate = 0M;
                shipmentResults.ShipResult.TotalPackageSpecialServiceNegRate = 0M;

                // Only packages that have a ship result and are rated, rated-shipping or shipped
                // contribute to the totals. The first of them supplies ResultCode if it is still 0.
                foreach (Package package in this.Shipment.ShipmentInfo.Packages.Where(x => (x.ShipResult != null) && ((x.Status == PackageStatus.Rated) || (x.Status == PackageStatus.RatedShipping) || (x.Status == PackageStatus.Shipped))))
                {
                    if (shipmentResults.ResultCode == 0)
                    {
                        shipmentResults.ResultCode = package.InternalIdentifier;
                    }

                    shipmentResults.ShipResult.TotalPackageSpecialServicePubRate += package.ShipResult.PackageSpecialServicePubRate;
                    shipmentResults.ShipResult.TotalPackageSpecialServiceNegRate += package.ShipResult.PackageSpecialServiceNegRate;
                    packageHandlingCharge += package.ShipResult.PackageHandlingCharge;
                }

                // Both handling charges go into the public and the negotiated grand totals alike.
                // Example: ship pub 100, shipment specials 15, shipment handling 5, package
                // specials 8 and package handling 2 give a GrandTotalPubRate of 130.
                shipmentResults.ShipResult.GrandTotalPubRate = shipmentResults.ShipResult.TotalShipPubRate +
                                                       shipmentResults.ShipResult.ShipmentSpecialServicePubRate +
                                                       shipmentResults.ShipResult.ShipmentHandlingCharge +
                                                       shipmentResults.ShipResult.TotalPackageSpecialServicePubRate +
                                                       packageHandlingCharge;
                shipmentResults.ShipResult.GrandTotalNegRate = shipmentResults.ShipResult.TotalShipNegRate +
                                                       shipmentResults.ShipResult.ShipmentSpecialServiceNegRate +
                                                       shipmentResults.ShipResult.ShipmentHandlingCharge +
                                                       shipmentResults.ShipResult.TotalPackageSpecialServiceNegRate +
                                                       packageHandlingCharge;

                // Processed is set only on the freight path, after all totals are written.
                shipmentResults.Processed = true;
            }
        }

        /// <summary>
        /// Apply additional customization to the pub rate assigned to a carrier during rating.
        /// </summary>
        protected override void DoAdjustAccountingPrices(WeltaZo.Integration.ShipmentAuditData shipmentResults)
        {
            // Freight-rated accounts keep the totals computed in SetTotalRateAccessorialAmounts;
            // only other accounts get the base adjustment.
            if (this.CarrierAccountProperties.FreightRateActive.GetValueOrDefault())
            {
                return;
            }

            base.DoAdjustAccountingPrices(shipmentResults);
        }

        protected override void SetConsolidatingFeesAccessorialAmount(WeltaZo.Integration.ShipmentAuditData shipmentResults, ConsolidationResult consolidationResult)
        {
            base.SetConsolidatingFeesAccessorialAmount(shipmentResults, consolidationResult);
        }

        protected override SpecialServiceCharge DoRating(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            // The requested service is priced against a rate raised by every adjustment-type
            // service in the list.
            cci adjustmentsSpecialServices = new cci();
            // adjustedRate starts from ShipmentHelpers.fK(rate). Each adjustment calculator is
            // passed rate, and its public and negotiated charges are added to adjustedRate.
            PackageRate adjustedRate = ShipmentHelpers.fK(rate);
            foreach (SpecialServiceInfo item in specialServiceInfoList)
            {
                if (this.IsAdjustmentSpecialService(item))
                {
                    SpecialServiceCharge ret = adjustmentsSpecialServices.CreateSpecialServiceRateCalculator(serviceInfo, item, rate, specialServiceInfoList).GetRate();
                    adjustedRate.PubRate = adjustedRate.PubRate + ret.PublicCharge;
                    adjustedRate.NegRate = adjustedRate.NegRate + ret.NegotiatedCharge;
                }
            }

            // Example: if adjustedRate starts at a public rate of 200 and the list holds
            // Residential Delivery at 20 and a "*FS" service at 10, the requested service is rated
            // on 230. If the requested service is itself an adjustment type in the list, its own
            // charge is part of that sum.
            return adjustmentsSpecialServices.CreateSpecialServiceRateCalculator(serviceInfo, specialServiceInfo, adjustedRate, specialServiceInfoList).GetRate();

        }

        /// <summary>
        /// Names match case-insensitively, by exact name, prefix or suffix. For example, "Fuel
        /// Surcharge *FS" and "Alternate Address" match, while "Fuel Surcharge" alone does not. A
        /// null item or an empty name is never an adjustment. Because the method is virtual, a
        /// subclass can widen or narrow the set.
        /// </summary>
        protected virtual bool IsAdjustmentSpecialService(SpecialServiceInfo item)
        {
            if ((item != null) && (!string.IsNullOrEmpty(item.SpecialServiceName)))
            {
                //this the list of adjustments we process from pelreto
                if (item.SpecialServiceName.Equals("Residential Delivery", StringComparison.OrdinalIgnoreCase)) return true;
                if (item.SpecialServiceName.Equals("Saturday Delivery", StringComparison.OrdinalIgnoreCase)) return true;
                if (item.SpecialServiceName.Equals("Delivery Area Surcharge", StringComparison.OrdinalIgnoreCase)) return true;
                if (item.SpecialServiceName.StartsWith("Alternate", StringComparison.OrdinalIgnoreCase)) return true;
                if (item.SpecialServiceName.EndsWith("Adjustment", StringComparison.OrdinalIgnoreCase)) return true;
                if (item.SpecialServiceName.Equals("Guaranteed Delivery", StringComparison.OrdinalIgnoreCase)) return true;
                if (item.SpecialServiceName.StartsWith("Guaranteed Delivery", StringComparison.OrdinalIgnoreCase)) return true;
                if (item.SpecialServiceName.EndsWith("Transportation Surcharge", StringComparison.OrdinalIgnoreCase)) return true;
                if (item.SpecialServiceName.EndsWith("*FS", StringComparison.OrdinalIgnoreCase)) return true;
                if (item.SpecialServiceName.EndsWith("*TS", StringComparison.OrdinalIgnoreCase)) return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the Freight Adjustment Factors for decreasing freight rates.
        /// </summary>
        /// <param name="behavior">Optional shipment behavior.</param>
        /// <returns>StringDictionary of FAKs.</returns>
        /// <exception cref="CarrierModuleException">Throws an exception if there is a coding defect in the shipment behavior.</exception>
        protected virtual StringDictionary GetFreightAdjustmentFactors(ShipShipmentBehavior behavior)
        {
            // Keys are freight classes and values are the FAK classes they are rated as;
            // StringDictionary keys compare case-insensitively. A missing behavior, property set
            // or list yields an empty map, which MapFreightClass treats as no mapping.
            StringDictionary faks = new StringDictionary();

            if ((behavior == null) || (behavior.FreightShipmentProperties == null) || (behavior.FreightShipmentProperties.FAKs == null))
            {
                return faks;
            }

            foreach (FAK item in behavior.FreightShipmentProperties.FAKs)
            {
                // The duplicate check only sees classes already added. Entries with an empty
                // FAKClass are never added, so a class repeated after an empty-FAK entry does not
                // throw.
                if (faks.ContainsKey(item.FreightClass))
                {
                    throw new CarrierModuleException(string.Format("FAK list contains duplicate freight class {0}", item.FreightClass));
                }

                if (!string.IsNullOrEmpty(item.FAKClass))
                {
                    faks.Add(item.FreightClass, item.FAKClass);
                }
            }

            return faks;
        }

        /// <summary>
        /// Example: with a map of "70" to "55", class "70" becomes "55" and "85" stays "85". A null
        /// or empty map returns the class unchanged.
        /// </summary>
        protected virtual string MapFreightClass(string freightClass, StringDictionary map)
        {
            if ((map == null) || (map.Count == 0))
            {
                return freightClass;
            }

            if (!map.ContainsKey(freightClass))
            {
                return freightClass;
            }

            return map[freightClass];
        }

        /// <summary>
        /// A non-empty company on the behavior overrides the account's FreightCompany; otherwise
        /// the account value is returned, even if it is empty.
        /// </summary>
        protected virtual string GetFreightCompany(GenAccountProperties properties, ShipShipmentBehavior behavior)
        {
            if ((behavior == null) || (behavior.FreightShipmentProperties == null) || string.IsNullOrEmpty(behavior.FreightShipmentProperties.FreightCompany))
            {
                return properties.FreightCompany;
            }

            return behavior.FreightShipmentProperties.FreightCompany;
        }

        /// <summary>
        /// The behavior's discount wins whenever its object is present, even if its Amount is zero.
        /// Otherwise the account discount is used, or 0 when the account has none.
        /// </summary>
        protected virtual decimal GetFreightDiscount(GenAccountProperties properties, ShipShipmentBehavior behavior)
        {
            if ((behavior == null) || (behavior.FreightShipmentProperties == null) || (behavior.FreightShipmentProperties.FreightDiscount == null))
            {
                return !properties.FreightDiscount.HasValue ? 0M : Convert.ToDecimal(properties.FreightDiscount);
            }

            return behavior.FreightShipmentProperties.FreightDiscount.Amount;
        }

        /// <summary>
        /// With no minimum on the behavior, 0 is passed to the freight quote.
        /// </summary>
        protected virtual decimal GetFreightMinimumRate(ShipShipmentBehavior behavior)
        {
            if ((behavior == null) || (behavior.FreightShipmentProperties == null) || (behavior.FreightShipmentProperties.FreightShipmentMinimumRate == null))
            {
                return 0M;
            }

            return behavior.FreightShipmentProperties.FreightShipmentMinimumRate.Amount;
        }

        /// <summary>
        /// Properties are looked up from the site's account on every read.
        /// SetTotalRateAccessorialAmounts reads them once into a local, and
        /// DoAdjustAccountingPrices reads them again. The as-cast yields null if stored properties
        /// are of another type.
        /// </summary>
        protected virtual GenAccountProperties CarrierAccountProperties
        {
            get
            {
                Account account = dD.dK.eA(this.Shipment.SiteName).GetAccount(this.Shipment.ShipmentInfo.SiteAccount);

                // When the account carries no stored properties, GenAccountDataAccess builds them from the
                // account.
                return ((account.AccountProperties == null) || (account.AccountProperties.Item == null))
                       ? WeltaZo.Management.GenAccountDataAccess.GetProperties(account)
                       : account.AccountProperties.Item as GenAccountProperties;
            }
        }

    }

    /// <summary>
    /// Chooses the billable weight for a package from the account's freight and rating flags, which
    /// are read once at construction.
    /// </summary>
    internal class FreightCarrierWeightCalculator : LN.WeightCalculator
    {
        protected readonly GenAccountProperties accountProperties;

        public FreightCarrierWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
            : base(siteName, siteServiceCode, siteAccountNumber)
        {
            Account account = dD.dK.eA(siteName).GetAccountByIdentifier(serviceInfo.CarrierAbbreviation, string.Empty, siteAccountNumber);
            // Properties are null when the account has none, and the override then always uses GetPublishedShipWeight.
            this.accountProperties = (account.AccountProperties != null) ? account.AccountProperties.Item as GenAccountProperties : null;
        }

        protected override decimal GetShipWeight(DateTime shipDateTime, string serviceCode, decimal actualWeight)
        {
            if (this.accountProperties != null)
            {
                // Custom weight handling applies only to accounts that are package-rated, not
                // freight-rated. Unrated accounts use GetShipWeight, and every other case uses GetPublishedShipWeight.
                if (this.accountProperties.FreightRateActive.GetValueOrDefault() == false)
                {
                    // Rated is compared with false, so an unset Rated skips the base call and goes
                    // on to the weight-break check.
                    if (this.accountProperties.Rated == false)
                    {
                        return base.GetShipWeight(shipDateTime, serviceCode, actualWeight);
                    }

                    // With ExceedsZeroByOnePoundTariff, a weight of 12.2 becomes 13; any other
                    // option falls through to the published weight.
                    if (this.accountProperties.PackageRateWeightBreak == PackageRateWeightBreakOption.ExceedsZeroByOnePoundTariff)
                    {
                        return this.RoundUpToInterval(actualWeight, 1);
                    }
                }
            }

            return base.GetPublishedShipWeight(shipDateTime, serviceCode, actualWeight);
        }

        /// <summary>
        /// Rounds up to the next multiple of interval: 12.2 with interval 1 gives 13, 12 stays 12,
        /// and zero or negative weights give one interval.
        /// </summary>
        protected decimal RoundUpToInterval(decimal value, decimal interval)
        {
            if (value <= 0) return interval;
            return (System.Math.Ceiling(value / interval) * interval);
        }
    }

    /// <summary>
    /// Prices one special service from a preset amount or the base worker, with a zero charge as
    /// fallback.
    /// </summary>
    internal class FreightCarrierSpecialServiceRate : SpecialServiceWorker
    {
        public FreightCarrierSpecialServiceRate(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        { }

        public override SpecialServiceCharge GetRate()
        {
            try
            {
                // The name comparison ignores case, and the Timekeeper check runs only when the
                // full list is available.
                if ((string.Compare(this.SpecialServiceInfo.SpecialServiceName, "California Compliance Surcharge", true) == 0) && (this.SpecialServiceInfoList != null))
                {
                    // Timekeeper is not a valid special service for WeltaZo's freight offering, so do not charge for it if included
                    if (this.SpecialServiceInfoList.Any(x => { var n = x.SpecialServiceName; return ((n != null) && (n.IndexOf("TimeKeeper", StringComparison.OrdinalIgnoreCase) >= 0)); }))
                    {
                        return new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName) { PublicCharge = 0, NegotiatedCharge = 0 };
                    }
                }

                // A positive OriginalAmount is charged as both the public and the negotiated
                // charge. A missing, zero or negative amount leaves pricing to the base worker.
                if (this.SpecialServiceInfo.OriginalAmount.HasValue)
                {
                    if (this.SpecialServiceInfo.OriginalAmount.Value > 0)
                    {
                        return new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName) { PublicCharge = this.SpecialServiceInfo.OriginalAmount.Value, NegotiatedCharge = this.SpecialServiceInfo.OriginalAmount.Value };
                    }
                }

                return base.GetRate();
            }
            catch (RatingException) { }

            // Reached only when a RatingException was caught, since every path inside the try
            // returns. The charge keeps the service name with both amounts at zero; other
            // exception types are not caught.
            return new SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName) { PublicCharge = 0, NegotiatedCharge = 0 };
        }
    }
}
