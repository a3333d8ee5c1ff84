/*
 * Reads a fixed-width address file line by line into an ImportDataTable, cutting each configured
 * field out of the line by its 1-based Start and End columns through StringValue. It stamps the
 * same import metadata and enforces the same per-field length limits as the delimited reader. It
 * differs in that a field is read whenever its format entry is non-null, no header line is skipped
 * and postal codes are not padded. Any exception is logged and rethrown, so no partial table is
 * returned.
 */
using System;
using System.IO;
using WeltaZo.Integration.Resources.Logging;

namespace WeltaZo.Web.Core.Extensions.BatchShipping.Import
{
    public class FixedFileAddressReader : AddressReader
    {
        /// <summary>
        /// Used only by ReadAll's catch block to record a failure before it is rethrown.
        /// </summary>
        protected SimpleLogging logger = new SimpleLogging();

        public FixedFileAddressReader(BatchAddressFormat formatter, FileInfo target, string id, string description, string sourceName)
            : base(formatter, target, id, description, sourceName)
        {
        }

        public override ImportDataTable ReadAll()
        {
            try
            {
                var dt = new ImportDataTable();
                // Counts only non-empty lines, because skipped blank lines do not advance it, so
                // the row number in errors can trail the physical line number.
                int rowNumber = 1;
                while (!reader.EndOfStream)
                {
                    // The row is created before the line is checked; a row made for a blank line
                    // is never added and is dropped. Each new row still takes the next
                    // auto-increment RowId, so RowId values in the table can have gaps.
                    var row = dt.NewRow();
                    var line = reader.ReadLine();
                    // Only truly empty lines are skipped; a line of spaces goes on, and its fields
                    // read as empty after trimming.
                    if (string.IsNullOrEmpty(line)) continue;
                    row.Source = SourceName;
                    row.ImportId = Id;
                    row.Description = Description ?? string.Empty;
                    row.FormatName = Formatter.FormatName;
                    row.FormatType = Formatter.FormatType.ToString();

                    // Unlike the delimited reader, there is no Position check here. Any non-null
                    // entry must carry numeric Start and End values, or int.Parse in StringValue
                    // throws.
                    if (Formatter.ShipToCustomer != null)
                    {
                        row.Customer = StringValue(line, Formatter.ShipToCustomer.Start, Formatter.ShipToCustomer.End);
                        // Length is measured after StringValue trims, so padding spaces in the
                        // fixed-width column do not count.
                        if (row.Customer.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToCustomer", 35, rowNumber);
                    }
                        
                    if (Formatter.ShipToCompany != null)
                    {
                        row.Company = StringValue(line, Formatter.ShipToCompany.Start, Formatter.ShipToCompany.End);
                        if (row.Company.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToCompany", 35, rowNumber);
                    }
                        
                    if (Formatter.ShipToContact != null)
                    {
                        row.Contact = StringValue(line, Formatter.ShipToContact.Start, Formatter.ShipToContact.End);
                        if (row.Contact.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToContact", 35, rowNumber);
                    }
                        
                    if (Formatter.ShipToAddress1 != null)
                    {
                        row.AddressLine1 = StringValue(line, Formatter.ShipToAddress1.Start, Formatter.ShipToAddress1.End);
                        if (row.AddressLine1.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToAddress1", 35, rowNumber);
                    }
                        
                    if (Formatter.ShipToAddress2 != null)
                    {
                        row.AddressLine2 = StringValue(line, Formatter.ShipToAddress2.Start, Formatter.ShipToAddress2.End);
                        if (row.AddressLine2.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToAddress2", 35, rowNumber);
                    }
                        
                    if (Formatter.ShipToAddress3 != null)
                    {
                        row.AddressLine3 = StringValue(line, Formatter.ShipToAddress3.Start, Formatter.ShipToAddress3.End);
                        if (row.AddressLine3.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToAddress3", 35, rowNumber);
                    }
                        
                    if (Formatter.ShipToCity != null)
                    {
                        row.City = StringValue(line, Formatter.ShipToCity.Start, Formatter.ShipToCity.End);
                        if (row.City.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToCity", 35, rowNumber);
                    }
                        
                    if (Formatter.ShipToState != null)
                    {
                        row.State = StringValue(line, Formatter.ShipToState.Start, Formatter.ShipToState.End);
                        if (row.State.Length > 35)
                            throw new BatchAddressImportMaxLengthException("ShipToState", 35, rowNumber);
                    }
                        
                    if (Formatter.ShipToZip != null)
                    {
                        // The postal code is stored as cut from the line, with no leading-zero
                        // padding.
                        row.PostalCode = StringValue(line, Formatter.ShipToZip.Start, Formatter.ShipToZip.End);
                        if (row.PostalCode.Length > 15)
                            throw new BatchAddressImportMaxLengthException("ShipToZip", 15, rowNumber);
                    }
                        
                    if (Formatter.ShipToCountry != null)
                    {
                        row.Country = StringValue(line, Formatter.ShipToCountry.Start, Formatter.ShipToCountry.End);
                        // Limits match the delimited reader: 35 for names and address lines, 15
                        // for postal code, 100 for country, 20 for phone, 50 for references and
                        // codes, and 255 for email.
                        if (row.Country.Length > 100)
                            throw new BatchAddressImportMaxLengthException("ShipToCountry", 100, rowNumber);
                    }
                        
                    if (Formatter.ShipToPhone != null)
                    {
                        row.PhoneNumber = StringValue(line, Formatter.ShipToPhone.Start, Formatter.ShipToPhone.End);
                        if (row.PhoneNumber.Length > 20)
                            throw new BatchAddressImportMaxLengthException("ShipToPhone", 20, rowNumber);
                    }
                        
                    if (Formatter.ShipToReference != null)
                    {
                        row.Reference = StringValue(line, Formatter.ShipToReference.Start, Formatter.ShipToReference.End);
                        if (row.Reference.Length > 50)
                            throw new BatchAddressImportMaxLengthException("ShipToReference", 50, rowNumber);
                    }
                    if (Formatter.ShipToEmail != null)
                    {
                        row.EmailAddress = StringValue(line, Formatter.ShipToEmail.Start, Formatter.ShipToEmail.End);
                        if (row.EmailAddress.Length > 255)
                            throw new BatchAddressImportMaxLengthException("ShipToEmail", 255, rowNumber);
                    }
                    if (Formatter.InternalShipmentNumber != null)
                    {
                        row.InternalShipmentNumber = StringValue(line, Formatter.InternalShipmentNumber.Start, Formatter.InternalShipmentNumber.End);
                        if (row.InternalShipmentNumber.Length > 50)
                            throw new BatchAddressImportMaxLengthException("InternalShipmentNumber", 50, rowNumber);
                    }
                    if (Formatter.ProductCode != null)
                    {
                        row.ProductCode = StringValue(line, Formatter.ProductCode.Start, Formatter.ProductCode.End);
                        if (row.ProductCode.Length > 50)
                            throw new BatchAddressImportMaxLengthException("ProductCode", 50, rowNumber);
                    }
                    if (Formatter.ReferenceS1 != null)
                    {
                        row.ReferenceS1 = StringValue(line, Formatter.ReferenceS1.Start, Formatter.ReferenceS1.End);
                        if (row.ReferenceS1.Length > 50)
                            throw new BatchAddressImportMaxLengthException("ReferenceS1", 50, rowNumber);
                    }
                    if (Formatter.ReferenceS2 != null)
                    {
                        row.ReferenceS2 = StringValue(line, Formatter.ReferenceS2.Start, Formatter.ReferenceS2.End);
                        if (row.ReferenceS2.Length > 50)
                            throw new BatchAddressImportMaxLengthException("ReferenceS2", 50, rowNumber);
                    }
                    if (Formatter.ReferenceS3 != null)
                    {
                        row.ReferenceS3 = StringValue(line, Formatter.ReferenceS3.Start, Formatter.ReferenceS3.End);
                        if (row.ReferenceS3.Length > 50)
                            throw new BatchAddressImportMaxLengthException("ReferenceS3", 50, rowNumber);
                    }
                    if (Formatter.ReferenceS4 != null)
                    {
                        row.ReferenceS4 = StringValue(line, Formatter.ReferenceS4.Start, Formatter.ReferenceS4.End);
                        if (row.ReferenceS4.Length > 50)
                            throw new BatchAddressImportMaxLengthException("ReferenceS4", 50, rowNumber);
                    }

                    // A row is added only after all of its fields pass, and rowNumber then moves
                    // on to the next kept line.
                    dt.Rows.Add(row);
                    rowNumber++;
                }
                // Clears the added state of every row, so the caller gets a table with no pending
                // changes.
                dt.AcceptChanges();
                return dt;
            }
            catch (Exception ex)
            {
                logger.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// Start is 1-based and End is exclusive, because the length is endint - startint. For
        /// example, Start "1" and End "11" take characters 1 through 10 of the line, and the result
        /// is trimmed. Only a start more than one column past the line end gets the explicit error
        /// below. A field that runs past a short line, or an End smaller than Start, makes
        /// Substring throw ArgumentOutOfRangeException instead.
        /// </summary>
        private string StringValue(string line, string start, string end)
        {
            var startint = int.Parse(start);
            var endint = int.Parse(end);

            if ((startint - 1) > line.Length)
            {
                throw new Exception("Format does not match record. Start field is greater than record length");
            }
            return line.Substring(startint - 1, endint - startint).Trim();
        }
    }
}
