using System;
using System.Collections.Generic;
using System.Linq;
using at;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using NE;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;
using Shipment = WeltaZo.Core.Shipment;

namespace bRZ
{
    /// <summary>
    /// LSO specific special service info.
    /// </summary>
    internal class LsoSpecialServiceInfo : at.ShippingService
    {
        /// <summary>
        /// Surcharge names that should extend fuel surcharge.
        /// </summary>
        public string[] FuelSurchargeExtensionNames = { "Saturday Delivery", "Residential Delivery", "Delivery Area Surcharge", "Delivery Area Surcharge Residential", "Extended Area Surcharge", "Extended Area Surcharge Residential", "Collect On Delivery" };


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="siteServiceCode"></param>
        public LsoSpecialServiceInfo(string siteName, string siteServiceCode)
            : base(siteName, "LSO", siteServiceCode)
        {
        }


        /// <summary>
        /// Gets a list of special services to bill for a freight shipment.
        /// </summary>
        /// <param name="shipment">Shipment info.</param>
        /// <returns>Special services to bill.</returns>
        public virtual List<SpecialService> GetAccessorialsForFreight(Shipment shipment)
        {
            // Freight always bills exactly one entry, the fuel surcharge. The kA result is not
            // checked for null here, unlike in GetAccessorialsForShipment.
            return new List<SpecialService>
            {
                GetSpecialServiceByName(LsoSurcharges.FUEL_SURCHARGE)
            };
        }


        /// <summary>
        /// Gets a list of special services to ship for the shipment.
        /// </summary>
        /// <param name="shipment">Shipment info.</param>
        /// <param name="package">The package to evaluate.</param>
        /// <returns>List of special services to include in the shipment</returns>
        public virtual List<SpecialService> GetAccessorialsForShipment(Shipment shipment, Package package)
        {
            // Order of the list: fuel, then large package or additional handling (never both, see
            // DalsalorRules), then the address surcharges.
            List<SpecialService> accessorials = new List<SpecialService>();
            SpecialService fuelSurcharge = GetSpecialServiceByName(LsoSurcharges.FUEL_SURCHARGE);
            if (fuelSurcharge != null)
            {
                accessorials.Add(fuelSurcharge);
            }
            // Large package
            if (HasLargePackageSurcharge(package))
            {
                SpecialService lrgPackageSurcharge = GetSpecialServiceByName(LsoSurcharges.LARGE_PACKAGE_SURCHARGE);
                if (lrgPackageSurcharge != null)
                {
                    accessorials.Add(lrgPackageSurcharge);
                }
            }
            if (HasAdditionalHandlingSurcharge(package))
            {
                SpecialService ahSurcharge = GetSpecialServiceByName(LsoSurcharges.ADDITIONAL_HANDLING_SURCHARGE);
                if (ahSurcharge != null)
                {
                    accessorials.Add(ahSurcharge);
                }
            }
            // Check for residential surcharge
            bool isResidential = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package).ContainsName(LsoAccessorials.RESIDENTIAL_DELIVERY_SURCHARGE);
            List<SpecialService> accessorialSurcharges = GetAddressSurcharges(shipment, SpecialServiceType.Item, isResidential);
            if (accessorialSurcharges != null && accessorialSurcharges.Count() > 0)
            {
                accessorials.AddRange(accessorialSurcharges);
            }
            return accessorials;
        }


