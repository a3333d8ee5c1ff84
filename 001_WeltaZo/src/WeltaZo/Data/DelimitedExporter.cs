using System;
using System.Data;
using System.IO;
using WeltaZo.Integration.Database;

namespace WeltaZo.Data
{
    /// <summary>
    /// Writes DataTable rows as delimited text with no quoting. Delimiter occurrences are removed
    /// from the data instead, and non-ASCII characters are replaced with spaces.
    /// </summary>
    internal sealed class DelimitedExporter
    {
        /// <summary>
        /// Provides export functionality for delimited files.
        /// </summary>
        private DelimitedExporter()
        {
        }

        /// <summary>
        /// Writes the specified table contents to the specified output stream.
        /// </summary>
        /// <param name="writer">The output stream to write to.</param>
        /// <param name="table">The table of data to export.</param>
        /// <param name="startColumn">The index of the first column to write.</param>
        /// <param name="columnDelimiter">The delimiter to use between columns on a row.</param>
        public static void WriteTable(StreamWriter writer, DataTable table, int startColumn, string columnDelimiter)
        {
            WriteTable(writer, table, startColumn, columnDelimiter, null, null);
        }

        /// <summary>
        /// Writes the specified table contents to the specified output stream.
        /// </summary>
        /// <param name="writer">The output stream to write to.</param>
        /// <param name="table">The table of data to export.</param>
        /// <param name="startColumn">The index of the first column to write.</param>
        /// <param name="columnDelimiter">The delimiter to use between columns on a row.</param>
        /// <param name="rowTerminator">The row terminator to use at the end of the line of data.</param>
        public static void WriteTable(StreamWriter writer, DataTable table, int startColumn, string columnDelimiter, string rowTerminator)
        {
            WriteTable(writer, table, startColumn, columnDelimiter, null, rowTerminator);
        }

        /// <summary>
        /// Writes the specified table contents to the specified output stream.
        /// </summary>
        /// <param name="writer">The output stream to write to.</param>
        /// <param name="table">The table of data to export.</param>
        /// <param name="startColumn">The index of the first column to write.</param>
        /// <param name="columnDelimiter">The delimiter to use between columns on a row.</param>
        /// <param name="formatter">An action to take to format each row before writing.</param>
        public static void WriteTable(StreamWriter writer, DataTable table, int startColumn, string columnDelimiter, IDataRowFormatter formatter)
        {
            WriteTable(writer, table, startColumn, columnDelimiter, formatter, null);
        }

        /// <summary>
        /// Writes the specified table contents to the specified output stream.
        /// </summary>
        /// <param name="writer">The output stream to write to.</param>
        /// <param name="table">The table of data to export.</param>
        /// <param name="startColumn">The index of the first column to write.</param>
        /// <param name="columnDelimiter">The delimiter to use between columns on a row.</param>
        /// <param name="formatter">An action to take to format each row before writing.</param>
        /// <param name="rowTerminator">The row terminator to use at the end of the line of data.</param>
        public static void WriteTable(StreamWriter writer, DataTable table, int startColumn, string columnDelimiter, IDataRowFormatter formatter, string rowTerminator)
        {
            // A null table writes nothing. The writer is neither flushed nor closed here, so that
            // stays with the caller.
            if (table == null)
            {
                return;
            }
            foreach (DataRow row in table.Rows)
            {
                if (formatter != null)
                {
                    // The formatter runs before the row is written, so any change it makes to the
                    // row is what gets exported.
                    formatter.Format(row);
                }
                WriteRow(writer, row, startColumn, columnDelimiter, rowTerminator);
            }
        }

        /// <summary>
        /// Writes the specified table contents to the specified output stream.
        /// </summary>
        /// <param name="writer">The output stream to write to.</param>
        /// <param name="data">The data set containing the data to export.</param>
        /// <param name="tableIndex">The index of the table in the data set to write.</param>
        /// <param name="startColumn">The index of the first column to write.</param>
        /// <param name="columnDelimiter">The delimiter to use between columns in the row.</param>
        /// <param name="traverseRelations">Whether to move immediately to rows in related tables.</param>
        public static void WriteDataSet(StreamWriter writer, DataSet data, int tableIndex, int startColumn, string columnDelimiter, bool traverseRelations)
        {
            WriteDataSet(writer, data, tableIndex, startColumn, columnDelimiter, traverseRelations, null);
        }

