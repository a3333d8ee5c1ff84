/*
 * Rewrites a carrier rate CSV in place, turning a layout of a weight column followed by eight or
 * nine rate columns into a fourteen-column grid headed by carrier, service and zone rows.
 * ConvertToStandardFormat drives the flow. FromOntracFormat checks the header with
 * IsValidHeaderRow and loads the data rows into a DataTable. ToStandardFormat spreads those rows
 * across the fixed grid, and the result is written back over the same file. When the header check
 * fails or no data row is read, nothing is written and the source file is left as it was.
 */
using System;
using System.Data;
using System.IO;
using WeltaZo.Plugins.Helpers.Data;

namespace WeltaZo.ManagementConsole.Components
{
    internal sealed class OnTracFormatRateFormater
    {
        static OnTracFormatRateFormater()
        {
        }

        /// <summary>
        /// Private so the type cannot be created; every member is static and called through the
        /// type.
        /// </summary>
        private OnTracFormatRateFormater()
        {
        }

        /// <summary>
        /// Overwrites targetFile with the converted grid. FromOntracFormat disposes its reader, and
        /// with it the file handle, before returning, which lets the same path be opened again for
        /// writing here.
        /// </summary>
        public static void ConvertToStandardFormat(string targetFile)
        {
            DataTable rawOnTracFormat = FromOntracFormat(targetFile);
            if (rawOnTracFormat != null && rawOnTracFormat.Rows.Count > 0)
            {
                DataTable standardFormat = ToStandardFormat(rawOnTracFormat);

                CsvWriter csvWriter = new CsvWriter();
                csvWriter.WriteToFile(targetFile, standardFormat,false,false);
            }
        }

