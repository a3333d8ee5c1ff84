/*
 * Builds a PRO number for a shipment package. When the account assigns numbers per site, a
 * tracking number already held by a shipped package in the same shipment is reused. Otherwise the
 * code takes the next value from a database procedure, derives a check digit and joins the parts
 * into one string.
 */
using System;

namespace ProNumbers
{
    class ProNumberGenerator : App.Shipping.Support.ShipmentPackageBase
    {
        public ProNumberGenerator(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
            : base(shipment, package)
        {
        }

        public override string BuildProNumber()
        {
            WeltaZo.Integration.DataObjects.Management.GenAccountProperties genProps = base.GetVendorProperties<WeltaZo.Integration.DataObjects.Management.GenAccountProperties>();

            // At site level the whole shipment shares one number, so the first shipped package
            // with a non-empty tracking number supplies it.
            if (genProps.ProNumberLevel == WeltaZo.Integration.DataObjects.Management.ProNumberAssignmentOption.Site)
            {
                // check all packages first
                foreach (WeltaZo.Integration.DataObjects.Shipping.Package _package in Shipment.ShipmentInfo.Packages)
                {
                    if (   _package.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Shipped
                        && _package.ShipResult != null
                        && _package.ShipResult.TrackingNumber.Length > 0
                       )
                    {
                        return _package.ShipResult.TrackingNumber;
                    }
                }
            }

            // Reached when the level is not Site, or when no shipped package has a tracking number
            // yet.
            string proNumber = NextSequenceNumber();
            string checkDigit = CalculateCheckDigit(proNumber, genProps.ProNumerCheckDigit);
            return FormatProNumber(genProps.ProNumberFixedPrefix, VendorProperties.AccountNumber,
                proNumber, checkDigit, genProps.ProNumberFixedSuffix);
        }

        //Creates the complete tracking number based on information entered
        protected string FormatProNumber(string prefix, string accountNumber, string proNumber, string checkDigit, string suffix)
        {
            // Example: account "12345" becomes "1234500" and sequence "42" becomes "0000042".
            // Padding never truncates, so longer values keep their full length.
            string formattedNumber = string.Format("{0}{1}{2}{3}{4}",
                prefix,
                accountNumber.PadRight(7, '0'),
                proNumber.PadLeft(7, '0'),
                checkDigit,
                suffix);

            return formattedNumber;
        }

        protected string NextSequenceNumber()
        {
            using (Bx.DatabaseClient db = new Bx.DatabaseClient(WeltaZo.Integration.Resources.DataSources.WeltaZo))
            {
                WeltaZo.Data.StatementParameters args = new WeltaZo.Data.StatementParameters();
                args.Add("siteName", VendorProperties.SiteName);
                args.Add("@carrierAbbreviation", VendorProperties.CarrierAbbreviation);
                args.Add("accountNumber", VendorProperties.AccountNumber);

                // The procedure's scalar result, keyed by site, carrier abbreviation and account
                // number, becomes the sequence value.
                object proNumber =  db.ExecuteScalarProcedure(
                    "pelreto_Increment_Gen_ProNumber", args);

                // A null, DBNull or empty result is raised as the ProNumberSequenceFull validation
                // error instead of yielding a number.
                if (   proNumber == null
                    || proNumber == System.DBNull.Value
                    || proNumber.ToString().Length <= 0
                   )
                {
                    throw App.Shipping.Support.ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Shipment.ProNumberSequenceFull);
                }

                return proNumber.ToString();
            }
        }
    }
}
