/*
 * Builds a carrier tracking number. A stored procedure increments a counter for the site and
 * account, the result is zero-padded, and a check digit computed from the padded string is
 * appended.
 */
using System;
using WeltaZo.Core;
using System.Data.SqlClient;
using App.Shipping.Support;
using Bx;

namespace App.Shipping
{
    class TrackingNumberGenerator : ShipmentPackageBase
    {
        public TrackingNumberGenerator(Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package) : base(shipment, package) { }

        public override string BuildProNumber()
        {
            // The using block disposes the database client once the number is read.
            using (DatabaseClient dm = new DatabaseClient(WeltaZo.Integration.Resources.DataSources.WeltaZo))
            {
                WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
                parameters.Add("siteName", VendorProperties.SiteName);
                parameters.Add("accountNumber", VendorProperties.AccountNumber);
                // PadLeft only adds leading zeros up to seven characters. Longer values are kept
                // whole.
                string trackingNumber = dm.ExecuteScalarProcedure("pelreto_Increment_Cal_TrackingNumber", parameters).ToString().PadLeft(7, '0');
                return trackingNumber + CalCheckDigit(trackingNumber);
            }
        }

        private string CalCheckDigit(string trackingNumber)
        {
            int sum = 0;
            for (int i = 0; i < trackingNumber.Length; i++)
            {
                int val;
                if (trackingNumber[i] == 'C') val = 4;
                else val = Convert.ToInt32(trackingNumber[i]);

                // Characters at even one-based positions (second, fourth, and so on) count double.
                if ((i + 1) % 2 == 0) val *= 2;
                sum += val;
            }
            // The check digit tops the sum up to a multiple of ten. A sum of 47 gives 3. A sum of
            // 50 gives 10, which the outer modulo turns into 0.
            return ((10 - sum % 10) % 10).ToString();
        }
    }
}
