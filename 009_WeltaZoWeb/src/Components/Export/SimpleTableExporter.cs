/*
 * Converts a DataTable or DataSet into an Excel workbook with ClosedXML and returns the saved file
 * as a byte array. A single table goes on one sheet. Its column width comes from the
 * SimpleTableExporterDefaultColumnWidth app setting, or 32 if that is missing. A data set gets one
 * sheet per table, a fixed width of 32 and number format 49 on the used cells. Its sheet names are
 * either supplied or built from the table names.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using ClosedXML.Excel;

namespace WeltaZo.Web.Components.Export
{
    internal class SimpleTableExporter
    {
        static SimpleTableExporter()
        {
            
        }

        private SimpleTableExporter() {}

        public static byte[] ExportToExcel(DataTable t)
        {
            return ExportToExcel(t, null);
        }

        public static byte[] ExportToExcel(DataTable t, string worksheetName)
        {
            using (XLWorkbook workBook = new XLWorkbook())
            {
                // A null or empty name becomes "WeltaZo Export".
                string worksheetNameInternal = (string.IsNullOrEmpty(worksheetName)) ? "WeltaZo Export" : worksheetName;
                // The width setting is read from configuration on every export, so a changed
                // setting takes effect without a restart.
                workBook.Worksheets.Add(t, worksheetNameInternal).Columns().Width = DefaultColumnWidth;

                using (MemoryStream stream = new MemoryStream())
                {
                    workBook.SaveAs(stream);
                    // ToArray copies the whole stream, so the bytes stay valid after the stream is
                    // disposed.
                    return stream.ToArray();
                }
            }
        }

        public static byte[] ExportToExcel(DataSet ds)
        {
            return ExportToExcel(ds, null);
        }

        public static byte[] ExportToExcel(DataSet ds, string[] worksheetNames)
        {
            // Make worksheet names
            if (null == worksheetNames || worksheetNames.Length == 0 || worksheetNames.Length != ds.Tables.Count)
                worksheetNames = MakeWorksheetNames(ds);

            XLWorkbook workBook = new XLWorkbook();
            for (int index = 0; index < ds.Tables.Count; ++index)
            {
                // The sheet name at the same index as the table is used, so the name array and the
                // table collection must stay in step.
                IXLWorksheet sheet = workBook.Worksheets.Add(ds.Tables[index], worksheetNames[index]);

                // set a default width on the columns
                sheet.Columns().Width = 32;

                // specify general format for each worksheet
                sheet.RangeUsed().Cells().Style.NumberFormat.SetNumberFormatId(49);
            }
            using (MemoryStream stream = new MemoryStream())
            {
                workBook.SaveAs(stream);
                return stream.ToArray();
            }
        }

        private static string[] MakeWorksheetNames(DataSet ds)
        {
            string[] answer = new string[ds.Tables.Count];

            for (int index = 0; index < ds.Tables.Count; ++index)
            {
                string currentValue = ds.Tables[index].TableName;
                // A name equal to "Table", ignoring case, becomes "Table" plus its one-based
                // position, so at index 0 it becomes "Table1". All other names are kept unchanged.
                if (string.Compare(currentValue, "Table", true) == 0)
                    currentValue = "Table" + (index + 1);

                answer[index] = currentValue;
            }
            return answer;
        }

        private static int DefaultColumnWidth
        {
            get
            {
                string strDefaultWidth = ConfigurationManager.AppSettings["SimpleTableExporterDefaultColumnWidth"];
                int defaultWidth;
                // A missing or non-integer setting falls back to 32. Zero or negative numbers are
                // returned as they are.
                if (!string.IsNullOrEmpty(strDefaultWidth) && int.TryParse(strDefaultWidth, out defaultWidth))
                {
                    return defaultWidth;
                }

                return 32;
            }
        }
    }
}
