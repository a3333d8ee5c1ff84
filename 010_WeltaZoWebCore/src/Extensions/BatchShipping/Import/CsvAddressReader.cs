/*
 * Reads a delimited address file into an ImportDataTable, one row per non-empty record, taking
 * each configured field from the record by its 1-based Position in the format. ReadAll first
 * counts the configured fields with ExpectedFields. It rejects a format with no fields and any
 * record with fewer fields than that count. For each record it stamps the import metadata and then
 * copies every configured field through GetElementIfExists, checking each value against a fixed
 * maximum length. The reader, Formatter, Id, Description and SourceName members come from the
 * AddressReader base class, and any exception is logged and rethrown, so a failure never returns a
 * partial table.
 */
using System;
using System.IO;
using System.Reflection;
using WeltaZo.Integration.Database;
using WeltaZo.Integration.Resources.Logging;

namespace WeltaZo.Web.Core.Extensions.BatchShipping.Import
{
    public class CsvAddressReader : AddressReader
    {
        /// <summary>
        /// Used only by ReadAll's catch block, which records the failure before rethrowing it.
        /// </summary>
        protected SimpleLogging logger = new SimpleLogging();

        /// <summary>
        /// Keeps no state of its own; the format, file and import identity all go to the
        /// AddressReader base.
        /// </summary>
        public CsvAddressReader(BatchAddressFormat formatter, FileInfo target, string id, string description, string sourceName)
            : base(formatter, target, id, description, sourceName)
        {
        }

