/*
 * Works out the billable weight used to look up UMI rates for one carrier service. GetShipWeight
 * picks a rounding rule from the service's type code and service code. The rule is either a fixed
 * sixteenth-pound table, the inherited base rounding, or a database search for the next weight
 * that actually has a rate. GetNextRatedWeight searches negotiated rates for the site account
 * first and corporate rates second, and uses its own rounding when neither has a row. Every
 * classification property reads the service info captured by the constructors, so that info must
 * be set before any rating call.
 */
using Bx;
using WeltaZo.Integration.DataObjects.Rating;
using System;
using System.Linq;
using WeltaZo.Data;

namespace bqc
{
    /// <summary>
    /// This class provides access to UMI service specific rating.
    /// </summary>
    internal class UmiWeightRater : LN.WeightCalculator
    {
        #region Private Members

        /// <summary>
        /// Account number used to match negotiated rates. The constructor taking service info
        /// leaves it null, and the lookup then matches on an empty string instead.
        /// </summary>
        private readonly string accountNumber;
        /// <summary>
        /// Service description read by every classification property. If it were null, those
        /// properties would throw on first use.
        /// </summary>
        private readonly Fz.CarrierServiceInfo serviceInfo;

        #endregion

        #region Constructor(s)

        public UmiWeightRater(string siteName, string siteServiceCode, string siteAccountNumber) : base(siteName, siteServiceCode, siteAccountNumber)
        {
            // Looks up the service from the site name and site service code. The account number is
            // kept separately for the negotiated-rate query.
            serviceInfo = Fz.CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode);
            accountNumber = siteAccountNumber;
        }

