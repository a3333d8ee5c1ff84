/*
 * Decides which EAC surcharges apply to a shipment or a package, and holds the size limits behind
 * them. The shipment overload collects the fuel surcharge plus the shipment-level address
 * surcharges. The package overload collects the Large Package Surcharge, Additional Handling and
 * the package-level address surcharges. A package that counts as large never also gets Additional
 * Handling. Address surcharges come from NE.AddressSurcharges by destination and date. They are
 * kept only when the service setup supports them and their type matches the requested scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace Eac
{
    class EacSurchargeAvailability : at.ShippingService
    {
        /// <summary>
        /// These labels are summed into the base rate before other services are priced in
        /// EacShipmentAddService.DoRating. Matching ignores case.
        /// </summary>
        public string[] BaseRateSurchargeLabels = new string[] { "Saturday Delivery", "Residential Delivery", "Delivery Area Surcharge", SpecialServices.LargePackageSurcharge };

        public EacSurchargeAvailability(string siteName, string siteServiceCode)
            : base(siteName, "EAC", siteServiceCode)
        {
        }

        public virtual List<SpecialService> GetValidSpecialServices(WeltaZo.Core.Shipment shipment)
        {
            List<SpecialService> services = new List<SpecialService>();

            // The fuel surcharge is included only when the site's service setup supports it.
            if (IsSpecialServiceSupported(SpecialServices.FuelSurcharge))
            {
                services.Add(GetSpecialServiceByName(SpecialServices.FuelSurcharge));
            }

            // Only the first non-voided package supplies the ship date for the shipment-level
            // address surcharges.
            Package package = shipment.ShipmentInfo.Packages.FirstOrDefault(x => x.Status != PackageStatus.Voided);
            DateTime shipDate = package.ShipDateTime == null ? DateTime.Today : package.ShipDateTime.Date;

            List<SpecialService> appliesToShipmentServices = GetAddressSpecialServices(shipment, SpecialServiceType.Shipment, shipDate);
            if (appliesToShipmentServices != null && appliesToShipmentServices.Count() > 0)
            {
                services.AddRange(appliesToShipmentServices);
            }

            return services;
        }

        public virtual List<SpecialService> GetValidSpecialServices(WeltaZo.Core.Shipment shipment, Package package)
        {
            List<SpecialService> services = new List<SpecialService>();

            // Both checks run, but NeedsAdditionalHandling returns false for any large package, so
            // at most one of the two surcharges is added.
            if (IsLargePackage(package))
            {
                SpecialService service = GetSpecialServiceByName(SpecialServices.LargePackageSurcharge);
                if (service != null)
                {
                    services.Add(service);
                }
            }
            if (NeedsAdditionalHandling(package))
            {
                SpecialService service = GetSpecialServiceByName(SpecialServices.AdditionalHandling);
                if (service != null)
                {
                    services.Add(service);
                }                
            }

            DateTime packageShipDate = package.ShipDateTime == null ? DateTime.Now : package.ShipDateTime.Date;
            List<SpecialService> appliesToPackageServices = GetAddressSpecialServices(shipment, SpecialServiceType.Package, packageShipDate);
            if (appliesToPackageServices != null && appliesToPackageServices.Count() > 0)
            {
                services.AddRange(appliesToPackageServices);
            }

            return services;
        }

        public bool IsBaseRateSurcharge(string specialServiceName)
        {
            // A null or empty name is never a base-rate surcharge. Any other name is matched
            // against BaseRateSurchargeLabels, ignoring case.
            if (string.IsNullOrEmpty(specialServiceName))
            {
                return false;
            }

            return BaseRateSurchargeLabels.Contains(specialServiceName, StringComparer.InvariantCultureIgnoreCase);
        }

        protected virtual bool IsLargePackage(Package package)
        {
            // A package that already carries the service counts as large even when its dimensions
            // are within the limits.
            if (PackageHasSpecialService(package, SpecialServices.LargePackageSurcharge))
            {
                return true;
            }

            if (PackageLimits.ExceedsLargePackageLimits(package))
            {
                return true;
            }

            return false;
        }

        protected virtual bool NeedsAdditionalHandling(Package package)
        {
            // Large packages are excluded first. A package that already holds Additional Handling
            // also returns false, so the service is not offered twice.
            if (IsLargePackage(package))
            {
                return false;
            }

            if (PackageHasSpecialService(package, SpecialServices.AdditionalHandling))
            {
                return false;
            }

            DateTime shipDate = package.ShipDateTime == null ? DateTime.Now : package.ShipDateTime.Date;
            // The ship weight is computed with zone 0 and unboxed set to false. It matters only
            // when the EvalDimWeightForAdditionalHandling property is true.
            PackageWeight packageWeight = new Carriers.Rates.MinimumWeightCalculator(Fz.CarrierServiceInfo.GetCarrierService(SiteName, SiteServiceCode)).CalculateShipWeight(
                shipDate, package.ActualWeight, package.Length, package.Width, package.Height, 0, false);
            return PackageLimits.NeedsAdditionalHandling(package.ActualWeight, package.Length, package.Width, package.Height, packageWeight.ShipWeight);
        }

        protected virtual List<SpecialService> GetAddressSpecialServices(WeltaZo.Core.Shipment shipment, SpecialServiceType appliesTo, DateTime? shipDate)
        {
            List<SpecialService> services = new List<SpecialService>();

            foreach (string service in GetAddressSpecialServiceLabels(shipment.ShipmentInfo.ShipToAddress, shipDate))
            {
                if (IsSpecialServiceSupported(service))
                {
                    SpecialService specialService = GetSpecialServiceByName(service);
                    // Matching on type splits the address surcharges between the shipment overload
                    // and the package overload.
                    if (specialService != null && specialService.SpecialServiceType == appliesTo) // only care about ones that are appliesTo Type
                    {
                        services.Add(GetSpecialServiceByName(service));
                    }
                }
            }

            return services;
        }

        protected virtual IEnumerable<string> GetAddressSpecialServiceLabels(Address address, DateTime? shipDate)
        {
            AddressInfo addInfo = App.Shipping.Support.ShipmentHelpers.ConvertAddress(address);
            // Only the surcharge names are returned. Whether each one is supported is checked by
            // the caller.
            return NE.AddressSurcharges.GetSurcharges(SiteName, "EAC", Abbreviation, addInfo, shipDate).ConvertAll<string>(x => x.SpecialServiceName);
        }

        protected virtual bool PackageHasSpecialService(Package package, string specialServiceName)
        {
            // A package with no special services list has none of them.
            if (package.SpecialServices == null)
            {
                return false;
            }

            // Names are matched ignoring case, as in the other EAC name checks.
            SpecialService serviceFound = package.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals(specialServiceName, StringComparison.InvariantCultureIgnoreCase));

            return serviceFound != null;
        }

        /// <summary>
        /// All comparisons against these limits are strict, so a value equal to a limit never
        /// triggers.
        /// </summary>
        internal class PackageLimits
        {
            public static int DimensionalWeightConstant = 90;
            public static int ExclusiveLengthLimit = 96;
            public static int ExclusiveDimensionLimit = 130;
            public static int AdditionalHandlingWeightLimit = 70;
            public static int AdditionalHandlingLengthLimit = 48;
            public static int AdditionalHandlingDimensionalLimit = 30;
            public static int AdditionalHandlingDimensionalOthersLimit = 30;

            public static bool NeedsAdditionalHandling(decimal actualWeight, int length, int width, int height, decimal shipWeight)
            {
                // Any single test is enough. Example: 48 x 30 x 30 at weight 70 does not trigger
                // unless the ship-weight rule applies, but a length of 50 alone triggers because
                // it is over 48.
                if (actualWeight > AdditionalHandlingWeightLimit)
                {
                    return true;
                }

                if (length > AdditionalHandlingLengthLimit)
                {
                    return true;
                }

                if (width > AdditionalHandlingDimensionalLimit)
                {
                    return true;
                }

                if (height > AdditionalHandlingDimensionalOthersLimit)
                {
                    return true;
                }

                // The ship-weight test applies only when the carrier property enables it.
                // Otherwise the computed ship weight is ignored here.
                if (UnboxedPackageAdditionalHandlingIsCalculatedFromShipWeight && shipWeight > AdditionalHandlingWeightLimit)
                {
                    return true;
                }

                return false;
            }

            private static bool UnboxedPackageAdditionalHandlingIsCalculatedFromShipWeight
            {
                get
                {
                    // The property is read from the EAC carrier properties on every access. Only
                    // the text True, in any case, enables it, so a missing or different value
                    // means false.
                    string additionalHandlingAppliedBehavior = new CarrierData.RegionalCarrierProperties("EAC").GetProperty("EvalDimWeightForAdditionalHandling");
                    if (string.Compare(additionalHandlingAppliedBehavior, bool.TrueString, true) == 0)
                    {
                        return true;
                    }

                    return false;
                }
            }

            public static bool ExceedsLargePackageLimits(Package package)
            {
                // A null package is never large.
                if (package == null)
                {
                    return false;
                }

                return ExceedsLargePackageLimits(package.Length, package.Width, package.Height);
            }

            public static bool ExceedsLargePackageLimits(PackageInfo packageInfo)
            {
                if (packageInfo == null)
                {
                    return false;
                }

                return ExceedsLargePackageLimits(packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight);
            }

            public static bool ExceedsLargePackageLimits(int length, int width, int height)
            {
                // Length alone over 96 makes a package large; otherwise length plus girth must
                // exceed 130. Example: 40 x 30 x 20 gives 40 + 60 + 40 = 140, so it is large. 96 x
                // 10 x 10 gives 136, so it is large through girth.
                if (length > ExclusiveLengthLimit)
                {
                    return true;
                }

                return GetLengthPlusGirth(length, width, height) > ExclusiveDimensionLimit;
            }

            public static int GetLengthPlusGirth(int length, int width, int height)
            {
                // Dimensions are used in the order given. Nothing sorts them so that length is the
                // longest side.
                return length + (2 * width) + (2 * height);
            }
        }

        internal class SpecialServices
        {
            /// <summary>
            /// These display names are looked up by name across the EAC files. The fuel name is
            /// shared with StandardSpecialServices.
            /// </summary>
            public static string FuelSurcharge = StandardSpecialServices.FuelSurcharge;
            public static string LargePackageSurcharge = "Large Package Surcharge";
            public static string AdditionalHandling = "Additional Handling";
        }

        internal class StandardSpecialServices
        {
            public static string FuelSurcharge = "Fuel Surcharge";
            public static string CollectOnDelivery = "Collect on Delivery";
        }
    }
}
