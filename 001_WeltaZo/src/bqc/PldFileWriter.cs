/*
 * Writes DataSet rows as fixed-width text and adds no record separators of its own. Each row's
 * phone columns are first reformatted in place, then every value goes through ShipmentHelpers.eY
 * and the values from a start column on are joined with the given delimiter. WriteTable writes a
 * flat table. WriteDepotBarcodes and WritePackages walk the third table and, through
 * GetChildRelations, its child and grandchild rows; the depot barcode walk adds a counted trailer
 * after each top-level row. The static phone map is filled once and shared by every write.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace bqc
{
    /// <summary>
    /// Handles building the file
    /// </summary>
    internal sealed class PldFileWriter
    {
        /// <summary>
        /// Maps a column name to its padded width; any row whose table has one of these columns has
        /// that value rewritten before it is written.
        /// </summary>
        static Dictionary<string, int> PhoneColumnLengths = new Dictionary<string, int>();

        private PldFileWriter() { }

        static PldFileWriter()
        {
            PhoneColumnLengths.Add("PhoneNumber", 15);
            PhoneColumnLengths.Add("Phone", 15);
            PhoneColumnLengths.Add("DeliverToPhoneNumber", 15);
            PhoneColumnLengths.Add("VerbalConfirmationPhone", 15);
            PhoneColumnLengths.Add("EmergencyPhoneNumber", 25);
        }
        public static void WriteTable(StreamWriter writer, DataTable table, int startColumn, string columnDelimiter)
        {
            if (table == null) return;

            foreach (DataRow row in table.Rows)
            {
                WriteRow(writer, row, startColumn, columnDelimiter);
            }
        }
        public static void WriteDepotBarcodes(StreamWriter writer, DataSet data)
        {
            var depotBarcodeDetails = GetChildRelations(data, data.Tables[2].TableName);
            foreach (DataRow depotBarcode in data.Tables[2].Rows)
            {
                // This count starts with the depot row itself; each child and grandchild row adds
                // one, and the trailer adds the last. One depot row with two routing rows of three
                // package rows each gives 1 + 2 + 6 + 1 = 10, written as "000010".
                int totalRecordCount = 1;
                WriteRow(writer, depotBarcode, 1, string.Empty);
                foreach (var depotBarcodeRelation in depotBarcodeDetails)
                {
                    foreach (DataRow routingBarcode in depotBarcode.GetChildRows(depotBarcodeRelation))
                    {
                        var routingBarcodeRelations = GetChildRelations(data, depotBarcodeRelation.ChildTable.TableName);
                        // Routing rows whose table parents further relations start at column 2,
                        // the others at column 1, so column 0 is skipped in both cases.
                        int startIndex = routingBarcodeRelations.Count == 0 ? 1 : 2;
                        totalRecordCount += 1;
                        WriteRow(writer, routingBarcode, startIndex, string.Empty);
                        foreach (var routingBarcodeRelation in routingBarcodeRelations)
                        {
                            foreach (DataRow packageBarcode in routingBarcode.GetChildRows(routingBarcodeRelation))
                            {
                                totalRecordCount += 1;
                                WriteRow(writer, packageBarcode, 1, string.Empty);
                            }
                        }
                    }
                }
                totalRecordCount += 1;
                // The trailer is a detached row made from the last table's schema and is not added
                // to that table; the table needs at least three columns for the indexes below.
                var trailerRow = data.Tables[data.Tables.Count - 1].NewRow();
                trailerRow[0] = "0";
                trailerRow[1] = "*SA";
                trailerRow[2] = totalRecordCount.ToString("000000");

                WriteRow(writer, trailerRow, 1, string.Empty);
            }
        }
        /// <summary>
        /// Writes each row of the third table (a shipment) followed by its child rows and the child
        /// rows of those (its packages and theirs), as WriteDepotBarcodes does, without a trailer.
        /// </summary>
        public static void WritePackages(StreamWriter writer, DataSet data)
        {
            var shipmentDetails = GetChildRelations(data, data.Tables[2].TableName);
            foreach (DataRow shipment in data.Tables[2].Rows)
            {
                WriteRow(writer, shipment, 1, string.Empty);
                foreach (var shipmentRelation in shipmentDetails)
                {
                    foreach (DataRow detail in shipment.GetChildRows(shipmentRelation))
                    {
                        var detailRelations = GetChildRelations(data, shipmentRelation.ChildTable.TableName);
                        // A row with children of its own (a package) is written from column 2, past
                        // both of its keys.
                        WriteRow(writer, detail, detailRelations.Count == 0 ? 1 : 2, string.Empty);
                        foreach (var detailRelation in detailRelations)
                        {
                            foreach (DataRow packageDetail in detail.GetChildRows(detailRelation))
                            {
                                WriteRow(writer, packageDetail, 1, string.Empty);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Matches relations by parent table name, in the order they sit in data.Relations, and
        /// returns an empty list when the table parents none.
        /// </summary>
        public static List<DataRelation> GetChildRelations(DataSet data, string parent)
        {
            var output = new List<DataRelation>();
            foreach (DataRelation relation in data.Relations)
            {
                if (relation.ParentTable.TableName == parent) output.Add(relation);
            }
            return output;
        }
        private static void WriteRow(StreamWriter writer, DataRow row, int startIndex, string delimiter)
        {
            // This assigns into the DataRow itself, so the DataSet keeps the padded phone values
            // after writing, and writing the row again runs FormatPhone on the already padded
            // value.
            foreach (var column in PhoneColumnLengths)
            {
                if (row.Table.Columns.Contains(column.Key)) row[column.Key] = FormatPhone(row[column.Key].ToString(), column.Value);
            }
            string[] items = Array.ConvertAll(row.ItemArray, value => App.Shipping.Support.ShipmentHelpers.eY(value, true));
            // Takes Columns.Count - startIndex values beginning at startIndex; with startIndex 2
            // and five columns, columns 2, 3 and 4 are joined.
            writer.Write(string.Join(delimiter, items, startIndex, row.Table.Columns.Count - startIndex));
        }
        private static string FormatPhone(string value, int length)
        {
            string phone = App.Shipping.Support.ShipmentHelpers.fe(value);
            if (phone.Length == 0) return phone.PadRight(length);

            // A result of exactly ten characters gets a leading 1 and becomes eleven characters,
            // which spaces then pad to the column width, such as 15.
            if (phone.Length == 10) phone = "1" + phone;

            return phone.PadRight(length);
        }
    }
}