        /// <summary>
        /// This constructor is used to create a new object instance.
        /// </summary>
        public UmiWeightRater(Fz.CarrierServiceInfo info) : base(info)
        {
            serviceInfo = info;
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Returns the billable weight for the service.
        /// </summary>
        /// <param name="serviceCode"></param>
        /// <returns></returns>
        protected override decimal GetShipWeight(System.DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            // Domestic services (type codes M2 to M6) go through the ordered checks below, and the
            // first match wins. Moving a check changes the rule for any code that falls in more
            // than one group.
            if (IsDomestic)
            {
                // Code UPSMI1: pieces under one pound snap up to the next sixteenth, e.g. 0.40
                // becomes 0.4375; one pound and over uses the base rounding.
                if (IsFirstClass)
                {
                    if (actualWeight < decimal.One)
                        return RoundToOunce(actualWeight);
                    return base.GetShipWeight(shipDate, serviceCode, actualWeight);
                }
                // These codes go straight to the sixteenth-pound table without the one-pound split
                // used above.
                if (UsesOunceRounding)
                    return RoundToOunce(actualWeight);
                // Codes in the standard group defer entirely to the inherited rounding.
                if (UsesStandardRounding)
                    return base.GetShipWeight(shipDate, serviceCode, actualWeight);
                // Codes UPSMII2P and UPSMII3P below BreakWeight take the next rated weight, or
                // BreakWeight itself when no rate row is found. At or above BreakWeight they fall
                // through to the final lookup with no substitute.
                if (IsInternationalPriority && actualWeight < BreakWeight)
                    return GetNextRatedWeight(shipDate, serviceCode, actualWeight, BreakWeight);
                // Codes UPSMII2F and UPSMII3F above one pound and up to BreakWeight are billed at
                // exactly BreakWeight, e.g. 1.05 gives 1.103125. At one pound or below they reach
                // the final lookup.
                if (IsInternationalFirstClass && actualWeight > decimal.One && actualWeight <= BreakWeight)
                    return BreakWeight;
                // Any other domestic code takes the next weight that has a rate, or
                // GetNextRatedWeight's own rounding when none does.
                return GetNextRatedWeight(shipDate, serviceCode, actualWeight, null);
            }
            // Outside the domestic types the checks compare the service code exactly and
            // case-sensitively, unlike the classification properties below.
            if (serviceInfo.ServiceCode == "UMII")
                return RoundToInternationalOunce(actualWeight);

            if (serviceInfo.ServiceCode == "UMIPS")
                return base.GetShipWeight(shipDate, serviceCode, actualWeight);

            if (serviceInfo.ServiceCode == "UMIPM")
                return base.GetShipWeight(shipDate, serviceCode, actualWeight);

            // Remaining non-domestic codes use the inherited published-weight logic.
            return GetPublishedShipWeight(shipDate, serviceCode, actualWeight);
        }

        protected decimal GetNextRatedWeight(System.DateTime shipDate, string serviceCode, decimal actualWeight, decimal? notFoundWeight)
        {
            // Each branch takes the smallest distinct rate weight at or above the actual weight
            // whose effective range covers the ship date. A null expiration is treated as
            // open-ended by substituting the ship date. The negotiated branch is tagged 1 and the
            // corporate branch 2, so ordering by the tag and taking the top row prefers a
            // negotiated weight. MIN over no rows yields NULL, which the outer filter drops.
            var corpNegSql = @"
select 
	top 1 sw 
from
(
	select 
		2 pos,
		min(ShipWeight) sw
	from 
	(
		select distinct rstCorpRates.ShipWeight
		FROM 
			rstCorpRates
			inner join rstCarrierServices on rstCorpRates.CarrierService_id = rstCarrierServices.CarrierServiceID and ServiceCode = ?
		where 
			shipweight >= ?
			and ? between rstCorpRates.EffectiveDate and coalesce(rstCorpRates.ExpirationDate,?)
	)  v
	where v.shipweight >= ?
	union
	select 
		1 pos,
		min(ShipWeight) sw
	from 
	(
		select distinct rstNegRates.ShipWeight
		FROM 
			rstSiteAccounts 
			inner join rstNegRates on SiteAccountID = SiteAccount_ID and AccountNumber = ?
			inner join rstCarrierServices on rstNegRates.CarrierService_id = rstCarrierServices.CarrierServiceID and ServiceCode = ?
		where 
			shipweight >= ?
			and ? between rstNegRates.EffectiveDate and coalesce(rstNegRates.ExpirationDate,?)
	)  v
	where v.shipweight >= ?
) v
where 
	sw is not null
order by pos
";
            // The query uses positional markers, so these eleven values must stay in this order:
            // five for the corporate branch, then six for the negotiated branch.
            var corpNegSqlParameters = new StatementParameters();
            corpNegSqlParameters.Add("@CorpServiceCode", serviceCode);
            corpNegSqlParameters.Add("@CorpDistinctActualWeight", actualWeight);
            corpNegSqlParameters.Add("@CorpShipDate", shipDate);
            corpNegSqlParameters.Add("@CorpShipDateEnd", shipDate);
            corpNegSqlParameters.Add("@CorpSelectActualWeight", actualWeight);
            // A null account becomes an empty string so the AccountNumber comparison still
            // receives a value.
            corpNegSqlParameters.Add("@NegActNum", accountNumber ?? String.Empty);
            corpNegSqlParameters.Add("@NegServiceCode", serviceCode);
            corpNegSqlParameters.Add("@NegDistinctActualWeight", actualWeight);
            corpNegSqlParameters.Add("@NegShipDate", shipDate);
            corpNegSqlParameters.Add("@NegShipDateEnd", shipDate);
            corpNegSqlParameters.Add("@NegSelectActualWeight", actualWeight);
            var result = Database.ExecuteScalar(WeltaZo.Integration.Resources.DataSources.WeltaZo, corpNegSql, corpNegSqlParameters);
            // No row (null or DBNull) means neither table has a rate weight at or above the actual
            // weight for that date.
            if (result == null || result == System.DBNull.Value)
            {
                // A caller-given fallback wins. Otherwise weights under one pound round up to the
                // next sixteenth, e.g. 0.30 × 16 = 4.8 → 5 → 0.3125, and heavier weights round up
                // to the next whole pound, e.g. 2.2 → 3.
                if (notFoundWeight != null)
                    return notFoundWeight.Value;
                else if (actualWeight < decimal.One)
                    return Math.Round(Math.Ceiling(actualWeight * 16) / 16, 4);
                else
                    return Math.Ceiling(actualWeight);
            }

            // The stored rate weight is returned as found, with no further rounding.
            return Convert.ToDecimal(result);
        }

        protected bool IsDomestic
        {
            get
            {
                var mailClass = serviceInfo.ServiceTypeCode;
                // Only type codes M2 through M6 count as domestic here; the comparison is exact
                // and case-sensitive.
                if (mailClass == "M2" || mailClass == "M3" || mailClass == "M4" || mailClass == "M5" || mailClass == "M6")
                    return true;
                return false;
            }
        }

        protected decimal BreakWeight
        {
            get
            {
                // Fixed threshold shared by the international priority and international
                // first-class rules in GetShipWeight.
                return 1.103125m;
            }
        }

        protected bool IsInternationalPriority
        {
            get
            {
                // This check and each code check below return false for a null or empty service
                // code and match case-insensitively.
                if (!String.IsNullOrEmpty(serviceInfo.ServiceCode))
                {
                    if (serviceInfo.ServiceCode.Equals("UPSMII2P", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                    else if (serviceInfo.ServiceCode.Equals("UPSMII3P", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        protected bool IsPrioritySelect
        {
            get
            {
                if (!String.IsNullOrEmpty(serviceInfo.ServiceCode))
                {
                    if (serviceInfo.ServiceCode.Equals("UMIPS", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    if (serviceInfo.ServiceCode.Equals("UPSMIPS", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }
                return false;
            }
        }

        protected bool IsPriorityMail
        {
            get
            {
                if (!String.IsNullOrEmpty(serviceInfo.ServiceCode))
                {
                    if (serviceInfo.ServiceCode.Equals("UMIPM", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    if (serviceInfo.ServiceCode.Equals("UPSMI2", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }
                return false;
            }
        }

        protected bool UsesStandardRounding
        {
            get
            {
                if (!String.IsNullOrEmpty(serviceInfo.ServiceCode))
                {
                    // UPSMI2 is also a priority mail code, but GetShipWeight consults only this
                    // group for it.
                    if (serviceInfo.ServiceCode.Equals("UPSMI2", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    if (serviceInfo.ServiceCode.Equals("UPSMIBPM", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    if (serviceInfo.ServiceCode.Equals("UPSMIBPMF", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    if (serviceInfo.ServiceCode.Equals("UPSMIMM", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    if (serviceInfo.ServiceCode.Equals("UPSMII2", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    if (serviceInfo.ServiceCode.Equals("UPSMII3", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    if (serviceInfo.ServiceCode.Equals("UPSMIRS", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }
                return false;
            }
        }

        protected bool UsesOunceRounding
        {
            get
            {
                if (!String.IsNullOrEmpty(serviceInfo.ServiceCode))
                {
                    if (serviceInfo.ServiceCode.Equals("UPSMISF", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    if (serviceInfo.ServiceCode.Equals("UPSMIPSLWM", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                    if (serviceInfo.ServiceCode.Equals("UPSMIPSLWI", StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }
                return false;
            }
        }

        protected bool IsFirstClass
        {
            get
            {
                // Only UPSMI1 counts; it is the one code GetShipWeight splits at one pound.
                if (!String.IsNullOrEmpty(serviceInfo.ServiceCode) && serviceInfo.ServiceCode.Equals("UPSMI1", StringComparison.InvariantCultureIgnoreCase))
                    return true;
                return false;
            }
        }

        protected bool IsInternationalFirstClass
        {
            get
            {
                if (!String.IsNullOrEmpty(serviceInfo.ServiceCode))
                {
                    if (serviceInfo.ServiceCode.Equals("UPSMII2F", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                    else if (serviceInfo.ServiceCode.Equals("UPSMII3F", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        protected decimal RoundToOunce(decimal actualWeight)
        {
            // Sixteenth-pound steps up to 0.9375, with 0.99999 as the last step so weights just
            // under a pound stay below one.
            decimal[] ps = new decimal[]
            {
                .0625m,
                .125m,
                .1875m,
                .25m,
                .3125m,
                .375m,
                .4375m,
                .5m,
                .5625m,
                .625m,
                .6875m,
                .75m,
                .8125m,
                .875m,
                .9375m,
                .99999m
            };
            // Scans in ascending order and returns the first step not below the weight, e.g. 0.5
            // returns 0.5 and 0.51 returns 0.5625. Weights above the last step get the last step.
            foreach (var p in ps)
            {
                if (actualWeight <= p)
                    return p;
            }
            return ps.Last();
        }

        protected decimal RoundToInternationalOunce(decimal actualWeight)
        {
            // Same table as RoundToOunce except for the last step, so a weight of 0.95 gives
            // 0.99375 rather than 0.99999.
            decimal[] ps = new decimal[]
            {
                .0625m,
                .125m,
                .1875m,
                .25m,
                .3125m,
                .375m,
                .4375m,
                .5m,
                .5625m,
                .625m,
                .6875m,
                .75m,
                .8125m,
                .875m,
                .9375m,
                .99375m
            };
            foreach (var p in ps)
            {
                if (actualWeight <= p)
                    return p;
            }
            return ps.Last();
        }
        #endregion
    }
}
