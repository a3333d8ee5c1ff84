/*
 * Adjusts weight and dimension rules for a carrier service built on a base weight calculator.
 * Dimension checks defer to the base class, but its package-length-exceeds-maximum error is
 * dropped when the "LSO" regional carrier property ExceedMaxLength reads true. Ship weight for
 * service type "M" comes from the published ship weight, while other types get a 0.5 minimum
 * unless their type is "W".
 */
using System;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace DalsalorShipping
{
    internal class DalsalorShipService : LN.WeightCalculator
    {
        public DalsalorShipService(string siteName, string siteServiceCode, string siteAccountNumber) : base(siteName, siteServiceCode, siteAccountNumber)
        {
        }

        public DalsalorShipService(Fz.CarrierServiceInfo info) : base(info)
        {
        }

        protected virtual bool AllowsExceedMaxLength
        {
            get
            {
                // The comparison ignores case, so "TRUE" or "true" enables the allowance, and any
                // other value, including a missing one, returns false.
                if (string.Compare(new CarrierData.RegionalCarrierProperties("LSO").GetProperty("ExceedMaxLength"), bool.TrueString, true) == 0)
                {
                    return true;
                }
                return false;
            }
        }

        protected virtual bool IsModeM
        {
            get
            {
                return serviceInfo.ServiceTypeCode == "M";
            }
        }

        protected virtual bool UsesMinimumWeight
        {
            get
            {
                // Mode "M" never reaches this check from MD, because GetShipWeight branches to GetPublishedShipWeight first.
                if (serviceInfo.ServiceTypeCode == "M")
                {
                    return false;
                }
                if (serviceInfo.ServiceTypeCode == "W")
                {
                    return false;
                }
                return true;
            }
        }

        protected override void ValidateDimensions(decimal shipWeight, int length, int width, int height)
        {
            try
            {
                base.ValidateDimensions(shipWeight, length, width, height);
            }
            catch (RatingException ex)
            {
                // A bare throw keeps the original stack trace, and every other rating error still
                // propagates even when the allowance is on.
                if (!AllowsExceedMaxLength || ex.Number != MessageManager.GetMessageNumber(MessageKeys.Exceptions.Rating.PackageLengthExceedsMaximum))
                {
                    throw;
                }
            }
        }

        protected override decimal GetShipWeight(DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            // Mode "M" skips the minimum entirely and is rated by GetPublishedShipWeight, using its own weight rule.
            if (!IsModeM)
            {
                // With service type "G", 0.3 becomes 0.5 and 0.5 stays 0.5, while 0.7 falls
                // through to the base rule; with type "W", 0.3 also goes to the base rule.
                if (actualWeight < decimal.One && UsesMinimumWeight && actualWeight <= MinimumWeight)
                {
                    return MinimumWeight;
                }
                return base.GetShipWeight(shipDate, serviceCode, actualWeight);
            }

            return GetPublishedShipWeight(shipDate, serviceCode, actualWeight);
        }

        protected static readonly decimal MinimumWeight = 0.5m;
    }
}
