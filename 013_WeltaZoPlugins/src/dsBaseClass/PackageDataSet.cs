using System;
using System.Data;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins.dsBaseClass
{
    /// <summary>
    /// The packages recorded for a shipment (one row a package), as the shipment record carries them.
    /// </summary>
    [Serializable]
    public class PackageDataSet : TypedDataSet<PackageDataSet.PackageTableDataTable>
    {
        public PackageDataSet() : base("PackageDataSet")
        {
        }

        protected PackageDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public PackageTableDataTable PackageTable
        {
            get { return Table; }
        }

        [Serializable]
        public class PackageTableDataTable : TypedDataTable<PackageTableRow>
        {
            public PackageTableDataTable() : base("PackageTable",
                "AccountName", typeof(string), "AccountNumber", typeof(string),
                "ActualService", typeof(string), "ActualWeight", typeof(float),
                "AlternateService", typeof(string), "AltShipNegRate", typeof(decimal),
                "AltShipPubRate", typeof(decimal), "BillingAccountNumber", typeof(string),
                "BillingType", typeof(string), "BillingTypeDesc", typeof(string),
                "CarrierAbbreviation", typeof(string), "CarrierName", typeof(string),
                "CarrierService_ID", typeof(int), "CloseDateTime", typeof(DateTime),
                "CloseNumber", typeof(int), "ConsolFlag", typeof(bool), "ConsolShipNegRate", typeof(decimal),
                "ConsolShipPubRate", typeof(decimal), "Counter", typeof(int), "CountryName", typeof(string),
                "CreationDateTime", typeof(DateTime), "DeliveryDateTime", typeof(DateTime),
                "Description", typeof(string), "DimUOM", typeof(string), "DimWeight", typeof(float),
                "DimWeightFactor", typeof(int), "EmailAddressBcc", typeof(string),
                "EmailAddressCc", typeof(string), "EmailAddressFrom", typeof(string),
                "EmailAddressTo", typeof(string), "EmailSent", typeof(bool),
                "EmailSentDateTime", typeof(DateTime), "FreightClass", typeof(float),
                "FromAddress1", typeof(string), "FromCity", typeof(string), "FromCompany", typeof(string),
                "FromContact", typeof(string), "FromPhone", typeof(string), "FromReference", typeof(string),
                "FromState", typeof(string), "FromZip", typeof(string), "GrandTotalNegRate", typeof(decimal),
                "GrandTotalPubRate", typeof(decimal), "Height", typeof(int), "InhandDate", typeof(DateTime),
                "InternalShipmentNumber", typeof(string), "InvoiceNumber", typeof(int),
                "LastUpdateDateTime", typeof(DateTime), "Length", typeof(int),
                "MasterTrackingNumber", typeof(string), "NonOrderShipment", typeof(bool),
                "OrderNumber", typeof(string), "OversizeCode", typeof(int),
                "PackageHandlingCharge", typeof(decimal), "PackageID", typeof(int),
                "PackageNumber", typeof(string), "Packer", typeof(string), "Picker", typeof(string),
                "PkgSSNegRate", typeof(decimal), "PkgSSPubRate", typeof(decimal),
                "ProductCode", typeof(string), "ReferenceP1", typeof(string), "ReferenceP2", typeof(string),
                "ReferenceS1", typeof(string), "ReferenceS2", typeof(string), "ReferenceS3", typeof(string),
                "ReferenceS4", typeof(string), "RequestedService", typeof(string),
                "ReservedField1", typeof(string), "ReservedField2", typeof(string),
                "ReservedFieldS1", typeof(string), "ReturnTrackingNumber", typeof(string),
                "RouteCode", typeof(string), "Sequence", typeof(int), "ServiceName", typeof(string),
                "ShipDateTime", typeof(DateTime), "Shipment_ID", typeof(int),
                "ShipmentHandlingCharge", typeof(decimal), "ShipmentID", typeof(int),
                "ShipmentNumber", typeof(string), "ShipNegRate", typeof(decimal), "Shipper", typeof(string),
                "ShipperAccountNumber", typeof(string), "ShipPubRate", typeof(decimal),
                "ShipToAddress1", typeof(string), "ShipToAddress2", typeof(string),
                "ShipToAddress3", typeof(string), "ShipToCity", typeof(string),
                "ShipToCompany", typeof(string), "ShipToContact", typeof(string),
                "ShipToCountry_ID", typeof(int), "ShipToCustomer", typeof(string),
                "ShipToPhone", typeof(string), "ShipToReference", typeof(string),
                "ShipToState", typeof(string), "ShipToZip", typeof(string), "ShipWeight", typeof(float),
                "SiteAccount_ID", typeof(int), "SpmtSSNegRate", typeof(decimal),
                "SpmtSSPubRate", typeof(decimal), "Status", typeof(string), "SWOGFlag", typeof(bool),
                "TotalActualWeight", typeof(float), "TotalAltShipNegRate", typeof(decimal),
                "TotalAltShipPubRate", typeof(decimal), "TotalPackages", typeof(int),
                "TotalPkgSSNegRate", typeof(decimal), "TotalPkgSSPubRate", typeof(decimal),
                "TotalShipNegRate", typeof(decimal), "TotalShipPubRate", typeof(decimal),
                "TotalShipWeight", typeof(float), "TrackingNumber", typeof(string),
                "UserName", typeof(string), "VoidNumber", typeof(int), "WeightUOM", typeof(string),
                "Width", typeof(int), "Workstation_ID", typeof(int), "Zone_ID", typeof(int))
            {
            }

            public PackageTableRow NewPackageTableRow()
            {
                return (PackageTableRow)NewRow();
            }

            public void AddPackageTableRow(PackageTableRow row)
            {
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PackageTableRow(builder);
            }
        }

        public class PackageTableRow : TypedDataRow
        {
            internal PackageTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string AccountName { get { return Get<string>("AccountName"); } set { this["AccountName"] = value; } }
            public string AccountNumber { get { return Get<string>("AccountNumber"); } set { this["AccountNumber"] = value; } }
            public string ActualService { get { return Get<string>("ActualService"); } set { this["ActualService"] = value; } }
            public float ActualWeight { get { return Get<float>("ActualWeight"); } set { this["ActualWeight"] = value; } }
            public string AlternateService { get { return Get<string>("AlternateService"); } set { this["AlternateService"] = value; } }
            public decimal AltShipNegRate { get { return Get<decimal>("AltShipNegRate"); } set { this["AltShipNegRate"] = value; } }
            public decimal AltShipPubRate { get { return Get<decimal>("AltShipPubRate"); } set { this["AltShipPubRate"] = value; } }
            public string BillingAccountNumber { get { return Get<string>("BillingAccountNumber"); } set { this["BillingAccountNumber"] = value; } }
            public string BillingType { get { return Get<string>("BillingType"); } set { this["BillingType"] = value; } }
            public string BillingTypeDesc { get { return Get<string>("BillingTypeDesc"); } set { this["BillingTypeDesc"] = value; } }
            public string CarrierAbbreviation { get { return Get<string>("CarrierAbbreviation"); } set { this["CarrierAbbreviation"] = value; } }
            public string CarrierName { get { return Get<string>("CarrierName"); } set { this["CarrierName"] = value; } }
            public DateTime CloseDateTime { get { return Get<DateTime>("CloseDateTime"); } set { this["CloseDateTime"] = value; } }
            public int CloseNumber { get { return Get<int>("CloseNumber"); } set { this["CloseNumber"] = value; } }
            public string CountryName { get { return Get<string>("CountryName"); } set { this["CountryName"] = value; } }
            public DateTime DeliveryDateTime { get { return Get<DateTime>("DeliveryDateTime"); } set { this["DeliveryDateTime"] = value; } }
            public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
            public string DimUOM { get { return Get<string>("DimUOM"); } set { this["DimUOM"] = value; } }
            public float DimWeight { get { return Get<float>("DimWeight"); } set { this["DimWeight"] = value; } }
            public int DimWeightFactor { get { return Get<int>("DimWeightFactor"); } set { this["DimWeightFactor"] = value; } }
            public float FreightClass { get { return Get<float>("FreightClass"); } set { this["FreightClass"] = value; } }
            public string FromAddress1 { get { return Get<string>("FromAddress1"); } set { this["FromAddress1"] = value; } }
            public string FromCity { get { return Get<string>("FromCity"); } set { this["FromCity"] = value; } }
            public string FromCompany { get { return Get<string>("FromCompany"); } set { this["FromCompany"] = value; } }
            public string FromContact { get { return Get<string>("FromContact"); } set { this["FromContact"] = value; } }
            public string FromPhone { get { return Get<string>("FromPhone"); } set { this["FromPhone"] = value; } }
            public string FromReference { get { return Get<string>("FromReference"); } set { this["FromReference"] = value; } }
            public string FromState { get { return Get<string>("FromState"); } set { this["FromState"] = value; } }
            public string FromZip { get { return Get<string>("FromZip"); } set { this["FromZip"] = value; } }
            public decimal GrandTotalNegRate { get { return Get<decimal>("GrandTotalNegRate"); } set { this["GrandTotalNegRate"] = value; } }
            public decimal GrandTotalPubRate { get { return Get<decimal>("GrandTotalPubRate"); } set { this["GrandTotalPubRate"] = value; } }
            public int Height { get { return Get<int>("Height"); } set { this["Height"] = value; } }
            public DateTime InhandDate { get { return Get<DateTime>("InhandDate"); } set { this["InhandDate"] = value; } }
            public string InternalShipmentNumber { get { return Get<string>("InternalShipmentNumber"); } set { this["InternalShipmentNumber"] = value; } }
            public int InvoiceNumber { get { return Get<int>("InvoiceNumber"); } set { this["InvoiceNumber"] = value; } }
            public int Length { get { return Get<int>("Length"); } set { this["Length"] = value; } }
            public string MasterTrackingNumber { get { return Get<string>("MasterTrackingNumber"); } set { this["MasterTrackingNumber"] = value; } }
            public bool NonOrderShipment { get { return Get<bool>("NonOrderShipment"); } set { this["NonOrderShipment"] = value; } }
            public string OrderNumber { get { return Get<string>("OrderNumber"); } set { this["OrderNumber"] = value; } }
            public int OversizeCode { get { return Get<int>("OversizeCode"); } set { this["OversizeCode"] = value; } }
            public decimal PackageHandlingCharge { get { return Get<decimal>("PackageHandlingCharge"); } set { this["PackageHandlingCharge"] = value; } }
            public string PackageNumber { get { return Get<string>("PackageNumber"); } set { this["PackageNumber"] = value; } }
            public string Packer { get { return Get<string>("Packer"); } set { this["Packer"] = value; } }
            public string Picker { get { return Get<string>("Picker"); } set { this["Picker"] = value; } }
            public decimal PkgSSNegRate { get { return Get<decimal>("PkgSSNegRate"); } set { this["PkgSSNegRate"] = value; } }
            public decimal PkgSSPubRate { get { return Get<decimal>("PkgSSPubRate"); } set { this["PkgSSPubRate"] = value; } }
            public string ProductCode { get { return Get<string>("ProductCode"); } set { this["ProductCode"] = value; } }
            public string ReferenceP1 { get { return Get<string>("ReferenceP1"); } set { this["ReferenceP1"] = value; } }
            public string ReferenceP2 { get { return Get<string>("ReferenceP2"); } set { this["ReferenceP2"] = value; } }
            public string ReferenceS1 { get { return Get<string>("ReferenceS1"); } set { this["ReferenceS1"] = value; } }
            public string ReferenceS2 { get { return Get<string>("ReferenceS2"); } set { this["ReferenceS2"] = value; } }
            public string ReferenceS3 { get { return Get<string>("ReferenceS3"); } set { this["ReferenceS3"] = value; } }
            public string ReferenceS4 { get { return Get<string>("ReferenceS4"); } set { this["ReferenceS4"] = value; } }
            public string RequestedService { get { return Get<string>("RequestedService"); } set { this["RequestedService"] = value; } }
            public string ReturnTrackingNumber { get { return Get<string>("ReturnTrackingNumber"); } set { this["ReturnTrackingNumber"] = value; } }
            public string RouteCode { get { return Get<string>("RouteCode"); } set { this["RouteCode"] = value; } }
            public string ServiceName { get { return Get<string>("ServiceName"); } set { this["ServiceName"] = value; } }
            public DateTime ShipDateTime { get { return Get<DateTime>("ShipDateTime"); } set { this["ShipDateTime"] = value; } }
            public decimal ShipmentHandlingCharge { get { return Get<decimal>("ShipmentHandlingCharge"); } set { this["ShipmentHandlingCharge"] = value; } }
            public string ShipmentNumber { get { return Get<string>("ShipmentNumber"); } set { this["ShipmentNumber"] = value; } }
            public decimal ShipNegRate { get { return Get<decimal>("ShipNegRate"); } set { this["ShipNegRate"] = value; } }
            public string Shipper { get { return Get<string>("Shipper"); } set { this["Shipper"] = value; } }
            public string ShipperAccountNumber { get { return Get<string>("ShipperAccountNumber"); } set { this["ShipperAccountNumber"] = value; } }
            public decimal ShipPubRate { get { return Get<decimal>("ShipPubRate"); } set { this["ShipPubRate"] = value; } }
            public string ShipToAddress1 { get { return Get<string>("ShipToAddress1"); } set { this["ShipToAddress1"] = value; } }
            public string ShipToAddress2 { get { return Get<string>("ShipToAddress2"); } set { this["ShipToAddress2"] = value; } }
            public string ShipToAddress3 { get { return Get<string>("ShipToAddress3"); } set { this["ShipToAddress3"] = value; } }
            public string ShipToCity { get { return Get<string>("ShipToCity"); } set { this["ShipToCity"] = value; } }
            public string ShipToCompany { get { return Get<string>("ShipToCompany"); } set { this["ShipToCompany"] = value; } }
            public string ShipToContact { get { return Get<string>("ShipToContact"); } set { this["ShipToContact"] = value; } }
            public string ShipToCustomer { get { return Get<string>("ShipToCustomer"); } set { this["ShipToCustomer"] = value; } }
            public string ShipToPhone { get { return Get<string>("ShipToPhone"); } set { this["ShipToPhone"] = value; } }
            public string ShipToReference { get { return Get<string>("ShipToReference"); } set { this["ShipToReference"] = value; } }
            public string ShipToState { get { return Get<string>("ShipToState"); } set { this["ShipToState"] = value; } }
            public string ShipToZip { get { return Get<string>("ShipToZip"); } set { this["ShipToZip"] = value; } }
            public float ShipWeight { get { return Get<float>("ShipWeight"); } set { this["ShipWeight"] = value; } }
            public decimal SpmtSSNegRate { get { return Get<decimal>("SpmtSSNegRate"); } set { this["SpmtSSNegRate"] = value; } }
            public decimal SpmtSSPubRate { get { return Get<decimal>("SpmtSSPubRate"); } set { this["SpmtSSPubRate"] = value; } }
            public string Status { get { return Get<string>("Status"); } set { this["Status"] = value; } }
            public bool SWOGFlag { get { return Get<bool>("SWOGFlag"); } set { this["SWOGFlag"] = value; } }
            public float TotalActualWeight { get { return Get<float>("TotalActualWeight"); } set { this["TotalActualWeight"] = value; } }
            public int TotalPackages { get { return Get<int>("TotalPackages"); } set { this["TotalPackages"] = value; } }
            public decimal TotalPkgSSNegRate { get { return Get<decimal>("TotalPkgSSNegRate"); } set { this["TotalPkgSSNegRate"] = value; } }
            public decimal TotalPkgSSPubRate { get { return Get<decimal>("TotalPkgSSPubRate"); } set { this["TotalPkgSSPubRate"] = value; } }
            public decimal TotalShipNegRate { get { return Get<decimal>("TotalShipNegRate"); } set { this["TotalShipNegRate"] = value; } }
            public decimal TotalShipPubRate { get { return Get<decimal>("TotalShipPubRate"); } set { this["TotalShipPubRate"] = value; } }
            public float TotalShipWeight { get { return Get<float>("TotalShipWeight"); } set { this["TotalShipWeight"] = value; } }
            public string TrackingNumber { get { return Get<string>("TrackingNumber"); } set { this["TrackingNumber"] = value; } }
            public string UserName { get { return Get<string>("UserName"); } set { this["UserName"] = value; } }
            public int VoidNumber { get { return Get<int>("VoidNumber"); } set { this["VoidNumber"] = value; } }
            public string WeightUOM { get { return Get<string>("WeightUOM"); } set { this["WeightUOM"] = value; } }
            public int Width { get { return Get<int>("Width"); } set { this["Width"] = value; } }
            public int Zone_ID { get { return Get<int>("Zone_ID"); } set { this["Zone_ID"] = value; } }

            public bool IsCarrierNameNull() { return IsNull("CarrierName"); }
            public void SetCarrierService_IDNull() { this["CarrierService_ID"] = DBNull.Value; }
            public void SetConsolFlagNull() { this["ConsolFlag"] = DBNull.Value; }
            public void SetConsolShipNegRateNull() { this["ConsolShipNegRate"] = DBNull.Value; }
            public void SetConsolShipPubRateNull() { this["ConsolShipPubRate"] = DBNull.Value; }
            public void SetCounterNull() { this["Counter"] = DBNull.Value; }
            public void SetCreationDateTimeNull() { this["CreationDateTime"] = DBNull.Value; }
            public void SetEmailAddressBccNull() { this["EmailAddressBcc"] = DBNull.Value; }
            public void SetEmailAddressCcNull() { this["EmailAddressCc"] = DBNull.Value; }
            public void SetEmailAddressFromNull() { this["EmailAddressFrom"] = DBNull.Value; }
            public void SetEmailAddressToNull() { this["EmailAddressTo"] = DBNull.Value; }
            public void SetEmailSentNull() { this["EmailSent"] = DBNull.Value; }
            public void SetEmailSentDateTimeNull() { this["EmailSentDateTime"] = DBNull.Value; }
            public void SetFreightClassNull() { this["FreightClass"] = DBNull.Value; }
            public void SetInhandDateNull() { this["InhandDate"] = DBNull.Value; }
            public void SetLastUpdateDateTimeNull() { this["LastUpdateDateTime"] = DBNull.Value; }
            public bool IsMasterTrackingNumberNull() { return IsNull("MasterTrackingNumber"); }
            public void SetOversizeCodeNull() { this["OversizeCode"] = DBNull.Value; }
            public void SetPackageIDNull() { this["PackageID"] = DBNull.Value; }
            public void SetReservedField1Null() { this["ReservedField1"] = DBNull.Value; }
            public void SetReservedField2Null() { this["ReservedField2"] = DBNull.Value; }
            public void SetReservedFieldS1Null() { this["ReservedFieldS1"] = DBNull.Value; }
            public bool IsRouteCodeNull() { return IsNull("RouteCode"); }
            public void SetSequenceNull() { this["Sequence"] = DBNull.Value; }
            public void SetShipment_IDNull() { this["Shipment_ID"] = DBNull.Value; }
            public void SetShipmentIDNull() { this["ShipmentID"] = DBNull.Value; }
            public void SetShipToCountry_IDNull() { this["ShipToCountry_ID"] = DBNull.Value; }
            public void SetSiteAccount_IDNull() { this["SiteAccount_ID"] = DBNull.Value; }
            public void SetTotalAltShipNegRateNull() { this["TotalAltShipNegRate"] = DBNull.Value; }
            public void SetTotalAltShipPubRateNull() { this["TotalAltShipPubRate"] = DBNull.Value; }
            public void SetWorkstation_IDNull() { this["Workstation_ID"] = DBNull.Value; }
            public bool IsZone_IDNull() { return IsNull("Zone_ID"); }
        }
    }
}
