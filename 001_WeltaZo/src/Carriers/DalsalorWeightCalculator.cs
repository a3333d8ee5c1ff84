using System;
using System.Linq;

using WeltaZo.Integration.DataObjects.Rating;

#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeightRules;
using Sites;
#endif
using LN;
using Fz;

namespace Carriers
{
    class DalsalorWeightCalculator : WeightCalculator
    {
        public DalsalorWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
            : base(siteName, siteServiceCode, siteAccountNumber)
        { }
        
        public DalsalorWeightCalculator(CarrierServiceInfo info)
            : base(info)
        { }

        public override PackageWeight CalculateShipWeight(DateTime shipDate, decimal actualWeight, int length, int width, int height, int zone, bool? packageIsUnboxed)
        {
            var pw = base.CalculateShipWeight(shipDate, actualWeight, length, width, height, zone, packageIsUnboxed);

            // When a dimensional weight applies, the billed weight is capped at 70; with no
            // dimensional weight, heavier actual weights pass through unchanged.
            if (pw.ShipWeight > 70 && pw.DimWeight > 0)
            {
                pw.ShipWeight = 70;
            }

            return pw;
        }

        protected override int CalculateVolume(int length, int width, int height)
        {
            // Only POS2N with a cubic factor of zero or more scales the volume; a factor of -1 or
            // below falls back to the base sizing. For example, 10x10x10 with factor 0.5 gives
            // 500.
            if (serviceInfo.ServiceCode == "POS2N" && serviceConfig.CubicFactor > -1)
            {
                return Convert.ToInt32((length * width * height) * serviceConfig.CubicFactor);
            }
            else
            {
                return base.CalculateVolume(length, width, height);
            }
        }

        protected bool isDalsalorBasicPak { get { return serviceInfo.ServiceTypeCode == "BP"; } }
        protected bool isDalsalorBasicPakOrUserOverride { get { return serviceInfo.ServiceTypeCode == "BP"; } }
        protected bool isDalsalorPakService { get { return serviceInfo.ServiceTypeCode == "PS"; } }
        protected bool isDalsalorV3 { get { return serviceInfo.ServiceTypeCode == "LW"; } }
        protected bool isDalsalorEnvelope { get { return serviceInfo.ServiceTypeCode == "PM"; } }
        protected bool isPostSaverService { get { return serviceInfo.ServiceCode == "POS1"; } }
        public bool isExpress { get { return serviceInfo.ServiceTypeCode == "EX" || serviceInfo.ServiceTypeCode == "EM"; } }
        public bool isBoundPrintedMatter { get { return serviceInfo.ServiceTypeCode == "BB"; } }
        public bool isGA { get { return serviceInfo.ServiceTypeCode == "GA"; } }
        public bool isWithinCountyOrOutOfCountySAVER { get { if (isDalsalorPakService || isPostSaverService) return true; return serviceInfo.ServiceTypeCode == "GA"; } }
        /// <summary>
        /// A null serviceInfo counts as not first class instead of throwing.
        /// </summary>
        protected bool isFirstClass { get { if (serviceInfo != null) { switch (serviceInfo.ServiceCode) { case "POS2": case "POS2N": case "POS2R": case "POSPS": case "POSEMC": return true; default: return false; } } return false; } }
        protected bool isOptionalCommercialZone { get { if (serviceInfo.ServiceTypeCode == "PM") return true; if (serviceInfo.ServiceTypeCode == "EM" || serviceInfo.ServiceTypeCode == "EX") return true; if (serviceInfo.ServiceTypeCode == "BL") return true; if (serviceInfo.ServiceTypeCode == "BS") return true; return false; } }
        protected decimal GetDalsalorBasicPakRate(decimal actualWeight)
        {
            // Rounds up to the next sixteenth of a pound; 0.3 becomes 0.3125. Weights above the
            // last step return 0.9999, so the result never reaches 1.
            var list = new decimal[] { .0625M, .125M, .1875M, .25M, .3125M, .375M, .4375M, .5M, .5625M, .625M, .6875M, .75M, .8125M, .875M, .9375M, .9999M };
            foreach (var item in list)
            {
                if (actualWeight <= item)
                {
                    return item;
                }
            }
            return list.Last();
        }
        protected decimal GetUspsEnvelopeRate(decimal actualWeight)
        {
            var list = new decimal[] { 0.25M, .5M, .75M, .9999375M };
            foreach (var item in list)
            {
                if (actualWeight <= item)
                {
                    return item;
                }
            }
            return list.Last();
        }
        protected decimal GetUspsEnvelopeRateOnly(decimal actualWeight)
        {
            var pounds = new decimal[] { .25M, .5M, .75M, .9999375M };
            foreach (var item in pounds)
            {
                if (actualWeight <= item)
                {
                    return item;
                }
            }
            // Unlike GetUspsEnvelopeRate, weights past the last step are rounded up to whole
            // pounds, so 1.2 becomes 2.
            return Math.Ceiling(actualWeight);
        }
        protected decimal GetUspsFlatRate6(decimal actualWeight)
        {
            var pounds = new decimal[] { 1.0M, 1.5M, 2.0M, 2.5M, 3.0M, 3.5M, 4.0M, 4.5M };
            foreach (var item in pounds)
            {
                if (actualWeight <= item)
                {
                    return item;
                }
            }
            // Half-pound steps up to 4.5; 0.7 becomes 1.0, 3.2 becomes 3.5, and 5.1 becomes 6.
            return Math.Ceiling(actualWeight);
        }
        protected override decimal GetShipWeight(DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            // Rules from this ship date onward; earlier dates take the else branch. The checks run
            // in order and the first match wins, so a package type matching several checks gets
            // the earliest rule.
            if (shipDate >= DateTime.Parse("2023-07-09").Date)
            {
                // Only weights under 1 are stepped here, so the result is at most 0.9999375.
                if (isWithinCountyOrOutOfCountySAVER && actualWeight < 1)
                {
                    return GetUspsEnvelopeRateOnly(actualWeight);
                }

                // This path has no lower-than-one check: any weight above the last step returns
                // 0.9999375.
                if (isDalsalorV3)
                {
                    return GetUspsEnvelopeRate(actualWeight);
                }

                if (isBoundPrintedMatter)
                {
                    return GetUspsFlatRate6(actualWeight);
                }

                if (isDalsalorEnvelope && actualWeight < .5M)
                {
                    return .5M;
                }

                if (isExpress && actualWeight < .5M)
                {
                    return .5M;
                }

                // Placed after the envelope and express half-pound minimums, so those types get
                // the minimum before the base adjustment applies.
                if (isOptionalCommercialZone)
                {
                    return base.GetShipWeight(shipDate, serviceCode, actualWeight);
                }

                return GetContractShipWeight(shipDate, serviceCode, actualWeight);
            }
            else
            {
                if (isPostSaverService)
                {
                    // Before the cutoff, POS1 always uses sixteenth-pound steps whatever the
                    // package type.
                    return GetDalsalorBasicPakRate(actualWeight);
                }

                if (isFirstClass)
                {
                    if (isExpress && actualWeight < .5M)
                    {
                        return .5M;
                    }

                    return base.GetShipWeight(shipDate, serviceCode, actualWeight);
                }

                return GetContractShipWeight(shipDate, serviceCode, actualWeight);
            }
        }
    }
}
