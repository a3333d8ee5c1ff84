using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;

namespace WeltaZo.Integration.Database {
    /// <summary>
    /// Functionality for exporting a dataset to a stream.
    /// </summary>
    [Obsolete("This class should no longer be used. Referencing application should use SqlClient directly or a new package", false)]
    public sealed class DataExporter {
        /// <summary>
        /// Private ctor to prevent class creation.
        /// </summary>
        private DataExporter() {
        }

        /// <summary>
        /// Writes the specified <see cref="DataTable" /> to <see cref="StreamWriter" />.
        /// </summary>
        /// <param name="writer">The <see cref="StreamWriter" /> to write to.</param>
        /// <param name="table">The dataset table to write.</param>
        /// <param name="startColumn">The column to start with within the row.</param>
        /// <param name="columnDelimiter">The column delimiter.</param>
        public static void WriteTable(StreamWriter writer, DataTable table,
            int startColumn, string columnDelimiter) {
            WriteTable(writer, table, startColumn, columnDelimiter, (IDataRowFormatter)null, null);
        }

        /// <summary>
        /// Writes the specified <see cref="DataTable" /> to <see cref="StreamWriter" />.
        /// </summary>
        /// <param name="writer">The <see cref="StreamWriter" /> to write to.</param>
        /// <param name="table">The dataset table to write.</param>
        /// <param name="startColumn">The column to start with within the row.</param>
        /// <param name="columnDelimiter">The column delimiter.</param>
        /// <param name="rowTerminator">The row terminator.</param>
        public static void WriteTable(StreamWriter writer, DataTable table,
            int startColumn, string columnDelimiter, string rowTerminator) {
            WriteTable(writer, table, startColumn, columnDelimiter, null, rowTerminator);
        }

        /// <summary>
        /// Writes the specified <see cref="DataTable" /> to <see cref="StreamWriter" />.
        /// </summary>
        /// <param name="writer">The <see cref="StreamWriter" /> to write to.</param>
        /// <param name="table">The dataset table to write.</param>
        /// <param name="startColumn">The column to start with within the row.</param>
        /// <param name="columnDelimiter">The column delimiter.</param>
        /// <param name="formatter">The <see cref="IDataRowFormatter" /> to use to format row contents.</param>
        public static void WriteTable(StreamWriter writer, DataTable table,
            int startColumn, string columnDelimiter, IDataRowFormatter formatter) {
            WriteTable(writer, table, startColumn, columnDelimiter, formatter, null);
        }

        /// <summary>
        /// Writes the specified <see cref="DataTable" /> to <see cref="StreamWriter" />.
        /// </summary>
        /// <param name="writer">The <see cref="StreamWriter" /> to write to.</param>
        /// <param name="table">The dataset table to write.</param>
        /// <param name="startColumn">The column to start with within the row.</param>
        /// <param name="columnDelimiter">The column delimiter.</param>
        /// <param name="formatter">The <see cref="IDataRowFormatter" /> to use to format row contents.</param>
        /// <param name="rowTerminator">The row terminator.</param>
        public static void WriteTable(StreamWriter writer, DataTable table,
            int startColumn, string columnDelimiter, IDataRowFormatter formatter, string rowTerminator) {
            // A null table writes nothing.
            if (table == null) {
                return;
            }

            foreach (DataRow row in table.Rows) {
                // Format returns nothing, so it can only affect the output by changing the row
                // itself.
                if (formatter != null) {
                    formatter.Format(row);
                }

                WriteRow(writer, row, startColumn, columnDelimiter, rowTerminator);
            }
        }

        /// <summary>
        /// Writes the specified <see cref="DataSet" /> data to <see cref="StreamWriter" />.
        /// </summary>
        /// <param name="writer">The <see cref="StreamWriter" /> to write to.</param>
        /// <param name="data">The dataset to write.</param>
        /// <param name="tableIndex">The table to write within the dataset.</param>
        /// <param name="startColumn">The column to start with within the row.</param>
        /// <param name="columnDelimiter">The column delimiter.</param>
        /// <param name="traverseRelations">true to traverse child data rows contained in the dataset.</param>
        public static void WriteDataSet(StreamWriter writer, DataSet data, int tableIndex,
            int startColumn, string columnDelimiter, bool traverseRelations) {
            WriteDataSet(writer, data, tableIndex, startColumn, columnDelimiter, traverseRelations, null);
        }

