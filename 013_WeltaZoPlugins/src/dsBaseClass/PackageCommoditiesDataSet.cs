using System;
using System.Data;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins.dsBaseClass
{
    /// <summary>
    /// The commodity lines packed in each package of a shipment record.
    /// </summary>
    [Serializable]
    public class PackageCommoditiesDataSet : TypedDataSet<PackageCommoditiesDataSet.PackageCommoditiesTableDataTable>
    {
        public PackageCommoditiesDataSet() : base("PackageCommoditiesDataSet")
        {
        }

        protected PackageCommoditiesDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public PackageCommoditiesTableDataTable PackageCommoditiesTable
        {
            get { return Table; }
        }

        [Serializable]
        public class PackageCommoditiesTableDataTable : TypedDataTable<PackageCommoditiesTableRow>
        {
            public PackageCommoditiesTableDataTable() : base("PackageCommoditiesTable",
                "OrderNumber", typeof(string), "PackageNumber", typeof(int),
                "InvoiceLineNumber", typeof(string), "PartNumber", typeof(string), "Added", typeof(bool),
                "CommodityCONumber", typeof(string), "CommodityCOType", typeof(string),
                "CommodityCurrencyType", typeof(string), "CommodityDescription", typeof(string),
                "CommodityQuantity", typeof(int), "CommodityRemarks", typeof(string),
                "CommodityUnitOfMeasure", typeof(string), "CommodityValue", typeof(decimal),
                "CommodityWeight", typeof(decimal), "CountryOfManufacture", typeof(string),
                "ECCN", typeof(string), "EECAgreement", typeof(bool), "EFTAAgreement", typeof(bool),
                "HarmonizedCode", typeof(string), "LicenseExceptionSymbol", typeof(string),
                "LicenseExpirationDate", typeof(string), "LicenseExportNumber", typeof(string),
                "MarksAndNumbers", typeof(string), "NAFTAAgreement", typeof(bool),
                "NAFTANetCost", typeof(string), "NAFTAPrefCriterion", typeof(string),
                "NAFTAProducer", typeof(string), "NetCostCode", typeof(string),
                "NetCostRVCBegDate", typeof(string), "NetCostRVCEndDate", typeof(string),
                "PreferenceCriterionCode", typeof(string), "ProducerOfGoodsCode", typeof(string),
                "RemainingQuantity", typeof(int), "SalesOrderQuantity", typeof(int),
                "ScheduleB1Quantity", typeof(short), "ScheduleB1UOM", typeof(string),
                "ScheduleB2Quantity", typeof(short), "ScheduleB2UOM", typeof(string),
                "ScheduleBCode", typeof(string), "SEDLineAmount", typeof(decimal), "SEDRequired", typeof(bool))
            {
                PrimaryKey = Key("OrderNumber", "PackageNumber", "InvoiceLineNumber", "PartNumber");
            }

            public PackageCommoditiesTableRow NewPackageCommoditiesTableRow()
            {
                return (PackageCommoditiesTableRow)NewRow();
            }

            public void AddPackageCommoditiesTableRow(PackageCommoditiesTableRow row)
            {
                Rows.Add(row);
            }

            public void RemovePackageCommoditiesTableRow(PackageCommoditiesTableRow row)
            {
                Rows.Remove(row);
            }

            public PackageCommoditiesTableRow FindByOrderNumberPackageNumberInvoiceLineNumberPartNumber(string orderNumber, int packageNumber, string invoiceLineNumber, string partNumber)
            {
                return (PackageCommoditiesTableRow)Rows.Find(new object[] { orderNumber, packageNumber, invoiceLineNumber, partNumber });
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PackageCommoditiesTableRow(builder);
            }
        }

        public class PackageCommoditiesTableRow : TypedDataRow
        {
            internal PackageCommoditiesTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string OrderNumber { get { return Get<string>("OrderNumber"); } set { this["OrderNumber"] = value; } }
            public int PackageNumber { get { return Get<int>("PackageNumber"); } set { this["PackageNumber"] = value; } }
            public string InvoiceLineNumber { get { return Get<string>("InvoiceLineNumber"); } set { this["InvoiceLineNumber"] = value; } }
            public string PartNumber { get { return Get<string>("PartNumber"); } set { this["PartNumber"] = value; } }
            public bool Added { get { return Get<bool>("Added"); } set { this["Added"] = value; } }
            public string CommodityCONumber { get { return Get<string>("CommodityCONumber"); } set { this["CommodityCONumber"] = value; } }
            public string CommodityCOType { get { return Get<string>("CommodityCOType"); } set { this["CommodityCOType"] = value; } }
            public string CommodityCurrencyType { get { return Get<string>("CommodityCurrencyType"); } set { this["CommodityCurrencyType"] = value; } }
            public string CommodityDescription { get { return Get<string>("CommodityDescription"); } set { this["CommodityDescription"] = value; } }
            public int CommodityQuantity { get { return Get<int>("CommodityQuantity"); } set { this["CommodityQuantity"] = value; } }
            public string CommodityRemarks { get { return Get<string>("CommodityRemarks"); } set { this["CommodityRemarks"] = value; } }
            public string CommodityUnitOfMeasure { get { return Get<string>("CommodityUnitOfMeasure"); } set { this["CommodityUnitOfMeasure"] = value; } }
            public decimal CommodityValue { get { return Get<decimal>("CommodityValue"); } set { this["CommodityValue"] = value; } }
            public decimal CommodityWeight { get { return Get<decimal>("CommodityWeight"); } set { this["CommodityWeight"] = value; } }
            public string CountryOfManufacture { get { return Get<string>("CountryOfManufacture"); } set { this["CountryOfManufacture"] = value; } }
            public string ECCN { get { return Get<string>("ECCN"); } set { this["ECCN"] = value; } }
            public bool EECAgreement { get { return Get<bool>("EECAgreement"); } set { this["EECAgreement"] = value; } }
            public bool EFTAAgreement { get { return Get<bool>("EFTAAgreement"); } set { this["EFTAAgreement"] = value; } }
            public string HarmonizedCode { get { return Get<string>("HarmonizedCode"); } set { this["HarmonizedCode"] = value; } }
            public string LicenseExceptionSymbol { get { return Get<string>("LicenseExceptionSymbol"); } set { this["LicenseExceptionSymbol"] = value; } }
            public string LicenseExpirationDate { get { return Get<string>("LicenseExpirationDate"); } set { this["LicenseExpirationDate"] = value; } }
            public string LicenseExportNumber { get { return Get<string>("LicenseExportNumber"); } set { this["LicenseExportNumber"] = value; } }
            public string MarksAndNumbers { get { return Get<string>("MarksAndNumbers"); } set { this["MarksAndNumbers"] = value; } }
            public bool NAFTAAgreement { get { return Get<bool>("NAFTAAgreement"); } set { this["NAFTAAgreement"] = value; } }
            public string NAFTANetCost { get { return Get<string>("NAFTANetCost"); } set { this["NAFTANetCost"] = value; } }
            public string NAFTAPrefCriterion { get { return Get<string>("NAFTAPrefCriterion"); } set { this["NAFTAPrefCriterion"] = value; } }
            public string NAFTAProducer { get { return Get<string>("NAFTAProducer"); } set { this["NAFTAProducer"] = value; } }
            public string NetCostCode { get { return Get<string>("NetCostCode"); } set { this["NetCostCode"] = value; } }
            public string NetCostRVCBegDate { get { return Get<string>("NetCostRVCBegDate"); } set { this["NetCostRVCBegDate"] = value; } }
            public string NetCostRVCEndDate { get { return Get<string>("NetCostRVCEndDate"); } set { this["NetCostRVCEndDate"] = value; } }
            public string PreferenceCriterionCode { get { return Get<string>("PreferenceCriterionCode"); } set { this["PreferenceCriterionCode"] = value; } }
            public string ProducerOfGoodsCode { get { return Get<string>("ProducerOfGoodsCode"); } set { this["ProducerOfGoodsCode"] = value; } }
            public int RemainingQuantity { get { return Get<int>("RemainingQuantity"); } set { this["RemainingQuantity"] = value; } }
            public int SalesOrderQuantity { get { return Get<int>("SalesOrderQuantity"); } set { this["SalesOrderQuantity"] = value; } }
            public short ScheduleB1Quantity { get { return Get<short>("ScheduleB1Quantity"); } set { this["ScheduleB1Quantity"] = value; } }
            public string ScheduleB1UOM { get { return Get<string>("ScheduleB1UOM"); } set { this["ScheduleB1UOM"] = value; } }
            public short ScheduleB2Quantity { get { return Get<short>("ScheduleB2Quantity"); } set { this["ScheduleB2Quantity"] = value; } }
            public string ScheduleB2UOM { get { return Get<string>("ScheduleB2UOM"); } set { this["ScheduleB2UOM"] = value; } }
            public string ScheduleBCode { get { return Get<string>("ScheduleBCode"); } set { this["ScheduleBCode"] = value; } }
            public decimal SEDLineAmount { get { return Get<decimal>("SEDLineAmount"); } set { this["SEDLineAmount"] = value; } }
            public bool SEDRequired { get { return Get<bool>("SEDRequired"); } set { this["SEDRequired"] = value; } }

            public bool IsCommodityCONumberNull() { return IsNull("CommodityCONumber"); }
            public bool IsCommodityCOTypeNull() { return IsNull("CommodityCOType"); }
            public bool IsCommodityCurrencyTypeNull() { return IsNull("CommodityCurrencyType"); }
            public bool IsCommodityDescriptionNull() { return IsNull("CommodityDescription"); }
            public bool IsCommodityRemarksNull() { return IsNull("CommodityRemarks"); }
            public bool IsCommodityUnitOfMeasureNull() { return IsNull("CommodityUnitOfMeasure"); }
            public bool IsCommodityValueNull() { return IsNull("CommodityValue"); }
            public bool IsCommodityWeightNull() { return IsNull("CommodityWeight"); }
            public bool IsCountryOfManufactureNull() { return IsNull("CountryOfManufacture"); }
            public bool IsECCNNull() { return IsNull("ECCN"); }
            public bool IsEECAgreementNull() { return IsNull("EECAgreement"); }
            public bool IsEFTAAgreementNull() { return IsNull("EFTAAgreement"); }
            public bool IsHarmonizedCodeNull() { return IsNull("HarmonizedCode"); }
            public bool IsLicenseExceptionSymbolNull() { return IsNull("LicenseExceptionSymbol"); }
            public bool IsLicenseExpirationDateNull() { return IsNull("LicenseExpirationDate"); }
            public bool IsLicenseExportNumberNull() { return IsNull("LicenseExportNumber"); }
            public bool IsMarksAndNumbersNull() { return IsNull("MarksAndNumbers"); }
            public bool IsNAFTAAgreementNull() { return IsNull("NAFTAAgreement"); }
            public bool IsScheduleB1QuantityNull() { return IsNull("ScheduleB1Quantity"); }
            public bool IsScheduleB1UOMNull() { return IsNull("ScheduleB1UOM"); }
            public bool IsScheduleB2QuantityNull() { return IsNull("ScheduleB2Quantity"); }
            public bool IsScheduleB2UOMNull() { return IsNull("ScheduleB2UOM"); }
            public bool IsScheduleBCodeNull() { return IsNull("ScheduleBCode"); }
            public bool IsSEDLineAmountNull() { return IsNull("SEDLineAmount"); }
            public bool IsSEDRequiredNull() { return IsNull("SEDRequired"); }
        }
    }
}