        /// <summary>
        /// Gets the surcharges that apply to the destination address of the shipment.
        /// </summary>
        /// <param name="shipment">Shipment info.</param>
        /// <param name="appliesTo">Type the surcharge(s) apply to</param>
        /// <param name="isResidential">Indicates whether the destination is a residential address.</param>
        /// <returns>Sepcial service to ship.</returns>
        protected virtual List<SpecialService> GetAddressSurcharges(Shipment shipment, SpecialServiceType appliesTo, bool isResidential)
        {
            List<SpecialService> accessorials = new List<SpecialService>();
            // For residential deliveries, an area surcharge is swapped for its residential variant
            // when that variant is set up. If it is not, the plain surcharge is used.
            foreach (string specialServiceName in GetSurchargesForAddress(shipment.ShipmentInfo.ShipToAddress))
            {
                if (isResidential)
                {
                    if (LsoAccessorials.DELIVERY_AREA_SURCHARGE.Equals(specialServiceName, StringComparison.OrdinalIgnoreCase))
                    {
                        ApplySpecialServiceIfContains(accessorials, appliesTo, LsoAccessorials.DELIVERY_AREA_SURCHARGE_RES, LsoAccessorials.DELIVERY_AREA_SURCHARGE);
                        continue;
                    }
                    if (LsoAccessorials.EXTENDED_AREA_SURCHARGE.Equals(specialServiceName, StringComparison.OrdinalIgnoreCase))
                    {
                        ApplySpecialServiceIfContains(accessorials, appliesTo, LsoAccessorials.EXTENDED_AREA_SURCHARGE_RES, LsoAccessorials.EXTENDED_AREA_SURCHARGE);
                        continue;
                    }
                }
                // Any other address surcharge is added under its own name, provided it is set up
                // and of the requested type.
                ApplySpecialServiceIfContains(accessorials, appliesTo, specialServiceName);
            }
            return accessorials;
        }


