/*
 * Reads and writes per-service dim weight factor settings through two stored procedures over OLE
 * DB. It also lists the carriers to offer from the DimFactorCarriers app setting. Each database
 * call opens its own connection and closes it through using blocks, so the methods share no state
 * and can be called in any order.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using WeltaZo.Integration.Resources;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.DatabaseHelpers
{
    public static class DimWeightFactorsHelper
    {
        /// <summary>
        /// Returns one entry per row from pelreto_DimWeightFactor_Get; all columns are stored as
        /// strings, so a DBNull column becomes an empty string.
        /// </summary>
        public static List<CarrierServiceDimFactor> GetDimWeights(string carrierAbbreviation)
        {
            // Stays empty rather than null when the procedure returns no rows.
            List<CarrierServiceDimFactor> result = new List<CarrierServiceDimFactor>();
            string cmd = "pelreto_DimWeightFactor_Get";

            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    // The carrier abbreviation is the only filter; rows are added in the order the
                    // procedure returns them.
                    cm.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    using (OleDbDataReader rdr = cm.ExecuteReader() as OleDbDataReader)
                    {
                        while (rdr.Read())
                        {
                            CarrierServiceDimFactor dim = new CarrierServiceDimFactor();
                            dim.CarrierAbbreviation = rdr["CarrierAbbreviation"].ToString();
                            dim.CarrierServiceCode = rdr["ServiceCode"].ToString();
                            dim.CarrierServiceName = rdr["ServiceName"].ToString();
                            dim.CarrierServiceDimWeightFactor = rdr["DimWeightFactor"].ToString();
                            dim.CarrierServiceDimWeightExpression = rdr["DimWeightExpr"].ToString();
                            dim.ServiceDescription = rdr["ServiceDesc"].ToString();
                            result.Add(dim);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Splits on commas with no trimming, so "A, B" yields " B" with a leading space, and a
        /// trailing comma adds an empty entry.
        /// </summary>
        public static List<string> GetCarrierAbbreviations()
        {
            return ConfigurationManager.AppSettings["DimFactorCarriers"].ToString().Split(',').ToList();
        }

        /// <summary>
        /// Writes one factor and expression for the services listed in servicesXML, whose shape the
        /// procedure defines; nothing is returned or checked here.
        /// </summary>
        public static void SetDimWeights(int factor, string expression, string servicesXML)
        {
            string cmd = "pelreto_DimWeightFactor_Set";
            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = System.Data.CommandType.StoredProcedure;
                    // OleDb passes stored-procedure parameters by position, so these Add calls
                    // must stay in the procedure's parameter order.
                    cm.Parameters.AddWithValue("@dimWeightFactor", factor);
                    cm.Parameters.AddWithValue("@dimWeightFactorExpr", expression);
                    cm.Parameters.AddWithValue("@services", servicesXML);
                    cm.ExecuteNonQuery();
                }
            }
        }

    }
}