        /// <summary>
        /// Writes the specified <see cref="DataSet" /> data to <see cref="StreamWriter" />.
        /// </summary>
        /// <param name="writer">The <see cref="StreamWriter" /> to write to.</param>
        /// <param name="data">The dataset to write.</param>
        /// <param name="tableIndex">The table to write within the dataset.</param>
        /// <param name="startColumn">The column to start with within the row.</param>
        /// <param name="columnDelimiter">The column delimiter.</param>
        /// <param name="traverseRelations">true to traverse child data rows contained in the dataset.</param>
        /// <param name="rowTerminator">The row terminator.</param>
        public static void WriteDataSet(StreamWriter writer, DataSet data, int tableIndex,
            int startColumn, string columnDelimiter, bool traverseRelations, string rowTerminator) {
            if (data == null) {
                return;
            }

            // A negative index is rejected here, before the table lookup.
            if (tableIndex < 0) {
                throw new ArgumentOutOfRangeException("tableIndex");
            }

            if (data.Tables[tableIndex] == null) {
                throw new ArgumentOutOfRangeException("tableIndex");
            }

            // Relations are collected once per table, not once per row. Only relations whose
            // parent is this table count, so traversal goes one level deep and grandchild rows are
            // never written.
            List<DataRelation> children = GetRelations(data, data.Tables[tableIndex].TableName);
            foreach (DataRow row in data.Tables[tableIndex].Rows) {
                WriteRow(writer, row, startColumn, columnDelimiter, rowTerminator);

                if (traverseRelations) {
                    // Child rows follow their parent directly, grouped by relation in the order
                    // data.Relations lists them. They use the same start column and delimiter, and
                    // nothing marks them apart from parent rows.
                    foreach (DataRelation child in children) {
                        foreach (DataRow childRow in row.GetChildRows(child)) {
                            WriteRow(writer, childRow, startColumn, columnDelimiter, rowTerminator);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Write the row to the stream using start index and delimiter with newline.
        /// </summary>
        /// <param name="writer">The stream to write to.</param>
        /// <param name="row">The row to write.</param>
        /// <param name="startIndex">The zero based start index to start writing within the row.</param>
        /// <param name="delimiter">The column delimiter for each piece of data.</param>
        private static void WriteRow(StreamWriter writer, DataRow row, int startIndex, string delimiter) {
            WriteRow(writer, row, startIndex, delimiter, Environment.NewLine);
        }

        /// <summary>
        /// Write the row to the stream using start index and delimiter with newline.
        /// </summary>
        /// <param name="writer">The stream to write to.</param>
        /// <param name="row">The row to write.</param>
        /// <param name="startIndex">The zero based start index to start writing within the row.</param>
        /// <param name="delimiter">The column delimiter for each piece of data.</param>
        /// <param name="rowTerminator">The row terminator.</param>
        private static void WriteRow(StreamWriter writer, DataRow row, int startIndex, string delimiter, string rowTerminator) {
            // Every value is converted before startIndex is applied, so skipped columns are
            // converted as well.
            string[] values = Array.ConvertAll(row.ItemArray, ToAsciiString);

            // A row with no values also writes no terminator.
            if (values.Length == 0) {
                return;
            }

            // A null or empty delimiter means a comma.
            string d = !string.IsNullOrEmpty(delimiter) ? delimiter : ",";

            for (int i = 0; i < values.Length; i++) {
                // The delimiter is removed from values, not escaped: with a comma delimiter, the
                // value "a,b" comes out as "ab".
                values[i] = values[i].Replace(d, "");
            }

            // This writes the columns from startIndex to the end, so 5 columns with startIndex 2
            // writes columns 2, 3 and 4. A startIndex beyond the column count makes string.Join
            // throw ArgumentOutOfRangeException.
            writer.Write(string.Join(d, values, startIndex, row.Table.Columns.Count - startIndex));

            // A null or empty terminator falls back to Environment.NewLine, which is what the
            // overloads that pass null rely on.
            if (string.IsNullOrEmpty(rowTerminator)) {
                writer.Write(Environment.NewLine);
            } else {
                writer.Write(rowTerminator);
            }
        }

        /// <summary>
        /// Converts the input value into an ascii string.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <returns>The converted ascii string value.</returns>
        private static string ToAsciiString(object value) {
            // Null becomes empty, and DBNull also converts to an empty string.
            string s = value == null ? string.Empty : value.ToString();

            if (s.Length == 0) {
                return s;
            }

            // The UTF-8 byte count equals the character count only when every char is ASCII, so
            // pure ASCII text is returned untouched. "café" has 4 chars but 5 UTF-8 bytes, so it
            // is re-encoded.
            if (Encoding.UTF8.GetByteCount(s) == s.Length) {
                return s;
            }

            string replacement = " ";
            // Each character outside ASCII is replaced by a space, so "café" becomes "caf ".
            Encoding encoder = Encoding.GetEncoding(Encoding.ASCII.CodePage,
                new EncoderReplacementFallback(replacement), new DecoderReplacementFallback(replacement));

            return encoder.GetString(encoder.GetBytes(s));
        }

        /// <summary>
        /// Gets the parent / child relations for the specified dataset.
        /// </summary>
        /// <param name="data">The dataset whos relations to retrieve.</param>
        /// <param name="parent">The parent table to get relationships for.</param>
        /// <returns>The list of relationships for the parent table.</returns>
        private static List<DataRelation> GetRelations(DataSet data, string parent) {
            List<DataRelation> relations = new List<DataRelation>();

            foreach (DataRelation relation in data.Relations) {
                if (relation.ParentTable.TableName == parent) {
                    relations.Add(relation);
                }
            }

            return relations;
        }
    }
}
