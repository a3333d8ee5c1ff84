/*
 * Writes a tracking number onto a stored package row, selected by package id.
 */
using WeltaZo.Data;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carrier.Dlv.Data
{
    internal sealed class PackageData
    {
        static PackageData()
        {
        }

        private PackageData()
        {
        }

        public static void UpdateTrackingNumber(int packageId, string trackingNumber)
        {
            // UPDLOCK with HOLDLOCK keeps the row's update lock until the transaction ends, so
            // concurrent writes to the same package queue behind it. An unknown id updates no row.
            const string commandText =
                @"update rstPackages WITH (UPDLOCK, HOLDLOCK) set TrackingNumber = ? where PackageID = ?";

            // Create the parameter list
            StatementParameters parameters = new StatementParameters();
            // Tracking number first, then package id, matching the two positional placeholders.
            parameters.Add("@trackingNumber", trackingNumber);
            parameters.Add("@packageId", packageId);

            // Execute the query
            Database.ExecuteNonQuery(DataSources.WeltaZo, commandText, parameters, true);
        }
    }
}
