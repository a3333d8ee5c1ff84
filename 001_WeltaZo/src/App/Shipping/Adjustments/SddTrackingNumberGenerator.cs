/*
 * Builds an SDD tracking number for a package by formatting three candidate numbers and asking a
 * database procedure to allocate one of them. BuildProNumber repeats this until the procedure
 * returns a non-empty value and throws once the attempt limit is passed. AllocateNextSddNumber
 * passes the package's ship date and the candidates to the procedure and returns its scalar result
 * as a string.
 */
namespace App.Shipping.Adjustments
{
    using global::WeltaZo.Core;
    using global::WeltaZo.Integration.DataObjects.Shipping;
    using global::WeltaZo.Integration.Exceptions;
    using global::WeltaZo.Integration.Resources;
    using global::System;
    using global::App.Shipping.Support;
    using Shipment = global::WeltaZo.Core.Shipment;

    internal class SddTrackingNumberGenerator : ShipmentPackageBase
    {
        public SddTrackingNumberGenerator(Shipment shipment, Package package) : base(shipment, package)
        {
        }

        public override string BuildProNumber()
        {
            // The requested service item must be a SiteService, or this as-cast yields null and
            // reading SiteServiceCode on the next line throws.
            SiteService siteService = this.Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            global::aOv.DalsalorService resolver = new global::aOv.DalsalorService(this.Shipment.SiteName, siteService.SiteServiceCode);
            int maxAttempts = 10;
            int attempt = 0;
            for (;;)
            {
                // Pads a short account number with leading zeros, so "123" becomes "000123";
                // longer values are left as they are.
                string accountNumber = this.VendorProperties.AccountNumber.PadLeft(6, '0');
                string siteCode = resolver.GetServiceCode(this.Package);
                // The D10 format zero-pads the generated value to at least ten digits, so 42
                // becomes 0000000042.
                string candidate = string.Format("SP{0}{1}{2:D10}", accountNumber, siteCode, global::Ex.IdentifierGenerator.EW());
                string candidate2 = string.Format("SP{0}{1}{2:D10}", accountNumber, siteCode, global::Ex.IdentifierGenerator.EW());
                string candidate3 = string.Format("SP{0}{1}{2:D10}", accountNumber, siteCode, global::Ex.IdentifierGenerator.EW());
                string allocated = this.AllocateNextSddNumber(candidate, candidate2, candidate3);
                if (!string.IsNullOrEmpty(allocated))
                {
                    // A log entry is written only when three or more rounds failed before this one
                    // succeeded.
                    if (attempt > 2)
                    {
                        new AccountEventLogger(this.VendorProperties).LogResult("Attempt count" + attempt.ToString(), true);
                    }
                    return allocated;
                }
                // The limit is checked before the increment, so rounds 0 through 10 run, eleven
                // allocation calls in all, before the exception.
                if (attempt >= maxAttempts)
                {
                    throw new CarrierModuleException("Unable to allocate tracking number for SDD");
                }
                attempt++;
            }
        }

        protected string AllocateNextSddNumber(string candidate1, string candidate2, string candidate3)
        {
            string result;
            using (global::Bx.DatabaseClient client = new global::Bx.DatabaseClient(DataSources.WeltaZo))
            {
                WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
                // Only the date part of the ship time is passed, without the time of day.
                parameters.Add("shipDate", this.Package.ShipDateTime.Date);
                parameters.Add("candidate1", candidate1);
                parameters.Add("candidate2", candidate2);
                parameters.Add("candidate3", candidate3);
                result = client.ExecuteScalarProcedure("pelreto_Allocate_Sdd_Next", parameters).ToString();
            }
            return result;
        }
    }
}
