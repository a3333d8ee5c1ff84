/*
 * Reads and deletes batch-import address rows in table rstBatchImport over OLE DB, using the
 * Connections.WeltaZo connection string. An import is the set of rows sharing one ImportId. One
 * method returns a per-import summary with address counts, another loads all rows of one import
 * into a typed table, and a third deletes all rows of one import. Each method opens its own
 * connection, runs a single command and disposes the connection, command and reader through using
 * blocks, so there is no shared state and no call order between them.
 */
using System.Linq;
using System.Data.OleDb;

using WeltaZo.Plugins;

namespace WeltaZo.Web.Core.Extensions.BatchShipping.Import
{
    public sealed class Manager
    {
        private Manager() { }

        public static void DeleteByImportId(string id)
        {
            // OLE DB binds parameters by position to the ? markers, so the "@ImportId" name is
            // ignored and only the order of added parameters matters. An id with no rows deletes
            // nothing and raises no error.
            const string query = @"delete from rstBatchImport where ImportId = ?
                            ";
            
            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@ImportId", id);
                    command.ExecuteNonQuery();
                }
            }
        }

        public static ImportSummaryDataTable GetImportSummary()
        {
            // The grouping uses all five descriptive columns. If rows of one ImportId differ in
            // Description, Source, FormatName or FormatType, that import appears as several
            // summary rows, each with its own count.
            const string query = @"
                            select 
	                            ImportId,
                                [Description],
	                            Source,
	                            FormatName,
	                            FormatType,
	                            Count(*) as AddressCount
                            from 
	                            rstBatchImport
                            group by 
	                            ImportId,
                                [Description],
	                            Source,
	                            FormatName,
	                            FormatType
                            order by ImportId desc 
                            ";

            
            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(query, connection))
                {
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        // The table is created before reading, so an empty rstBatchImport returns
                        // an empty table, not null.
                        var table = new ImportSummaryDataTable();
                        while (reader.Read())
                        {
                            ImportSummaryDataRow row = table.NewRow();
                            // DBNull.ToString() returns an empty string, so null columns arrive as
                            // "" rather than null.
                            row.ImportId = reader["ImportId"].ToString();
                            row.Description = reader["Description"].ToString();
                            row.Source = reader["Source"].ToString();
                            row.FormatName = reader["FormatName"].ToString();
                            row.FormatType = reader["FormatType"].ToString();
                            // The direct cast requires the provider to return Count(*) as a 32-bit
                            // integer. Any other numeric type throws InvalidCastException.
                            row.AddressCount = (int)reader["AddressCount"];
                            table.Add(row);
                        }
                        // Called once, after all rows are added and before the table is returned.
                        table.AcceptChanges();
                        return table;
                    }
                }
            }
        }

        public static ImportDataTable GetImportById(string id)
        {
            const string query = @"
                             select
                                ImportId,
                                [Description],
                                Source,
                                FormatName,
                                FormatType,
                                Customer,
                                Company,
                                Contact,
                                AddressLine1,
                                AddressLine2,
                                AddressLine3,
                                City,
                                State,
                                PostalCode,
                                Country,
                                PhoneNumber,
                                EmailAddress,
                                Reference,
                                InternalShipmentNumber,
                                ProductCode,
                                ReferenceS1,
                                ReferenceS2,
                                ReferenceS3,
                                ReferenceS4
                            from 
	                            rstBatchImport
                            where 
	                            ImportId = ? 
                            ";

            
            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(query, connection))
                {
                    // Binds the id to the single ? marker in the WHERE clause.
                    command.Parameters.AddWithValue("@ImportId", id);
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        var table = new ImportDataTable();
                        // Each matching row becomes one table row, so an unknown id yields an
                        // empty table.
                        while (reader.Read())
                        {
                            ImportDataRow row = table.NewRow();
                            // Column names read here must match the select list exactly. A name
                            // that is missing from the list throws when the reader is indexed.
                            row.ImportId = reader["ImportId"].ToString();
                            row.Description = reader["Description"].ToString();
                            row.Source = reader["Source"].ToString();
                            row.FormatName = reader["FormatName"].ToString();
                            row.FormatType = reader["FormatType"].ToString();
                            row.Customer = reader["Customer"].ToString();
                            row.Company = reader["Company"].ToString();
                            row.Contact = reader["Contact"].ToString();
                            row.AddressLine1 = reader["AddressLine1"].ToString();
                            row.AddressLine2 = reader["AddressLine2"].ToString();
                            row.AddressLine3 = reader["AddressLine3"].ToString();
                            row.City = reader["City"].ToString();
                            row.State = reader["State"].ToString();
                            row.PostalCode = reader["PostalCode"].ToString();
                            row.Country = reader["Country"].ToString();
                            row.PhoneNumber = reader["PhoneNumber"].ToString();
                            row.EmailAddress = reader["EmailAddress"].ToString();
                            row.Reference = reader["Reference"].ToString();
                            row.InternalShipmentNumber = reader["InternalShipmentNumber"].ToString();
                            row.ProductCode = reader["ProductCode"].ToString();
                            row.ReferenceS1 = reader["ReferenceS1"].ToString();
                            row.ReferenceS2 = reader["ReferenceS2"].ToString();
                            row.ReferenceS3 = reader["ReferenceS3"].ToString();
                            row.ReferenceS4 = reader["ReferenceS4"].ToString();
                            table.Add(row);
                        }
                        table.AcceptChanges();
                        return table;
                    }
                }
            }
        }
    }
}
