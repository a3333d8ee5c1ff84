using System;
using System.Data;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins.dsBaseClass
{
    /// <summary>
    /// The export declaration of an international shipment (one row).
    /// </summary>
    [Serializable]
    public class ShipmentExportDataSet : TypedDataSet<ShipmentExportDataSet.ShipmentExportTableDataTable>
    {
        public ShipmentExportDataSet() : base("ShipmentExportDataSet")
        {
        }

        protected ShipmentExportDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ShipmentExportTableDataTable ShipmentExportTable
        {
            get { return Table; }
        }

        [Serializable]
        public class ShipmentExportTableDataTable : TypedDataTable<ShipmentExportTableRow>
        {
            public ShipmentExportTableDataTable() : base("ShipmentExportTable",
                "AcSmtPowerOfAttorneyCategoryCd", typeof(string), "AESExemptionLegend", typeof(string),
                "AESFilingStatus", typeof(string), "AESTransNumber", typeof(string),
                "CIAdditionalComments", typeof(string), "CIDeclarationStatement", typeof(string),
                "CIDestControlStatement", typeof(string), "CIDiscountRebate", typeof(decimal),
                "CIFlag", typeof(bool), "CIFreightCharge", typeof(decimal),
                "CIFreightChargeType", typeof(string), "CIInsuranceCharge", typeof(decimal),
                "CIInsuranceChargeType", typeof(string), "CIMiscCharge", typeof(string),
                "CINumber", typeof(string), "CIOtherCharge", typeof(decimal), "CIType", typeof(string),
                "COCode", typeof(string), "CommodityOriginCountry", typeof(string), "COType", typeof(string),
                "CountryOfUltimateDestination", typeof(string), "CurrencyRate", typeof(string),
                "CurrencyType", typeof(string), "DDTCEligiblePartyCertificationInd", typeof(string),
                "DDTCQuantity", typeof(int), "DDTCRRegistrationNum", typeof(string),
                "DDTCSignificantMilitaryEquipmentSMEInd", typeof(string),
                "DDTCUnitofMeasureCode", typeof(string), "DDTCUSMLCategoryCode", typeof(string),
                "DescriptionOfGoods", typeof(string), "DocumentsOnlyFlag", typeof(bool),
                "DocumentType", typeof(string), "ExporterEIN", typeof(string),
                "ExporterIDType", typeof(string), "ExportInformationCode", typeof(string),
                "ForeignDomesticOriginInd", typeof(string), "FTSRExcemptionNumber", typeof(string),
                "LicenseLineValue", typeof(string), "LicenseType", typeof(string), "NaftaFlag", typeof(bool),
                "PackagingType", typeof(string), "PartiesRelated", typeof(bool),
                "PowerOfAttorney", typeof(bool), "ReasonForExport", typeof(string),
                "RecipientEIN", typeof(string), "RoutedTransIndicator", typeof(bool),
                "SenderEIN", typeof(string), "SenderIDType", typeof(string),
                "TermsOfShipment", typeof(string), "UltimateConsigneeType", typeof(string),
                "USStateofOriginCode", typeof(string), "XTNSuffixNumber", typeof(string))
            {
            }

            public ShipmentExportTableRow NewShipmentExportTableRow()
            {
                return (ShipmentExportTableRow)NewRow();
            }

            public void AddShipmentExportTableRow(ShipmentExportTableRow row)
            {
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ShipmentExportTableRow(builder);
            }
        }

        public class ShipmentExportTableRow : TypedDataRow
        {
            internal ShipmentExportTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string AESFilingStatus { get { return Get<string>("AESFilingStatus"); } set { this["AESFilingStatus"] = value; } }
            public string AESTransNumber { get { return Get<string>("AESTransNumber"); } set { this["AESTransNumber"] = value; } }
            public string CIAdditionalComments { get { return Get<string>("CIAdditionalComments"); } set { this["CIAdditionalComments"] = value; } }
            public string CIDeclarationStatement { get { return Get<string>("CIDeclarationStatement"); } set { this["CIDeclarationStatement"] = value; } }
            public string CIDestControlStatement { get { return Get<string>("CIDestControlStatement"); } set { this["CIDestControlStatement"] = value; } }
            public decimal CIDiscountRebate { get { return Get<decimal>("CIDiscountRebate"); } set { this["CIDiscountRebate"] = value; } }
            public bool CIFlag { get { return Get<bool>("CIFlag"); } set { this["CIFlag"] = value; } }
            public decimal CIFreightCharge { get { return Get<decimal>("CIFreightCharge"); } set { this["CIFreightCharge"] = value; } }
            public string CIFreightChargeType { get { return Get<string>("CIFreightChargeType"); } set { this["CIFreightChargeType"] = value; } }
            public decimal CIInsuranceCharge { get { return Get<decimal>("CIInsuranceCharge"); } set { this["CIInsuranceCharge"] = value; } }
            public string CIInsuranceChargeType { get { return Get<string>("CIInsuranceChargeType"); } set { this["CIInsuranceChargeType"] = value; } }
            public string CIMiscCharge { get { return Get<string>("CIMiscCharge"); } set { this["CIMiscCharge"] = value; } }
            public string CINumber { get { return Get<string>("CINumber"); } set { this["CINumber"] = value; } }
            public decimal CIOtherCharge { get { return Get<decimal>("CIOtherCharge"); } set { this["CIOtherCharge"] = value; } }
            public string CIType { get { return Get<string>("CIType"); } set { this["CIType"] = value; } }
            public string COCode { get { return Get<string>("COCode"); } set { this["COCode"] = value; } }
            public string CommodityOriginCountry { get { return Get<string>("CommodityOriginCountry"); } set { this["CommodityOriginCountry"] = value; } }
            public string COType { get { return Get<string>("COType"); } set { this["COType"] = value; } }
            public string CountryOfUltimateDestination { get { return Get<string>("CountryOfUltimateDestination"); } set { this["CountryOfUltimateDestination"] = value; } }
            public string CurrencyRate { get { return Get<string>("CurrencyRate"); } set { this["CurrencyRate"] = value; } }
            public string CurrencyType { get { return Get<string>("CurrencyType"); } set { this["CurrencyType"] = value; } }
            public string DDTCEligiblePartyCertificationInd { get { return Get<string>("DDTCEligiblePartyCertificationInd"); } set { this["DDTCEligiblePartyCertificationInd"] = value; } }
            public int DDTCQuantity { get { return Get<int>("DDTCQuantity"); } set { this["DDTCQuantity"] = value; } }
            public string DDTCRRegistrationNum { get { return Get<string>("DDTCRRegistrationNum"); } set { this["DDTCRRegistrationNum"] = value; } }
            public string DDTCSignificantMilitaryEquipmentSMEInd { get { return Get<string>("DDTCSignificantMilitaryEquipmentSMEInd"); } set { this["DDTCSignificantMilitaryEquipmentSMEInd"] = value; } }
            public string DDTCUnitofMeasureCode { get { return Get<string>("DDTCUnitofMeasureCode"); } set { this["DDTCUnitofMeasureCode"] = value; } }
            public string DDTCUSMLCategoryCode { get { return Get<string>("DDTCUSMLCategoryCode"); } set { this["DDTCUSMLCategoryCode"] = value; } }
            public string DescriptionOfGoods { get { return Get<string>("DescriptionOfGoods"); } set { this["DescriptionOfGoods"] = value; } }
            public bool DocumentsOnlyFlag { get { return Get<bool>("DocumentsOnlyFlag"); } set { this["DocumentsOnlyFlag"] = value; } }
            public string DocumentType { get { return Get<string>("DocumentType"); } set { this["DocumentType"] = value; } }
            public string ExporterEIN { get { return Get<string>("ExporterEIN"); } set { this["ExporterEIN"] = value; } }
            public string ExporterIDType { get { return Get<string>("ExporterIDType"); } set { this["ExporterIDType"] = value; } }
            public string ExportInformationCode { get { return Get<string>("ExportInformationCode"); } set { this["ExportInformationCode"] = value; } }
            public string FTSRExcemptionNumber { get { return Get<string>("FTSRExcemptionNumber"); } set { this["FTSRExcemptionNumber"] = value; } }
            public bool NaftaFlag { get { return Get<bool>("NaftaFlag"); } set { this["NaftaFlag"] = value; } }
            public string PackagingType { get { return Get<string>("PackagingType"); } set { this["PackagingType"] = value; } }
            public bool PartiesRelated { get { return Get<bool>("PartiesRelated"); } set { this["PartiesRelated"] = value; } }
            public bool PowerOfAttorney { get { return Get<bool>("PowerOfAttorney"); } set { this["PowerOfAttorney"] = value; } }
            public string ReasonForExport { get { return Get<string>("ReasonForExport"); } set { this["ReasonForExport"] = value; } }
            public string RecipientEIN { get { return Get<string>("RecipientEIN"); } set { this["RecipientEIN"] = value; } }
            public bool RoutedTransIndicator { get { return Get<bool>("RoutedTransIndicator"); } set { this["RoutedTransIndicator"] = value; } }
            public string SenderEIN { get { return Get<string>("SenderEIN"); } set { this["SenderEIN"] = value; } }
            public string SenderIDType { get { return Get<string>("SenderIDType"); } set { this["SenderIDType"] = value; } }
            public string TermsOfShipment { get { return Get<string>("TermsOfShipment"); } set { this["TermsOfShipment"] = value; } }
            public string XTNSuffixNumber { get { return Get<string>("XTNSuffixNumber"); } set { this["XTNSuffixNumber"] = value; } }
        }
    }
}
