/*
 * Runs stored procedure pelreto_TrackingNumberLookup for one tracking number and returns its first
 * result set as a new table whose ActualWeight column is typed decimal. Returns null when the
 * procedure produces no result set.
 */
using System.Data;
using System.Data.OleDb;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Support
{
    /// <summary>
    /// Summary description for ViewPackageInfoDataSource
    /// </summary>
    public class ViewPackageInfoDataSource
    {
        #region Public Methods
        public static DataTable GetData(string trackingNumber)
        {
            const string sp = "pelreto_TrackingNumberLookup";
            using (OleDbConnection dbConn = new OleDbConnection(Connections.WeltaZo))
            {
                dbConn.Open();
                using (OleDbCommand cmd = new OleDbCommand(sp, dbConn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = SupportMain.SupportCommandTimeout;

                    OleDbParameter param = cmd.Parameters.Add("@trackingNumber", OleDbType.VarChar);
                    // A null tracking number is sent as an empty string.
                    param.Value = trackingNumber ?? string.Empty;
                    param.Direction = ParameterDirection.Input;

                    using (DataSet dataSet = new DataSet())
                    {
                        using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
                        {
                            da.Fill(dataSet);
                        }

                        if (dataSet.Tables.Count == 0)
                        {
                            return null;
                        }

                        DataTable original = dataSet.Tables[0];
                        // Clone copies only the schema. A column's DataType can be changed only
                        // while the table has no rows, so the type is set before any row is
                        // copied.
                        DataTable clone = original.Clone();

                        //Needed for PackageDetails view with format:{0:N1} lb
                        clone.Columns["ActualWeight"].DataType = typeof(decimal);

                        foreach (DataRow originalRow in original.Rows)
                        {
                            // ImportRow copies each row into the decimal-typed column, converting
                            // ActualWeight values as it goes.
                            clone.ImportRow(originalRow);
                        }

                        // The clone is a separate table, so it stays usable after the DataSet is
                        // disposed.
                        return clone;
                    }
                }
            }
        }
        #endregion  // Public Methods
    }
}
