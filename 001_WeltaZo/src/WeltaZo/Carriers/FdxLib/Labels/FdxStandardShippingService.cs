/*
 * Classifies one shipping service code into fixed flags, each set in the constructor from
 * membership in a hard-coded code list. From those flags it derives the service type, carrier
 * code, package size checks and the default shipment special services. FdxShipService reads these
 * flags to choose its rating and label path. IsCod is not a list lookup: it is true for any code
 * outside the ground, additional-option and paper-rate lists. Nested classes hold the shared
 * special-service names, document type names and oversize limits.
 */
using WeltaZo.Integration.Shipping;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using System.Collections.Generic;
using System.Linq;
using System;

namespace WeltaZo.Carriers.FdxLib.Labels
{
    /// <summary>
    /// Summary description for FdxStandardShippingServices.
    /// </summary>
    internal class FdxStandardShippingService : FdxShippingService
    {
        /// <summary>
        /// These flags are fixed once construction ends. List.Contains makes each lookup exact and
        /// case-sensitive.
        /// </summary>
        private readonly bool isSupportAllocation;
        private readonly bool isGround;
        private readonly bool isReturnService;
        private readonly bool isReturnSpecificService;
        private readonly bool isAllowSpecialServiceAdditionalConfirmedandUnmade;

        /// <summary>
        /// The constructor turns this list into isGround, which makes ServiceType return "92" and
        /// enables the girth check.
        /// </summary>
        protected readonly List<string> ShippingServiceSignatureOption_RequiredIndirect = new List<string>(new string[] { "FDXG", "FDXH", "FDXIG" });
        /// <summary>
        /// Sets isReturnSpecificService, which makes FdxShipService skip charges entirely. It does
        /// not feed IsCod: these codes appear in none of IsCod's three lists, so IsCod is also true
        /// for them.
        /// </summary>
        protected readonly List<string> ShippingServiceCOD = new List<string>(new string[] { "FDXFRP", "FDXFRE", "FDXIFRP", "FDXIFRE" });
        /// <summary>
        /// Sets isReturnService. These codes are therefore excluded from IsCod.
        /// </summary>
        protected readonly List<string> ShippingServicePaperRateOption = new List<string>(new string[] { "FDX1AH", "FDX1H", "FDX2H", "FDX3H", "FDXI1H", "FDXI2H" });
        /// <summary>
        /// Sets isAllowSpecialServiceAdditionalConfirmedandUnmade, which also drives
        /// AllowSkipAutoRating and excludes these codes from IsCod.
        /// </summary>
        protected readonly List<string> AdditionalSpecialServiceOptionAllowed = new List<string>(new string[] { "FDXSPPSL", "FDXSPBPM", "FDXSPPS", "FDXSPMM", "FDXSPR", "FDXSPSTD" });
        
