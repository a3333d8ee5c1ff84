using WeltaZo.Integration.Common.Reflection;
using StatementParameters = WeltaZo.Data.StatementParameters;
using WeltaZo.Integration.DataAccess;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Payloads;
#endif
using WeltaZo.Integration.Resources;

namespace WeltaZo.Integration.Management.Core.Uhs
{
    internal sealed class UhsTracking
    {
        static UhsTracking()
        {
        }

        private UhsTracking()
        {
        }

        /// <summary>
        /// Overwrites the tracking number of one package; an unknown package id updates nothing and
        /// raises no error.
        /// </summary>
        public static void UpdateTrackingInformation(int packageId, string trackingNumber)
        {
            // UPDLOCK and HOLDLOCK keep the row locked until the transaction ends so concurrent
            // writers queue instead of interleaving.
            string sql = @"update rstPackages WITH (UPDLOCK, HOLDLOCK) set TrackingNumber = ? where PackageID = ?";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@trackingNumber", trackingNumber);
            parameters.Add("@packageId", packageId);

            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true);
        }
    }
}
