/*
 * Defines a strongly typed DataTable for batch shipping import records and the row type that goes
 * with it. The table constructor registers 78 string columns. The GetRowType and NewRowFromBuilder
 * overrides make the DataTable machinery build ImportDataRow instances, so every row in Rows can
 * be cast to ImportDataRow. Each new row's constructor sets every column to an empty string, and
 * each row property reads or writes its own column by name through the DataRow indexer. Callers
 * create a row with NewRow or GetNewRow, fill in its properties, and attach it with Add; until
 * then the row is detached and is not in Rows.
 */
using System.Data;

namespace WeltaZo.Web.Batch
{
    /// <summary>
    /// A typed table whose column set is fixed when it is constructed. The typed accessors below
    /// rely on every row being an ImportDataRow, which the two protected overrides at the end of
    /// the class guarantee.
    /// </summary>
    public class BatchShippingImportDataTables : DataTable
    {
        /// <summary>
        /// Columns get ordinals in the order they are added here, so pos is ordinal 0, BatchID is 1
        /// and so on. These positions matter for ItemArray and index-based access, but not for the
        /// name-based row properties. Every column is typed string, so no numeric or date
        /// conversion happens at the table level. Each name must match the string key used by the
        /// matching ImportDataRow property exactly, or that property fails when it is accessed.
        /// </summary>
        public BatchShippingImportDataTables()
        {
            // The first column, at ordinal 0; the row property that reads it keeps the lower-case
            // name pos.
            Columns.Add(new DataColumn("pos", typeof(string)));
            Columns.Add(new DataColumn("BatchID", typeof(string)));
            Columns.Add(new DataColumn("AssignedServiceCode", typeof(string)));
            Columns.Add(new DataColumn("Rate", typeof(string)));
            Columns.Add(new DataColumn("TrackingNumber", typeof(string)));
            Columns.Add(new DataColumn("OrderNumber", typeof(string)));
            Columns.Add(new DataColumn("ShipmentNumber", typeof(string)));
            Columns.Add(new DataColumn("PackageNumber", typeof(string)));
            Columns.Add(new DataColumn("RequestedService", typeof(string)));
            Columns.Add(new DataColumn("ShipToCustomer", typeof(string)));
            Columns.Add(new DataColumn("ShipToCompany", typeof(string)));
            Columns.Add(new DataColumn("ShipToContact", typeof(string)));
            Columns.Add(new DataColumn("ShipToAddress1", typeof(string)));
            Columns.Add(new DataColumn("ShipToAddress2", typeof(string)));
            Columns.Add(new DataColumn("ShipToAddress3", typeof(string)));
            Columns.Add(new DataColumn("ShipToCity", typeof(string)));
            Columns.Add(new DataColumn("ShipToState", typeof(string)));
            Columns.Add(new DataColumn("ShipToZip", typeof(string)));
            Columns.Add(new DataColumn("ShipToCountry", typeof(string)));
            Columns.Add(new DataColumn("ShipToPhone", typeof(string)));
            Columns.Add(new DataColumn("ShipToEmail", typeof(string)));
            Columns.Add(new DataColumn("ShipToIsResidential", typeof(string)));
            Columns.Add(new DataColumn("ShipToReference", typeof(string)));
            Columns.Add(new DataColumn("PreferenceCode", typeof(string)));
            Columns.Add(new DataColumn("BillingType", typeof(string)));
            Columns.Add(new DataColumn("BillingAccount", typeof(string)));
            // Weight and dimensions are stored as text, so a value such as "12.5" is kept exactly
            // as given and any parsing or range checking belongs to the caller.
            Columns.Add(new DataColumn("PackageWeight", typeof(string)));
            Columns.Add(new DataColumn("PackageLength", typeof(string)));
            Columns.Add(new DataColumn("PackageWidth", typeof(string)));
            Columns.Add(new DataColumn("PackageHeight", typeof(string)));
            // Dates are text columns too, so this table does not check or normalise their format.
            Columns.Add(new DataColumn("ShipDate", typeof(string)));
            Columns.Add(new DataColumn("InhandDate", typeof(string)));
            Columns.Add(new DataColumn("DeclaredValue", typeof(string)));
            Columns.Add(new DataColumn("SignatureOption", typeof(string)));
            Columns.Add(new DataColumn("FromCompany", typeof(string)));
            Columns.Add(new DataColumn("FromContact", typeof(string)));
            Columns.Add(new DataColumn("FromAddress1", typeof(string)));
            Columns.Add(new DataColumn("FromAddress2", typeof(string)));
            Columns.Add(new DataColumn("FromAddress3", typeof(string)));
            Columns.Add(new DataColumn("FromCity", typeof(string)));
            Columns.Add(new DataColumn("FromState", typeof(string)));
            Columns.Add(new DataColumn("FromZip", typeof(string)));
            Columns.Add(new DataColumn("FromPhone", typeof(string)));
            // FromReference is added before FromEmail, giving them ordinals 43 and 44, while the
            // row constructor assigns them in the opposite order. That only matters for positional
            // access such as ItemArray.
            Columns.Add(new DataColumn("FromReference", typeof(string)));
            Columns.Add(new DataColumn("FromEmail", typeof(string)));
            Columns.Add(new DataColumn("BillToCompany", typeof(string)));
            Columns.Add(new DataColumn("BillToContact", typeof(string)));
            Columns.Add(new DataColumn("BillToCustomer", typeof(string))); 
            Columns.Add(new DataColumn("BillToAddressLine1", typeof(string)));
            Columns.Add(new DataColumn("BillToAddressLine2", typeof(string)));
            Columns.Add(new DataColumn("BillToAddressLine3", typeof(string)));
            Columns.Add(new DataColumn("BillToCity", typeof(string)));
            Columns.Add(new DataColumn("BillToState", typeof(string)));
            Columns.Add(new DataColumn("BillToZip", typeof(string)));
            Columns.Add(new DataColumn("BillToPhone", typeof(string)));
            Columns.Add(new DataColumn("BillToEmail", typeof(string)));
            Columns.Add(new DataColumn("BillToCountry", typeof(string)));
            Columns.Add(new DataColumn("InternationalReasonForExport", typeof(string)));
            Columns.Add(new DataColumn("InternationalDescriptionOfGoods", typeof(string)));
            Columns.Add(new DataColumn("DestinationControlStatement", typeof(string)));
            Columns.Add(new DataColumn("AESExemptionOrNumber", typeof(string)));
            Columns.Add(new DataColumn("PartNumber", typeof(string)));
            Columns.Add(new DataColumn("CommodityDescription", typeof(string)));
            Columns.Add(new DataColumn("CommodityQuantity", typeof(string)));
            Columns.Add(new DataColumn("CommodityValue", typeof(string)));
            Columns.Add(new DataColumn("CommodityWeight", typeof(string)));
            Columns.Add(new DataColumn("HSTarifCode", typeof(string)));
            Columns.Add(new DataColumn("CommodityCountryOfOrigin", typeof(string)));
            Columns.Add(new DataColumn("DryIce", typeof(string)));
            Columns.Add(new DataColumn("DryIceWeight", typeof(string)));
            Columns.Add(new DataColumn("DryIceWeightUOM", typeof(string)));
            Columns.Add(new DataColumn("ReferenceP1", typeof(string)));
            Columns.Add(new DataColumn("ReferenceP2", typeof(string)));
            Columns.Add(new DataColumn("ReferenceS1", typeof(string)));
            Columns.Add(new DataColumn("ReferenceS2", typeof(string)));
            Columns.Add(new DataColumn("ReferenceS3", typeof(string)));
            Columns.Add(new DataColumn("ReferenceS4", typeof(string)));
            // ProductCode is the last column, at ordinal 77, so the ItemArray of a row in this
            // table has 78 entries.
            Columns.Add(new DataColumn("ProductCode", typeof(string)));
        }

