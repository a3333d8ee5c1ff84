/*
 * Turns a package's actual weight and dimensions into a DALSALOR billable ship weight.
 * CalculateShipWeight starts from the WeightCalculator base result and then applies rules in a
 * fixed order. First come maximum and minimum checks, which throw RatingException. Then a
 * minimum-weight floor for heavy or large packages, then a dimensional default floor for boxed
 * packages with dimension errors, and last a freight weight cap. The GetShipWeight override
 * chooses sixteenth-step rounding, the base calculation or published weights by service code. The
 * service-code lists and the serviceData rate-code object built in the constructor drive every
 * decision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using xR = LN;

namespace Zd
{
    /// <summary>
    /// DALSALOR weight rules: maximum and minimum limits, minimum billable weights and rounding.
    /// </summary>
    internal class DalsalorRatingEngine : xR.WeightCalculator
    {
        #region Fields
        /// <summary>
        /// Rate-code data for this site and service, built once in the constructor from the same
        /// siteName and siteServiceCode given to the base. It answers the package-size, dimension
        /// and service-kind questions below.
        /// </summary>
        protected readonly WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode serviceData;
        #endregion
        #region Init

        public DalsalorRatingEngine(string siteName, string siteServiceCode, string siteAccountNumber)
            : base(siteName, siteServiceCode, siteAccountNumber)
        {
            serviceData = new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(siteName, siteServiceCode);
        }
        #endregion

        #region Methods
        public override WeltaZo.Integration.DataObjects.Rating.PackageWeight CalculateShipWeight(DateTime shipDate, decimal actualWeight, int length, int width, int height, int zone, bool? packageIsUnboxed)
        {
            // The base result supplies both ShipWeight and ActualWeight; every later step changes
            // only ShipWeight.
            WeltaZo.Integration.DataObjects.Rating.PackageWeight response = base.CalculateShipWeight(shipDate, actualWeight, length, width, height, zone, packageIsUnboxed);
            // LTR services reject a ship weight above the configured maximum; a weight equal to
            // the maximum passes.
            if (serviceConfig.ServiceType == "LTR")
            {
                if (response.ShipWeight > serviceConfig.MaxWeight)
                    throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Rating.PackageWeightExceedsMaximum, serviceConfig.MaxWeight), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Rating.PackageWeightExceedsMaximum));
            }

            // Service type code 93 tests the actual weight, not the ship weight, so a package
            // under 1 is rejected even if its ship weight was rounded up.
            if (serviceInfo.ServiceTypeCode == "93")
            {
                if (response.ActualWeight < 1)
                {
                    throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Rating.PackageWeightDoesNotMeetMinimum, 1),
                        MessageManager.GetMessageNumber(MessageKeys.Exceptions.Rating.PackageWeightDoesNotMeetMinimum));
                }
            }

            // For 10K and 25K, a weight above MaxWeight throws, and any weight at or below it is
            // billed as exactly MaxWeight. For example, 3.2 becomes the maximum.
            if(serviceConfig.ServiceType == "10K" || serviceConfig.ServiceType == "25K")
            {
                if (response.ShipWeight > serviceConfig.MaxWeight)
                {
                    throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Rating.PackageWeightExceedsMaximum, serviceConfig.MaxWeight),
                        MessageManager.GetMessageNumber(MessageKeys.Exceptions.Rating.PackageWeightExceedsMaximum));
                }

                response.ShipWeight = serviceConfig.MaxWeight;
            }

            // Both conditions must hold: the service code is in the minimum-weight list (zone is
            // passed but not used there), and serviceData judges the package heavy or large. The
            // ceiling is compared, so 12.3 counts as 13. When the weight is raised, the method
            // returns at once and skips the dimensional and freight checks.
            if (AppliesMinimumWeight(serviceInfo, zone) && RequiresMinimumWeight(actualWeight, length, width, height))
            {
                if (Math.Ceiling(response.ShipWeight) < WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode.PackageSpecifications.MinWeightIntlExtendedSurcharge)
                {
                    response.ShipWeight = WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode.PackageSpecifications.MinWeightIntlExtendedSurcharge;
                    return response;
                }
            }

            if (AppliesDimensionalMinimumWeight())
            {
                // A null packageIsUnboxed counts as boxed, so the dimension check still runs.
                if (!packageIsUnboxed.GetValueOrDefault() && //only if package is not checked in as unboxed
                    HasDimensionError(shipDate, actualWeight, length, width, height))
                {
                    // The default comes from DalsalorSiteRateCode. As in the branch above, raising
                    // to it returns early and skips the freight cap.
                    decimal dimDefaultWeight = WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode.MinHazmatLpgForMexicoDimsReporting();
                    if (Math.Ceiling(response.ShipWeight) < dimDefaultWeight)
                    {
                        response.ShipWeight = dimDefaultWeight;
                        return response;
                    }
                }
            }

            // Reached only when neither floor was applied; a ship weight equal to MaxFreightWeight
            // passes.
            if (IsFreightService && response.ShipWeight > MaxFreightWeight)
                throw new RatingException("Shipments over 2,000 kg (4,400 lbs) require approval. Please contact DALSALOR Customer Service. Contact telephone numbers can be found at www.dalsalor.com", MessageManager.GetMessageNumber(MessageKeys.Exceptions.Rating.PackageWeightExceedsMaximum));

            return response;
        }
        /// <summary>
        /// Wraps the raw inputs in a PackageInfo and defers to serviceData, so the answer depends
        /// only on actual weight and the three dimensions.
        /// </summary>
        protected virtual bool RequiresMinimumWeight(decimal actualWeight, int length, int width, int height)
        {
            WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo = new PackageInfo
            {
                ActualWeight = actualWeight,
                DimLength = length,
                DimWidth = width,
                DimHeight = height
            };

            return serviceData.IsPackageHeavyOrLarge(packageInfo);
        }
        /// <summary>
        /// Order matters. The lightweight code is checked first; the base-dimensional and freight
        /// codes then use the base calculation; every other service uses GetPublishedShipWeight.
        /// </summary>
        protected override decimal GetShipWeight(DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            if (IsLightweightService)
                return RoundUpToStep(actualWeight);

            if (UsesBaseDimensionalWeight || IsFreightService)
                return base.GetShipWeight(shipDate, serviceCode, actualWeight);

            return GetPublishedShipWeight(shipDate, serviceCode, actualWeight);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the service is a freight service.
        /// </summary>
        /// <value><c>true</c> if the service is a freight service; otherwise, <c>false</c>.</value>
        protected bool IsFreightService
        {
            // Only the two freight codes match, exactly and case-sensitively; a null serviceInfo
            // gives false.
            get
            {
                if (this.serviceInfo != null)
                {
                    switch (this.serviceInfo.ServiceCode)
                    {
                        case "UPSI1F":
                        case "UPSI1FM":
                            {
                                return true;
                            }
                    }
                    return false;
                }
                return false;
            }
        }
        /// <summary>
        /// Max packageweight in pounds
        /// </summary>
        protected decimal MaxFreightWeight
        {
            get
            {
                // Fixed at 4400, the same figure as the pounds limit in the freight approval
                // message.
                return new decimal(4400);
            }
        }
        protected bool HasDimensionError(DateTime shipDate, decimal actualWeight, int length, int width, int height)
        {
            WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo = new PackageInfo
            {
                ActualWeight = actualWeight,
                DimLength = length,
                DimWidth = width,
                DimHeight = height
            };

            // A null or empty message means no dimension error. Only messages ending in Length,
            // Width or Girth, in any case, return true; any other message returns false.
            string errMsg = serviceData.GetLargeOrHeavyForDimRequired(packageInfo, shipDate);
            if (!string.IsNullOrEmpty(errMsg))
            {
                if (errMsg.EndsWith("Length", StringComparison.OrdinalIgnoreCase) ||
                    errMsg.EndsWith("Width", StringComparison.OrdinalIgnoreCase) ||
                    errMsg.EndsWith("Girth", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
        protected virtual bool AppliesDimensionalMinimumWeight()
        {
            // Only package-type services qualify, and even then economy, express freight and
            // ground freight pricing services are excluded.
            if (serviceData.ServiceType != WeltaZo.Integration.DataObjects.Management.CarrierServiceType.Package)
            {
                return false;
            }
            if (serviceData.IsWorldwideEconomy || serviceData.IsWorldwideExpressFreight || serviceData.IsGroundFreightPricing)
            {
                return false;
            }
            return true;
        }
        protected virtual bool AppliesMinimumWeight(Fz.CarrierServiceInfo info, int zone)
        {
            // The zone is ignored here; the answer depends only on IsMinimumWeightService.
            return IsMinimumWeightService(info);
        }
        protected virtual bool IsMinimumWeightService(Fz.CarrierServiceInfo info)
        {
            // A null info, or a code not in this exact, case-sensitive list, gives false.
            if (info != null)
            {
                switch (info.ServiceCode)
                {
                    case "DALSALOR1":
                    case "DALSALOR2":
                    case "DALSALOR3":
                    case "UPSG":
                    case "DALSALOR1A":
                    case "DALSALOR2A":
                    case "DALSALOR1H":
                    case "DALSALOR2H":
                    case "DALSALOR3H":
                    case "UPSGH":
                    case "DALSALOR1P":
                    case "UPSI1":
                    case "UPSI2":
                    case "UPSIC":
                    case "UPSIM":
                    case "DALSALOR1PH":
                    case "DALSALOR2AH":
                    case "UPSGFP":
                    case "UPSSP1":
                    case "UPSI1A":
                    case "UPSI1P":
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }
        protected bool UsesBaseDimensionalWeight
        {
            get
            {
                // Codes in this list go to the base dimensional calculation in GetShipWeight; a
                // null serviceInfo gives false.
                if (this.serviceInfo != null)
                {
                    switch (this.serviceInfo.ServiceCode)
                    {
                        case "DALSALOR1A":
                        case "DALSALOR1P":
                        case "DALSALOR2A":
                        case "DALSALOR1":
                        case "DALSALOR2":
                        case "DALSALOR3":
                        case "UPSG":
                        case "UPSGFP":
                        case "UPSSP1":
                            {
                                return true;
                            }
                    }
                    return false;
                }
                return false;
            }
        }
        protected bool IsLightweightService
        {
            get
            {
                if (this.serviceInfo != null)
                {
                    // Case-insensitive whole-string match, so a longer code that starts with the
                    // same letters does not count as lightweight.
                    if (string.Compare(this.serviceInfo.ServiceCode, "UPSSP", true) == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        protected decimal RoundUpToStep(decimal actualWeight)
        {
            // Steps of one sixteenth up to 0.9375, then 0.9999 as the last step. A weight is
            // raised to the first step at or above it. For example, 0.2 gives 0.25, 0.0625 stays
            // 0.0625 and 0.95 gives 0.9999.
            decimal[] weights = { 0.0625M, 0.125M, 0.1875M, 0.25M, 
                0.3125M, 0.375M, 0.4375M, 0.5M, 
                0.5625M, 0.625M, 0.6875M, 0.75M,
                0.8125M, 0.875M, 0.9375M, 0.9999M };

            foreach (decimal weight in weights)
            {
                if (actualWeight <= weight)
                {
                    return weight;
                }
            }
            // Reached only when the weight is above 0.9999, so any such weight, 1.5 for example,
            // is also returned as 0.9999.
            return weights.Last();
        }
        #endregion
    }
}
