using System;
using System.Data;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins.dsBaseClass
{
    /// <summary>
    /// The shipment history rows of a shipment record, one row a package.
    /// </summary>
    [Serializable]
    public class ShipmentDataSet : TypedDataSet<ShipmentDataSet.ShipmentTableDataTable>
    {
        public ShipmentDataSet() : base("ShipmentDataSet")
        {
        }

        protected ShipmentDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ShipmentTableDataTable ShipmentTable
        {
            get { return Table; }
        }

        [Serializable]
        public class ShipmentTableDataTable : TypedDataTable<ShipmentTableRow>
        {
            public ShipmentTableDataTable() : base("ShipmentTable",
                "ActualService", typeof(string), "ActualWeight", typeof(float),
                "AlternateService", typeof(string), "AltShipNegRate", typeof(decimal),
                "AltShipPubRate", typeof(decimal), "CloseDateTime", typeof(DateTime),
                "CloseNumber", typeof(int), "CountryName", typeof(string),
                "DeliveryDateTime", typeof(DateTime), "Description", typeof(string),
                "DimUOM", typeof(string), "DimWeight", typeof(float), "DimWeightFactor", typeof(int),
                "FreightClass", typeof(float), "GrandTotalNegRate", typeof(decimal),
                "GrandTotalPubRate", typeof(decimal), "Height", typeof(int), "InvoiceNumber", typeof(int),
                "Length", typeof(int), "NonOrderShipment", typeof(bool), "OrderNumber", typeof(string),
                "OversizeCode", typeof(int), "PackageHandlingCharge", typeof(decimal),
                "PackageNumber", typeof(string), "Packer", typeof(string), "Picker", typeof(string),
                "PkgSSNegRate", typeof(decimal), "PkgSSPubRate", typeof(decimal),
                "PkgSSPubRate1", typeof(decimal), "ProductCode", typeof(string),
                "ReferenceP1", typeof(string), "ReferenceP2", typeof(string), "ReferenceS1", typeof(string),
                "ReferenceS2", typeof(string), "ReferenceS3", typeof(string), "ReferenceS4", typeof(string),
                "ReturnTrackingNumber", typeof(string), "ShipDateTime", typeof(DateTime),
                "ShipmentHandlingCharge", typeof(decimal), "ShipmentNumber", typeof(string),
                "ShipNegRate", typeof(decimal), "Shipper", typeof(string), "ShipPubRate", typeof(decimal),
                "ShipToAddress1", typeof(string), "ShipToAddress2", typeof(string),
                "ShipToAddress3", typeof(string), "ShipToCity", typeof(string),
                "ShipToCompany", typeof(string), "ShipToContact", typeof(string),
                "ShipToCustomer", typeof(string), "ShipToPhone", typeof(string),
                "ShipToReference", typeof(string), "ShipToState", typeof(string),
                "ShipToZip", typeof(string), "ShipWeight", typeof(float), "ShipWeight1", typeof(float),
                "Status", typeof(string), "TotalActualWeight", typeof(float), "TotalPackages", typeof(int),
                "TotalPkgSSPubRate", typeof(decimal), "TotalShipNegRate", typeof(decimal),
                "TotalShipPubRate", typeof(decimal), "TotalShipWeight", typeof(float),
                "TrackingNumber", typeof(string), "UserName", typeof(string), "VoidNumber", typeof(int),
                "WeightUOM", typeof(string), "Width", typeof(int))
            {
            }

            public ShipmentTableRow NewShipmentTableRow()
            {
                return (ShipmentTableRow)NewRow();
            }

            public void AddShipmentTableRow(ShipmentTableRow row)
            {
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ShipmentTableRow(builder);
            }
        }

        public class ShipmentTableRow : TypedDataRow
        {
            internal ShipmentTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string ActualService { get { return Get<string>("ActualService"); } set { this["ActualService"] = value; } }
            public float ActualWeight { get { return Get<float>("ActualWeight"); } set { this["ActualWeight"] = value; } }
            public string AlternateService { get { return Get<string>("AlternateService"); } set { this["AlternateService"] = value; } }
            public decimal AltShipNegRate { get { return Get<decimal>("AltShipNegRate"); } set { this["AltShipNegRate"] = value; } }
            public decimal AltShipPubRate { get { return Get<decimal>("AltShipPubRate"); } set { this["AltShipPubRate"] = value; } }
            public DateTime CloseDateTime { get { return Get<DateTime>("CloseDateTime"); } set { this["CloseDateTime"] = value; } }
            public int CloseNumber { get { return Get<int>("CloseNumber"); } set { this["CloseNumber"] = value; } }
            public string CountryName { get { return Get<string>("CountryName"); } set { this["CountryName"] = value; } }
            public DateTime DeliveryDateTime { get { return Get<DateTime>("DeliveryDateTime"); } set { this["DeliveryDateTime"] = value; } }
            public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
            public string DimUOM { get { return Get<string>("DimUOM"); } set { this["DimUOM"] = value; } }
            public float DimWeight { get { return Get<float>("DimWeight"); } set { this["DimWeight"] = value; } }
            public int DimWeightFactor { get { return Get<int>("DimWeightFactor"); } set { this["DimWeightFactor"] = value; } }
            public float FreightClass { get { return Get<float>("FreightClass"); } set { this["FreightClass"] = value; } }
            public decimal GrandTotalNegRate { get { return Get<decimal>("GrandTotalNegRate"); } set { this["GrandTotalNegRate"] = value; } }
            public decimal GrandTotalPubRate { get { return Get<decimal>("GrandTotalPubRate"); } set { this["GrandTotalPubRate"] = value; } }
            public int Height { get { return Get<int>("Height"); } set { this["Height"] = value; } }
            public int InvoiceNumber { get { return Get<int>("InvoiceNumber"); } set { this["InvoiceNumber"] = value; } }
            public int Length { get { return Get<int>("Length"); } set { this["Length"] = value; } }
            public bool NonOrderShipment { get { return Get<bool>("NonOrderShipment"); } set { this["NonOrderShipment"] = value; } }
            public string OrderNumber { get { return Get<string>("OrderNumber"); } set { this["OrderNumber"] = value; } }
            public int OversizeCode { get { return Get<int>("OversizeCode"); } set { this["OversizeCode"] = value; } }
            public decimal PackageHandlingCharge { get { return Get<decimal>("PackageHandlingCharge"); } set { this["PackageHandlingCharge"] = value; } }
            public string PackageNumber { get { return Get<string>("PackageNumber"); } set { this["PackageNumber"] = value; } }
            public string Packer { get { return Get<string>("Packer"); } set { this["Packer"] = value; } }
            public string Picker { get { return Get<string>("Picker"); } set { this["Picker"] = value; } }
            public decimal PkgSSNegRate { get { return Get<decimal>("PkgSSNegRate"); } set { this["PkgSSNegRate"] = value; } }
            public decimal PkgSSPubRate { get { return Get<decimal>("PkgSSPubRate"); } set { this["PkgSSPubRate"] = value; } }
            public decimal PkgSSPubRate1 { get { return Get<decimal>("PkgSSPubRate1"); } set { this["PkgSSPubRate1"] = value; } }
            public string ProductCode { get { return Get<string>("ProductCode"); } set { this["ProductCode"] = value; } }
            public string ReferenceP1 { get { return Get<string>("ReferenceP1"); } set { this["ReferenceP1"] = value; } }
            public string ReferenceP2 { get { return Get<string>("ReferenceP2"); } set { this["ReferenceP2"] = value; } }
            public string ReferenceS1 { get { return Get<string>("ReferenceS1"); } set { this["ReferenceS1"] = value; } }
            public string ReferenceS2 { get { return Get<string>("ReferenceS2"); } set { this["ReferenceS2"] = value; } }
            public string ReferenceS3 { get { return Get<string>("ReferenceS3"); } set { this["ReferenceS3"] = value; } }
            public string ReferenceS4 { get { return Get<string>("ReferenceS4"); } set { this["ReferenceS4"] = value; } }
            public string ReturnTrackingNumber { get { return Get<string>("ReturnTrackingNumber"); } set { this["ReturnTrackingNumber"] = value; } }
            public DateTime ShipDateTime { get { return Get<DateTime>("ShipDateTime"); } set { this["ShipDateTime"] = value; } }
            public decimal ShipmentHandlingCharge { get { return Get<decimal>("ShipmentHandlingCharge"); } set { this["ShipmentHandlingCharge"] = value; } }
            public string ShipmentNumber { get { return Get<string>("ShipmentNumber"); } set { this["ShipmentNumber"] = value; } }
            public decimal ShipNegRate { get { return Get<decimal>("ShipNegRate"); } set { this["ShipNegRate"] = value; } }
            public string Shipper { get { return Get<string>("Shipper"); } set { this["Shipper"] = value; } }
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
            public float ShipWeight1 { get { return Get<float>("ShipWeight1"); } set { this["ShipWeight1"] = value; } }
            public string Status { get { return Get<string>("Status"); } set { this["Status"] = value; } }
            public float TotalActualWeight { get { return Get<float>("TotalActualWeight"); } set { this["TotalActualWeight"] = value; } }
            public int TotalPackages { get { return Get<int>("TotalPackages"); } set { this["TotalPackages"] = value; } }
            public decimal TotalPkgSSPubRate { get { return Get<decimal>("TotalPkgSSPubRate"); } set { this["TotalPkgSSPubRate"] = value; } }
            public decimal TotalShipNegRate { get { return Get<decimal>("TotalShipNegRate"); } set { this["TotalShipNegRate"] = value; } }
            public decimal TotalShipPubRate { get { return Get<decimal>("TotalShipPubRate"); } set { this["TotalShipPubRate"] = value; } }
            public float TotalShipWeight { get { return Get<float>("TotalShipWeight"); } set { this["TotalShipWeight"] = value; } }
            public string TrackingNumber { get { return Get<string>("TrackingNumber"); } set { this["TrackingNumber"] = value; } }
            public string UserName { get { return Get<string>("UserName"); } set { this["UserName"] = value; } }
            public int VoidNumber { get { return Get<int>("VoidNumber"); } set { this["VoidNumber"] = value; } }
            public string WeightUOM { get { return Get<string>("WeightUOM"); } set { this["WeightUOM"] = value; } }
            public int Width { get { return Get<int>("Width"); } set { this["Width"] = value; } }

            public bool IsCloseDateTimeNull() { return IsNull("CloseDateTime"); }
            public void SetFreightClassNull() { this["FreightClass"] = DBNull.Value; }
            public bool IsGrandTotalNegRateNull() { return IsNull("GrandTotalNegRate"); }
            public bool IsGrandTotalPubRateNull() { return IsNull("GrandTotalPubRate"); }
            public void SetOversizeCodeNull() { this["OversizeCode"] = DBNull.Value; }
            public bool IsReferenceP1Null() { return IsNull("ReferenceP1"); }
            public bool IsReferenceP2Null() { return IsNull("ReferenceP2"); }
            public bool IsShipDateTimeNull() { return IsNull("ShipDateTime"); }
            public void SetShipDateTimeNull() { this["ShipDateTime"] = DBNull.Value; }
            public bool IsShipWeightNull() { return IsNull("ShipWeight"); }
            public bool IsTotalActualWeightNull() { return IsNull("TotalActualWeight"); }
            public bool IsTotalShipWeightNull() { return IsNull("TotalShipWeight"); }
            public bool IsTrackingNumberNull() { return IsNull("TrackingNumber"); }
        }
    }
}
