using System;
using System.Linq;

using Fz;
using Bx;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Resources.MessageKeys;
#endif
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Data;
using WeltaZo.Carriers.Rating.Weights;
using App.ServiceCaching;
using App.Shipping.Support;

namespace LN
{
    /// <summary>
    /// Works out the billable ship weight for one service. The actual weight is rounded, the
    /// package is checked against the service limits, and the ship weight is raised to the
    /// dimensional weight when that is larger.
    /// </summary>
    internal class WeightCalculator : IShipWeightCalculator
    {
        #region Fields
        protected readonly CarrierServiceInfo serviceInfo;        
        protected readonly ServiceConfiguration serviceConfig;
        #endregion Fields

        #region Constructor
        public WeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            this.serviceInfo = CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode);
            this.serviceConfig = SiteRateSettingsFactory.GetService(siteName, siteServiceCode, siteAccountNumber);
        }
        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="info">The service info associated with this instance</param>
		public WeightCalculator(CarrierServiceInfo info)
        {
            this.serviceInfo = info;
            this.serviceConfig = SiteRateSettingsFactory.GetService(info);
        }
        #endregion Constructor
        #region Methods
        public virtual PackageWeight CalculateShipWeight(DateTime shipDate, decimal actualWeight, int length, int width, int height, int zone, bool? packageIsUnboxed)
        {
            if (actualWeight <= 0)
            {
                throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.MustBeGreaterThanZero, "Actual weight");
            }
            // Dimensions are not reordered here, so a package given as 10 x 20 x 5 is rejected
            // rather than turned so its longest side comes first.
            if (length < width || length < height)
            {
                throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.LengthMustBeLongest);
            }
            // A zero width or height is allowed only when length is also zero, which means no
            // dimensions were given. The volume is then zero and dimensional weight is skipped.
            if (width == 0 && length > 0)
            {
                throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.WidthCannotBeZero);
            }
            if (height == 0 && length > 0)
            {
                throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating.HeightCannotBeZero);
            }
            PackageWeight rVal = new PackageWeight
            {
                ActualWeight = actualWeight,
                DimLength = length,
                DimWidth = width,
                DimHeight = height,
                DimWeightFactor = serviceConfig.DimWeightFactor,
                DimWeight = 0,
                ShipWeight = GetShipWeight(shipDate, serviceInfo.ServiceCode, actualWeight)
            };
            // A zero ship weight returns before validation and dimensional weight. The base
            // GetShipWeight cannot give zero for a positive weight, so this matters only when a
            // subclass overrides it.
            if(rVal.ShipWeight == 0)
            {
                return rVal;
            }
            // Validation uses the actual weight, not the rounded ship weight, so 70.2 against a
            // maximum of 70 fails but 69.5 passes.
            ValidateDimensions(rVal.ActualWeight, length, width, height);
            ApplyDimWeight(rVal, serviceConfig.DimMinVolume, serviceConfig.DimMinWeight, serviceConfig.DimWeightFactor, serviceConfig.DimWeightExpr, shipDate);
            return rVal;
        }
        protected virtual void ValidateDimensions(decimal shipWeight, int length, int width, int height)
        {
            serviceConfig.ValidateDimensions(shipWeight, length, width, height);
        }
        protected virtual void ApplyDimWeight(PackageWeight packageWeight, int dimMinVolume, int dimMinWeight, int dimWeightFactor, DateTime shipDate)
        {
            ApplyDimWeight(packageWeight, dimMinVolume, dimMinWeight, dimWeightFactor, string.Empty, shipDate);
        }
        protected virtual void ApplyDimWeight(PackageWeight packageWeight, int dimMinVolume, int dimMinWeight, int dimWeightFactor, string dimWeightExpr, DateTime shipDate)
        {
            //----------------Calculate Dimensional Weight-------------------
            int volume = (packageWeight.DimLength * packageWeight.DimWidth * packageWeight.DimHeight);
            // Zero volume means no dimensions, so DimWeight stays 0 and the ship weight is left as
            // computed.
            if (volume == 0)
            {
                return;
            }
            int effDimWeightFactor = GetDimWeightFactor(volume, dimWeightExpr, dimWeightFactor, shipDate);
            // A factor of zero or less leaves DimWeight at 0, so the comparison below can never
            // raise the ship weight.
            if(effDimWeightFactor > 0)
            {
                packageWeight.DimWeightFactor = effDimWeightFactor;
                packageWeight.DimWeight = CalculateDimWeight(volume, effDimWeightFactor);
            }
            // The minimum checks run after DimWeight is recorded, so the result still reports the
            // dimensional weight even when it is not billed. A value of -1 turns either check off.
            if (dimMinVolume > -1 && volume <= dimMinVolume)
            {
                return;
            }
            if (dimMinWeight > -1 && packageWeight.ShipWeight <= dimMinWeight)
            {
                return;
            }
            // Dimensional weight replaces ship weight only when it is larger, and it is rounded
            // through GetShipWeight first. Example: volume 3000 with factor 166 gives 18.1, which
            // rounds to 19 and replaces a ship weight of 12.
            if (packageWeight.DimWeight > packageWeight.ShipWeight)
            {
                packageWeight.ShipWeight = GetShipWeight(shipDate, this.serviceInfo.ServiceCode, packageWeight.DimWeight);
            }
        }
        protected virtual int CalculateVolume(int length, int width, int height)
        {
             return length*width*height;
        }
        protected virtual int GetDimWeightFactor(int volume, string dimWeightExpr, int dimWeightFactor, DateTime shipDate)
        {
            if (!string.IsNullOrEmpty(dimWeightExpr))
            {
                DimWeightFactorExpression dwfExpr = ParseDimWeightFactorExpression(dimWeightExpr);
                // An expression that fails to parse falls back to the configured factor.
                if (dwfExpr.IsValid)
                {
                    // A volume equal to the threshold takes the LessThanEqual factor. With a
                    // threshold of 1000, a volume of 1000 uses the first factor and 1001 uses the
                    // second.
                    return (volume > dwfExpr.Threshold) ? dwfExpr.GreaterThan : dwfExpr.LessThanEqual;
                }
            }
            return dimWeightFactor;
        }

        protected virtual DimWeightFactorExpression ParseDimWeightFactorExpression(string expression)
        {
            DimWeightFactorExpression rVal = new DimWeightFactorExpression();
            if(!string.IsNullOrEmpty(expression))
            {
                //<166<1728>166 = {Less Than Or Equal}<{Threshold}>{Greater Than}
                string[] parts = expression.Split(new char[] { '<', '>' },StringSplitOptions.RemoveEmptyEntries);
                // Any other number of parts leaves all three values at 0, and IsValid then rejects
                // the expression.
                if(parts.Length == 3)
                {
                    rVal.LessThanEqual = ShipmentHelpers.fr(parts[0]);
                    rVal.Threshold  = ShipmentHelpers.fr(parts[1]);
                    rVal.GreaterThan  = ShipmentHelpers.fr(parts[2]);
                }
            }
            return rVal;
        }

        protected virtual decimal CalculateDimWeight(int volume, decimal dimWeightFactor)
        {
            if(dimWeightFactor <= 0)
            {
                // A factor of zero or less divides by 1, so the dimensional weight is the volume
                // rounded up to a tenth.
                return Math.Ceiling((volume) / 1M * 10) / 10;
            }
            // Rounds up to one decimal place. Example: 1000 / 139 = 7.19..., which becomes 7.2.
            return Math.Ceiling((volume) / Convert.ToDecimal(dimWeightFactor) * 10) / 10;
        }

        protected virtual decimal GetShipWeight(DateTime shipDateTime, string serviceCode, decimal actualWeight)
        {
            // Rounds up to a whole unit, so 2.1 becomes 3. Subclasses can use the rate-table
            // lookups below instead.
            return Math.Ceiling(actualWeight);
        }

        #region RateEngine support
        protected decimal GetPublishedShipWeight(DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            // Picks the smallest rate-table weight break at or above the actual weight, among rows
            // in effect on the ship date. A NULL expiration counts as still in effect.
            string query = @"
                            select 
                                min(ShipWeight)
                            from 
                            (
                                select distinct rstPubRates.ShipWeight
                                FROM 
                                    rstPubRates
                                    inner join rstCarrierServices on rstPubRates.CarrierService_id = rstCarrierServices.CarrierServiceID and ServiceCode = @ServiceCode
                                where 
                                    shipweight >= @distinctActualWeight
                                    and @shipDate between rstPubRates.EffectiveDate and coalesce(rstPubRates.ExpirationDate,@shipDateEnd)
                            )  v
                            where v.shipweight >= @selectActualWeight
                            ";
            StatementParameters param = new StatementParameters();
            param.Add("@ServiceCode", serviceCode);
            param.Add("@distinctActualWeight", actualWeight);
            param.Add("@shipDate", shipDate);
            param.Add("@shipDateEnd", shipDate);
            param.Add("@selectActualWeight", actualWeight);
            using (DatabaseClient conn = new DatabaseClient(DataSources.WeltaZo))
            {
                object rVal = conn.ExecuteScalar(query, param);
                if (rVal == null || rVal == DBNull.Value)
                {
                    // When no weight break is found, this falls back to rounding up to a whole
                    // unit.
                    return Math.Ceiling(actualWeight);
                }
                return Convert.ToDecimal(rVal);
            }
        }

        protected decimal GetContractShipWeight(DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            // Searches both the corporate and the negotiated rate tables. A table with no matching
            // break yields NULL from min, and that row is dropped.
            string query = @"
select top 1
	v.ShipWeight
from 
(
	select 
		min(ShipWeight) as ShipWeight, 'CORP' as Source
	from 
	(
		select distinct rstCorpRates.ShipWeight
		FROM 
			rstCorpRates
			inner join rstCarrierServices on rstCorpRates.CarrierService_id = rstCarrierServices.CarrierServiceID and ServiceCode = @CorpServiceCode
		where 
			shipweight >= @CorpDistinctActualWeight
			and @CorpShipDate between rstCorpRates.EffectiveDate and coalesce(rstCorpRates.ExpirationDate,@CorpShipDateEnd)
	)  v
	where v.shipweight >= @CorpSelectActualWeight
	union select 
		min(ShipWeight)  as ShipWeight, 'NEG' as Source
	from 
	(
		select distinct rstNegRates.ShipWeight
		FROM 
			rstNegRates
			inner join rstCarrierServices on rstNegRates.CarrierService_id = rstCarrierServices.CarrierServiceID and ServiceCode = @NegServiceCode
		where 
			shipweight >= @NegDistinctActualWeight
			and @NegShipDate between rstNegRates.EffectiveDate and coalesce(rstNegRates.ExpirationDate,@NegShipDateEnd)
	)  v
	where v.shipweight >= @NegSelectActualWeight
) v 
where 
	v.ShipWeight is not null
                            ";
            StatementParameters param = new StatementParameters();
            param.Add("@CorpServiceCode", serviceCode);
            param.Add("@CorpDistinctActualWeight", actualWeight);
            param.Add("@CorpShipDate", shipDate);
            param.Add("@CorpShipDateEnd", shipDate);
            param.Add("@CorpSelectActualWeight", actualWeight);
            param.Add("@NegServiceCode", serviceCode);
            param.Add("@NegDistinctActualWeight", actualWeight);
            param.Add("@NegShipDate", shipDate);
            param.Add("@NegShipDateEnd", shipDate);
            param.Add("@NegSelectActualWeight", actualWeight);
            using (DatabaseClient conn = new DatabaseClient(DataSources.WeltaZo))
            {
                object rVal = conn.ExecuteScalar(query, param);
                if (rVal == null || rVal == DBNull.Value)
                {
                    // Below one unit with no break, the weight goes through ounces, so it is kept
                    // to a tenth of an ounce instead of being rounded up to 1. Example: 0.33 gives
                    // 5.3 oz, which is 0.33125.
                    if (actualWeight < 1)
                    {
                        return OuncesToPounds(PoundsToOunces(actualWeight));
                    }
                    return Math.Ceiling(actualWeight);
                }
                return Convert.ToDecimal(rVal);
            }
        }
        protected PackageWeight CreatePackageWeight(decimal actualWeight, int length, int width, int height, decimal shipWeight, decimal dimWeight, int dimWeightFactor)
        {
            PackageWeight rVal = new PackageWeight
            {
                ActualWeight = actualWeight,
                DimLength = length,
                DimWidth = width,
                DimHeight = height,
                DimWeightFactor = dimWeightFactor,
                DimWeight = dimWeight,
                ShipWeight = shipWeight
            };
            return rVal;
        }

        public static decimal PoundsToOunces(decimal pounds)
        {
            // Rounds to one tenth of an ounce. Example: 1.03 gives 16.48, which becomes 16.5.
            return Math.Round(pounds * 16, 1);
        }

        public static decimal OuncesToPounds(decimal ounces)
        {
            return ounces / 16;
        }
        #endregion RateEngine support
        #endregion Methods

        #region Support Classes
        protected class DimWeightFactorExpression
        {
            public int LessThanEqual
            {
                get;
                set;
            }
            public int Threshold
            {
                get;
                set;
            }
            public int GreaterThan
            {
                get;
                set;
            }

            /// <summary>
            /// The expression is invalid only when all three values are zero or less. Any single
            /// positive value makes it valid.
            /// </summary>
            public bool IsValid
            {
                get
                {
                    if(this.LessThanEqual <= 0 && this.Threshold <= 0 && this.GreaterThan <= 0)
                    {
                        return false;
                    }
                    return true;
                }
            }
        }
        #endregion Support Classes
    }
}
