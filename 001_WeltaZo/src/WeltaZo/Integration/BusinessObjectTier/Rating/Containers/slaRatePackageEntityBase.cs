/*
 * Builds the rate map entry for one special service on a package. It extends the base package
 * entity by answering certain services itself, before the base computation runs. Some services
 * always get a zero-priced map. Others get one only when a related surcharge is also on the
 * package. Hundredweight surcharges are priced by a zone-derived fee level, and fuel surcharges by
 * a rate lookup. Anything left over goes to the base implementation. The checks run in a fixed
 * order and the first match returns, so the helper predicates that scan SpecialServiceInfoList
 * decide which branch a service takes.
 */
using WeltaZo.Integration.BusinessObjectTier.Common;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Integration.BusinessObjectTier.Rating.Containers
{
    /// <summary>
    /// Overrides CreateRateMapEntryDefinintion and adds helpers that test which other special
    /// services are on the same package. The adac instance built in the constructor supplies the
    /// hundredweight service type used to pick a fee level.
    /// </summary>
    internal class slaRatePackageEntityBase :
        slaRatePackageEntity
    {
        /// <summary>
        /// Resolved once per instance from the site name and requested service. Only its
        /// LiHundredweightServiceType is read, in the hundredweight branch.
        /// </summary>
        protected readonly adacRating adac = null;

        /// <summary>
        /// Names compared with string.Equals(string), which is ordinal and case-sensitive. The
        /// service name must match these texts exactly, including case, punctuation and spacing.
        /// </summary>
        protected class RatingExecptionSpecialServiceNames
        {
            public static string RemoteDelivery = "Remote Delivery";
            public static string PoBoxDelivery = "P.O. Box Delivery";
            public static string ReturnFlexibleAccess = "DALSALOR Returns Flexible Access";
        }

        protected class FeeForHundredweight
        {
            public DateTime EffectiveDate { get; set; }
            public DateTime? ExpirationDate { get; set; }
            /// <summary>
            /// The fee which we should add for line item.
            /// </summary>
            public decimal Fee { get; set; }
            public string Tier { get; set; }
            /// <summary>
            /// DIM or BLLWT
            /// </summary>
            public string AppliesTo { get; set; }
            /// <summary>
            /// /DALSALOR primary service name, for example "DALSALOR Ground" or "DALSALOR 2ndDayAir"
            /// Can be used Enum.GetName(typeof(SiteControl.ShippingServiceCode ,&lt;DALSALOR ShippingServiceCode&gt;)
            /// </summary>
            public string ServiceCode { get; set; }
        }

        /// <summary>
        /// The base constructor runs first. serviceInfo must not be null, because its SiteName and
        /// RequestedService are read here to resolve adac.
        /// </summary>
        public slaRatePackageEntityBase(
           ServiceInfo serviceInfo
           , SpecialServiceInfo specialServiceInfo
           , PackageRate rate
           , List<SpecialServiceInfo> specialServiceInfoList
            ) : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
            adac = adacRating.GetInstance(serviceInfo.SiteName, serviceInfo.RequestedService);
        }

        /// <summary>
        /// Each branch below returns as soon as it matches, so moving a branch changes which rule
        /// wins for names that satisfy more than one test. A service that matches a branch's name
        /// but not its inner condition falls through to the later branches, not straight to the
        /// base call.
        /// </summary>
        public override RateMap CreateRateMapEntryDefinintion()
        {
            // Falls back to an empty string when AccountIdentifier or its SiteAccountNumber is
            // null. This value is passed as the account to every rate lookup in this method.
            var accountNumber = (this.ServiceInfo.AccountIdentifier != null) ? (this.ServiceInfo.AccountIdentifier.SiteAccountNumber ?? string.Empty) : string.Empty;
            // These are the exceptions on the DALSALOR ECommerce rating computation.
            // Their fees should be calculated on the invoice process.
            if ((this.PackageSpecialService.SpecialServiceName.Equals(RatingExecptionSpecialServiceNames.RemoteDelivery)) ||
                (this.PackageSpecialService.SpecialServiceName.Equals(RatingExecptionSpecialServiceNames.PoBoxDelivery)))
            {
                return new RateMap(this.PackageSpecialService.SpecialServiceName, 0.00M, 0.00M);
            }
            // Uses the same case-sensitive match as the branch above, so a differently cased name
            // reaches the later checks.
            if (this.PackageSpecialService.SpecialServiceName.Equals(RatingExecptionSpecialServiceNames.ReturnFlexibleAccess))
            {
                return new RateMap(this.PackageSpecialService.SpecialServiceName, 0.00M, 0.00M);
            }
            // To not charge for addtional delivery attemps for AMODIFIED_ADD_TO_HOLD_N,
            // AMODIFIED_REDELIVER_N AMODIFIED_REDIRECT_N AMODIFIED_RETURN_N
            if (this.PackageSpecialService.SpecialServiceName.StartsWith(DalsalorSpecialServiceNames.ModifiedDeliveryOptionForNameLocation, StringComparison.InvariantCultureIgnoreCase))
            {
                // The name test above is a case-insensitive prefix match, so the exact name tested
                // in the next branch also lands here. When ModifiedNone is present, that exact
                // name is zeroed here before the next branch runs.
                if (IsExistSurcharge(DalsalorSpecialServiceNames.ModifiedNone))
                {
                    return new RateMap(this.PackageSpecialService.SpecialServiceName, 0.00M, 0.00M);
                }
            }
            // To not charge for delivery option for name or location AMODIFIED_NAMED_LOCATION AMODIFIED_NAMED_PERSON
            if (this.PackageSpecialService.SpecialServiceName.Equals(DalsalorSpecialServiceNames.ModifiedDeliveryOptionForNameLocation))
            {
                // Matched case-insensitively by the set overload of IsExistSurcharge. Any one of
                // the three on the package is enough.
                var deliveryOptions = new string[] { DalsalorSpecialServiceNames.ModifiedNamedLocation
                                                    , DalsalorSpecialServiceNames.ModifiedNamedPerson
                                                    , DalsalorSpecialServiceNames.ModifiedNamedLocationPerson };
                if (IsExistSurcharge(deliveryOptions))
                {
                    return new RateMap(this.PackageSpecialService.SpecialServiceName, 0.00M, 0.00M);
                }
            }
            // All three of the zone, the fee level and the rate lookup must succeed for this
            // branch to return. If any of them is missing, the service continues to the later
            // branches.
            if (IsHundredweightSpecialService(this.PackageSpecialService.SpecialServiceName))
            {
                if (PackageRate.Zone != null)
                {
                    // Example: a zone of 104 with a service type other than HUN gives "Dom1-2".
                    // The lookup name then becomes, for instance, "Large Package Surcharge
                    // Dom1-2".
                    var feeLevel = GetFeeLevel(adac.LiHundredweightServiceType, PackageRate.Zone.ZoneNumber);
                    if (!String.IsNullOrEmpty(feeLevel))
                    {
                        string serviceName = PackageSpecialService.SpecialServiceName + " " + feeLevel;
                        var rates = SpecialServiceRateBO.GetSpecialServiceRate(ServiceInfo.SiteName, ServiceInfo.CarrierAbbreviation,
                                                                            ServiceInfo.RequestedService, serviceName, accountNumber, PackageRate.ShipDate);
                        if (rates != null)
                        {
                            var rateMap = new RateMap(PackageSpecialService.SpecialServiceName, 0.00M, 0.00M);
                            // The PUB fee sets the published price. For the negotiated price, NEG
                            // is preferred and CORP is the fallback; with neither, NegPrice keeps
                            // the value the constructor gave it.
                            if (rates.ContainsKey("PUB"))
                                rateMap.PubPrice = rates["PUB"].ChargeFee;
                            if (rates.ContainsKey("NEG"))
                                rateMap.NegPrice = rates["NEG"].ChargeFee;
                            else if (rates.ContainsKey("CORP"))
                                rateMap.NegPrice = rates["CORP"].ChargeFee;
                            // A positive published price with no positive negotiated price copies
                            // the published price. Example: PUB 12.50 with no NEG or CORP gives
                            // NegPrice 12.50.
                            if (rateMap.PubPrice > 0.00M && rateMap.NegPrice <= 0.00M)
                                rateMap.NegPrice = rateMap.PubPrice;
                            // Create rate map for report tier
                            return rateMap;
                        }
                    }
                }
            }
            // Applies to the four names accepted by IsRequiredAccessorial. Because the surcharge
            // tests are prefix matches, variants such as "Large Package Surcharge Residential" or
            // "Additional Handling - Length" also trigger the zero map.
            if (IsRequiredAccessorial(this.PackageSpecialService.SpecialServiceName))
            {
                if (IsExistSurchargeByPrefix("Large Package Surcharge"))
                {
                    return new RateMap(this.PackageSpecialService.SpecialServiceName, 0.00M, 0.00M);
                }
                if (IsExistSurchargeByPrefix("Additional Handling"))
                {
                    return new RateMap(this.PackageSpecialService.SpecialServiceName, 0.00M, 0.00M);
                }
            }
            // AHM will be calculated at the invoice process, because it need to know the 
            // max length and not to calculate it per package.
            if ((this.PackageSpecialService.SpecialServiceName.Equals("Hazardous Materials", StringComparison.InvariantCultureIgnoreCase))
                && IsHazardsSpecialService())
            {
                // IsHazardsSpecialService checks the package's list for any of the five
                // hazardous-material names.
                return new RateMap(this.PackageSpecialService.SpecialServiceName, 0.00M, 0.00M);
            }
            // The == comparison inside Any is ordinal and case-sensitive, unlike the
            // case-insensitive name test on this service. SpecialServiceInfoList must not be null
            // here, because Any is called on it directly.
            if (this.PackageSpecialService.SpecialServiceName.Equals(DalsalorSpecialServiceNames.HazardousMaterialsDGNon, StringComparison.InvariantCultureIgnoreCase))
            {
                if (this.SpecialServiceInfoList.Any(x => x.SpecialServiceName == DalsalorSpecialServiceNames.HazardousMaterialsAllQV))
                {
                    return new RateMap(this.PackageSpecialService.SpecialServiceName, 0.00M, 0.00M);
                }
            }
            // Same pattern as the branch above: this service is zeroed only when the DGNonAllQV
            // entry is on the package.
            if (this.PackageSpecialService.SpecialServiceName.Equals(DalsalorSpecialServiceNames.HazardousMaterialsEtiologic, StringComparison.InvariantCultureIgnoreCase))
            {
                if (this.SpecialServiceInfoList.Any(x => x.SpecialServiceName == DalsalorSpecialServiceNames.HazardousMaterialsDGNonAllQV))
                {
                    return new RateMap(this.PackageSpecialService.SpecialServiceName, 0.00M, 0.00M);
                }
            }
            // Pricing starts from the imported rate, or zero when ImportRate has no value, and
            // NegPrice is set to that same amount. If the lookup returns null, both prices stay at
            // the imported rate.
            if (slpSpecialServiceDatum.IsFuelSurcharge(PackageSpecialService.SpecialServiceName))
            {
                var rateMap = new RateMap(PackageSpecialService.SpecialServiceName, 0.00M, 0.00M);
                rateMap.PubPrice = PackageSpecialService.ImportRate.GetValueOrDefault();
                rateMap.NegPrice = rateMap.PubPrice;
                var rates = SpecialServiceRateBO.GetSpecialServiceRate(ServiceInfo.SiteName, ServiceInfo.CarrierAbbreviation,
                                                                    ServiceInfo.RequestedService, PackageSpecialService.SpecialServiceName, accountNumber, PackageRate.ShipDate);
                if (rates != null)
                {
                    // NEG is preferred over CORP. When neither key exists, NegPrice keeps the
                    // imported rate set above.
                    if (rates.ContainsKey("NEG"))
                        rateMap.NegPrice = rates["NEG"].ChargeFee;
                    else if (rates.ContainsKey("CORP"))
                        rateMap.NegPrice = rates["CORP"].ChargeFee;
                    // A negotiated fee of exactly 999 is reset to zero. The next check then treats
                    // it like any zero fee and replaces it with the published price. Example:
                    // ImportRate 4.20 with NEG 999 ends with NegPrice 4.20.
                    if (rateMap.NegPrice == 999)
                        rateMap.NegPrice = 0.00M;
                    if (rateMap.NegPrice == 0.00m)
                        rateMap.NegPrice = rateMap.PubPrice;
                }
                return rateMap;
            }
            // The base computation runs only for services that none of the branches above returned
            // for.
            var rate = base.CreateRateMapEntryDefinintion();
            if (this.PackageSpecialService.SpecialServiceName.Equals(DalsalorSpecialServiceNames.SignatureRequiredFlagger, StringComparison.InvariantCultureIgnoreCase))
            {
                // This path runs only when the package has neither the signature nor the adult
                // signature confirmation surcharge. The names are compared with an
                // invariant-culture, case-insensitive match.
                if (!IsExistSurcharge("Delivery Confirmation Signature Required")
                    && !IsExistSurcharge("Delivery Confirmation Adult Signature Required"))
                {
                    var rates = SpecialServiceRateBO.GetSpecialServiceRate(ServiceInfo.SiteName, ServiceInfo.CarrierAbbreviation,
                                                                        ServiceInfo.RequestedService, "Delivery Confirmation Signature Required", accountNumber, PackageRate.ShipDate);
                    if (rates != null)
                    {
                        if (rates.ContainsKey("PUB"))
                        {
                            rate.PubPrice += rates["PUB"].ChargeFee;
                        }
                        if (rates.ContainsKey("NEG"))
                        {
                            rate.NegPrice += rates["NEG"].ChargeFee;
                        }
                        else if (rates.ContainsKey("CORP"))
                        {
                            rate.NegPrice += rates["CORP"].ChargeFee;
                        }
                    }
                    return new RateMap(this.PackageSpecialService.SpecialServiceName, 0.00M, 0.00M);
                }
            }
            // The base map is returned unchanged for every other service. It is also returned for
            // the flagger when a signature surcharge already exists.
            return rate;
        }

        /// <summary>
        /// Returns true when any of the five hazardous-material names is on the package, each
        /// compared ordinally and case-sensitively. SpecialServiceInfoList must not be null.
        /// </summary>
        protected bool IsHazardsSpecialService()
        {
            if (this.SpecialServiceInfoList.Any(x => x.SpecialServiceName == DalsalorSpecialServiceNames.HazardousMaterialsAllQV))
            {
                return true;
            }
            if (this.SpecialServiceInfoList.Any(x => x.SpecialServiceName == DalsalorSpecialServiceNames.HazardousMaterialsDGNon))
            {
                return true;
            }
            if (this.SpecialServiceInfoList.Any(x => x.SpecialServiceName == DalsalorSpecialServiceNames.HazardousMaterialsDGNonAllQV))
            {
                return true;
            }
            if (this.SpecialServiceInfoList.Any(x => x.SpecialServiceName == DalsalorSpecialServiceNames.HazardousMaterialsEtiologic))
            {
                return true;
            }
            if (this.SpecialServiceInfoList.Any(x => x.SpecialServiceName == DalsalorSpecialServiceNames.HazardousMaterialsLithium))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null or empty name gives false. Otherwise the name must equal one of the four required
        /// accessorial names, ignoring case with ordinal comparison.
        /// </summary>
        protected bool IsRequiredAccessorial(string specialServiceName)
        {
            if (string.IsNullOrEmpty(specialServiceName))
                return false;
            if (specialServiceName.Equals(RequiredAccessorialNames.NonMachinable, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (specialServiceName.Equals(RequiredAccessorialNames.NonStandardCube, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (specialServiceName.Equals(RequiredAccessorialNames.NonStandardExtraLength, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (specialServiceName.Equals(RequiredAccessorialNames.NonStandardLength, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false for an empty prefix or an empty or null list. Otherwise it returns true
        /// when any entry's name starts with the prefix, ignoring case.
        /// </summary>
        protected bool IsExistSurchargeByPrefix(string prefix)
        {
            if (string.IsNullOrEmpty(prefix))
                return false;
            if (this.SpecialServiceInfoList == null || this.SpecialServiceInfoList.Count == 0)
                return false;
            return this.SpecialServiceInfoList.Any(x => x.SpecialServiceName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// An exact name match that ignores case, using invariant-culture comparison. It returns
        /// false for an empty name or for an empty or null list, and stops at the first match.
        /// </summary>
        protected bool IsExistSurcharge(string specialServiceName)
        {
            if (string.IsNullOrEmpty(specialServiceName))
                return false;
            if (this.SpecialServiceInfoList == null || this.SpecialServiceInfoList.Count == 0)
                return false;
            foreach (var item in this.SpecialServiceInfoList)
            {
                if (item.SpecialServiceName.Equals(specialServiceName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when at least one package service name appears in the given set, compared
        /// ordinally and ignoring case. Count() enumerates the argument once before the
        /// intersection enumerates it again.
        /// </summary>
        protected bool IsExistSurcharge(IEnumerable<string> specialServiceNames)
        {
            if (specialServiceNames == null || specialServiceNames.Count() == 0)
                return false;
            if (this.SpecialServiceInfoList == null || this.SpecialServiceInfoList.Count == 0)
                return false;

            return this.SpecialServiceInfoList.
                                Select(x => x.SpecialServiceName).
                                Intersect(specialServiceNames, StringComparer.OrdinalIgnoreCase).
                                Any();
        }

        /// <summary>
        /// Returns the first positive value in argument order, not the largest. It returns zero
        /// when there are none or when the array is null. Example: (0, -1, 5, 7) gives 5.
        /// </summary>
        protected virtual decimal BestNotZeroPriceOrZero(params decimal[] values)
        {
            if (values != null)
            {
                foreach (var value in values)
                {
                    if (value > 0.00M)
                        return value;
                }
            }
            return 0.00M;
        }

        /// <summary>
        /// Accepts six exact names compared case-insensitively with the current culture. Prefixes
        /// or other suffixes do not match, so a name like "Additional Handling - Height" returns
        /// false.
        /// </summary>
        protected virtual bool IsHundredweightSpecialService(string specialServiceName)
        {
            // Additional Handling = 44(AAHU K|BBYZxA), AAHU A|BBYZxA, AAHU P|BBYZxA
            // Large Package = 46(AHPR K|BBYZxA), AHP A|BBYZxA, AHP P|BBYZxA
            if (String.Compare(specialServiceName, "Additional Handling", true) == 0)
                return true;
            if (String.Compare(specialServiceName, "Additional Handling - Length", true) == 0)
                return true;
            if (String.Compare(specialServiceName, "Additional Handling - Weight", true) == 0)
                return true;
            if (String.Compare(specialServiceName, "Additional Handling - Width", true) == 0)
                return true;
            if (String.Compare(specialServiceName, "Large Package Surcharge", true) == 0)
                return true;
            if (String.Compare(specialServiceName, "Large Package Surcharge Residential", true) == 0)
                return true;
            return false;
        }

        /// <summary>
        /// The result is appended to the service name to form the rate lookup key. A null result
        /// makes CreateRateMapEntryDefinintion skip hundredweight pricing.
        /// </summary>
        protected virtual string GetFeeLevel(string serviceType, int zone)
        {
            // HUN change no zones
            if (String.Compare(serviceType, "HUN", true) == 0)
                return "Dom2";
            // These four zones give Dom2 before the per-zone table is consulted. The HUN check
            // above applies even earlier and ignores the zone entirely.
            switch (zone)
            {
                case 11: case 45: case 125: case 225:
                    return "Dom2";
            }
            if (zone == 1)
                return "Dom1-1";
            if (zone == 2)
                return "Dom1-1";
            if (zone == 3)
                return "Dom1-2";
            if (zone == 4)
                return "Dom1-2";
            if (zone == 5)
                return "Dom1-3";
            if (zone == 6)
                return "Dom1-3";
            if (zone == 7)
                return "Dom1-3";
            if (zone == 8)
                return "Dom1-3";
            if (zone == 9)
                return "Dom1-3";
            if (zone == 10)
                return "Dom1-3";
            if (zone == 12)
                return "Dom1-2";
            if (zone == 13)
                return "Dom1-3";
            if (zone == 14)
                return "Dom1-3";
            if (zone == 16)
                return "Dom1-3";
            if (zone == 18)
                return "Dom1-2";
            if (zone == 20)
                return "Dom1-2";
            if (zone == 22)
                return "Dom1-2";
            if (zone == 24)
                return "Dom1-3";
            if (zone == 26)
                return "Dom1-3";
            if (zone == 44)
                return "Dom1-3";
            if (zone == 46)
                return "Dom1-3";
            if (zone == 101)
                return "Dom1-1";
            if (zone == 102)
                return "Dom1-1";
            if (zone == 103)
                return "Dom1-2";
            if (zone == 104)
                return "Dom1-2";
            if (zone == 105)
                return "Dom1-3";
            if (zone == 106)
                return "Dom1-3";
            if (zone == 107)
                return "Dom1-3";
            if (zone == 108)
                return "Dom1-3";
            if (zone == 112)
                return "Dom1-1";
            if (zone == 113)
                return "Dom1-2";
            if (zone == 114)
                return "Dom1-2";
            if (zone == 115)
                return "Dom1-3";
            if (zone == 116)
                return "Dom1-3";
            if (zone == 117)
                return "Dom1-3";
            if (zone == 118)
                return "Dom1-3";
            if (zone == 124)
                return "Dom1-3";
            if (zone == 126)
                return "Dom1-3";
            if (zone == 132)
                return "Dom1-1";
            if (zone == 133)        
                return "Dom1-2";
            if (zone == 134)
                return "Dom1-2";
            if (zone == 135)
                return "Dom1-3";
            if (zone == 136)
                return "Dom1-3";
            if (zone == 137)
                return "Dom1-3";
            if (zone == 138)
                return "Dom1-3";
            if (zone == 142)
                return "Dom1-1";
            if (zone == 144)
                return "Dom1-2";
            if (zone == 146)
                return "Dom1-3";
            if (zone == 152)
                return "Dom1-1";
            if (zone == 201)
                return "Dom1-1";
            if (zone == 202)
                return "Dom1-1";
            if (zone == 203)
                return "Dom1-2";
            if (zone == 204)
                return "Dom1-2";
            if (zone == 205)
                return "Dom1-3";
            if (zone == 206)
                return "Dom1-3";
            if (zone == 207)
                return "Dom1-3";
            if (zone == 208)
                return "Dom1-3";
            if (zone == 212)
                return "Dom1-1";
            if (zone == 213)
                return "Dom1-2";
            if (zone == 214)
                return "Dom1-2";
            if (zone == 215)
                return "Dom1-3";
            if (zone == 216)
                return "Dom1-3";
            if (zone == 217)
                return "Dom1-3";
            if (zone == 218)
                return "Dom1-3";
            if (zone == 224)
                return "Dom1-3";
            if (zone == 226)
                return "Dom1-3";
            if (zone == 242)
                return "Dom1-1";
            if (zone == 243)
                return "Dom1-2";
            if (zone == 244)
                return "Dom1-2";           
            if (zone == 245)
                return "Dom1-3";
            if (zone == 246)
                return "Dom1-3";
            if (zone == 247)
                return "Dom1-3";
            if (zone == 248)
                return "Dom1-3";
            if (zone == 302)
                return "Dom1-1";
            if (zone == 303)
                return "Dom1-2";
            if (zone == 304)
                return "Dom1-2";
            if (zone == 305)
                return "Dom1-3";
            if (zone == 306)
                return "Dom1-3";
            if (zone == 307)
                return "Dom1-3";
            if (zone == 308)
                return "Dom1-3";
            // Any zone not listed gives null, including zero, negative values and gaps such as 15
            // or 109. For those zones, CreateRateMapEntryDefinintion finds no fee level and falls
            // through.
            return null;
        }
    }
}
