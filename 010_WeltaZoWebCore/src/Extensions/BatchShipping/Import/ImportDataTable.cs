/*
 * Defines the typed table that both address readers fill: a unique, auto-incrementing integer
 * RowId followed by string columns for import metadata, address fields and references. GetRowType
 * and NewRowFromBuilder make the DataTable machinery build ImportDataRow objects, so NewRow,
 * GetNewRow and the indexer can cast safely. Each ImportDataRow property reads and writes its
 * column by name, and the row constructor sets every string column to empty, which keeps the
 * getters from meeting DBNull on a new row.
 */
using System;
using System.Data;

namespace WeltaZo.Web.Core.Extensions.BatchShipping.Import
{
    public class ImportDataTable : DataTable
    {
        public ImportDataTable()
            : base()
        {
            // RowId begins at 1 and takes the next value for each row created. The unique flag
            // rejects a duplicate that is set by hand.
            var primaryKey = new DataColumn("RowId", typeof(int));
            primaryKey.Unique = true; //force unique values
            primaryKey.AutoIncrement = true;
            primaryKey.AutoIncrementSeed = 1;
            Columns.Add(primaryKey);

            // These column names must match the string keys used by the ImportDataRow properties.
            // Renaming one side only makes that property throw ArgumentException when it is used.
            Columns.Add(new DataColumn("ImportId", typeof(string)));
            Columns.Add(new DataColumn("Description", typeof(string)));
            Columns.Add(new DataColumn("Source", typeof(string)));
            Columns.Add(new DataColumn("FormatName", typeof(string)));
            Columns.Add(new DataColumn("FormatType", typeof(string)));
            Columns.Add(new DataColumn("Customer", typeof(string)));
            Columns.Add(new DataColumn("Company", typeof(string)));
            Columns.Add(new DataColumn("Contact", typeof(string)));
            Columns.Add(new DataColumn("AddressLine1", typeof(string)));
            Columns.Add(new DataColumn("AddressLine2", typeof(string)));
            Columns.Add(new DataColumn("AddressLine3", typeof(string)));
            Columns.Add(new DataColumn("City", typeof(string)));
            Columns.Add(new DataColumn("State", typeof(string)));
            Columns.Add(new DataColumn("PostalCode", typeof(string)));
            Columns.Add(new DataColumn("Country", typeof(string)));
            Columns.Add(new DataColumn("PhoneNumber", typeof(string)));
            Columns.Add(new DataColumn("EmailAddress", typeof(string)));
            Columns.Add(new DataColumn("Reference", typeof(string)));
            Columns.Add(new DataColumn("InternalShipmentNumber", typeof(string)));
            Columns.Add(new DataColumn("ProductCode", typeof(string)));
            Columns.Add(new DataColumn("ReferenceS1", typeof(string)));
            Columns.Add(new DataColumn("ReferenceS2", typeof(string)));
            Columns.Add(new DataColumn("ReferenceS3", typeof(string)));
            Columns.Add(new DataColumn("ReferenceS4", typeof(string)));

        }

        /// <summary>
        /// Typed access to a row by position; the cast holds because every row in this table is
        /// created as ImportDataRow.
        /// </summary>
        public ImportDataRow this[int idx]
        {
            get
            {
                return (ImportDataRow)Rows[idx];
            }
        }

        /// <summary>
        /// Rows.Add rejects a row that already belongs to another table, so the row should come
        /// from this table's NewRow or GetNewRow.
        /// </summary>
        public void Add(ImportDataRow row)
        {
            Rows.Add(row);
        }

        public void Remove(ImportDataRow row)
        {
            Rows.Remove(row);
        }

        /// <summary>
        /// Hides DataTable.NewRow with a typed version. A caller holding the table as a plain
        /// DataTable still gets an ImportDataRow object, only typed as DataRow.
        /// </summary>
        public new ImportDataRow NewRow()
        {
            return (ImportDataRow)base.NewRow();
        }

        /// <summary>
        /// Same as NewRow; the delimited reader calls this form, and the fixed-width reader calls
        /// NewRow.
        /// </summary>
        public ImportDataRow GetNewRow()
        {
            return NewRow();
        }