        /// <summary>
        /// Read only by IsSupportAllocation. Matching is by whole code, so a longer or lowercase
        /// code does not match.
        /// </summary>
        protected readonly List<string> ShippingServiceSupportAllocation = new List<string>()
        {
            "FDX1AOB",
            "FDX1AOBEL",
            "FDX1AOBL",
            "FDX1AOBM",
            "FDX1AOBS",
            "FDX1AOK",
            "FDX1AOL",
            "FDX1AOT",
            "FDX1OB",
            "FDX1OBEL",
            "FDX1OBL",
            "FDX1OBM",
            "FDX1OBS",
            "FDX1OK",
            "FDX1OL",
            "FDX1OT",
            "FDX1POB",
            "FDX1POBEL",
            "FDX1POBL",
            "FDX1POBM",
            "FDX1POBS",
            "FDX1POK",
            "FDX1POL",
            "FDX1POT",

            "FDX2AOB",
            "FDX2AOBEL",
            "FDX2AOBL",
            "FDX2AOBM",
            "FDX2AOBS",
            "FDX2AOK",
            "FDX2AOL",
            "FDX2AOT",
            "FDX2OB",
            "FDX2OBEL",
            "FDX2OBL",
            "FDX2OBM",
            "FDX2OBS",
            "FDX2OK",
            "FDX2OL",
            "FDX2OT",

            "FDX3OB",
            "FDX3OBEL",
            "FDX3OBL",
            "FDX3OBM",
            "FDX3OBS",
            "FDX3OK",
            "FDX3OL",
            "FDX3OT",
        };        

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="service"></param>
        public FdxStandardShippingService(string siteName, SiteService service) : base(siteName, service.CarrierAbbreviation, service.SiteServiceCode)
        {
            // ShippingServiceCode comes from the base constructor, which has already run by this
            // point.
            isAllowSpecialServiceAdditionalConfirmedandUnmade = AdditionalSpecialServiceOptionAllowed.Contains(this.ShippingServiceCode);
            isReturnService = ShippingServicePaperRateOption.Contains(ShippingServiceCode);
            isGround = ShippingServiceSignatureOption_RequiredIndirect.Contains(ShippingServiceCode);
            isReturnSpecificService = ShippingServiceCOD.Contains(ShippingServiceCode);
            isSupportAllocation = ShippingServiceSupportAllocation.Contains(ShippingServiceCode);
        }

        /// <summary>
        /// Determines if the service supports allocation.
        /// </summary>
        public bool IsSupportAllocation
        {
            get
            {
                return isSupportAllocation;
            }
        }

        /// <summary>
        /// Determines if the service is neither ground, special nor a return service.
        /// </summary>
        public bool IsCod
        {
            get
            {
                // Example: FDX1AH is in the paper-rate list, so IsReturnService is true and IsCod
                // is false. FDX1AOB is in none of the three lists, so IsCod is true.
                return !IsGround && !IsAllowSpecialServiceAdditionalConfirmedandUnmade && !IsReturnService;
            }
        }

        /// <summary>
        /// Determines if this is a Ground type service.
        /// </summary>
        public bool IsGround
        {
            get
            {
                return isGround;
            }
        }

        /// <summary>
        /// Determines if this is a return service.
        /// </summary>
        public bool IsReturnService
        {
            get
            {
                return isReturnService;
            }
        }

        /// <summary>
        /// Determines if this is a return specific service.
        /// </summary>
        public bool IsReturnSpecificService
        {
            get
            {
                return isReturnSpecificService;
            }
        }

        /// <summary>
        /// Determines if this is a first overnight.
        /// </summary>
        public bool IsFirstOvernight
        {
            get
            {
                // Compares case-insensitively, so "fdxh" also counts, unlike the list lookups.
                return string.Compare(ShippingServiceCode, "FDXH", true) == 0;
            }
        }
        
        /// <summary>
        /// Determines if the shipping service is an overnight type.
        /// </summary>
        public bool IsOvernight
        {
            get
            {
                // Reads the base ServiceCode rather than ShippingServiceCode, using case-sensitive
                // equality.
                return (ServiceCode == "E1" || ServiceCode == "E5" || ServiceCode == "E6");
            }
        }

        /// <summary>
        /// Determines if additional special service options are allowed.
        /// </summary>
        public bool IsAllowSpecialServiceAdditionalConfirmedandUnmade
        {
            get
            {
                return isAllowSpecialServiceAdditionalConfirmedandUnmade;
            }
        }

        /// <summary>
        /// Determines if the automatic rating is skipped.
        /// </summary>
        public bool AllowSkipAutoRating
        {
            // Same value as IsAllowSpecialServiceAdditionalConfirmedandUnmade under the name
            // FdxShipService checks.
            get { return IsAllowSpecialServiceAdditionalConfirmedandUnmade; }
        }

        /// <summary>
        /// Determines if this service has the specified shipment Special Service.
        /// </summary>
        /// <param name="shipment"></param>
        /// <returns></returns>
        public virtual bool HasShipmentSpecialService(Shipment shipment)
        {
            // check if Email Return Label
            if ((shipment.SpecialServices == null) || (shipment.SpecialServices.Length == 0))
            {
                return false;
            }

            // Ignores this service's state and checks only the given shipment, by exact,
            // case-sensitive name. A null or empty list returns false first.
            return shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName == "Email Return Label") != null;
        }

