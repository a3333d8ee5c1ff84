/*
 * Defines a typed table that summarizes each import by its identity, format and number of
 * addresses. It has no key or auto-increment column, unlike ImportDataTable. GetRowType and
 * NewRowFromBuilder make the table create ImportSummaryDataRow objects, whose properties read and
 * write the columns by name. The row constructor fills every column, so a new row starts with
 * empty strings and a count of 0.
 */
using System;
using System.Data;

namespace WeltaZo.Web.Core.Extensions.BatchShipping.Import
{
    public class ImportSummaryDataTable : DataTable
    {
        public ImportSummaryDataTable()
            : base()
        {
            // These five columns repeat the metadata columns of ImportDataTable, and their names
            // must match the keys used by the ImportSummaryDataRow properties.
            Columns.Add(new DataColumn("ImportId", typeof(string)));
            Columns.Add(new DataColumn("Description", typeof(string)));
            Columns.Add(new DataColumn("Source", typeof(string)));
            Columns.Add(new DataColumn("FormatName", typeof(string)));
            Columns.Add(new DataColumn("FormatType", typeof(string)));
            // The only numeric column here; its property casts the stored value to int.
            Columns.Add(new DataColumn("AddressCount", typeof(int)));
        }

        /// <summary>
        /// Typed access to a row by position; the cast holds because this table creates only
        /// ImportSummaryDataRow objects.
        /// </summary>
        public ImportSummaryDataRow this[int idx]
        {
            get
            {
                return (ImportSummaryDataRow)Rows[idx];
            }
        }

        public void Add(ImportSummaryDataRow row)
        {
            Rows.Add(row);
        }

        public void Remove(ImportSummaryDataRow row)
        {
            Rows.Remove(row);
        }

        /// <summary>
        /// Hides DataTable.NewRow with a typed version; the returned row is detached until it is
        /// passed to Add.
        /// </summary>
        public new ImportSummaryDataRow NewRow()
        {
            return (ImportSummaryDataRow)base.NewRow();
        }

        public ImportSummaryDataRow GetNewRow()
        {
            return NewRow();
        }

        /// <summary>
        /// Reports the row class to DataTable, matching what NewRowFromBuilder creates.
        /// </summary>
        protected override Type GetRowType()
        {
            return typeof(ImportSummaryDataRow);
        }
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new ImportSummaryDataRow(builder);
        }
    }

    /// <summary>
    /// Typed view of one summary row; its internal constructor means rows are obtained only through
    /// the table's NewRow or GetNewRow.
    /// </summary>
    public class ImportSummaryDataRow : DataRow
    {
        internal ImportSummaryDataRow(DataRowBuilder builder)
            : base(builder)
        {
            ImportId = string.Empty;
            Description = string.Empty;
            Source = string.Empty;
            FormatName = string.Empty;
            FormatType = string.Empty;
            // Starts the count at 0 so the int cast in the getter never meets DBNull on a new row.
            AddressCount = 0;
        }
        public string ImportId
        {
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

        public int AddressCount
        {
            get { return (int)this["AddressCount"]; }
            set { this["AddressCount"] = value; }
        }
    }
}
