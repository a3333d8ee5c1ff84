using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.XPath;

using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.Management;
#endif
using WeltaZo.Core.Rating;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.Rating.PackageRateBuilders;
using WeltaZo.Core.Rating.SpecialServices;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Shipment = WeltaZo.Core.Shipment;

namespace byk
{
    /// <summary>
    /// Service properties for the carrier "POS". The code tests read from Abbreviation and ServiceCode decide the
    /// service group and the dimension surcharges.
    /// </summary>
    internal class PosServiceProperties : at.ShippingService
    {
        protected PosServiceCodeGroups serviceCodeGroups = null;

        public PosServiceProperties(string siteName, string siteServiceCode)
            : base(siteName, "POS", siteServiceCode)
        {
            // The code groups are built from Abbreviation, so group tests like IsPriorityService check Abbreviation,
            // while the type tests below check ServiceCode.
            serviceCodeGroups = new PosServiceCodeGroups(Abbreviation);
        }

        public bool IsPriorityService
        {
            get
            {
                return serviceCodeGroups.IsPriorityService;
            }
        }

        public bool IsCommercialPlusService
        {
            get
            {
                return serviceCodeGroups.IsCommercialPlusService;
            }
        }

        public bool IsMBagService
        {
            get
            {
                return serviceCodeGroups.IsMBagService;
            }
        }

        public bool IsStandardPost
        {
            get
            {
                return this.ServiceCode == "SP";
            }
        }

        public bool IsBoundPrintedMatter
        {
            get
            {
                return this.ServiceCode == "BP";
            }
        }

        public bool IsParcelSelect
        {
            get
            {
                return this.ServiceCode == "PS";
            }
        }

        public bool IsParcelSelectLightweight
        {
            get
            {
                return this.ServiceCode == "LW";
            }
        }

        public bool IsExpressMail
        {
            get
            {
                // Both "EX" and "EM" count as express.
                return this.ServiceCode == "EX" || this.ServiceCode == "EM";
            }
        }

        public bool IsPriorityMail
        {
            get
            {
                return this.ServiceCode == "PM";
            }
        }

        public bool IsFirstClass
        {
            get
            {
                return this.ServiceCode == "FC";
            }
        }

        public bool IsServiceTypeBB
        {
            get
            {
                return this.ServiceCode == "BB";
            }
        }

        public bool IsServiceTypeBS
        {
            get
            {
                return this.ServiceCode == "BS";
            }
        }

        public bool IsServiceTypeBL
        {
            get
            {
                return this.ServiceCode == "BL";
            }
        }

        public bool IsDomesticService
        {
            get
            {
                return serviceCodeGroups.IsDomesticService;
            }
        }

        public bool IsGroundService
        {
            get
            {
                // Ground means service code "POS1" or type "GA".
                return Abbreviation == "POS1" || ServiceCode == "GA";
            }
        }

        public virtual List<SpecialService> GetSpecialServices(Shipment shipment)
        {
            return new List<SpecialService>();
        }

        /// <summary>
        /// Builds the package's special services. Each one is added only if its configuration
        /// exists, so the list may be empty but is never null.
        /// </summary>
        public virtual List<SpecialService> GetSpecialServices(Shipment shipment, Package package)
        {
            List<SpecialService> infoList = new List<SpecialService>();

            // Delivery confirmation is always false here unless a subclass overrides
            // RequiresDeliveryConfirmation.
            if (this.RequiresDeliveryConfirmation(shipment, package))
            {
                SpecialService info = this.GetSpecialServiceByName(SpecialServiceNames.DeliveryConfirmation);
                if (info != null) { infoList.Add(info); }
            }

            if (DimensionRules.IsNonStandardVolume(this, package))
            {
                SpecialService info = this.GetSpecialServiceByName(SpecialServiceNames.NonStandardVolume);
                if (info != null) { infoList.Add(info); }
            }

            if (DimensionRules.IsNonStandardLength2(this, package))
            {
                SpecialService info = this.GetSpecialServiceByName(SpecialServiceNames.NonStandardLength2);
                if (info != null) { infoList.Add(info); }
            }
            if (DimensionRules.IsNonStandardLength1(this, package))
            {
                SpecialService info = this.GetSpecialServiceByName(SpecialServiceNames.NonStandardLength1);
                if (info != null) { infoList.Add(info); }
            }
            // This outer check repeats the service test that IsOversize already makes, so removing
            // either one leaves the result the same.
            if (this.IsGroundService || this.IsBoundPrintedMatter || this.IsParcelSelect || this.IsStandardPost)
            {
                if (DimensionRules.IsOversize(this, package))
                {
                    SpecialService info = this.GetSpecialServiceByName(SpecialServiceNames.Oversize);
                    if (info != null) { infoList.Add(info); }
                }
            }

            return infoList;
        }

        protected virtual bool RequiresDeliveryConfirmation(Shipment shipment, Package package)
        {
            return false;
        }

        /// <summary>
        /// Exact names used to look up the special services, so changing the text breaks the
        /// lookup.
        /// </summary>
        internal class SpecialServiceNames
        {
            public static string DeliveryConfirmation = "Delivery Confirmation";
            public static string SignatureConfirmation = "Signature Confirmation";
            public static string Oversize = "Oversize";
            public static string NonStandardLength1 = "Non-standard dimensions Length 1";
            public static string NonStandardLength2 = "Non-standard dimensions Length 2";
            public static string NonStandardVolume = "Non-standard dimensions Volume";
        }

        internal class DimensionRules
        {
            public static bool IsNonStandardLength2(PosServiceProperties service, Package package)
            {
                return IsNonStandardLength2(package.Length);
            }