        /// <summary>
        /// Determines if a package's packaging is eligible for hazmat.
        /// </summary>
        /// <param name="package"></param>
        public virtual bool MatchPackageTypeForHazmat(Package package)
        {
            return MatchPackageTypeForHazmat(package.Length, package.Width, package.Height, package.ActualWeight);
        }

        /// <summary>
        /// Determines if a package's packaging is eligible for hazmat.
        /// </summary>
        public virtual bool MatchPackageTypeForHazmat(int length, int width, int height, decimal actualWeight)
        {
            // A package is eligible exactly when the size check returns a non-empty string, that
            // is, when it exceeds a girth or length limit for this service.
            return (GetPackageTypePurolatorToAuto(length, width, height, actualWeight) ?? string.Empty).Length > 0;
        }

        /// <summary>
        /// Determines if a package's packaging exceeds freight restrictions
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        public virtual string GetPackageTypePurolatorToAuto(Package package)
        {
            return GetPackageTypePurolatorToAuto(package.Length, package.Width, package.Height, package.ActualWeight);
        }

        /// <summary>
        /// Determines if a package's packaging exceeds freight restrictions
        /// </summary>
        /// <param name="length"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="actualWeight"></param>
        /// <returns></returns>
        public virtual string GetPackageTypePurolatorToAuto(int length, int width, int height, decimal actualWeight)
        {
            // Girth counts width and height twice and leaves out length. Example: width 40 and
            // height 26 give 132, which is over 130, so ground or first overnight returns "3".
            // IsCod services also return "3" when length exceeds 108. A service that is none of
            // these, such as FDX1AH, always returns empty.
            var girth = (2 * width + 2 * height);

            if (IsGround || IsFirstOvernight)
            {
                if (girth > 130)
                {
                    return "3";
                }
            }

            if (IsCod)
            {
                if (length > 108 || girth > 130)
                {
                    return "3";
                }

            }

            return string.Empty;
        }
        
        /// <summary>
        /// Ground codes return first. Prefixes are then tried in order, so longer prefixes must
        /// stay ahead of shorter ones (FDX2H before FDX2, FDX1AH before FDX1A, FDXI1AE before
        /// FDXI1A before FDXI1). A code that matches none, such as FDX1OB, falls through to the
        /// base ServiceCode.
        /// </summary>
        public string ServiceType
        {
            get
            {
                // Exact ground codes, FDXH among them, return here. The later FDXH prefix branch
                // therefore catches only longer codes beginning with FDXH.
                if (IsGround)
                {
                    return "92";
                }
                else
                {
                    // Exact matches only, so FDX1OB reaches none of these and continues down the
                    // prefix chain.
                    if (ShippingServiceCode == "FDX1" || ShippingServiceCode == "FDX1B" || ShippingServiceCode == "FDX1L" || ShippingServiceCode == "FDX1K" || ShippingServiceCode == "FDX1T")
                    {
                        return "01";
                    }
                    else if (ShippingServiceCode.StartsWith("FDX2H"))
                    {
                        return "80";
                    }
                    else if (ShippingServiceCode.StartsWith("FDX2"))
                    {
                        return "03";
                    }
                    else if (ShippingServiceCode.StartsWith("FDX1P"))
                    {
                        return "05";
                    }
                    else if (ShippingServiceCode.StartsWith("FDX1AH"))
                    {
                        return "39";
                    }
                    else if (ShippingServiceCode.StartsWith("FDX1A"))
                    {
                        return "06";
                    }
                    else if (ShippingServiceCode.StartsWith("FDX3H"))
                    {
                        return "83";
                    }
                    else if (ShippingServiceCode.StartsWith("FDX3"))
                    {
                        return "20";
                    }
                    else if (ShippingServiceCode.StartsWith("FDX1H"))
                    {
                        return "70";
                    }
                    else if (ShippingServiceCode.StartsWith("FDXH"))
                    {
                        return "90";
                    }
                    else if (ShippingServiceCode.StartsWith("FDXG"))
                    {
                        return "92";
                    }
                    else if (ShippingServiceCode.StartsWith("FDXF"))
                    {
                        return "111";
                    }
                    else if (ShippingServiceCode.StartsWith("FDXI1AE"))
                    {
                        return "57";
                    }
                    else if (ShippingServiceCode.StartsWith("FDXI1A"))
                    {
                        return "06";
                    }
                    else if (ShippingServiceCode.StartsWith("FDXI1H"))
                    {
                        return "70";
                    }
                    else if (ShippingServiceCode.StartsWith("FDXI1"))
                    {
                        return "01";
                    }
                    else if (ShippingServiceCode.StartsWith("FDXI2H"))
                    {
                        return "86";
                    }
                    else if (ShippingServiceCode.StartsWith("FDXI2"))
                    {
                        return "03";
                    }
                    else if (ShippingServiceCode.StartsWith("FDXIGD"))
                    {
                        return "121";
                    }
                    else return ServiceCode;
                }
            }
        }

