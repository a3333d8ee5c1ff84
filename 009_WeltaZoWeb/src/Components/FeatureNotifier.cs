/*
 * Stamps the Updated column of the Features rows matching a feature code with the database
 * server's current time; an unknown code updates no rows and raises nothing.
 */
using System.Data.OleDb;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Components
{
    public static class FeatureNotifier
    {
        public static void Notify(string featureCode)
        {
            var sql = @"UPDATE Features set [Updated] = GetDate() where FeatureCode = ?";
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@FeatureCode", featureCode);
                    cmd.ExecuteNonQuery();
                }
            }

        }

 
    }
}