            public static bool IsNonStandardLength1(PosServiceProperties service, Package package)
            {
                return IsNonStandardLength1(package.Length);
            }

            public static bool IsNonStandardVolume(PosServiceProperties service, Package package)
            {
                return IsNonStandardVolume(package.Length, package.Width, package.Height);
            }

            public static bool IsNonStandardLength2(PackageInfo packageInfo)
            {
                return IsNonStandardLength2(packageInfo.DimLength);
            }

            public static bool IsNonStandardLength1(PackageInfo packageInfo)
            {
                return IsNonStandardLength1(packageInfo.DimLength);
            }

            public static bool IsNonStandardVolume(PackageInfo packageInfo)
            {
                return IsNonStandardVolume(packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight);
            }
            
            /// <summary>
            /// Lengths over 30 fall here; lengths of 23 to 30 fall under Length1, so a package
            /// never counts as both.
            /// </summary>
            private static bool IsNonStandardLength2(int length)
            {
                return length > 30;
            }

            private static bool IsNonStandardLength1(int length)
            {
                return length > 22 && length <= 30;
            }

            private static bool IsNonStandardVolume(int length, int width, int height)
            {
                // The product of the three sides is divided by 1728 (12 cubed) to get a volume
                // unit. For example, 12x12x24 is 3456, which gives 2 and is not over the limit.
                // The int product can overflow for very large dimensions.
                return (length * width * height) / 1728d > 2;
            }

            /// <summary>
            /// The length-plus-girth limit. Only values strictly above 108 count as oversize.
            /// </summary>
            static int OversizeLimit = 108;
            public static bool IsOversize(PosServiceProperties service, Package package)
            {
                if (service == null)
                {
                    return false;
                }

                // Only ground, bound printed matter, parcel select and standard post services can
                // be oversize.
                if (!service.IsGroundService && !service.IsBoundPrintedMatter && !service.IsParcelSelect && !service.IsStandardPost)
                {
                    return false;
                }

                if(package== null)
                {
                    return false;
                }

                return IsOversize(package.Length, package.Width, package.Height);
            }

            public static bool IsOversize(ServiceInfo service, PackageInfo packageInfo)
            {
                if (service == null)
                {
                    return false;
                }

                // This overload lists service codes directly. It must stay in step with the
                // service-type test in the overload above.
                if (service.RequestedService != "POS1" && service.RequestedService != "POSPP" && service.RequestedService != "POSPS" && service.RequestedService != "POSPSLW")
                {
                    return false;
                }

                if(packageInfo== null)
                {
                    return false;
                }

                return IsOversize(packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight);
            }

            private static bool IsOversize(int length, int width, int height)
            {
                return (GetLengthPlusGirth(length, width, height) > OversizeLimit);
            }

            private static int GetLengthPlusGirth(int length, int width, int height)
            {
                // Girth is twice the width plus twice the height. For example, 40 + 2*20 + 2*15 =
                // 110, which is over the limit.
                return length + (2 * width) + (2 * height);
            }
        }
    }

    /// <summary>
    /// Groups of service codes, matched without regard to case. A null code matches no group.
    /// </summary>
    internal class PosServiceCodeGroups
    {
        protected readonly string serviceCode = null;
        protected List<string> priorityServiceCodes = new List<string> { "POS2", "POS2B", "POS2BL", "POS2BLA", "POS2BSC", "POS2L", "POS2LFC", "POS2N", "POS2PFC", "POSEMAF", "POSEMC" };
        protected List<string> commercialPlusServiceCodes = new List<string> { "POS2BCP", "POS2BLACP", "POS2BLDCP", "POS2BSCP", "POS2CP", "POS2LCP", "POS2LFCP", "POS2PFCP", "POSEMALFCP", "POSEMCP", "POSEMFRCP" };
        protected List<string> mBagServiceCodes = new List<string> { "POSI1MB", "POSIMBM", "POSIMBA", "POSIMBB", "POSIMBP" };
        /// <summary>
        /// The priority codes are listed here as domestic too, but the commercial plus and mBag
        /// codes are not.
        /// </summary>
        protected List<string> domesticServiceCodes = new List<string> { "POS1", "POS2", "POS2B", "POS2BL", "POS2BLA", "POS2BSC", "POS2L", "POS2LFC", "POS2PFC", "POS2N", "POSBPM", "POSEMAF", "POSEMALF", "POSEMC", "POSEMPFC", "POSLM", "POSMM", "POSPS", "POSPSLW" };

        public PosServiceCodeGroups(string serviceCode)
        {
            this.serviceCode = serviceCode;
        }
        public string ServiceCode
        {
            get
            {
                return serviceCode;
            }
        }

        public bool IsPriorityService
        {
            get
            {
                return priorityServiceCodes.Exists(x => x.Equals(this.ServiceCode, StringComparison.InvariantCultureIgnoreCase));
            }
        }

        public bool IsCommercialPlusService
        {
            get
            {
                return commercialPlusServiceCodes.Exists(x => x.Equals(this.ServiceCode, StringComparison.InvariantCultureIgnoreCase));
            }
        }

        public bool IsMBagService
        {
            get
            {
                return mBagServiceCodes.Exists(x => x.Equals(this.ServiceCode, StringComparison.InvariantCultureIgnoreCase));
            }
        }

        public bool IsDomesticService
        {
            get
            {
                return domesticServiceCodes.Exists(x => x.Equals(this.ServiceCode, StringComparison.InvariantCultureIgnoreCase));
            }
        }
    }
}
