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
                // The comparison ignores case, so "true" or "TRUE" enables it. Any other value
                // leaves it off.
                if (string.Compare(new rN.xG("LSO").xM("ExceedMaxLength"), bool.TrueString, true) == 0)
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
                return ki.kw == "M";
            }
        }

        protected virtual bool UsesMinimumWeight
        {
            get
            {
                // Mode "M" never reaches this check from MD, because MD branches to ME first.
                if (ki.kw == "M")
                {
                    return false;
                }
                if (ki.kw == "W")
                {
                    return false;
                }
                return true;
            }
        }

        protected override void Mt(decimal shipWeight, int length, int width, int height)
        {
            try
            {
                base.Mt(shipWeight, length, width, height);
            }
            catch (RatingException ex)
            {
                // Only the package-length-exceeds-maximum rating error is swallowed, and only when
                // the setting allows it. Every other rating error is rethrown with its original
                // stack.
                if (!AllowsExceedMaxLength || ex.Number != MessageManager.GetMessageNumber(MessageKeys.Exceptions.Rating.PackageLengthExceedsMaximum))
                {
                    throw;
                }
            }
        }

        protected override decimal MD(DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            // Mode "M" skips the minimum entirely and is rated by ME, using its own weight rule.
            if (!IsModeM)
            {
                // Light packages are billed at the 0.5 minimum. For example, 0.3 becomes 0.5,
                // while 0.7 goes to the base rating unchanged.
                if (actualWeight < decimal.One && UsesMinimumWeight && actualWeight <= MinimumWeight)
                {
                    return MinimumWeight;
                }
                return base.MD(shipDate, serviceCode, actualWeight);
            }

            return ME(shipDate, serviceCode, actualWeight);
        }

        protected static readonly decimal MinimumWeight = 0.5m;
    }
}