        /// <summary>
        /// Tells DataTable which row class it holds, matching the type that NewRowFromBuilder
        /// creates.
        /// </summary>
        protected override Type GetRowType()
        {
            return typeof(ImportDataRow);
        }
        /// <summary>
        /// The only place ImportDataRow is built, since its constructor is internal and needs the
        /// builder from DataTable.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new ImportDataRow(builder);
        }
    }

    /// <summary>
    /// Exposes each string column as a property so the readers can fill rows by name. RowId has no
    /// property here and is left to auto-increment.
    /// </summary>
    public class ImportDataRow : DataRow
    {
        internal ImportDataRow(DataRowBuilder builder)
            : base(builder)
        {
            // Sets every string column to empty; without this a new row would hold DBNull, and
            // each getter's cast to string would throw InvalidCastException.
            ImportId = string.Empty;
            Description = string.Empty;
            Source = string.Empty;
            FormatName = string.Empty;
            FormatType = string.Empty;
            Customer = string.Empty;
            Company = string.Empty;
            Contact = string.Empty;
            AddressLine1 = string.Empty;
            AddressLine2 = string.Empty;
            AddressLine3 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            PostalCode = string.Empty;
            Country = string.Empty;
            PhoneNumber = string.Empty;
            Reference = string.Empty;
            EmailAddress = string.Empty;
            InternalShipmentNumber = string.Empty;
            ProductCode = string.Empty;
            ReferenceS1 = string.Empty;
            ReferenceS2 = string.Empty;
            ReferenceS3 = string.Empty;
            ReferenceS4 = string.Empty;
        }
        public string ImportId
        {
            // Every getter here casts the stored value directly, so a column later set to
            // DBNull.Value throws on read instead of returning null.
            get { return (string)this["ImportId"]; }
            set { this["ImportId"] = value; }
        }

        public string Description
        {
            get { return (string)this["Description"]; }
            set { this["Description"] = value; }
        }

        public string Source
        {
            get { return (string)this["Source"]; }
            set { this["Source"] = value; }
        }

        public string FormatName
        {
            get { return (string)this["FormatName"]; }
            set { this["FormatName"] = value; }
        }

        public string FormatType
        {
            get { return (string)this["FormatType"]; }
            set { this["FormatType"] = value; }
        }

        public string Customer
        {
            get { return (string)this["Customer"]; }
            set { this["Customer"] = value; }
        }

        public string Company
        {
            get { return (string)this["Company"]; }
            set { this["Company"] = value; }
        }

        public string Contact
        {
            get { return (string)this["Contact"]; }
            set { this["Contact"] = value; }
        }

        public string AddressLine1
        {
            get { return (string)this["AddressLine1"]; }
            set { this["AddressLine1"] = value; }
        }
        public string AddressLine2
        {
            get { return (string)this["AddressLine2"]; }
            set { this["AddressLine2"] = value; }
        }
        public string AddressLine3
        {
            get { return (string)this["AddressLine3"]; }
            set { this["AddressLine3"] = value; }
        }
        public string City
        {
            get { return (string)this["City"]; }
            set { this["City"] = value; }
        }
        public string State
        {
            get { return (string)this["State"]; }
            set { this["State"] = value; }
        }
        public string Country
        {
            get { return (string)this["Country"]; }
            set { this["Country"] = value; }
        }
        public string PostalCode
        {
            get { return (string)this["PostalCode"]; }
            set { this["PostalCode"] = value; }
        }

        public string PhoneNumber
        {
            get { return (string)this["PhoneNumber"]; }
            set { this["PhoneNumber"] = value; }
        }

        public string Reference
        {
            get { return (string)this["Reference"]; }
            set { this["Reference"] = value; }
        }

        public string EmailAddress
        {
            get { return (string)this["EmailAddress"]; }
            set { this["EmailAddress"] = value; }
        }

        public string InternalShipmentNumber
        {
            get { return (string)this["InternalShipmentNumber"]; }
            set { this["InternalShipmentNumber"] = value; }
        }

        public string ProductCode
        {
            get { return (string)this["ProductCode"]; }
            set { this["ProductCode"] = value; }
        }

        public string ReferenceS1
        {
            get { return (string)this["ReferenceS1"]; }
            set { this["ReferenceS1"] = value; }
        }

        public string ReferenceS2
        {
            get { return (string)this["ReferenceS2"]; }
            set { this["ReferenceS2"] = value; }
        }

        public string ReferenceS3
        {
            get { return (string)this["ReferenceS3"]; }
            set { this["ReferenceS3"] = value; }
        }

        public string ReferenceS4
        {
            get { return (string)this["ReferenceS4"]; }
            set { this["ReferenceS4"] = value; }
        }
    }
}