        /// <summary>
        /// Gets the carrier code for the service class.
        /// </summary>
        public string CarrierCode
        {
            get
            {
                // ServiceClass comes from the base class. Any class not listed returns the same
                // value as the first case.
                switch (ServiceClass)
                {
                    case CarrierServiceType.FedExEx5:
                        return "01";
                    case CarrierServiceType.FedExEx7:
                        return "02";
                    case CarrierServiceType.FedExEx1:
                        return "03";
                    case CarrierServiceType.FedExFRE:
                        return "04";
                    case CarrierServiceType.FedExEx2:
                        return "06";
                    case CarrierServiceType.FedExFDG:
                        return "15";
                    case CarrierServiceType.FedExFG:
                        return "25";
                    default:
                        return "01";
                }
            }
        }

        public bool CanQualifyForLTLFreight
        {
            get
            {
                // Built on CarrierCode, so any service class that falls to CarrierCode's default
                // branch also qualifies.
                switch (CarrierCode)
                {
                    case "01": return true;
                    case "15": return true;
                    case "25": return true;
                    default: return false;
                }
            }
        }
        
        /// <summary>
        /// Returns a list of the shipment Special Services for FedExSoap.ShipService
        /// </summary>
        public virtual List<SpecialService> GetShipmentSpecialServices(Shipment shipment, Package package)
        {
            List<SpecialService> checkServiceList = new List<SpecialService>();

            // Fuel Surcharge
            SpecialService checkService = GetSpecialService(SpecialServicesNames.FuelSurCharge);
            // This overload picks PubFlex services, while the single-argument overload picks
            // NegVoid ones. A service absent from the lookup is skipped.
            if (checkService != null && checkService.SpecialServiceType == SpecialServiceType.PubFlex)
            {
                checkServiceList.Add(checkService);
            }

            // The residential delivery service is added only for a first overnight code.
            if (IsFirstOvernight)
            {
                // Residential
                SpecialService residentialService = GetSpecialService(SpecialServicesNames.ResidentialDelivery);
                if (residentialService != null && residentialService.SpecialServiceType == SpecialServiceType.PubFlex)
                {
                    checkServiceList.Add(residentialService);
                }
            }

            return checkServiceList;
        }

