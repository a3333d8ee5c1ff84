/*
 * Serves the package rate screens. It lists carriers and accounts for the corp and neg rate
 * imports, and fetches active-rate summaries, services and rate details from stored procedures
 * over OLE DB. Each method opens and disposes its own connection, so calls share no state. The
 * summary call turns the "All" choice into an empty string before querying, while the service and
 * detail calls take their filters from a SelectedOptions object. GetActiveRatesDetails reshapes
 * flat weight, zone and rate rows into a grid with one row per weight and one column per zone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using WeltaZo.Integration;
using WeltaZo.Integration.Resources;
using WeltaZo.ManagementConsole.Views.ActiveRatesSummary;

namespace WeltaZo.ManagementConsole.DatabaseHelpers
{
    public sealed class PackageRateHelper
    {
        /// <summary>
        /// The private constructor and empty static constructor leave only the static members
        /// usable.
        /// </summary>
        private PackageRateHelper() { }
        static PackageRateHelper() { }

        /// <summary>
        /// Takes no filter and returns CarrierAbbreviation values in the procedure's row order, or
        /// an empty array when there are none.
        /// </summary>
        public static string[] GetPackageCorpRateImportCarriers()
        {
            string cmd = "pelreto_GetPackageCorpRateImportCarriers";
            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    using (OleDbDataReader rdr = cm.ExecuteReader() as OleDbDataReader)
                    {
                        List<string> toret = new List<string>();
                        while (rdr.Read())
                            toret.Add(rdr["CarrierAbbreviation"].ToString());
                        return toret.ToArray();
                    }
                }
            }

        }

        /// <summary>
        /// Same shape as the corp list, but filtered by site name.
        /// </summary>
        public static string[] GetPackageNegRateImportCarriers(string siteName)
        {
            string cmd = "pelreto_GetPackageNegRateImportCarriers";
            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@siteName", siteName);
                    using (OleDbDataReader rdr = cm.ExecuteReader() as OleDbDataReader)
                    {
                        List<string> toret = new List<string>();
                        while (rdr.Read())
                            toret.Add(rdr["CarrierAbbreviation"].ToString());
                        return toret.ToArray();
                    }
                }
            }

        }

        /// <summary>
        /// Item1 is AccountNumber, Item2 is AccountName and Item3 is SiteAccountId, all as strings;
        /// a DBNull column becomes an empty string.
        /// </summary>
        public static Tuple<string, string, string>[] GetPackageNegRateImportAccounts(string siteName, string carrierAbbreviation)
        {
            string cmd = "pelreto_GetPackageNegRateImportAccounts";

            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@siteName", siteName);
                    cm.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);

                    using (OleDbDataReader rdr = cm.ExecuteReader() as OleDbDataReader)
                    {
                        List<Tuple<string, string, string>> toret = new List<Tuple<string, string, string>>();
                        while (rdr.Read())
                            toret.Add(new Tuple<string, string, string>
                                (rdr["AccountNumber"].ToString(),
                                rdr["AccountName"].ToString(),
                                rdr["SiteAccountId"].ToString()));
                        return toret.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Each filter that equals exactly "All" is sent as an empty string; the comparison is
        /// case-sensitive, so "all" is passed through unchanged.
        /// </summary>
        public static DataTable GetActiveRatesSummary(string siteName, string carrierAbbreviation, string accountNumber, string corparateNeg, string commercialResidential)
        {
            if (siteName == "All")
                siteName = "";
            if (carrierAbbreviation == "All")
                carrierAbbreviation = "";
            if (accountNumber == "All")
                accountNumber = "";
            if(corparateNeg == "All")
                corparateNeg = "";
            if (commercialResidential == "All")
                commercialResidential = "";

            string cmd = "pelreto_GetActiveRatesSummary";

            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    // OleDb binds these by position, so the order follows the procedure's
                    // parameter list (carrier, corp/neg, com/res, site, account), not this
                    // method's argument order.
                    cm.Parameters.AddWithValue("@CarrierAbbr", carrierAbbreviation);
                    cm.Parameters.AddWithValue("@CorpNeg", corparateNeg);
                    cm.Parameters.AddWithValue("@ComRes", commercialResidential);
                    cm.Parameters.AddWithValue("@SiteName", siteName);
                    cm.Parameters.AddWithValue("@AccountNumber", accountNumber);

                    using (OleDbDataAdapter da = new OleDbDataAdapter(cm))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        return dt;
                    }
                }
            }
        }
        /// <summary>
        /// Unlike GetActiveRatesSummary, no "All" translation happens here; SelectedOptions values,
        /// plus EffectiveDate, go straight to the procedure.
        /// </summary>
        public static DataTable GetActiveRatesServices(SelectedOptions selectedOptions)
        {
            string cmd = "pelreto_GetActiveRatesDetailServices";

            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@CarrierAbbr", selectedOptions.CarrierAbbreviation);
                    cm.Parameters.AddWithValue("@CorpNeg", selectedOptions.CorpNeg);
                    cm.Parameters.AddWithValue("@ComRes", selectedOptions.CommercialResidential);
                    cm.Parameters.AddWithValue("@SiteName", selectedOptions.SiteName);
                    cm.Parameters.AddWithValue("@AccountNumber", selectedOptions.AccountNumber);
                    cm.Parameters.AddWithValue("@EffectiveDate", selectedOptions.EffectiveDate);

                    using (OleDbDataAdapter da = new OleDbDataAdapter(cm))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        return dt;
                    }
                }
            }
        }
               

        /// <summary>
        /// Example: the source rows (Zone_ID 2, ShipWeight 1, Rate 10), (3, 1, 12) and (2, 2, 11)
        /// become the columns ShipWeight, 2 and 3. They also become the rows [1, 10, 12] and [2,
        /// 11, DBNull], because no rate exists for weight 2 in zone 3.
        /// </summary>
        public static DataTable GetActiveRatesDetails(SelectedOptions selectedOptions)

        {
            // Declared outside the using blocks so the filled table outlives the connection and
            // the pivot runs offline.
            DataTable dt = new DataTable();
            string cmd = "pelreto_GetActiveRatesDetailRates";

            using (OleDbConnection cx = new OleDbConnection(DataSources.WeltaZo))
            {
                cx.Open();
                using (OleDbCommand cm = new OleDbCommand(cmd, cx))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@CarrierAbbr", selectedOptions.CarrierAbbreviation);
                    cm.Parameters.AddWithValue("@CorpNeg", selectedOptions.CorpNeg);
                    cm.Parameters.AddWithValue("@ComRes", selectedOptions.CommercialResidential);
                    cm.Parameters.AddWithValue("@SiteName", selectedOptions.SiteName);
                    cm.Parameters.AddWithValue("@AccountNumber", selectedOptions.AccountNumber);
                    cm.Parameters.AddWithValue("@ServiceCode", selectedOptions.ServiceCode);
                    cm.Parameters.AddWithValue("@EffectiveDate", selectedOptions.EffectiveDate);

                    using (OleDbDataAdapter da = new OleDbDataAdapter(cm))
                    {
                        da.Fill(dt);
                    }
                }
            }

            // ShipWeight is the first column; the zone columns follow in the order each Zone_ID
            // first appears in the result.
            DataTable pivotTable = new DataTable();
            pivotTable.Columns.Add("ShipWeight", typeof(decimal));

            // Zone_ID values are compared as strings, so "2" and "02" become separate columns.
            var columns = dt.AsEnumerable().Select(x => x["Zone_ID"].ToString()).Distinct().ToList();

            columns.ForEach(x =>
            {
                pivotTable.Columns.Add(x.ToString(), typeof(decimal));

            });

            // Maps each weight to its zone-to-rate cells; all source rows with an equal converted
            // weight merge into one output row.
            var pivotData = new Dictionary<decimal, Dictionary<string, decimal>>();

            foreach (DataRow row in dt.Rows)
            {
                var category = row["Zone_ID"].ToString();
                // Both values pass through Helpers.GetDecimalOrZero before they are used as the
                // key and the cell value.
                var weight = Helpers.GetDecimalOrZero(row["ShipWeight"].ToString());
                var rate = Helpers.GetDecimalOrZero(row["Rate"].ToString());

                if (!pivotData.ContainsKey(weight))
                {
                    pivotData[weight] = new Dictionary<string, decimal>();
                }

                // A repeated weight and zone pair overwrites the earlier rate, so the last row
                // read wins.
                pivotData[weight][category] = rate;
            }

            // Rows are added in the dictionary's enumeration order; no sort by weight is applied
            // here.
            foreach (var dataRow in pivotData)
            {
                var pivotRow = pivotTable.NewRow();

                pivotRow["ShipWeight"] = dataRow.Key;

                foreach (var category in columns)
                {
                    // Cells with no source row are left unset, so they hold DBNull rather than
                    // zero.
                    if (dataRow.Value.ContainsKey(category))
                    {
                        pivotRow[category.ToString()] = dataRow.Value[category];
                    }
                }

                pivotTable.Rows.Add(pivotRow);
            }
            // An empty result gives a table with only the ShipWeight column and no rows.
            return pivotTable;
        }
    }
}
