/*
 * Reads the first worksheet of an Excel file into a DataTable of strings. The first used row gives
 * the column names, with an optional prefix added. Each later used row becomes one data row.
 */
using System;
using System.Data;
using System.IO;
using ClosedXML.Excel;

namespace WeltaZo.Web.Components.Import
{
    internal class SimpleTableImporter
    {
        static SimpleTableImporter() {}

        private SimpleTableImporter() {}

        public static DataTable ReadAsTableOfStrings(FileInfo source, string columnPrefix)
        {
            DataTable answer = new DataTable();

            bool isFirstRow = true;
            using (XLWorkbook workBook = new XLWorkbook(source.FullName))
            {
                IXLWorksheet workSheet = workBook.Worksheet(1);
                // RowsUsed skips rows with no used cells, so blank lines in the sheet produce no
                // data rows and never count as the header.
                foreach (IXLRangeRow row in workSheet.RangeUsed().RowsUsed())
                {
                    if (isFirstRow)
                    {
                        foreach (IXLCell cell in row.Cells())
                        {
                            // The header stops at the first empty cell, so columns after a gap are
                            // ignored.
                            if (string.IsNullOrEmpty(cell.Value.ToString()))
                                break;

                            string columnName = cell.Value.ToString();
                            // A name already starting with the prefix is left alone. With prefix
                            // "X_", "Name" becomes "X_Name" and "X_Code" stays as it is. A
                            // repeated name makes Columns.Add throw.
                            if(!string.IsNullOrEmpty(columnPrefix) && !columnName.StartsWith(columnPrefix))
                            {
                                columnName = columnPrefix + columnName;
                            }
                            answer.Columns.Add(columnName);
                        }
                        isFirstRow = false;
                    }
                    else
                    {
                        int index = 0;
                        DataRow dr = answer.NewRow();
                        // Only as many cells as there are columns are read, so extra cells to the
                        // right are dropped.
                        foreach (IXLCell cell in row.Cells(1, answer.Columns.Count))
                        {
                            string cellValue = cell.Value.ToString();
                            // The literal text "NULL" becomes an empty string. Every other value,
                            // numbers and dates included, is stored through ToString.
                            dr[index] = cellValue == "NULL" ? string.Empty : cellValue;
                            ++index;
                        }
                        answer.Rows.Add(dr);
                    }
                }
            }
            return answer;
        }
    }
}
