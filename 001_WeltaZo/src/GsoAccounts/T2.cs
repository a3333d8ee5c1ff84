/*
 * Supplies two pieces of GSO carrier handling: a weight calculator that zeroes the weight of very
 * light shipments, and a tracking number provider. The provider builds three candidate numbers
 * from the padded billing account, a year-and-day code, a generated sequence and a check digit. It
 * passes all three, with the ship date, to a stored procedure and returns whatever number the
 * procedure gives back, or throws if that is empty.
 */
using System;

namespace GsoAccounts
{
    internal class SiteRateCalculator : LN.WeightCalculator
    {
        public SiteRateCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
            : base(siteName, siteServiceCode, siteAccountNumber)
        {
        }

        public SiteRateCalculator(Fz.CarrierServiceInfo info)
            : base(info)
        {
        }

        /// <summary>
        /// Shipments weighing less than 0.5 are charged nothing; all others
        /// use the base calculation.
        /// </summary>
        protected override decimal GetShipWeight(
            DateTime shipDate,
            string serviceCode,
            decimal actualWeight)
        {
            // The bound is exclusive: 0.4999 gives 0, while exactly 0.5 goes to the base
            // calculation.
            if (actualWeight < 0.5M)
            {
                return 0M;
            }
            return base.GetShipWeight(shipDate, serviceCode, actualWeight);
        }
    }

    internal class GsoTrackingNumberProvider : App.Shipping.Support.ShipmentPackageBase
    {
        public GsoTrackingNumberProvider(
            WeltaZo.Core.Shipment shipment,
            WeltaZo.Integration.DataObjects.Shipping.Package package)
            : base(shipment, package)
        {
        }

        /// <summary>
        /// GSO tracking numbers are composed of:
        /// <code>
        /// billing account number, left-padded to 5 digits
        /// last digit of the ship year + three-digit day of year
        /// ten-digit sequence
        /// check digit
        /// </code>
        /// Three candidates are passed to the <c>pelreto_Allocate_Gso_Next</c> stored
        /// procedure, which returns the allocated number.
        /// </summary>
        override public string BuildProNumber()
        {
            // PadLeft only adds zeros and never truncates, so "123" becomes "00123", but an
            // account longer than five digits keeps its full length and shifts every later field.
            string accountNumber =
                (this.VendorProperties.AccountProperties.Item
                    as WeltaZo.Integration.DataObjects.Management.GsoAccountProperties).BillingAccountNumber.PadLeft(5, '0');

            var shipDate = this.Package.ShipDateTime;
            // Only the last digit of the year is kept and the day is zero-padded to three digits,
            // so day 36 of a year ending in 4 yields "4036".
            string yearPart = string.Format(
                "{0}{1:d3}",
                (shipDate.Date.Year % 10),
                (shipDate.Date.DayOfYear));

            App.Shipping.Support.CheckDigitCalculator accountChecker = new App.Shipping.Support.CheckDigitCalculator();

            // Each candidate calls the generator separately. D10 pads to at least ten digits,
            // giving 19 characters before the check digit when the account fits in five.
            var withCheck1 = $"{accountNumber}{yearPart}{Ex.IdentifierGenerator.EW():D10}";
            string candidate1 = $"{withCheck1}{accountChecker.GetCheckDigit(withCheck1)}";

            var withCheck2 = $"{accountNumber}{yearPart}{Ex.IdentifierGenerator.EW():D10}";
            string candidate2 = $"{withCheck2}{accountChecker.GetCheckDigit(withCheck2)}";

            var withCheck3 = $"{accountNumber}{yearPart}{Ex.IdentifierGenerator.EW():D10}";
            string candidate3 = $"{withCheck3}{accountChecker.GetCheckDigit(withCheck3)}";

            // All three candidates go to a single procedure call, and the returned value is used
            // as is.
            string chosen = AllocateTrackingNumber(candidate1, candidate2, candidate3);
            if (string.IsNullOrEmpty(chosen))
            {
                throw new WeltaZo.Integration.Exceptions.CarrierModuleException(
                    "Unable to allocate tracking number for GSO");
            }
            return chosen;
        }

        protected string AllocateTrackingNumber(
            string candidate1,
            string candidate2,
            string candidate3)
        {
            // The client is disposed when the block ends, including when the procedure call
            // throws.
            using (Bx.DatabaseClient helper =
                new Bx.DatabaseClient(
                    WeltaZo.Integration.Resources.DataSources.WeltaZo))
            {
                WeltaZo.Data.StatementParameters parameters =
                    new WeltaZo.Data.StatementParameters();
                // Only the date part is sent, so packages shipped at different times on the same
                // day pass the same shipDate value.
                parameters.Add("shipDate", this.Package.ShipDateTime.Date);
                parameters.Add("candidate1", candidate1);
                parameters.Add("candidate2", candidate2);
                parameters.Add("candidate3", candidate3);
                return helper
                    .ExecuteScalarProcedure("pelreto_Allocate_Gso_Next", parameters)
                    .ToString();
            }
        }
    }
}