        /// <summary>
        /// Builds the output grid. Three header rows label each of columns B to N with a carrier, a
        /// service code and a zone, so reading down one column gives the rates for one service and
        /// zone, and column A carries the weight. The first raw row is split over two special
        /// weight rows and every later raw row becomes one rate row. Raw must hold at least one
        /// row, which ConvertToStandardFormat checks before calling.
        /// </summary>
        private static DataTable ToStandardFormat(DataTable raw)
        {
            DataTable standardFormat = new DataTable("OnTracOut");
            standardFormat.Columns.Add(new DataColumn("A", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("B", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("C", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("D", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("E", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("F", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("G", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("H", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("I", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("J", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("K", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("L", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("M", typeof(string)));
            standardFormat.Columns.Add(new DataColumn("N", typeof(string)));

            DataRow carrierRow = standardFormat.NewRow();
            carrierRow["A"] = "Carrier";
            carrierRow["B"] = "CAL";
            carrierRow["C"] = "CAL";
            carrierRow["D"] = "CAL";
            carrierRow["E"] = "CAL";
            carrierRow["F"] = "CAL";
            carrierRow["G"] = "CAL";
            carrierRow["H"] = "CAL";
            carrierRow["I"] = "CAL";
            carrierRow["J"] = "CAL";
            carrierRow["K"] = "CAL";
            carrierRow["L"] = "CAL";
            carrierRow["M"] = "CAL";
            carrierRow["N"] = "CAL";
            standardFormat.Rows.Add(carrierRow);

            DataRow serviceRow = standardFormat.NewRow();
            serviceRow["A"] = "Service";
            serviceRow["B"] = "CAL1";
            serviceRow["C"] = "CAL1";
            serviceRow["D"] = "CAL1L";
            serviceRow["E"] = "CAL1L";
            serviceRow["F"] = "CAL1A";
            serviceRow["G"] = "CAL1A";
            serviceRow["H"] = "CAL1AL";
            serviceRow["I"] = "CAL1AL";
            serviceRow["J"] = "CALG";
            serviceRow["K"] = "CALG";
            serviceRow["L"] = "CALG";
            serviceRow["M"] = "CALG";
            serviceRow["N"] = "CALG";
            standardFormat.Rows.Add(serviceRow);

            DataRow zoneRow = standardFormat.NewRow();
            zoneRow["A"] = "Zone";
            zoneRow["B"] = "1";
            zoneRow["C"] = "2";
            zoneRow["D"] = "1";
            zoneRow["E"] = "2";
            zoneRow["F"] = "1";
            zoneRow["G"] = "2";
            zoneRow["H"] = "1";
            zoneRow["I"] = "2";
            zoneRow["J"] = "2";
            zoneRow["K"] = "3";
            zoneRow["L"] = "4";
            zoneRow["M"] = "5";
            zoneRow["N"] = "6";
            standardFormat.Rows.Add(zoneRow);

            // The first raw row's weight field is not copied. Its fields 5 to 9 become the
            // weight-0 row under J to N. When the file had no tenth column, field 9 is DBNull and
            // ToString turns it into an empty string.
            DataRow row0 = standardFormat.NewRow();
            row0["A"] = "0";
            row0["B"] = "";
            row0["C"] = "";
            row0["D"] = "";
            row0["E"] = "";
            row0["F"] = "";
            row0["G"] = "";
            row0["H"] = "";
            row0["I"] = "";
            row0["J"] = raw.Rows[0][5].ToString();
            row0["K"] = raw.Rows[0][6].ToString();
            row0["L"] = raw.Rows[0][7].ToString();
            row0["M"] = raw.Rows[0][8].ToString();
            row0["N"] = raw.Rows[0][9].ToString();
            standardFormat.Rows.Add(row0);

            // Fields 1 and 2 land under the CAL1L pair and fields 3 and 4 under the CAL1AL pair,
            // columns that stay empty in every later row.
            DataRow rowHalf = standardFormat.NewRow();
            rowHalf["A"] = "0.5";
            rowHalf["B"] = "";
            rowHalf["C"] = "";
            rowHalf["D"] = raw.Rows[0][1].ToString();
            rowHalf["E"] = raw.Rows[0][2].ToString();
            rowHalf["F"] = "";
            rowHalf["G"] = "";
            rowHalf["H"] = raw.Rows[0][3].ToString();
            rowHalf["I"] = raw.Rows[0][4].ToString();
            rowHalf["J"] = "";
            rowHalf["K"] = "";
            rowHalf["L"] = "";
            rowHalf["M"] = "";
            rowHalf["N"] = "";
            standardFormat.Rows.Add(rowHalf);

            for (int i = 1; i < raw.Rows.Count; i++)
            {
                DataRow rateRow = standardFormat.NewRow();
                rateRow["A"] = raw.Rows[i][0].ToString();
                rateRow["B"] = raw.Rows[i][1].ToString();
                rateRow["C"] = raw.Rows[i][2].ToString();
                rateRow["D"] = "";
                rateRow["E"] = "";
                rateRow["F"] = raw.Rows[i][3].ToString();
                rateRow["G"] = raw.Rows[i][4].ToString();
                rateRow["H"] = "";
                rateRow["I"] = "";
                rateRow["J"] = raw.Rows[i][5].ToString();
                rateRow["K"] = raw.Rows[i][6].ToString();
                rateRow["L"] = raw.Rows[i][7].ToString();
                rateRow["M"] = raw.Rows[i][8].ToString();
                rateRow["N"] = raw.Rows[i][9].ToString();
                standardFormat.Rows.Add(rateRow);
            }
            return standardFormat;
        }

        /// <summary>
        /// Reads target as CSV into a ten-column string table. If the first row fails
        /// IsValidHeaderRow, the returned table is empty. Later rows are copied by position, not by
        /// header name.
        /// </summary>
        private static DataTable FromOntracFormat(string target)
        {
            DataTable ontractFormat = new DataTable("OnTracIn");
            ontractFormat.Columns.Add(new DataColumn("lbs", typeof(string)));
            ontractFormat.Columns.Add(new DataColumn("zone_s1", typeof(string)));
            ontractFormat.Columns.Add(new DataColumn("zone_s2", typeof(string)));
            ontractFormat.Columns.Add(new DataColumn("zone_g1", typeof(string)));
            ontractFormat.Columns.Add(new DataColumn("zone_g2", typeof(string)));
            ontractFormat.Columns.Add(new DataColumn("zone_c2", typeof(string)));
            ontractFormat.Columns.Add(new DataColumn("zone_c3", typeof(string)));
            ontractFormat.Columns.Add(new DataColumn("zone_c4", typeof(string)));
            ontractFormat.Columns.Add(new DataColumn("zone_c5", typeof(string)));
            ontractFormat.Columns.Add(new DataColumn("zone_c6", typeof(string)));

            using (StreamReader stream = new StreamReader(File.OpenRead(target)))
            {
                CsvReader csvReader = new CsvReader(stream, 0);

                string[] rowFields = csvReader.GetNextRow();

                if (IsValidHeaderRow(rowFields))
                {
                    while (!csvReader.EndOfStream)
                    {
                        rowFields = csvReader.GetNextRow();

                        // A row read while the reader already reports end of stream, or a row with
                        // no fields, stops the loop and is not added.
                        if (csvReader.EndOfStream || rowFields.Length == 0)
                            break;

                        DataRow ontracRateRow = ontractFormat.NewRow();

                        // Fields 0 to 8 are read unconditionally, so a data row with fewer than
                        // nine fields throws IndexOutOfRangeException.
                        ontracRateRow["lbs"] = rowFields[0];
                        ontracRateRow["zone_s1"] = rowFields[1];
                        ontracRateRow["zone_s2"] = rowFields[2];
                        ontracRateRow["zone_g1"] = rowFields[3];
                        ontracRateRow["zone_g2"] = rowFields[4];
                        ontracRateRow["zone_c2"] = rowFields[5];
                        ontracRateRow["zone_c3"] = rowFields[6];
                        ontracRateRow["zone_c4"] = rowFields[7];
                        ontracRateRow["zone_c5"] = rowFields[8];

                        // The tenth field is optional; when it is absent, zone_c6 stays DBNull.
                        if (rowFields.Length > 9)
                        {
                            ontracRateRow["zone_c6"] = rowFields[9];
                        }

                        ontractFormat.Rows.Add(ontracRateRow);
                    }
                }
            }

            return ontractFormat;
        }
        
        /// <summary>
        /// Accepts a row of at least nine fields, all compared ignoring case. The first field must
        /// start with lb and fields 1 to 8 must end with s1, s2, g1, g2, c2, c3, c4 and c5 in that
        /// order. A null field counts as empty and fails, and a tenth field is not checked.
        /// Example: lbs,Zone_S1,Zone_S2,Zone_G1,Zone_G2,Zone_C2,Zone_C3,Zone_C4,Zone_C5 passes, but
        /// the same row with the S1 and S2 fields swapped fails.
        /// </summary>
        private static bool IsValidHeaderRow(string[] header)
        {
            if (header != null && header.Length >= 9)
            {
                if ((header[0] ?? string.Empty).StartsWith("lb", StringComparison.OrdinalIgnoreCase))
                {
                    if ((header[1] ?? string.Empty).EndsWith("s1", StringComparison.OrdinalIgnoreCase))
                    {
                        if ((header[2] ?? string.Empty).EndsWith("s2", StringComparison.OrdinalIgnoreCase))
                        {
                            if ((header[3] ?? string.Empty).EndsWith("g1", StringComparison.OrdinalIgnoreCase))
                            {
                                if ((header[4] ?? string.Empty).EndsWith("g2", StringComparison.OrdinalIgnoreCase))
                                {
                                    if ((header[5] ?? string.Empty).EndsWith("c2", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if ((header[6] ?? string.Empty).EndsWith("c3", StringComparison.OrdinalIgnoreCase))
                                        {
                                            if ((header[7] ?? string.Empty).EndsWith("c4", StringComparison.OrdinalIgnoreCase))
                                            {
                                                if ((header[8] ?? string.Empty).EndsWith("c5", StringComparison.OrdinalIgnoreCase))
                                                {
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
