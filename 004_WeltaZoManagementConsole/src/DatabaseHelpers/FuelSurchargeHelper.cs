/*
 * Wraps the fuel surcharge stored procedures. These list carriers and their categories, select
 * surcharge rows, and add, edit or delete a surcharge. Each method opens its own OLE DB connection
 * from DataSources.WeltaZo, binds its arguments as stored-procedure parameters and disposes
 * everything before returning. Readers are drained into lists or DataTables inside the using
 * blocks, so the results stay valid after the connection closes. The edit and delete calls
 * identify a surcharge by carrier abbreviation, category and effective date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using WeltaZo.Integration.Resources;

namespace WeltaZo.ManagementConsole.DatabaseHelpers
{
    public sealed class FuelSurchargeHelper
    {
        /// <summary>
        /// The empty static and private constructors leave only the static members usable.
        /// </summary>
        static FuelSurchargeHelper() { }
        private FuelSurchargeHelper() { }

        /// <summary>
        /// Each pair holds CarrierAbbreviation as Key and CarrierType as Value; the list is filled
        /// before returning, so enumerating it later does not touch the database.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetCarriers()
        {
            string cmd = "pelreto_FuelSuchargeCarriers";
            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    // A list rather than a dictionary holds the pairs, so duplicate abbreviations
                    // from the procedure are kept as separate entries.
                    List<KeyValuePair<string, string>> carriers = new List<KeyValuePair<string, string>>();
                    using (OleDbDataReader rdr = cm.ExecuteReader())
                    {
                        while (rdr.Read())
                            carriers.Add(new KeyValuePair<string, string>(rdr["CarrierAbbreviation"].ToString(), rdr["CarrierType"].ToString()));
                    }

                    return carriers;
                }
            }
        }


        /// <summary>
        /// Returns an empty array, not null, when the carrier has no categories.
        /// </summary>
        public static string[] GetCarrierCategories(string carrierAbbreviation)
        {
            string cmd = "pelreto_FuelSuchargeCarrierCategories";
            using(OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    using (OleDbDataReader rdr = cm.ExecuteReader() as OleDbDataReader)
                    {
                        List<string> toret = new List<string>();
                        while (rdr.Read())
                            toret.Add(rdr["Category"].ToString());
                        return toret.ToArray();
                    }
                }
            }
        }


        /// <summary>
        /// carrier is passed as given; no placeholder values are translated here.
        /// </summary>
        public static DataTable SelectFuelSurcharges(string carrier, bool effectiveOnly)
        {
            string cmd = "pelreto_FuelSurchargeSelect";
            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@carrierAbbreviation", carrier);
                    // The flag is sent as the integer 1 or 0 rather than as a bool.
                    cm.Parameters.AddWithValue("@effectiveOnly", effectiveOnly ? 1 : 0);

                    DataTable dt = new DataTable();
                    using (OleDbDataAdapter da = new OleDbDataAdapter(cm))
                    {
                        // Fill builds the columns from the result set, so callers read them by the
                        // names the procedure returns.
                        da.Fill(dt);
                    }

                    return dt;
                }
            }
        }

        /// <summary>
        /// Adds or updates a surcharge for carrier, category and effective date through
        /// pelreto_FuelSurchargeEdit.
        /// </summary>
        public static void EditFuelSurcharges(string carrier, string category, decimal amount, DateTime effectiveDate)
        {
            string cmd = "pelreto_FuelSurchargeEdit";
            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@carrierAbbreviation", carrier);
                    cm.Parameters.AddWithValue("@category", category);
                    // AddWithValue infers the OLE DB type from the .NET value, so amount is sent
                    // as a decimal and effectiveDate as a date-time.
                    cm.Parameters.AddWithValue("@amount", amount);
                    cm.Parameters.AddWithValue("@effectiveDate", effectiveDate);

                    cm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// This overload calls pelreto_FuelSurchargeEdit with the same parameters as
        /// EditFuelSurcharges, so it behaves identically to that method.
        /// </summary>
        public static void DeleteFuelSurcharges(string carrier, string category, decimal amount, DateTime effectiveDate)
        {
            string cmd = "pelreto_FuelSurchargeEdit";
            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@carrierAbbreviation", carrier);
                    cm.Parameters.AddWithValue("@category", category);
                    cm.Parameters.AddWithValue("@amount", amount);
                    cm.Parameters.AddWithValue("@effectiveDate", effectiveDate);

                    cm.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// Identifies the row by carrier, category and effective date only; no amount is sent.
        /// </summary>
        public static void DeleteFuelSurcharges(string carrier, string category, DateTime effectiveDate)
        {

            string cmd = "pelreto_FuelSurchargeDelete";
            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@carrierAbbreviation", carrier);
                    cm.Parameters.AddWithValue("@category", category);
                    // These are bound by position, so their order must follow the parameter list
                    // of pelreto_FuelSurchargeDelete.
                    cm.Parameters.AddWithValue("@effectiveDate", effectiveDate);

                    cm.ExecuteNonQuery();
                }
            }
        }




    }
}
