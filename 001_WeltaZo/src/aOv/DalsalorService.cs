/*
 * Describes one shipping service of this carrier, built from a site name and site service code,
 * with "SDD" passed as the base's second argument. It decides which special services apply
 * automatically and which service code a package gets. An Express service (code 06) gets no
 * automatic special services and keeps its own code. Other services get a fuel surcharge at
 * shipment level and, per package, an oversize surcharge plus the package-level surcharges found
 * for the ship-to address. GetServiceCode derives a package's code through GetPackageServiceCode,
 * which tries the COD table first, then signatures, hazardous materials and call tag. Nested
 * classes hold the name constants, the oversize rule and the code constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Core.Rating;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using LN;

namespace aOv
{
    class DalsalorService : at.ShippingService
    {
        public DalsalorService(string siteName, string siteServiceCode)
            : base(siteName, "SDD", siteServiceCode)
        {

        }

        /// <summary>
        /// Is this an Express service class 06
        /// </summary>
        public bool IsExpress { get { return ServiceCode == "06"; } }

        /// <summary>
        /// Return Shipment level Special Services the apply to the DALSALOR Service Type
        /// </summary>
        /// <param name="shipment"></param>
        /// <returns></returns>
        public virtual List<SpecialService> GetSpecialServices(WeltaZo.Core.Shipment shipment)
        {
            // Express gets an empty list. Any other service gets exactly one entry: the special
            // service looked up under the Fuel Surcharge name.
            if (this.IsExpress)
            {
                //  currently none
                return new List<SpecialService>();
            }
            else
            {
                return new List<SpecialService> { GetSpecialServiceByName(ServiceSurcharges.FuelSurcharge) };
            }

        }

        public virtual List<SpecialService> GetSpecialServices(WeltaZo.Core.Shipment shipment, Package package)
        {
            if (this.IsExpress)
            {
                //  currently none
                return new List<SpecialService>();
            }
            else
            {
                // Entries are added in a fixed order: Oversize first when the package measures
                // oversize, then the address surcharges of package type for the ship date.
                List<SpecialService> specialServiceList = new List<SpecialService>();

                if (this.IsOversize(package))
                {
                    specialServiceList.Add(GetSpecialServiceByName(ServiceSurcharges.Oversize));
                }

                // Only the date part of the package ship time is passed to the address lookup.
                DateTime shipDate = package.ShipDateTime == null ? DateTime.Today : package.ShipDateTime.Date;

                var deliverySurchargesList = this.GetAddressSpecialServices(shipment, SpecialServiceType.PackageSpecialService, shipDate);

                // A null or empty result adds nothing, so a non-oversize package in an area with
                // no address surcharges gets an empty list.
                if((deliverySurchargesList != null) && (deliverySurchargesList.Count() > 0))
                {
                    specialServiceList.AddRange(deliverySurchargesList);
                }

                return specialServiceList;
            }
        }

        /// <summary>
        /// Keeps only the address surcharges that this service knows (IsSpecialServiceSupported) and whose type matches
        /// appliesTo, so shipment-level ones are left out of the package list.
        /// </summary>
        protected virtual List<SpecialService> GetAddressSpecialServices(WeltaZo.Core.Shipment shipment, SpecialServiceType appliesTo, DateTime? shipDate)
        {
            var ussList = new List<SpecialService>();

            IEnumerable<string> surcharges = this.GetServiceSurcharges(shipment.ShipmentInfo.ShipToAddress, shipDate);
            foreach (string rateType in surcharges)
            {
                // Surcharge names this service does not know are skipped before GetSpecialServiceByName is called.
                if (IsSpecialServiceSupported(rateType))
                {
                    SpecialService sds = GetSpecialServiceByName(rateType);
                    // A name that resolves to null is dropped, as is one whose type differs from
                    // appliesTo.
                    if ((sds != null) && (sds.SpecialServiceType == appliesTo))
                    {
                        // A new GetSpecialServiceByName result is added here, not the sds already checked above.
                        ussList.Add(GetSpecialServiceByName(rateType));
                    }

                }

            }

            return ussList;
        }

        /// <summary>
        /// Returns the surcharge names found for the ship-to address on the ship date.
        /// </summary>
        protected virtual IEnumerable<string> GetServiceSurcharges(Address address, DateTime? shipDate)
        {
            // Converts the ship-to Address into the AddressInfo form the surcharge lookup takes.
            AddressInfo info = WeltaZo.Core.RateShopping.RateShopExtensions.CreateAddressInfo(address);

            // Look up the surcharges for the address.
            var result = NE.AddressSurcharges.GetSurcharges(this.SiteName, ServiceProvider, this.Abbreviation, info, shipDate);

            // Only the names are kept, in the lookup's order. Duplicates are not removed, so a
            // repeated name would be added twice by GetAddressSpecialServices.
            var surchargeList = result.ConvertAll(x => x.SpecialServiceName);

            return surchargeList;
        }

        /// <summary>
        /// Determines if the package is considered Oversize, that is its length plus girth is 130 or more.
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        protected virtual bool IsOversize(Package package)
        {
            // Delegates to OversizeRule, which returns false for a null package.
            return OversizeRule.IsOversize(package);
        }

        /// <summary>
        /// Returns the service code of an Express service, else the code chosen by the package special services.
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        public virtual string GetServiceCode(Package package)
        {
            // An Express service returns its own ServiceCode, so package special services never
            // change an Express code.
            if (this.IsExpress)
            {
                return ServiceCode;
            }

            return this.GetPackageServiceCode(package);
        }

        public virtual bool IsDeliveryAreaSurcharge(string specialServiceName)
        {
            // Null or empty names return false. The comparison ignores case, so "delivery area
            // surcharge" also matches.
            if ((!string.IsNullOrEmpty(specialServiceName)) && (specialServiceName.Equals("Delivery Area Surcharge", StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Any of four services counts as a signature: adult, direct, plain signature required, or
        /// the hard copy signature card. Names are compared with case-sensitive Equals, and a null
        /// or empty lookup returns false.
        /// </summary>
        public virtual bool HasSignature(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            /// If no accessorials passed in, return false.
            if (accessorials == null || accessorials.Count == 0)
                return false;

            /// Find RequiredSignature, return true if found.
            if (accessorials.Exists(x => x.ServiceName.Equals(SpecialServiceNames.Signatures.AdultSignatureRequired)))
                return true;

            /// Find DirectSignature, return true if found.
            if (accessorials.Exists(x => x.ServiceName.Equals(SpecialServiceNames.Signatures.DirectSignatureRequired)))
                return true;

            /// Find IndirectSignature, return true if found.
            if (accessorials.Exists(x => x.ServiceName.Equals(SpecialServiceNames.Signatures.SignatureRequired)))
                return true;

            // The hard copy card alone makes this true, even though GetSignatureType returns None
            // for a card with no other signature service.
            if (accessorials.Exists(x => x.ServiceName.Equals(SpecialServiceNames.Signatures.HardCopySignatureCard)))
                return true;

            return false;
        }

        /// <summary>
        /// Checks Adult, Direct and Indirect in that order and returns the first found, so a
        /// package with both adult and plain signature services is Adult. This method expects a
        /// non-null lookup.
        /// </summary>
        protected virtual ServiceCodes.AodSignatureType GetSignatureType(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            /// Find RequiredSignature, return Adult if found.
            if (accessorials.Exists(x => x.ServiceName.Equals(SpecialServiceNames.Signatures.AdultSignatureRequired)))
                return ServiceCodes.AodSignatureType.Adult;

            /// Find DirectSignature, return Direct if found.
            if (accessorials.Exists(x => x.ServiceName.Equals(SpecialServiceNames.Signatures.DirectSignatureRequired)))
                return ServiceCodes.AodSignatureType.Direct;

            /// Find IndirectSignature, return Indirect if found.
            if (accessorials.Exists(x => x.ServiceName.Equals(SpecialServiceNames.Signatures.SignatureRequired)))
                return ServiceCodes.AodSignatureType.Indirect;

            // None also covers a package whose only signature-related service is the hard copy
            // card.
            return ServiceCodes.AodSignatureType.None;
        }

        protected virtual string GetPackageServiceCode(Package package)
        {
            // A package with no special services goes straight to Default.
            if ((package.SpecialServices != null) && (package.SpecialServices.Length > 0))
            {
                var specialServices = new App.Shipping.Support.ShipmentReferenceLookup(package);
                // Oversize selects its code only when it is the single special service. Combined
                // with anything else, the later checks decide, and none of them look at Oversize.
                if (specialServices.Count == 1 && specialServices[0].ServiceName.Equals(SpecialServiceNames.Oversize, StringComparison.InvariantCultureIgnoreCase))
                {
                    return ServiceCodes.Oversize;
                }

                var collectOnDelivery = specialServices.Exists(x => x.ServiceName.Equals(SpecialServiceNames.CollectOnDelivery));
                var hasAod = HasSignature(specialServices);
                var withCard = specialServices.Exists(x => x.ServiceName.Equals(SpecialServiceNames.Signatures.HardCopySignatureCard));


                // secured is true when an adult signature service is present. It chooses
                // AdultSignature over Signature below and is separate from the COD mode flag.
                var secured = specialServices.Exists(x => x.ServiceName.Equals(SpecialServiceNames.Signatures.AdultSignatureRequired));
                var direct = specialServices.Exists(x => x.ServiceName.Equals(SpecialServiceNames.Signatures.DirectSignatureRequired));

                var aodSig = GetSignatureType(specialServices);

                if (collectOnDelivery)
                {
                    var cod = specialServices.FindByName(SpecialServiceNames.CollectOnDelivery);

                    // The first option value of the COD service sets the mode: "M" gives true,
                    // anything else false. That option must exist, or the index throws.
                    var mode = (cod.Service.SpecialServiceOptions[0].Value == "M") ? true : false;

                    /// search the Surcharge table
                    var surcharge = ServiceCodes.CodSurcharges.FirstOrDefault(x => x.IsCod == true 
                                                                && x.IsSecured == mode
                                                                && x.HasAod == hasAod
                                                                && x.WithCard == withCard 
                                                                && x.SignatureType == aodSig);
                    // With no matching row, COD sets no code and the signature, hazmat and call
                    // tag checks run next. Example: COD with mode M, an adult signature and no
                    // card has IsSecured true, HasAod true, WithCard false and type Adult, which
                    // gives 75. COD with only a hard copy card has hasAod true but type None,
                    // matches no row, and falls through to Signature, 43.
                    if (surcharge!= null)
                    {
                        return surcharge.Code;
                    }
                }

                // Signature outranks hazardous materials and call tag, so a package with both a
                // signature and hazmat gets a signature code.
                if (hasAod)
                {
                    if (secured)
                    {
                        return ServiceCodes.AdultSignature;
                    }
                    else
                    {
                        return ServiceCodes.Signature;
                    }

                }
                else if (specialServices.Exists(x => x.ServiceName.Equals(SpecialServiceNames.HazardousMaterials)))
                {
                    return ServiceCodes.HazardousMaterials;
                }
                else if (specialServices.Exists(x => x.ServiceName.Equals(SpecialServiceNames.CallTag)))
                {
                    return ServiceCodes.CallTag;
                }
            }
            // Reached when no check above selects a code, for example a package whose services are
            // Oversize plus one service none of the checks name.
            return ServiceCodes.Default;
        }

        /// <summary>
        /// Names passed to GetSpecialServiceByName for the fuel surcharge and the oversize
        /// surcharge.
        /// </summary>
        internal class ServiceSurcharges
        {
            public ServiceSurcharges() { }
            public static string FuelSurcharge = "Fuel Surcharge";
            public static string Oversize = "Oversize";
        }
        internal class UnboxedSurcharges
        {
            public UnboxedSurcharges() { }
            public static string UnboxedParcel = "Unboxed Parcel";
        }
        /// <summary>
        /// Names compared against package special services in GetPackageServiceCode and the
        /// signature checks. Those comparisons are case-sensitive, except the lone-Oversize test,
        /// which ignores case.
        /// </summary>
        internal class SpecialServiceNames
        {
            public SpecialServiceNames() { }
            public static string CollectOnDelivery = "Collect On Delivery";
            public static string HazardousMaterials = "Hazardous Materials";
            public static string Oversize = "Oversize";
            public static string CallTag = "Call Tag";

            internal class Signatures
            {
                public Signatures() { }
                public static string AdultSignatureRequired = "Adult Signature Required";
                public static string DirectSignatureRequired = "Direct Signature Required";
                public static string SignatureRequired = "Signature Required";
                public static string HardCopySignatureCard = "Hard Copy Signature Card";
            }
        }

        /// <summary>
        /// A package is oversize when length plus girth reaches OversizeLimit, where girth is twice
        /// the width plus twice the height. Example: 40 x 20 x 25 gives 40 + 40 + 50 = 130, which
        /// is oversize because the test is &gt;=, while 40 x 20 x 24 gives 128 and is not.
        /// </summary>
        internal class OversizeRule
        {
            public static bool IsOversize(Package package)
            {
                if (package == null)
                    return false;

                return OversizeRule.IsOversize(package.Length, package.Width, package.Height);
            }

            /// <summary>
            /// Applies the same rule to the dimensional fields of PackageInfo; a null argument also
            /// gives false.
            /// </summary>
            public static bool IsOversize(PackageInfo packageInfo)
            {
                if (packageInfo == null)
                    return false;

                return OversizeRule.IsOversize(packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight);
            }

            public static bool IsOversize(int length, int width, int height)
            {
                return OversizeRule.GetLengthPlusGirth(length, width, height) >= OversizeLimit;
            }

            public static int GetLengthPlusGirth(int length, int width, int height)
            {
                return (length + 2 * width + 2 * height);
            }

            public OversizeRule() { }
            /// <summary>
            /// A static field that is not readonly, so a new value applies to every later oversize
            /// check in the process.
            /// </summary>
            public static int OversizeLimit = 130;            
        }

        /// <summary>
        /// Holds the code constants used by GetPackageServiceCode. The private constructor prevents
        /// instances, so every code is reached through a static property or the static COD table.
        /// </summary>
        internal sealed class ServiceCodes
        {
            /// <summary>
            /// One row of the COD lookup: the flags and signature type a package must match, and
            /// the code it then gets.
            /// </summary>
            internal class CodSurcharge
            {
                public bool IsCod;
                public bool IsSecured;
                public bool HasAod;
                public bool WithCard;
                public AodSignatureType SignatureType;
                public string Code;
            }

            /// <summary>
            /// Adult is 0 and the rest follow in order, so None is 3.
            /// </summary>
            public enum AodSignatureType
            {
                Adult = 0,
                Direct,
                Indirect,
                None
            }

            /// <summary>
            /// Filled lazily by CodSurcharges on its first read.
            /// </summary>
            private static List<CodSurcharge> codSurcharges;
            static ServiceCodes() { }
            private ServiceCodes() { }
            public static string Default { get { return "03"; } }
            public static string CallTag { get { return "26"; } }
            public static string AdultSignature { get { return "47"; } }
            public static string Signature { get { return "43"; } }
            public static string Oversize { get { return "51"; } }
            public static string HazardousMaterials { get { return "52"; } }

            public static List<CodSurcharge> CodSurcharges
            {
                get
                {
                    // The table is built on first access and rebuilt if found empty. It has 14
                    // rows, and every row has IsCod true.
                    if(codSurcharges == null || codSurcharges.Count()==0)
                    {
                        codSurcharges = new List<CodSurcharge>();

                        // Without a signature, only IsSecured varies: 72 for false, 73 for true.
                        // With a signature and no card, codes 74 to 79 pair Adult, Indirect and
                        // Direct each with IsSecured false and then true.
                        codSurcharges.Add(new CodSurcharge() { IsCod=true, IsSecured= false, HasAod = false, WithCard=false, SignatureType = AodSignatureType.None, Code = "72" });
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = true, HasAod = false, WithCard = false, SignatureType = AodSignatureType.None, Code = "73" });
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = false, HasAod = true, WithCard = false, SignatureType = AodSignatureType.Adult, Code = "74" });
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = true, HasAod = true, WithCard = false, SignatureType = AodSignatureType.Adult, Code = "75" });
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = false, HasAod = true, WithCard = false, SignatureType = AodSignatureType.Indirect, Code = "76" });
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = true, HasAod = true, WithCard = false, SignatureType = AodSignatureType.Indirect, Code = "77" });
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = false, HasAod = true, WithCard = false, SignatureType = AodSignatureType.Direct, Code = "78" });
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = true, HasAod = true, WithCard = false, SignatureType = AodSignatureType.Direct, Code = "79" });

                        // With the card, C4 to C9 repeat the same pattern. No row has a card
                        // without a signature, and no row has a signature with type None.
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = false, HasAod = true, WithCard = true, SignatureType = AodSignatureType.Adult, Code = "C4" });
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = true, HasAod = true, WithCard = true, SignatureType = AodSignatureType.Adult, Code = "C5" });
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = false, HasAod = true, WithCard = true, SignatureType = AodSignatureType.Indirect, Code = "C6" });
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = true, HasAod = true, WithCard = true, SignatureType = AodSignatureType.Indirect, Code = "C7" });
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = false, HasAod = true, WithCard = true, SignatureType = AodSignatureType.Direct, Code = "C8" });
                        codSurcharges.Add(new CodSurcharge() { IsCod = true, IsSecured = true, HasAod = true, WithCard = true, SignatureType = AodSignatureType.Direct, Code = "C9" });

                    }
                    return codSurcharges;
                }
            }
        }
    }
}