        /// <summary>
        /// Adds the first special service whose name matches
        /// </summary>
        /// <param name="accessorials">The list to apply to</param>
        /// <param name="appliesTo">The type the surcharge applies to.</param>
        /// <param name="surchargeNames">Surcharge names</param>
        protected virtual void ApplySpecialServiceIfContains(List<SpecialService> accessorials, SpecialServiceType appliesTo, params string[] surchargeNames)
        {
            // Names are tried in the order given, and at most one service is added. For example,
            // ("... Residential", "...") adds the residential surcharge if it qualifies, and
            // otherwise the plain one.
            foreach (string specialServiceName in surchargeNames)
            {
                if (IsSpecialServiceSupported(specialServiceName))
                {
                    SpecialService sSvc = GetSpecialServiceByName(specialServiceName);
                    if (sSvc != null && sSvc.SpecialServiceType == appliesTo)
                    {
                        accessorials.Add(GetSpecialServiceByName(specialServiceName));
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Gets the names of the special services that apply to a specific address
        /// </summary>
        /// <param name="address">The address</param>
        /// <returns>The list of special services</returns>
        protected virtual IEnumerable<string> GetSurchargesForAddress(Address address)
        {
            AddressInfo addressInfo = App.Shipping.Support.ShipmentHelpers.ConvertAddress(address);
            // Only the surcharge names (lk) are kept from the lookup for the destination.
            return NE.AddressSurcharges.GetSurcharges(SiteName, CarrierName, Abbreviation, addressInfo, null).ConvertAll(x => x.SpecialServiceName);
        }


        /// <summary>
        /// Gets whether mode "E" is set.
        /// </summary>
        /// <summary>The LSO carrier service code (rstCarrierServices.ServiceCode) of the service.</summary>
        public string CarrierServiceCode
        {
            get { return Abbreviation; }
        }

        /// <summary>The LSO service to Mexico (LSOM).</summary>
        public bool IsMexicoService
        {
            get { return string.Equals(Abbreviation, "LSOM", StringComparison.InvariantCultureIgnoreCase); }
        }

        /// <summary>The LSO plus service (LSOP).</summary>
        public bool IsPlusService
        {
            get { return string.Equals(Abbreviation, "LSOP", StringComparison.InvariantCultureIgnoreCase); }
        }

        /// <summary>An LSO noon service (its name says Noon).</summary>
        public bool IsNoonService
        {
            get { return (Name ?? string.Empty).IndexOf("Noon", StringComparison.InvariantCultureIgnoreCase) >= 0; }
        }

        public virtual bool IsExtendedRateSurchargesActive
        {
            get
            {
                return ServiceCode.Equals("E", StringComparison.InvariantCultureIgnoreCase);
            }
        }


        /// <summary>
        /// Gets whether mode "B" is set.
        /// </summary>
        public virtual bool IsBoxFoxActive
        {
            get
            {
                return ServiceCode.Equals("B", StringComparison.InvariantCultureIgnoreCase);
            }
        }


        /// <summary>
        /// Gets whether mode "G" is set.
        /// </summary>
        public virtual bool IsGarramientiActive
        {
            get
            {
                return ServiceCode.Equals("G", StringComparison.InvariantCultureIgnoreCase);
            }
        }


        /// <summary>
        /// Gets whether mode "W" is set.
        /// </summary>
        public virtual bool IsNorthwestFreightwaysActive
        {
            get
            {
                return ServiceCode.Equals("W", StringComparison.InvariantCultureIgnoreCase);
            }
        }


        /// <summary>
        /// Gets whether mode "M" is set.
        /// </summary>
        public virtual bool IsMcManusActive
        {
            get
            {
                return ServiceCode.Equals("M", StringComparison.InvariantCultureIgnoreCase);
            }
        }


        /// <summary>
        /// Gets whether mode "V" is set.
        /// </summary>
        public virtual bool IsValleyStarActive
        {
            get
            {
                return ServiceCode.Equals("V", StringComparison.InvariantCultureIgnoreCase);
            }
        }


        /// <summary>
        /// Gets whether mode "N" is set.
        /// </summary>
        public virtual bool IsNevadaMotorActive
        {
            get
            {
                return ServiceCode.Equals("N", StringComparison.InvariantCultureIgnoreCase);
            }
        }


        /// <summary>
        /// Gets whether mode "2" is set.
        /// </summary>
        public virtual bool IsD2DActive
        {
            get
            {
                return ServiceCode.Equals("2", StringComparison.InvariantCultureIgnoreCase);
            }
        }


        /// <summary>
        /// Gets whether one of the modes "E", "B", "G", "2" or "N" is set.
        /// </summary>
        public virtual bool IsLookupActive
        {
            // "W", "M" and "V" are deliberately not in this list, even though they have their own
            // mode flags. The comparison here is case-sensitive, unlike the flag properties above.
            get
            {
                switch (ServiceCode)
                {
                    case "E":
                        return true;
                    case "B":
                        return true;
                    case "G":
                        return true;
                    case "2":
                        return true;
                    case "N":
                        return true;
                    default:
                        return false;
                }
            }
        }


        /// <summary>
        /// Gets whether the special service type is supported.
        /// </summary>
        /// <param name="specialServiceName">Special service name.</param>
        /// <returns>Whether the special service type is supported.</returns>
        public bool IsSpecialServiceTypeSupported(string specialServiceName)
        {
            if (string.IsNullOrEmpty(specialServiceName))
            {
                return false;
            }
            // This list decides which surcharges LsoSurchargeRateInfo folds into the fuel
            // surcharge amount. A null or empty name is never included.
            return FuelSurchargeExtensionNames.Contains(specialServiceName, StringComparer.InvariantCultureIgnoreCase);
        }


        /// <summary>
        /// Gets whether the shipment qualifies as a large package.
        /// </summary>
        /// <param name="package">The package to evaluate.</param>
        /// <returns>Whether the shipment qualifies</returns>
        protected virtual bool HasLargePackageSurcharge(Package package)
        {
            return DalsalorRules.HasLargePackageSurcharge(package);
        }


        /// <summary>
        /// Gets whether the shipment qualifies as additional handling.
        /// </summary>
        /// <param name="package">The package to evaluate.</param>
        /// <returns>Whether the shipment qualifies</returns>
        protected virtual bool HasAdditionalHandlingSurcharge(Package package)
        {
            return DalsalorRules.HasAdditionalHandlingSurcharge(package);
        }


        /// <summary>
        /// Names of the package surcharges.
        /// </summary>
        internal class LsoSurcharges
        {
            public static string FUEL_SURCHARGE = "Fuel Surcharge";
            public static string LARGE_PACKAGE_SURCHARGE = "Large Package Surcharge";
            public static string ADDITIONAL_HANDLING_SURCHARGE = "Additional Handling";
        }


        /// <summary>
        /// Names of the delivery surcharges.
        /// </summary>
        internal class LsoAccessorials
        {
            public static string RESIDENTIAL_DELIVERY_SURCHARGE = "Residential Delivery";
            public static string DELIVERY_AREA_SURCHARGE = "Delivery Area Surcharge";
            public static string DELIVERY_AREA_SURCHARGE_RES = "Delivery Area Surcharge Residential";
            public static string EXTENDED_AREA_SURCHARGE = "Extended Area Surcharge";
            public static string EXTENDED_AREA_SURCHARGE_RES = "Extended Area Surcharge Residential";
        }


        /// <summary>
        /// Size and weight rules for the large package and additional handling surcharges.
        /// </summary>
        internal class DalsalorRules
        {
            /// <summary>
            /// Thresholds are in the package's own weight and length units. Being exactly at a
            /// limit does not trigger a surcharge, because every check uses a strict &gt;.
            /// </summary>
            public static int AdditionalHandlingMaxWeight = 70;
            public static int AdditionalHandlingMaxSide = 60;
            public static int LargePackageMaxWeight = 150;
            public static int LargePackageMaxLength = 72;
            public static int LargePackageMaxLengthPlusGirth = 130;


            public static bool HasLargePackageSurcharge(Package package)
            {
                if (package == null)
                {
                    return false;
                }
                return HasLargePackageSurcharge(package.Length, package.Width, package.Height, package.ActualWeight);
            }


            public static bool HasLargePackageSurcharge(WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo)
            {
                if (packageInfo == null)
                {
                    return false;
                }
                return HasLargePackageSurcharge(packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight, packageInfo.ActualWeight);
            }


            public static bool HasLargePackageSurcharge(int length, int width, int height, decimal weight)
            {
                // Weight, length and length plus girth are each enough on their own. Length is
                // measured as given, and the sides are not sorted first.
                if (weight > LargePackageMaxWeight)
                {
                    return true;
                }
                if (length > LargePackageMaxLength)
                {
                    return true;
                }
                return GetLengthPlusGirth(length, width, height) > LargePackageMaxLengthPlusGirth;
            }


            public static bool HasAdditionalHandlingSurcharge(Package package)
            {
                if (package == null)
                {
                    return false;
                }
                return HasAdditionalHandlingSurcharge(package.Length, package.Width, package.Height, package.ActualWeight);
            }


            public static bool HasAdditionalHandlingSurcharge(WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo)
            {
                if (packageInfo == null)
                {
                    return false;
                }
                return HasAdditionalHandlingSurcharge(packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight, packageInfo.ActualWeight);
            }


            /// <summary>
            /// Large package takes priority. For example, a 160 lb package qualifies as large, so
            /// it is never also charged for additional handling.
            /// </summary>
            public static bool HasAdditionalHandlingSurcharge(int length, int width, int height, decimal weight)
            {
                // A large package is not additionally charged for handling
                if (HasLargePackageSurcharge(length, width, height, weight))
                {
                    return false;
                }
                if (weight > AdditionalHandlingMaxWeight)
                {
                    return true;
                }
                if (length > AdditionalHandlingMaxSide || width > AdditionalHandlingMaxSide || height > AdditionalHandlingMaxSide)
                {
                    return true;
                }
                // This optional check is controlled by the LSO settings AHSecondSide and
                // AHSecondSideMinValue. It looks only at width and height, and is skipped when the
                // minimum value setting does not parse.
                if (IsSecondSideCheckEnabled)
                {
                    int? secondSideMin = SecondSideMinValue;
                    if (secondSideMin.HasValue)
                    {
                        if (width > secondSideMin.Value || height > secondSideMin.Value)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }


            private static int GetLengthPlusGirth(int length, int width, int height)
            {
                // Girth is twice width plus height. For example, 50x20x15 gives 50 + 40 + 30 =
                // 120, which is under the 130 limit.
                return length + 2 * width + 2 * height;
            }


            private static bool IsSecondSideCheckEnabled
            {
                get
                {
                    // Only the text "True" (any case) turns the check on. A missing or other value
                    // turns it off.
                    if (string.Compare(new CarrierData.RegionalCarrierProperties("LSO").GetProperty("AHSecondSide"), bool.TrueString, true) == 0)
                    {
                        return true;
                    }
                    return false;
                }
            }


            private static int? SecondSideMinValue
            {
                get
                {
                    return App.Shipping.Support.ShipmentHelpers.ParseInt(new CarrierData.RegionalCarrierProperties("LSO").GetProperty("AHSecondSideMinValue"));
                }
            }
        }
    }
}