        /// <summary>
        /// Typed positional access into Rows. The cast holds because NewRowFromBuilder creates only
        /// ImportDataRow instances. An index outside 0 to Rows.Count - 1 throws from Rows itself,
        /// so callers must check the bound first.
        /// </summary>
        public ImportDataRow this[int idx]
        {
            get{ return (ImportDataRow)Rows[idx]; }
        }

        /// <summary>
        /// Attaches a detached row created by this table, which makes it visible through the
        /// indexer and Rows.Count. DataRowCollection.Add rejects a row that already belongs to a
        /// table, including this one, so each row can be added only once.
        /// </summary>
        public void Add(ImportDataRow row)
        {
            Rows.Add(row);
        }

        /// <summary>
        /// Removes the row from the collection outright rather than only marking it Deleted. After
        /// this call, later indexer positions shift down by one.
        /// </summary>
        public void Remove(ImportDataRow row)
        {
            Rows.Remove(row);
        }

        /// <summary>
        /// Hides DataTable.NewRow so callers get the typed row without casting. The base call
        /// creates the row through NewRowFromBuilder, so it already holds the empty-string defaults
        /// and is detached until Add is called.
        /// </summary>
        public new ImportDataRow NewRow()
        {
            return (ImportDataRow)base.NewRow();
        }