        /// <summary>
        /// Returns a list of the shipment Special Services for FedExSoap.ShipService
        /// </summary>
        public virtual List<SpecialService> GetShipmentSpecialServices(Shipment shipment)
        {
            // Provides the candidates that FdxShipService.AddShipmentSpecialServices filters
            // against the shipment's existing services.
            List<SpecialService> checkServiceList = new List<SpecialService>();

            // Fuel Surcharge
            SpecialService fuelSurchargeService = GetSpecialService(SpecialServicesNames.FuelSurCharge);
            if (fuelSurchargeService != null && fuelSurchargeService.SpecialServiceType == SpecialServiceType.NegVoid)
            {
                checkServiceList.Add(fuelSurchargeService);
            }
            // Additional Charges and Fees
            SpecialService checkService = GetSpecialService(SpecialServicesNames.OtherChargesandFees);
            if (checkService != null && checkService.SpecialServiceType == SpecialServiceType.NegVoid)
            {
                checkServiceList.Add(checkService);
            }

            return checkServiceList;
        }

        /// <summary>
        /// Determines if the package has oversized charges.
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        protected virtual bool IsOversizedPackage(Package package)
        {
            // Soft COD services never count as oversized. Every other service uses the shared
            // limits in PackageCharacteristics.
            if (IsSoftCOD)
            {
                return false;
            }

            return PackageCharacteristics.IsOversizedPackage(package.ActualWeight, package.Length, package.Width, package.Height);
        }

        /// <summary>
        /// Determines if a specified special service option is on the package.
        /// </summary>
        protected virtual bool IsPackageSpecialServiceOption(Package package, string specialServiceName)
        {
            if (package.SpecialServices == null)
            {
                return false;
            }
            // A null list counts as no match. Names compare case-insensitively here, unlike
            // HasShipmentSpecialService.
            return package.SpecialServices.Any(x => x.SpecialServiceName.Equals(specialServiceName, StringComparison.InvariantCultureIgnoreCase));
        }
        /// <summary>
        /// Some names are used in different processing, so they are defined here for consistency.
        /// </summary>
        internal class SpecialServicesNames
        {
            /// <summary>
            /// OtherChargesandFees names the residual surcharge entry built in
            /// FdxShipService.PostProcessCharge. FuelSurCharge and ResidentialDelivery are the
            /// lookup names in GetShipmentSpecialServices.
            /// </summary>
            public static string OtherChargesandFees = "Additional Charges and Fees";
            public static string FuelSurCharge = "Fuel Surcharge";                        
            public static string NonstandardContainer = "Nonstandard Container";
            public static string OversizeCharge = "Oversize Charge";
            public static string ResidentialDelivery = "Residential Delivery";
        }

        /// <summary>
        /// Some names are used in different processing, so they are defined here for consistency.
        /// </summary>
        internal class ValidPackageDocumentType
        {
            public static string AddressServiceRequested = "Address Service Requested";
            public static string ReturnServiceRequested = "Return Service Requested";
        }

        /// <summary>
        /// Some tools for measuring packages for Fedex.
        /// </summary>
        internal class PackageCharacteristics
        {
            /// <summary>
            /// Each limit is exceeded only when a value is strictly greater than it. Example:
            /// weight 50 is not oversized but 50.5 is, and width 31 alone is enough.
            /// </summary>
            public static int MaxOversizedWeight = 50;
            public static int MaxOversizedLength = 48;
            public static int MaxOversizedWidth = 30;
            public static int MaxOversizedHeight = 30;

            public static bool IsOversizedPackage(Package package)
            {
                // A null package is never oversized.
                if (package == null)
                {
                    return false;
                }
                return IsOversizedPackage(package.ActualWeight, package.Length, package.Width, package.Height);
            }

            public static bool IsOversizedPackage(PackageInfo packageInfo)
            {
                if (packageInfo == null)
                {
                    return false;
                }
                // PackageInfo supplies its Dim* fields as the dimensions.
                return IsOversizedPackage(packageInfo.ActualWeight, packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight);
            }

            public static bool IsOversizedPackage(decimal actualWeight, int length, int width, int height)
            {
                // Weight is checked first, then each dimension. Any single value over its limit
                // returns true.
                if (actualWeight > MaxOversizedWeight)
                {
                    return true;
                }
                if (length > MaxOversizedLength)
                {
                    return true;
                }
                if (width > MaxOversizedWidth)
                {
                    return true;
                }
                if (height > MaxOversizedHeight)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
