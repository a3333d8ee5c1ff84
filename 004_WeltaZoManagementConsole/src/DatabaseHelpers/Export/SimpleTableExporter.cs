using System;
using System.Configuration;
using System.IO;
using System.Data;
using System.Web;
using System.Linq;

using ClosedXML;
using ClosedXML.Excel;

namespace WeltaZo.ManagementConsole.DatabaseHelpers.Export
{
    /// <summary>
    /// Excel export utilites designed to quickly and easily export the raw data from ADO.NET DataTables and DataSets
    /// into simple Microsoft Excel documents, using ClosedXML.
    /// </summary>
    /// <remarks>
    /// This class currently doesn't offer much functionality. However, the entire export process is simplified to a very basic level here. 
    /// The idea for this class, is that these utility methods only need to be created once, and then the consumers of the class can quickly
    /// and easily export raw data with just one method call. The exporter supports exports from DataTables and DataSets.
    /// </remarks>
    internal class SimpleTableExporter
    {
        /// <summary>
        /// The private constructor leaves only the static export methods.
        /// </summary>
        private SimpleTableExporter() { }

        /// <summary>
        /// Take a DataTable as input and export that data to Excel. The method returns
        /// the resulting file encoded as a byte[] that you can use to send as an output stream
        /// in an Http response.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static byte[] ExportToExcel(DataTable t)
        {
            return ExportToExcel(t, null);
        }


        /// <summary>
        /// Take a DataTable as input and export that data to Excel. The method returns
        /// the resulting file encoded as a byte[] that you can use to send as an output stream
        /// in an Http response.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static byte[] ExportToExcel(DataTable t, string worksheetName)
        {
            using (var wb = new XLWorkbook())
            {
                // Name precedence: the explicit worksheet name first, then the table's own name,
                // then a fixed default. For example, null plus TableName "Rates" gives "Rates".
                var name = !string.IsNullOrEmpty(worksheetName)
                    ? worksheetName
                    : !string.IsNullOrEmpty(t.TableName)
                    ? t.TableName : "WeltaZo Export";
                // Every column gets the configured width, which falls back to 32.
                wb.Worksheets.Add(t, name).Columns().Width = DefaultColumnWidth;

                using (var ms = new MemoryStream())
                {
                    // Saving into memory means the bytes can be written straight to an HTTP
                    // response without a temporary file.
                    wb.SaveAs(ms);
                    return ms.ToArray();
                }
            }
        }


        /// <summary>
        /// Take a DataSet as input and export the raw data to Excel. The method returns
        /// the resulting file encoded as a byte array.
        /// </summary>
        /// <param name="ds">dataset to gather source data from</param>
        /// <returns>an Excel spreadsheet encoded as a byte array.</returns>
        public static byte[] ExportToExcel(DataSet ds)
        {
            return ExportToExcel(ds, null);
        }


        /// <summary>
        /// Take a DataSet as input, along with a string array of worksheet names, and export the data
        /// into an Excel document.
        /// </summary>
        /// <remarks>If worksheetNames is null, empty, or doesn't contain an equal number of names as number of tables in ds, default sheet names
        /// will be generated.</remarks>
        /// <param name="ds">The DataSet to export to the spreadsheet.</param>
        /// <param name="worksheetNames">The names to use for the worksheets.</param>
        /// <returns>The DataSet data encoded in an Excel spreadsheet.</returns>
        public static byte[] ExportToExcel(DataSet ds, string[] worksheetNames)
        {
            // The names are replaced as a set whenever their count differs from the table count;
            // for example, 2 names for 3 tables gives fully generated names, and none of the
            // supplied ones are used.
            if (worksheetNames == null || worksheetNames.Length == 0 || worksheetNames.Length != ds.Tables.Count)
            { // Bad data was passed in. We'll make our own names here.
                worksheetNames = MakeWorksheetNames(ds);
            }

            // This workbook is never disposed, unlike the one in the single-table overload.
            var wb = new XLWorkbook();

            for (var i = 0; i < ds.Tables.Count; i++)
            {
                var ws = wb.Worksheets.Add(ds.Tables[i], worksheetNames[i]);
                // Fixed at 32 here, so the configured DefaultColumnWidth does not apply to DataSet
                // exports.
                ws.Columns().Width = 32.0;
            }

            using (var ms = new MemoryStream())
            { // Once saved, we'll fill this memory stream buffer, and then convert it to a byte[] to return
              // to the calling method.
                wb.SaveAs(ms);
                return ms.ToArray();
            }
        }


        /// <summary>
        /// Creates worksheet names based on dataset. If the dataset came from a legit name, we'll use that name. If it came 
        /// from a SELECT query, it will not have a table name, and we'll make one based on the order of the ds.Tables collection.
        /// </summary>
        /// <param name="ds">source dataset, used for naming worksheets</param>
        /// <returns>a string array of table names the same size as the sourse datasets, which can be used to name the Excel worksheets.</returns>
        private static string[] MakeWorksheetNames(DataSet ds)
        {
            string[] names = new string[ds.Tables.Count];

            for (var i = 0; i < ds.Tables.Count; i++)
            {
                string tableName = ds.Tables[i].TableName;

                // The comparison ignores case. Only a name equal to "Table" is renumbered by its
                // position, so a table at index 2 becomes "Table3". Other duplicate names are left
                // as they are.
                if (string.Compare(tableName, "Table", true) == 0)
                {
                    // The .NET framework named this table 'Table' when the .TableName property was not set.  
                    // This will happen for example when the DataSet was created by executing a SQL query.
                    // We'll use the index value (i) as part of the name in this case, for uniqueness. 
                    tableName = "Table" + (i + 1).ToString();
                }
                names[i] = tableName;
            }

            return names;
        }


        /// <summary>
        /// Default column setting, for all columns in all generated spreadsheets.
        /// </summary>
        private static int DefaultColumnWidth
        {
            get
            {
                // A missing, empty or non-integer app setting falls back to 32. The setting is
                // read again on every access.
                var defaultColumnWidth = ConfigurationManager.AppSettings["SimpleTableExporterDefaultColumnWidth"];
                if (!string.IsNullOrEmpty(defaultColumnWidth))
                {
                    if (int.TryParse(defaultColumnWidth, out int value))
                    {
                        return value;
                    }
                }
                return 32;
            }
        }
    }
}
