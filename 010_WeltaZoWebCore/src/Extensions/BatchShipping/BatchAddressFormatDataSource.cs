/*
 * Stores and loads batch address formats in an OLE DB database, where each format is one
 * BatchAddressFormats row plus one BatchAddressElements row per address element, linked by
 * BatchAddressFormat_ID. Reads join the two tables on the format name and rebuild a
 * BatchAddressFormat through reflection, copying each element row into the property whose name it
 * carries. Writes go the other way: Insert and Update first write the format row, then walk the
 * format's BatchShippingAddress-derived properties and write one element row per property, keyed
 * by format name. Every method opens and closes its own connection, and List reads all names
 * first, then calls GetFormat once per name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Core.Extensions.BatchShipping
{
    public class BatchAddressFormatDataSource
    {
        /// <summary>
        /// Returns null when no format row has this name. That includes a null formatName, because
        /// the parameter then becomes DBNull and "FormatName = NULL" matches no row.
        /// </summary>
        public static BatchAddressFormat GetFormat(string formatName)
        {
            // The LEFT JOIN repeats the format's columns on every element row. A format with no
            // elements still comes back as one row whose element columns are DBNull.
            const string SQL =
                @"
                            SELECT * FROM BatchAddressFormats
                            LEFT JOIN BatchAddressElements on BatchAddressFormatID = BatchAddressFormat_ID
                            WHERE FormatName = ?
                            ";
            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();

                using (OleDbCommand cmd = new OleDbCommand(SQL, con))
                {
                    // OLE DB binds the "?" markers by position, not by parameter name, so the
                    // AddWithValue calls must follow the order of the markers in the SQL.
                    cmd.Parameters.AddWithValue("@FormatName", formatName ?? (object)DBNull.Value);

                    using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                    {
                        DataTable table = new DataTable();
                        adapter.Fill(table);
                        return CreateFormat(table);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for an empty table. Otherwise the header fields come from the first row,
        /// which holds the same format columns as every other row of the join.
        /// </summary>
        private static BatchAddressFormat CreateFormat(DataTable table)
        {
            if (table == null || table.Rows.Count == 0)
            {
                return null;
            }

            BatchAddressFormat format = new BatchAddressFormat();

            // Setup object references
            foreach (var p in format.GetType().GetProperties())
            {
                // Creates a fresh instance for each property whose type has a public parameterless
                // constructor, so the element properties are non-null before the rows below are
                // copied into them. String and value-type properties are left alone because they
                // report no such constructor.
                if (p.PropertyType.GetConstructor(new Type[] { }) != null)
                {
                    var instance = Activator.CreateInstance(p.PropertyType);
                    p.SetValue(format, instance, null);
                }
            }

            format.ID = Convert.ToInt32(table.Rows[0]["BatchAddressFormatID"]);
            format.FormatName = table.Rows[0]["FormatName"].ToString();
            // FormatType and BatchMode are stored as enum member names, since Insert and Update
            // write Enum.GetName, and Enum.Parse turns them back. Stored text that names no member
            // throws ArgumentException.
            format.FormatType = (FormatType)Enum.Parse(typeof(FormatType), table.Rows[0]["FormatType"].ToString());
            format.HasHeader = Convert.ToBoolean(table.Rows[0]["HasHeader"]);
            format.BatchMode = (BatchMode)Enum.Parse(typeof(BatchMode), table.Rows[0]["BatchMode"].ToString());

            Type formatType = format.GetType();
            // Each row describes one element, and its Name picks the target property. Rows whose
            // Name matches no property of the format are skipped.
            foreach (DataRow row in table.Rows)
            {
                var currentProperty = formatType.GetProperty(row["Name"].ToString());

                if (currentProperty != null)
                {
                    // This relies on the instance created by the reflection loop above, so that
                    // loop must run first. DBNull columns are copied as empty strings through
                    // ToString.
                    var value = currentProperty.GetValue(format, null) as BatchShippingAddress;
                    value.Position = row["Position"].ToString();
                    value.Start = row["Start"].ToString();
                    value.End = row["End"].ToString();
                }
            }

            return format;
        }

        public static void Insert(BatchAddressFormat format)
        {
            // The format row must be inserted before the element rows, because the element insert
            // finds the format's ID by looking up its name.
            const string SQL = "INSERT INTO BatchAddressFormats ( FormatName, FormatType, HasHeader, BatchMode ) " +
                               "VALUES (?, ?, ?, ?)";

            // INSERT ... SELECT takes BatchAddressFormatID from the format row with this name, so
            // the element rows link to the row just inserted without reading back its generated
            // key. It adds one element row for each format row that has this name.
            const string ADDRESS_ELEMENT_SQL = @"
                                    INSERT INTO BatchAddressElements (BatchAddressFormat_ID, Name, Position, Start, [End]) (SELECT BatchAddressFormatID,?, ?, ?, ? FROM BatchAddressFormats WHERE FormatName = ?)
                                    ";

            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();

                using (OleDbCommand cmd = new OleDbCommand(SQL, con))
                {
                    cmd.Parameters.AddWithValue("@FormatName", ToDbValue(format.FormatName));
                    cmd.Parameters.AddWithValue("@FormatType", Enum.GetName(typeof(FormatType), format.FormatType));
                    cmd.Parameters.AddWithValue("@HasHeader", format.HasHeader);
                    cmd.Parameters.AddWithValue("@BatchMode", Enum.GetName(typeof(BatchMode), format.BatchMode));

                    cmd.ExecuteNonQuery();
                }

                // Only properties whose type derives from BatchShippingAddress are written.
                // IsSubclassOf is false for BatchShippingAddress itself, so a property declared
                // with exactly that type is not included.
                var addresses = from propertyInfo in format.GetType().GetProperties()
                                where propertyInfo.PropertyType.IsSubclassOf(typeof(BatchShippingAddress))
                                select propertyInfo;

                Dictionary<string, BatchShippingAddress> elements = new Dictionary<string, BatchShippingAddress>();

                foreach (var pi in addresses)
                {
                    // A null element is replaced by a new BatchShippingAddress, so every element
                    // property still gets a row, with its values passed through ToDbValue.
                    var address = pi.GetValue(format, null) as BatchShippingAddress;
                    if (address == null)
                    {
                        address = new BatchShippingAddress();
                    }

                    // Keeps the first property seen for each name, so one name yields at most one
                    // element row.
                    if (!elements.ContainsKey(pi.Name))
                    {
                        elements.Add(pi.Name, address);
                    }
                }

                // Each element gets its own command on the same open connection. No transaction
                // spans the format insert and these inserts, so a failure part-way leaves the rows
                // already written in place.
                foreach (var element in elements)
                {
                    using (OleDbCommand cmd = new OleDbCommand(ADDRESS_ELEMENT_SQL, con))
                    {
                        cmd.Parameters.AddWithValue("@Name", element.Key);
                        cmd.Parameters.AddWithValue("@Position", ToDbValue(element.Value.Position));
                        cmd.Parameters.AddWithValue("@Start", ToDbValue(element.Value.Start));
                        cmd.Parameters.AddWithValue("@End", ToDbValue(element.Value.End));
                        cmd.Parameters.AddWithValue("@FormatName", format.FormatName);

                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// The format row is found by FormatName, so the name itself is never changed here.
        /// </summary>
        public static void Update(BatchAddressFormat format)
        {
            const string SQL = "UPDATE BatchAddressFormats SET FormatType = ?, HasHeader = ?, BatchMode = ? WHERE FormatName = ?";

            // Element rows are matched by format name and element name together. An element with
            // no stored row matches nothing, and this method does not create it.
            const string ADDRESS_ELEMENT_SQL = @"
                                     UPDATE BatchAddressElements 
                                     SET Position = ?, Start = ?, [End] = ? 
                                     FROM BatchAddressElements
                                     INNER JOIN BatchAddressFormats ON BatchAddressFormatID = BatchAddressFormat_ID
                                     WHERE FormatName = ? AND Name = ?
                                    ";

            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();

                using (OleDbCommand cmd = new OleDbCommand(SQL, con))
                {
                    // Parameters go in marker order: FormatType, HasHeader and BatchMode for the
                    // SET clause, then FormatName for the WHERE clause.
                    cmd.Parameters.AddWithValue("@FormatType", Enum.GetName(typeof(FormatType), format.FormatType));
                    cmd.Parameters.AddWithValue("@HasHeader", format.HasHeader);
                    cmd.Parameters.AddWithValue("@BatchMode", Enum.GetName(typeof(BatchMode), format.BatchMode));
                    cmd.Parameters.AddWithValue("@FormatName", format.FormatName);

                    cmd.ExecuteNonQuery();
                }

                // Uses the same element selection and null handling as Insert, so both methods
                // touch the same set of element names.
                var addresses = from propertyInfo in format.GetType().GetProperties()
                                where propertyInfo.PropertyType.IsSubclassOf(typeof(BatchShippingAddress))
                                select propertyInfo;

                Dictionary<string, BatchShippingAddress> elements = new Dictionary<string, BatchShippingAddress>();

                foreach (var pi in addresses)
                {
                    var address = pi.GetValue(format, null) as BatchShippingAddress;
                    if (address == null)
                    {
                        address = new BatchShippingAddress();
                    }

                    if (!elements.ContainsKey(pi.Name))
                    {
                        elements.Add(pi.Name, address);
                    }
                }

                foreach (var element in elements)
                {
                    using (OleDbCommand cmd = new OleDbCommand(ADDRESS_ELEMENT_SQL, con))
                    {
                        // Position, Start and End come before FormatName and Name, matching the
                        // order of the markers in ADDRESS_ELEMENT_SQL.
                        cmd.Parameters.AddWithValue("@Position", ToDbValue(element.Value.Position));
                        cmd.Parameters.AddWithValue("@Start", ToDbValue(element.Value.Start));
                        cmd.Parameters.AddWithValue("@End", ToDbValue(element.Value.End));
                        cmd.Parameters.AddWithValue("@FormatName", format.FormatName);
                        cmd.Parameters.AddWithValue("@Name", element.Key);

                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the element rows before the format row, because the elements are found through
        /// the join on the format row. One command runs both statements.
        /// </summary>
        public static void Delete(string formatName)
        {
            const string SQL = @"
                            DELETE BatchAddressElements
                            FROM BatchAddressElements 
                            INNER JOIN BatchAddressFormats on BatchAddressFormatID = BatchAddressFormat_ID
                            WHERE FormatName = ?

                            DELETE FROM BatchAddressFormats WHERE FormatName = ?
                            ";

            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();
                using (OleDbCommand cmd = new OleDbCommand(SQL, con))
                {
                    // The same name is added twice because each "?" needs its own positional
                    // parameter.
                    cmd.Parameters.AddWithValue("@FormatName", formatName);
                    cmd.Parameters.AddWithValue("@FormatName2", formatName);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Does the same two-step delete by primary key, with the same id filling both markers.
        /// </summary>
        public static void Delete(int id)
        {
            const string SQL = @"
                            DELETE FROM BatchAddressElements WHERE BatchAddressFormat_ID = ?
                            DELETE FROM BatchAddressFormats WHERE BatchAddressFormatID = ?
                            ";
            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();
                using (OleDbCommand cmd = new OleDbCommand(SQL, con))
                {
                    cmd.Parameters.AddWithValue("@Id", id);
                    cmd.Parameters.AddWithValue("@Id2", id);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Collects every name and closes the reader's connection before loading anything, because
        /// GetFormat opens its own connection for each name. A format removed between the two steps
        /// comes back null and is left out.
        /// </summary>
        public static BatchAddressFormat[] List()
        {
            List<BatchAddressFormat> formats = new List<BatchAddressFormat>();
            List<string> names = new List<string>();

            const string SQL =
                @"
                            SELECT * FROM BatchAddressFormats
                            ";
            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();

                using (OleDbCommand cmd = new OleDbCommand(SQL, con))
                {
                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            names.Add(reader["FormatName"].ToString());
                        }
                    }
                }
            }

            foreach (string name in names)
            {
                BatchAddressFormat format = GetFormat(name);
                if (format != null)
                {
                    formats.Add(format);
                }
            }

            return formats.ToArray();
        }

        /// <summary>
        /// An OLE DB parameter whose value is null counts as not supplied. Null is therefore
        /// replaced by DBNull.Value so the column receives SQL NULL.
        /// </summary>
        private static object ToDbValue(object o)
        {
            return o ?? (object)DBNull.Value;
        }
    }
}
