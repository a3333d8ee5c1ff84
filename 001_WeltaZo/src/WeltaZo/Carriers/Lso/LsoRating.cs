/*
 * Rates one LSO package. The constructor captures the addresses, package and ship date and
 * evaluates the definition data for the site and service. The first call to GetPackageRate or
 * GetPackageWeightObject runs the rule engine and caches its RulesResult in _result, and later
 * calls reuse it. Published and negotiated rates are both the engine's rate, and the dimensional
 * and ship weights are both its billable weight.
 */
using System;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Definitions;
using WeltaZo.Rating;
using WeltaZo.Rules;
using WeltaZo.Rules.Carriers;
using WeltaZo.Weights;

namespace WeltaZo.Carriers.Lso
{
    internal class LsoRating : PetLsoRating
    {
        /// <summary>
        /// Cache filled on first use. Changing any input after construction has no effect once this
        /// is set.
        /// </summary>
        private RulesResult _result;
        protected readonly string LsoServiceCode;
        protected readonly AddressInfo ShipFrom;
        protected readonly AddressInfo ShipTo;
        protected readonly PackageInfo Package;
        protected readonly DateTime ShipDate;
        protected readonly LsoDefinitionData Def;
        /// <summary>
        /// This rule engine version number is passed to LsoRuleMgr on every rating call.
        /// </summary>
        protected readonly string _originLsoRuleEngineVersionNumber = "0";

        public LsoRating(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, IWeightProcessor shipWeightCalculator)
        {
            LsoServiceCode = serviceCode;
            Def = LsoDefinitionData.Evaluated(siteName, serviceCode);
            ShipFrom = shipFrom;
            ShipTo = shipTo;
            Package = package;
            ShipDate = shipDate;
        }

        public PackageRate GetPackageRate()
        {
            if (_result == null)
            {
                _result = LsoRateResult();
            }
            return new PackageRate
            {
                PubRate = _result.Rate.GetValueOrDefault(),
                NegRate = _result.Rate.GetValueOrDefault(),
                ShipDate = ShipDate,
                CarrierAbbreviation = Def.CarrierAbbreviation,
                CarrierServiceCode = Def.ServiceCode,
                CarrierServiceDescription = Def.ServiceDescription,
                ServiceLevel = GetServiceLevel(ShipDate, _result, Def),
                SiteServiceCode = LsoServiceCode,
                SiteServiceDescription = string.Empty,
                Zone = new Zone { ZoneNumber = 0 },
                PackageWeight = GetPackageWeightObject()
            };
        }

        protected int GetServiceLevel(DateTime shipDate, RulesResult result, LsoDefinitionData serviceInfo)
        {
            // The service level is the whole number of days between due date and ship date, taken
            // as an absolute value. For example, a due date 2.5 days after shipping gives 2.
            // Without a due date, the definition's DeliveryDays is used.
            return result.DueDate.HasValue ?
                Math.Abs((int)(result.DueDate.Value - shipDate).TotalDays) : serviceInfo.DeliveryDays;
        }

        public PackageWeight GetPackageWeightObject()
        {
            if (_result == null)
            {
                _result = LsoRateResult();
            }
            return new PackageWeight
            {
                ActualWeight = Package.ActualWeight,
                DimHeight = Package.DimHeight,
                DimLength = Package.DimLength,
                DimWeight = _result.BillableWeight.GetValueOrDefault(),
                DimWeightFactor = 1,
                DimWidth = Package.DimWidth,
                ShipWeight = _result.BillableWeight.GetValueOrDefault()
            };
        }

        private RulesResult LsoRateResult()
        {
            // A new rule manager is created and disposed for each evaluation. Thanks to the cache,
            // this happens only once per instance.
            using (var ruleMgr = new LsoRuleMgr(new FedExGround(), _originLsoRuleEngineVersionNumber))
            {
                return ruleMgr.RateEngine(Def, ShipFrom, ShipTo, Package, ShipDate, false);
            }
        }
    }
}