        /// <summary>
        /// Same result as NewRow; it only delegates, so both entry points yield an identically
        /// initialised detached row.
        /// </summary>
        public ImportDataRow GetNewRow()
        {
            return NewRow();
        }

        /// <summary>
        /// Tells DataTable which concrete row type this table holds, so typed row arrays it builds
        /// internally use ImportDataRow.
        /// </summary>
        protected override System.Type GetRowType()
        {
            return typeof(ImportDataRow);
        }

        /// <summary>
        /// DataTable calls this whenever it creates a row for this table, so the ImportDataRow
        /// constructor and its defaults run for every row made this way.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new ImportDataRow(builder);
        }

    }

    /// <summary>
    /// A DataRow subclass that exposes each column as a string property. Each property is a thin
    /// wrapper over the name-based DataRow indexer, so the row holds no state of its own apart from
    /// the column values.
    /// </summary>
    public class ImportDataRow : DataRow
    {
        /// <summary>
        /// The internal constructor means rows are obtained from the table, not with new, which
        /// keeps the DataRowBuilder and its record tied to the owning table. Every column is set to
        /// string.Empty so the string casts in the getters do not meet DBNull on a freshly created
        /// row.
        /// </summary>
        internal ImportDataRow(DataRowBuilder builder) : base(builder)
        {
            // These writes go through the property setters and so through the name-based indexer.
            // They depend on the table constructor having already added every column; a name
            // missing from the table would make row creation throw here.
            pos = string.Empty;
            BatchID = string.Empty;
            AssignedServiceCode = string.Empty;
            Rate = string.Empty;
            TrackingNumber = string.Empty;
            OrderNumber = string.Empty;
            ShipmentNumber = string.Empty;
            PackageNumber = string.Empty;
            RequestedService = string.Empty;
            ShipToCustomer = string.Empty;
            ShipToCompany = string.Empty;
            ShipToContact = string.Empty;
            ShipToAddress1 = string.Empty;
            ShipToAddress2 = string.Empty;
            ShipToAddress3 = string.Empty;
            ShipToCity = string.Empty;
            ShipToState = string.Empty;
            ShipToZip = string.Empty;
            ShipToCountry = string.Empty;
            ShipToPhone = string.Empty;
            ShipToEmail = string.Empty;
            ShipToIsResidential = string.Empty;
            ShipToReference = string.Empty;
            PreferenceCode = string.Empty;
            BillingType = string.Empty;
            BillingAccount = string.Empty;
            PackageWeight = string.Empty;
            PackageLength = string.Empty;
            PackageWidth = string.Empty;
            PackageHeight = string.Empty;
            ShipDate = string.Empty;
            InhandDate = string.Empty;
            DeclaredValue = string.Empty;
            SignatureOption = string.Empty;
            FromCompany = string.Empty;
            FromContact = string.Empty;
            FromAddress1 = string.Empty;
            FromAddress2 = string.Empty;
            FromAddress3 = string.Empty;
            FromCity = string.Empty;
            FromState = string.Empty;
            FromZip = string.Empty;
            FromPhone = string.Empty;
            // The assignment order differs slightly from the column order, which is harmless
            // because each write addresses its column by name.
            FromEmail = string.Empty;
            FromReference = string.Empty;
            BillToCompany = string.Empty;
            BillToContact = string.Empty;
            BillToCustomer = string.Empty;
            BillToAddressLine1 = string.Empty;
            BillToAddressLine2 = string.Empty;
            BillToAddressLine3 = string.Empty;
            BillToCity = string.Empty;
            BillToState = string.Empty;
            BillToZip = string.Empty;
            BillToPhone = string.Empty;
            BillToEmail = string.Empty; 
            BillToCountry = string.Empty;
            InternationalReasonForExport = string.Empty; 
            InternationalDescriptionOfGoods = string.Empty;
            DestinationControlStatement = string.Empty;  
            AESExemptionOrNumber = string.Empty;
            PartNumber = string.Empty;
            CommodityDescription = string.Empty;
            CommodityQuantity = string.Empty;
            CommodityValue = string.Empty;
            CommodityWeight = string.Empty;
            HSTarifCode = string.Empty;
            CommodityCountryOfOrigin = string.Empty;
            DryIce = string.Empty;
            DryIceWeight = string.Empty;
            DryIceWeightUOM = string.Empty;
            ReferenceP1 = string.Empty;
            ReferenceP2 = string.Empty;
            ReferenceS1 = string.Empty;
            ReferenceS2 = string.Empty;
            ReferenceS3 = string.Empty;
            ReferenceS4 = string.Empty;
            ProductCode = string.Empty;
        }

        /// <summary>
        /// Uses the name pos as declared; it maps to the column of the same name at ordinal 0.
        /// </summary>
        public string pos
        {
            // The getter casts the stored object to string; if a column ever holds DBNull, this
            // cast throws instead of returning null or an empty string.
            get { return (string)this["pos"]; }
            set { this["pos"] = value; }
        }

        /// <summary>
        /// Stored as text like every other column, so any batch grouping or matching on this value
        /// is done by callers.
        /// </summary>
        public string BatchID
        {
            get { return (string)this["BatchID"]; }
            set { this["BatchID"] = value; }
        }

        public string AssignedServiceCode
        {
            get { return (string)this["AssignedServiceCode"]; }
            set { this["AssignedServiceCode"] = value; }
        }

        /// <summary>
        /// A rate kept as a string; the table does no arithmetic on it, so formatting and currency
        /// handling are up to whoever reads it.
        /// </summary>
        public string Rate
        {
            get { return (string)this["Rate"]; }
            set { this["Rate"] = value; }
        }

        /// <summary>
        /// The setter replaces the column value in the row's current or proposed record, depending
        /// on whether the row is detached, attached or in an edit.
        /// </summary>
        public string TrackingNumber
        {
            get { return (string)this["TrackingNumber"]; }
            set { this["TrackingNumber"] = value; }
        }

        public string OrderNumber
        {
            get { return (string)this["OrderNumber"]; }
            set { this["OrderNumber"] = value; }
        }

        public string ShipmentNumber
        {
            get { return (string)this["ShipmentNumber"]; }
            set { this["ShipmentNumber"] = value; }
        }

        public string PackageNumber
        {
            get { return (string)this["PackageNumber"]; }
            set { this["PackageNumber"] = value; }
        }

        public string RequestedService
        {
            get { return (string)this["RequestedService"]; }
            set { this["RequestedService"] = value; }
        }

        /// <summary>
        /// Start of the ShipTo-prefixed group; each property's key string must match a column added
        /// in the table constructor exactly.
        /// </summary>
        public string ShipToCustomer
        {
            get { return (string)this["ShipToCustomer"]; }
            set { this["ShipToCustomer"] = value; }
        }

        public string ShipToCompany
        {
            get { return (string)this["ShipToCompany"]; }
            set { this["ShipToCompany"] = value; }
        }

        public string ShipToContact
        {
            get { return (string)this["ShipToContact"]; }
            set { this["ShipToContact"] = value; }
        }

        public string ShipToAddress1
        {
            get { return (string)this["ShipToAddress1"]; }
            set { this["ShipToAddress1"] = value; }
        }

        public string ShipToAddress2
        {
            get { return (string)this["ShipToAddress2"]; }
            set { this["ShipToAddress2"] = value; }
        }

        public string ShipToAddress3
        {
            get { return (string)this["ShipToAddress3"]; }
            set { this["ShipToAddress3"] = value; }
        }

        public string ShipToCity
        {
            get { return (string)this["ShipToCity"]; }
            set { this["ShipToCity"] = value; }
        }

        public string ShipToState
        {
            get { return (string)this["ShipToState"]; }
            set { this["ShipToState"] = value; }
        }

        public string ShipToZip
        {
            get { return (string)this["ShipToZip"]; }
            set { this["ShipToZip"] = value; }
        }

        public string ShipToCountry
        {
            get { return (string)this["ShipToCountry"]; }
            set { this["ShipToCountry"] = value; }
        }

        public string ShipToPhone
        {
            get { return (string)this["ShipToPhone"]; }
            set { this["ShipToPhone"] = value; }
        }

        public string ShipToEmail
        {
            get { return (string)this["ShipToEmail"]; }
            set { this["ShipToEmail"] = value; }
        }

        /// <summary>
        /// Despite its name, this is a string rather than a bool, so callers must agree on which
        /// text values mean true.
        /// </summary>
        public string ShipToIsResidential
        {
            get { return (string)this["ShipToIsResidential"]; }
            set { this["ShipToIsResidential"] = value; }
        }

        public string ShipToReference
        {
            get { return (string)this["ShipToReference"]; }
            set { this["ShipToReference"] = value; }
        }

        /// <summary>
        /// Like the rest, an opaque string passed through unchanged in both directions.
        /// </summary>
        public string PreferenceCode
        {
            get { return (string)this["PreferenceCode"]; }
            set { this["PreferenceCode"] = value; }
        }

        public string BillingType
        {
            get { return (string)this["BillingType"]; }
            set { this["BillingType"] = value; }
        }

        public string BillingAccount
        {
            get { return (string)this["BillingAccount"]; }
            set { this["BillingAccount"] = value; }
        }

        /// <summary>
        /// Package measurements follow the same pattern as the table columns: text in, text out,
        /// with no unit or numeric check here.
        /// </summary>
        public string PackageWeight
        {
            get { return (string)this["PackageWeight"]; }
            set { this["PackageWeight"] = value; }
        }

        public string PackageLength
        {
            get { return (string)this["PackageLength"]; }
            set { this["PackageLength"] = value; }
        }

        public string PackageWidth
        {
            get { return (string)this["PackageWidth"]; }
            set { this["PackageWidth"] = value; }
        }

        public string PackageHeight
        {
            get { return (string)this["PackageHeight"]; }
            set { this["PackageHeight"] = value; }
        }

        /// <summary>
        /// Returned exactly as stored; a caller that needs a DateTime must parse this string
        /// itself.
        /// </summary>
        public string ShipDate
        {
            get { return (string)this["ShipDate"]; }
            set { this["ShipDate"] = value; }
        }

        public string InhandDate
        {
            get { return (string)this["InhandDate"]; }
            set { this["InhandDate"] = value; }
        }

        /// <summary>
        /// Monetary text is kept verbatim, so "100" and "100.00" stay distinct values.
        /// </summary>
        public string DeclaredValue
        {
            get { return (string)this["DeclaredValue"]; }
            set { this["DeclaredValue"] = value; }
        }

        public string SignatureOption
        {
            get { return (string)this["SignatureOption"]; }
            set { this["SignatureOption"] = value; }
        }

        /// <summary>
        /// Start of the From-prefixed group, which mirrors the ShipTo address fields but has no
        /// country field.
        /// </summary>
        public string FromCompany
        {
            get { return (string)this["FromCompany"]; }
            set { this["FromCompany"] = value; }
        }

        public string FromContact
        {
            get { return (string)this["FromContact"]; }
            set { this["FromContact"] = value; }
        }

        public string FromAddress1
        {
            get { return (string)this["FromAddress1"]; }
            set { this["FromAddress1"] = value; }
        }

        public string FromAddress2
        {
            get { return (string)this["FromAddress2"]; }
            set { this["FromAddress2"] = value; }
        }

        public string FromAddress3
        {
            get { return (string)this["FromAddress3"]; }
            set { this["FromAddress3"] = value; }
        }

        public string FromCity
        {
            get { return (string)this["FromCity"]; }
            set { this["FromCity"] = value; }
        }

        public string FromState
        {
            get { return (string)this["FromState"]; }
            set { this["FromState"] = value; }
        }

        public string FromZip
        {
            get { return (string)this["FromZip"]; }
            set { this["FromZip"] = value; }
        }

        public string FromPhone
        {
            get { return (string)this["FromPhone"]; }
            set { this["FromPhone"] = value; }
        }

        public string FromEmail
        {
            get { return (string)this["FromEmail"]; }
            set { this["FromEmail"] = value; }
        }

        /// <summary>
        /// Matches the FromReference column at ordinal 43, just before FromEmail.
        /// </summary>
        public string FromReference
        {
            get { return (string)this["FromReference"]; }
            set { this["FromReference"] = value; }
        }

        /// <summary>
        /// Start of the BillTo-prefixed group. Its address keys use AddressLine1 to AddressLine3
        /// rather than the Address1 form used by ShipTo and From, so a rename must keep these keys
        /// and the column names in step.
        /// </summary>
        public string BillToCompany
        {
            get { return (string)this["BillToCompany"]; }
            set { this["BillToCompany"] = value; }
        }

        public string BillToContact
        {
            get { return (string)this["BillToContact"]; }
            set { this["BillToContact"] = value; }
        }

        public string BillToCustomer
        {
            get { return (string)this["BillToCustomer"]; }
            set { this["BillToCustomer"] = value; }
        }

        public string BillToAddressLine1
        {
            get { return (string)this["BillToAddressLine1"]; }
            set { this["BillToAddressLine1"] = value; }
        }

        public string BillToAddressLine2
        {
            get { return (string)this["BillToAddressLine2"]; }
            set { this["BillToAddressLine2"] = value; }
        }

        public string BillToAddressLine3
        {
            get { return (string)this["BillToAddressLine3"]; }
            set { this["BillToAddressLine3"] = value; }
        }

        public string BillToCity
        {
            get { return (string)this["BillToCity"]; }
            set { this["BillToCity"] = value; }
        }

        public string BillToState
        {
            get { return (string)this["BillToState"]; }
            set { this["BillToState"] = value; }
        }

        public string BillToZip
        {
            get { return (string)this["BillToZip"]; }
            set { this["BillToZip"] = value; }
        }

        public string BillToPhone
        {
            get { return (string)this["BillToPhone"]; }
            set { this["BillToPhone"] = value; }
        }

        public string BillToEmail
        {
            get { return (string)this["BillToEmail"]; }
            set { this["BillToEmail"] = value; }
        }

        /// <summary>
        /// BillToCountry is the last of the BillTo columns, added after BillToEmail rather than
        /// next to the other address fields.
        /// </summary>
        public string BillToCountry
        {
            get { return (string)this["BillToCountry"]; }
            set { this["BillToCountry"] = value; }
        }

        /// <summary>
        /// Start of the international export fields; like the rest they are plain strings with no
        /// validation or required-value rule in this class.
        /// </summary>
        public string InternationalReasonForExport
        {
            get { return (string)this["InternationalReasonForExport"]; }
            set { this["InternationalReasonForExport"] = value; }
        }

        public string InternationalDescriptionOfGoods
        {
            get { return (string)this["InternationalDescriptionOfGoods"]; }
            set { this["InternationalDescriptionOfGoods"] = value; }
        }

        public string DestinationControlStatement
        {
            get { return (string)this["DestinationControlStatement"]; }
            set { this["DestinationControlStatement"] = value; }
        }

        public string AESExemptionOrNumber
        {
            get { return (string)this["AESExemptionOrNumber"]; }
            set { this["AESExemptionOrNumber"] = value; }
        }

        /// <summary>
        /// Start of the per-commodity fields. The row holds one set of commodity values, so each
        /// row carries a single part and commodity entry.
        /// </summary>
        public string PartNumber
        {
            get { return (string)this["PartNumber"]; }
            set { this["PartNumber"] = value; }
        }

        public string CommodityDescription
        {
            get { return (string)this["CommodityDescription"]; }
            set { this["CommodityDescription"] = value; }
        }

        public string CommodityQuantity
        {
            get { return (string)this["CommodityQuantity"]; }
            set { this["CommodityQuantity"] = value; }
        }

        public string CommodityValue
        {
            get { return (string)this["CommodityValue"]; }
            set { this["CommodityValue"] = value; }
        }

        public string CommodityWeight
        {
            get { return (string)this["CommodityWeight"]; }
            set { this["CommodityWeight"] = value; }
        }

        /// <summary>
        /// The key is spelled HSTarifCode, matching the column name exactly; changing the spelling
        /// on one side only would break the lookup.
        /// </summary>
        public string HSTarifCode
        {
            get { return (string)this["HSTarifCode"]; }
            set { this["HSTarifCode"] = value; }
        }

        public string CommodityCountryOfOrigin
        {
            get { return (string)this["CommodityCountryOfOrigin"]; }
            set { this["CommodityCountryOfOrigin"] = value; }
        }

        /// <summary>
        /// DryIce is a string flag rather than a bool, and its weight and unit are also strings;
        /// the three are independent columns with no rule in this class linking them.
        /// </summary>
        public string DryIce
        {
            get { return (string)this["DryIce"]; }
            set { this["DryIce"] = value; }
        }

        public string DryIceWeight
        {
            get { return (string)this["DryIceWeight"]; }
            set { this["DryIceWeight"] = value; }
        }

        public string DryIceWeightUOM
        {
            get { return (string)this["DryIceWeightUOM"]; }
            set { this["DryIceWeightUOM"] = value; }
        }

        /// <summary>
        /// Start of the Reference-prefixed fields (P1, P2, S1 to S4), each an independent free-text
        /// column.
        /// </summary>
        public string ReferenceP1
        {
            get { return (string)this["ReferenceP1"]; }
            set { this["ReferenceP1"] = value; }
        }

        public string ReferenceP2
        {
            get { return (string)this["ReferenceP2"]; }
            set { this["ReferenceP2"] = value; }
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

        /// <summary>
        /// ProductCode maps to the last column, at ordinal 77, which makes it the final entry of
        /// the row's ItemArray.
        /// </summary>
        public string ProductCode
        {
            // As with every getter here, a DBNull value would make this cast throw, so rows should
            // be created through the table to get the empty-string defaults.
            get { return (string)this["ProductCode"]; }
            set { this["ProductCode"] = value; }
        }
    }
}