        /// <summary>
        /// Builds the table in one pass. The first record that breaks a rule ends the whole import
        /// with an exception that carries the field name, the limit and the row number.
        /// </summary>
        public override ImportDataTable ReadAll()
        {
            try
            {
                var dt = new ImportDataTable();
                // This counts the configured fields; it is not the highest position. A format
                // mapping positions 1 and 5 expects 2 fields, so a 3-field record passes the check
                // below, and position 5 then reads as empty through GetElementIfExists.
                int expecteFields = ExpectedFields(Formatter);
                if (expecteFields == 0)
                {
                    throw new Exception("Format does not contain any fields");
                }
                // Starts at 2 when a header is present, so the first data record is reported as
                // row 2 in length errors, after the header line.
                int rowNumber = Formatter.HasHeader ? 2 : 1;
                // The second argument is 1 only for formats with a header, which matches the row
                // numbering above.
                var parser = new CsvReader(reader, Formatter.HasHeader ? 1 : 0);
                while (!parser.EndOfStream)
                {
                    var fields = parser.GetNextRow();
                    // Empty records are skipped without advancing rowNumber, so later row numbers
                    // in errors count only the records that were kept.
                    if (fields.Length == 0) continue;

                    // Extra trailing fields are allowed; only a short record fails. For example,
                    // with 5 configured fields a 4-field record throws "Address format defined 5
                    // fields. Record has 4 fields."
                    if (expecteFields > fields.Length)
                    {
                        throw new Exception(string.Format("Address format defined {0} fields. Record has {1} fields.",
                            expecteFields, fields.Length));
                    }

                    // The new row is detached until dt.Rows.Add below, and the ImportDataRow
                    // constructor has already set every string column to empty, so unmapped fields
                    // stay empty instead of DBNull.
                    var row = dt.GetNewRow();
                    row.Source = SourceName;
                    row.ImportId = Id;
                    row.Description = Description ?? string.Empty;
                    row.FormatName = Formatter.FormatName;
                    row.FormatType = Formatter.FormatType.ToString();

                    // Every block follows the same pattern. A field is read only when its format
                    // entry exists and has a non-empty Position, which is 1-based text: Position
                    // "3" reads fields[2]. A non-numeric Position makes int.Parse throw, and that
                    // is logged and rethrown like any other failure.
                    if (Formatter.ShipToCustomer != null && !string.IsNullOrEmpty(Formatter.ShipToCustomer.Position))
                    {
                        row.Customer = GetElementIfExists(fields, int.Parse(Formatter.ShipToCustomer.Position) - 1);
                        // Values are trimmed before this check, so only trailing or leading
                        // whitespace past 35 characters does not count against the limit.
                        if(row.Customer.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToCustomer", 35, rowNumber);
                    }
                    if (Formatter.ShipToCompany != null && !string.IsNullOrEmpty(Formatter.ShipToCompany.Position))
                    {
                        row.Company = GetElementIfExists(fields, int.Parse(Formatter.ShipToCompany.Position) - 1);
                        if (row.Company.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToCompany", 35, rowNumber);
                    }
                    if (Formatter.ShipToContact != null && !string.IsNullOrEmpty(Formatter.ShipToContact.Position))
                    {
                        row.Contact = GetElementIfExists(fields, int.Parse(Formatter.ShipToContact.Position) - 1);
                        if (row.Contact.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToContact", 35, rowNumber);
                    }
                    if (Formatter.ShipToAddress1 != null && !string.IsNullOrEmpty(Formatter.ShipToAddress1.Position))
                    {
                        row.AddressLine1 = GetElementIfExists(fields, int.Parse(Formatter.ShipToAddress1.Position) - 1);
                        if (row.AddressLine1.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToAddress1", 35, rowNumber);
                    }
                    if (Formatter.ShipToAddress2 != null && !string.IsNullOrEmpty(Formatter.ShipToAddress2.Position))
                    {
                        row.AddressLine2 = GetElementIfExists(fields, int.Parse(Formatter.ShipToAddress2.Position) - 1);
                        if (row.AddressLine2.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToAddress2", 35, rowNumber);
                    }
                    if (Formatter.ShipToAddress3 != null && !string.IsNullOrEmpty(Formatter.ShipToAddress3.Position))
                    {
                        row.AddressLine3 = GetElementIfExists(fields, int.Parse(Formatter.ShipToAddress3.Position) - 1);
                        if (row.AddressLine3.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToAddress3", 35, rowNumber);
                    }
                    if (Formatter.ShipToCity != null && !string.IsNullOrEmpty(Formatter.ShipToCity.Position))
                    {
                        row.City = GetElementIfExists(fields, int.Parse(Formatter.ShipToCity.Position) - 1);
                        if (row.City.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToCity", 35, rowNumber);
                    }
                    if (Formatter.ShipToState != null && !string.IsNullOrEmpty(Formatter.ShipToState.Position))
                    {
                        row.State = GetElementIfExists(fields, int.Parse(Formatter.ShipToState.Position) - 1);
                        if (row.State.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToState", 35, rowNumber);
                    }
                    if (Formatter.ShipToZip != null && !string.IsNullOrEmpty(Formatter.ShipToZip.Position))
                    {
                        // The zip is held in a local so the raw value can be length-checked before
                        // padding.
                        var zip = GetElementIfExists(fields, int.Parse(Formatter.ShipToZip.Position) - 1);
                        if (zip.Length > 15)
                            throw new BatchAddressImportMaxLengthException("ShipToZip", 15, rowNumber);
                        // Only a value of exactly 4 characters gets a leading zero, so "2134" is
                        // stored as "02134"; other lengths are stored unchanged. The 15-character
                        // limit above applies to the value before padding.
                        row.PostalCode = zip.Length == 4 ? "0" + zip : zip;
                    }
                    if (Formatter.ShipToCountry != null && !string.IsNullOrEmpty(Formatter.ShipToCountry.Position))
                    {
                        row.Country = GetElementIfExists(fields, int.Parse(Formatter.ShipToCountry.Position) - 1);
                        // Country allows up to 100 characters, more than the 35 allowed for the
                        // name and address fields.
                        if (row.Country.Length > 100)
                            throw new BatchAddressImportMaxLengthException("ShipToCountry", 100, rowNumber);
                    }
                    if (Formatter.ShipToPhone != null && !string.IsNullOrEmpty(Formatter.ShipToPhone.Position))
                    {
                        row.PhoneNumber = GetElementIfExists(fields, int.Parse(Formatter.ShipToPhone.Position) - 1);
                        // Phone numbers are limited to 20 characters.
                        if (row.PhoneNumber.Length > 20)
                            throw new BatchAddressImportMaxLengthException("ShipToPhone", 20, rowNumber);
                    }
                    if (Formatter.ShipToReference != null && !string.IsNullOrEmpty(Formatter.ShipToReference.Position))
                    {
                        row.Reference = GetElementIfExists(fields, int.Parse(Formatter.ShipToReference.Position) - 1);
                        // Reference, InternalShipmentNumber, ProductCode and ReferenceS1 to
                        // ReferenceS4 all share a 50-character limit.
                        if (row.Reference.Length > 50)
                            throw new BatchAddressImportMaxLengthException("ShipToReference", 50, rowNumber);

                    }
                    if (Formatter.ShipToEmail != null && !string.IsNullOrEmpty(Formatter.ShipToEmail.Position))
                    {
                        row.EmailAddress = GetElementIfExists(fields, int.Parse(Formatter.ShipToEmail.Position) - 1);
                        // Email allows up to 255 characters, the largest limit in the format.
                        if (row.EmailAddress.Length > 255)
                            throw new BatchAddressImportMaxLengthException("ShipToEmail", 255, rowNumber);

                    }
                    if (Formatter.InternalShipmentNumber != null && !string.IsNullOrEmpty(Formatter.InternalShipmentNumber.Position))
                    {
                        row.InternalShipmentNumber = GetElementIfExists(fields, int.Parse(Formatter.InternalShipmentNumber.Position) - 1);
                        if (row.InternalShipmentNumber.Length > 50)
                            throw new BatchAddressImportMaxLengthException("InternalShipmentNumber", 50, rowNumber);

                    }
                    if (Formatter.ProductCode != null && !string.IsNullOrEmpty(Formatter.ProductCode.Position))
                    {
                        row.ProductCode = GetElementIfExists(fields, int.Parse(Formatter.ProductCode.Position) - 1);
                        if (row.ProductCode.Length > 50)
                            throw new BatchAddressImportMaxLengthException("ProductCode", 50, rowNumber);
                    }
                    if (Formatter.ReferenceS1 != null && !string.IsNullOrEmpty(Formatter.ReferenceS1.Position))
                    {
                        row.ReferenceS1 = GetElementIfExists(fields, int.Parse(Formatter.ReferenceS1.Position) - 1);
                        if (row.ReferenceS1.Length > 50)
                            throw new BatchAddressImportMaxLengthException("ReferenceS1", 50, rowNumber);
                    }
                    if (Formatter.ReferenceS2 != null && !string.IsNullOrEmpty(Formatter.ReferenceS2.Position))
                    {
                        row.ReferenceS2 = GetElementIfExists(fields, int.Parse(Formatter.ReferenceS2.Position) - 1);
                        if (row.ReferenceS2.Length > 50)
                            throw new BatchAddressImportMaxLengthException("ReferenceS2", 50, rowNumber);
                    }
                    if (Formatter.ReferenceS3 != null && !string.IsNullOrEmpty(Formatter.ReferenceS3.Position))
                    {
                        row.ReferenceS3 = GetElementIfExists(fields, int.Parse(Formatter.ReferenceS3.Position) - 1);
                        if (row.ReferenceS3.Length > 50)
                            throw new BatchAddressImportMaxLengthException("ReferenceS3", 50, rowNumber);
                    }
                    if (Formatter.ReferenceS4 != null && !string.IsNullOrEmpty(Formatter.ReferenceS4.Position))
                    {
                        row.ReferenceS4 = GetElementIfExists(fields, int.Parse(Formatter.ReferenceS4.Position) - 1);
                        if (row.ReferenceS4.Length > 50)
                            throw new BatchAddressImportMaxLengthException("ReferenceS4", 50, rowNumber);
                    }

                    // A row joins the table only after every configured field has passed its
                    // check, and rowNumber advances only for rows that were added.
                    dt.Rows.Add(row);
                    rowNumber++;
                }
                // Marks every added row as Unchanged, so the returned table reports no pending
                // changes.
                dt.AcceptChanges();
                return dt;
            }
            catch (Exception ex)
            {
                logger.Log(ex);
                // A bare throw keeps the original exception and stack trace for the caller after
                // logging.
                throw;
            }
        }

        /// <summary>
        /// Returns the trimmed element, or an empty string for a null array, an index past the end,
        /// a null element or a whitespace-only value. A negative index, from Position "0", passes
        /// the length test and makes the array access throw.
        /// </summary>
        private string GetElementIfExists(string[] elements, int index)
        {
            if (elements == null) return string.Empty;
            if (index > (elements.Length - 1)) return string.Empty;
            if ((elements[index] ?? string.Empty).Trim() == "") return string.Empty;
            return (elements[index] ?? string.Empty).Trim();
        }
        /// <summary>
        /// Counts public properties of BatchAddressFormat whose current value is a
        /// BatchShippingAddress with a non-empty Position. Properties of any other type are
        /// ignored, and a null entry counts as unconfigured.
        /// </summary>
        private int ExpectedFields(BatchAddressFormat format)
        {
            int count = 0;
            // Reflects on the declared BatchAddressFormat type rather than format's runtime type,
            // so only properties declared on or inherited by BatchAddressFormat are counted.
            var properties = typeof(BatchAddressFormat).GetProperties();
            foreach (PropertyInfo pi in properties)
            {
                object val = pi.GetValue(format, null);
                if (val != null && val is BatchShippingAddress)
                {
                    if (!string.IsNullOrEmpty(((BatchShippingAddress)val).Position)) count++;
                }
            }
            return count;
        }
    }
}