        /// <summary>
        /// Writes the specified table contents to the specified output stream.
        /// </summary>
        /// <param name="writer">The output stream to write to.</param>
        /// <param name="data">The data set containing the data to export.</param>
        /// <param name="tableIndex">The index of the table in the data set to write.</param>
        /// <param name="startColumn">The index of the first column to write.</param>
        /// <param name="columnDelimiter">The delimiter to use between columns in the row.</param>
        /// <param name="traverseRelations">Whether to move immediately to rows in related tables.</param>
        /// <param name="rowTerminator">The row terminator to use at the end of the line of data.</param>
        public static void WriteDataSet(StreamWriter writer, DataSet data, int tableIndex, int startColumn, string columnDelimiter, bool traverseRelations, string rowTerminator)
        {
            if (data == null)
            {
                return;
            }

            if (tableIndex < 0)
            {
                throw new ArgumentOutOfRangeException("tableIndex");
            }
            // Tables[int] throws for an index past the end, so that case surfaces as
            // IndexOutOfRangeException, not this exception.
            if (data.Tables[tableIndex] == null)
            {
                throw new ArgumentOutOfRangeException("tableIndex");
            }

            // Relations are gathered once, by parent table name. With traversal on, each parent
            // row is followed directly by its child rows.
            System.Collections.Generic.List<DataRelation> related = GetChildRelations(data, data.Tables[tableIndex].TableName);
            foreach (DataRow row in data.Tables[tableIndex].Rows)
            {
                WriteRow(writer, row, startColumn, columnDelimiter, rowTerminator);

                if (traverseRelations == true)
                {
                    foreach (DataRelation relation in related)
                    {
                        DataRow[] children = row.GetChildRows(relation);
                        foreach (DataRow child in children)
                        {
                            WriteRow(writer, child, startColumn, columnDelimiter, rowTerminator);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the specified row to the output stream.
        /// </summary>
        /// <param name="writer">The output stream to write to.</param>
        /// <param name="row">The row to write.</param>
        /// <param name="startIndex">The index of the first column to write.</param>
        /// <param name="delimiter">The delimiter to use between columns on a row.</param>
        private static void WriteRow(StreamWriter writer, DataRow row, int startIndex, string delimiter)
        {
            WriteRow(writer, row, startIndex, delimiter, Environment.NewLine);
        }

        /// <summary>
        /// Writes the specified row to the output stream.
        /// </summary>
        /// <param name="writer">The output stream to write to.</param>
        /// <param name="row">The row to write.</param>
        /// <param name="startIndex">The index of the first column to write.</param>
        /// <param name="delimiter">The delimiter to use between columns on a row.</param>
        /// <param name="rowTerminator">The row terminator to use at the end of the line of data.</param>
        private static void WriteRow(StreamWriter writer, DataRow row, int startIndex, string delimiter, string rowTerminator)
        {
            // Every column is converted to text, including those before startIndex, and all of
            // them have delimiters stripped. Only the slice from startIndex onward is written.
            string[] s = Array.ConvertAll<object, string>(row.ItemArray, ToAsciiString);
            if (s.Length == 0)
            {
                return;
            }
            // An empty or null delimiter defaults to a comma.
            string d = (!String.IsNullOrEmpty(delimiter) ? delimiter : ",");
            /* Remove delimiter characters from the data to avoid separating that into a new field. */
            for (int i = 0; i < s.Length; i++)
            {
                // Stripping the delimiter keeps column counts stable, e.g. with "," the text
                // "1,200" is written as "1200".
                s[i] = s[i].Replace(d, "");
            }
            // Writes Columns.Count - startIndex values. A startIndex past the column count makes
            // Join throw.
            writer.Write(String.Join(d, s, startIndex, row.Table.Columns.Count - startIndex));
            // A null or empty terminator falls back to Environment.NewLine.
            if (String.IsNullOrEmpty(rowTerminator) == true)
            {
                writer.Write(Environment.NewLine);
            }
            else
            {
                writer.Write(rowTerminator);
            }
        }

        private static string ToAsciiString(object value)
        {
            string result = (value == null ? String.Empty : value.ToString());
            if (String.IsNullOrEmpty(result) == true)
            {
                return result;
            }
            // The UTF-8 byte count equals the char count only for all-ASCII text, which skips the
            // re-encode in the common case.
            if (System.Text.Encoding.UTF8.GetByteCount(result) == result.Length)
            {
                return result;
            }
            string fallback = " ";
            // Each non-ASCII char becomes one space, e.g. "Café" is written as "Caf ".
            System.Text.Encoding e = System.Text.Encoding.GetEncoding(System.Text.Encoding.ASCII.CodePage, new System.Text.EncoderReplacementFallback(fallback), new System.Text.DecoderReplacementFallback(fallback));
            return e.GetString(e.GetBytes(result));
        }

        private static System.Collections.Generic.List<DataRelation> GetChildRelations(DataSet data, string parent)
        {
            System.Collections.Generic.List<DataRelation> result = new System.Collections.Generic.List<DataRelation>();
            foreach (DataRelation relation in data.Relations)
            {
                if (relation.ParentTable.TableName == parent)
                {
                    result.Add(relation);
                }
            }
            return result;
        }
    }
}
