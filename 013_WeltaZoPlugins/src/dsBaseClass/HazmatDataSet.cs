using System;
using System.Data;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins.dsBaseClass
{
    /// <summary>
    /// The dangerous goods lines of a shipment record, one row an item.
    /// </summary>
    [Serializable]
    public class HazmatDataSet : TypedDataSet<HazmatDataSet.HazmatTableDataTable>
    {
        public HazmatDataSet() : base("HazmatDataSet")
        {
        }

        protected HazmatDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public HazmatTableDataTable HazmatTable
        {
            get { return Table; }
        }

        [Serializable]
        public class HazmatTableDataTable : TypedDataTable<HazmatTableRow>
        {
            public HazmatTableDataTable() : base("HazmatTable",
                "GHA81Flag", typeof(bool), "GHADRItemNumber", typeof(string),
                "GHAllPackedInOneFlag", typeof(bool), "GHAuthorizedContactName", typeof(string),
                "GHAuthorizedContactTitle", typeof(string), "GHCargoAircraftOnlyFlag", typeof(bool),
                "GHChemicalFormFormula", typeof(string), "GHClassDivisionNumber", typeof(string),
                "GHConcentrationPercent", typeof(int), "GHConsignOfOverpacks", typeof(string),
                "GHDGAuthorization", typeof(string), "GHDGPackageHeight", typeof(int),
                "GHDGPackageLength", typeof(int), "GHDGPackagesInShipment", typeof(int),
                "GHDGPackageWidth", typeof(int), "GHDimUnits", typeof(string),
                "GHEmergencyPhone", typeof(string), "GHEmergencyPhoneContact", typeof(string),
                "GHHandlingInformation", typeof(string), "GHInfectiousPhone", typeof(string),
                "GHItemLookupID", typeof(string), "GHLabelsRequired", typeof(string),
                "GHNumberOfOverpacks", typeof(int), "GHOuterContPackingType", typeof(string),
                "GHOverpackFlag", typeof(bool), "GHPackagingType", typeof(string),
                "GHPackagingTypeQuantity", typeof(int), "GHPackingGroup", typeof(string),
                "GHPackingInstructions", typeof(string), "GHPackingType", typeof(string),
                "GHPhysicalForm", typeof(string), "GHPlaceOfSignature", typeof(string),
                "GHProperShippingName", typeof(string), "GHQuantity", typeof(decimal),
                "GHQValue", typeof(decimal), "GHRAActivity", typeof(decimal),
                "GHRAActivityMeasurement", typeof(string), "GHRAMaterialsIndicator", typeof(string),
                "GHRARadionuclideName", typeof(string), "GHRegulationIndicator", typeof(string),
                "GHRegulatoryQuantityCode", typeof(string), "GHReportableQuantity", typeof(string),
                "GHResponsibleParty", typeof(string), "GHSubriskClass", typeof(string),
                "GHSurfaceReading", typeof(string), "GHTechnicalName", typeof(string),
                "GHTransportationMode", typeof(string), "GHTransportIndex", typeof(int),
                "GHUNIDNumber", typeof(string), "GHUnitOfMeasure", typeof(string), "SiteName", typeof(string))
            {
            }

            public HazmatTableRow NewHazmatTableRow()
            {
                return (HazmatTableRow)NewRow();
            }

            public void AddHazmatTableRow(HazmatTableRow row)
            {
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new HazmatTableRow(builder);
            }
        }

        public class HazmatTableRow : TypedDataRow
        {
            internal HazmatTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            public bool GHA81Flag { get { return Get<bool>("GHA81Flag"); } set { this["GHA81Flag"] = value; } }
            public string GHADRItemNumber { get { return Get<string>("GHADRItemNumber"); } set { this["GHADRItemNumber"] = value; } }
            public bool GHAllPackedInOneFlag { get { return Get<bool>("GHAllPackedInOneFlag"); } set { this["GHAllPackedInOneFlag"] = value; } }
            public string GHAuthorizedContactName { get { return Get<string>("GHAuthorizedContactName"); } set { this["GHAuthorizedContactName"] = value; } }
            public string GHAuthorizedContactTitle { get { return Get<string>("GHAuthorizedContactTitle"); } set { this["GHAuthorizedContactTitle"] = value; } }
            public bool GHCargoAircraftOnlyFlag { get { return Get<bool>("GHCargoAircraftOnlyFlag"); } set { this["GHCargoAircraftOnlyFlag"] = value; } }
            public string GHChemicalFormFormula { get { return Get<string>("GHChemicalFormFormula"); } set { this["GHChemicalFormFormula"] = value; } }
            public string GHClassDivisionNumber { get { return Get<string>("GHClassDivisionNumber"); } set { this["GHClassDivisionNumber"] = value; } }
            public int GHConcentrationPercent { get { return Get<int>("GHConcentrationPercent"); } set { this["GHConcentrationPercent"] = value; } }
            public string GHConsignOfOverpacks { get { return Get<string>("GHConsignOfOverpacks"); } set { this["GHConsignOfOverpacks"] = value; } }
            public string GHDGAuthorization { get { return Get<string>("GHDGAuthorization"); } set { this["GHDGAuthorization"] = value; } }
            public int GHDGPackageHeight { get { return Get<int>("GHDGPackageHeight"); } set { this["GHDGPackageHeight"] = value; } }
            public int GHDGPackageLength { get { return Get<int>("GHDGPackageLength"); } set { this["GHDGPackageLength"] = value; } }
            public int GHDGPackagesInShipment { get { return Get<int>("GHDGPackagesInShipment"); } set { this["GHDGPackagesInShipment"] = value; } }
            public int GHDGPackageWidth { get { return Get<int>("GHDGPackageWidth"); } set { this["GHDGPackageWidth"] = value; } }
            public string GHDimUnits { get { return Get<string>("GHDimUnits"); } set { this["GHDimUnits"] = value; } }
            public string GHEmergencyPhone { get { return Get<string>("GHEmergencyPhone"); } set { this["GHEmergencyPhone"] = value; } }
            public string GHEmergencyPhoneContact { get { return Get<string>("GHEmergencyPhoneContact"); } set { this["GHEmergencyPhoneContact"] = value; } }
            public string GHHandlingInformation { get { return Get<string>("GHHandlingInformation"); } set { this["GHHandlingInformation"] = value; } }
            public string GHInfectiousPhone { get { return Get<string>("GHInfectiousPhone"); } set { this["GHInfectiousPhone"] = value; } }
            public string GHItemLookupID { get { return Get<string>("GHItemLookupID"); } set { this["GHItemLookupID"] = value; } }
            public string GHLabelsRequired { get { return Get<string>("GHLabelsRequired"); } set { this["GHLabelsRequired"] = value; } }
            public int GHNumberOfOverpacks { get { return Get<int>("GHNumberOfOverpacks"); } set { this["GHNumberOfOverpacks"] = value; } }
            public string GHOuterContPackingType { get { return Get<string>("GHOuterContPackingType"); } set { this["GHOuterContPackingType"] = value; } }
            public bool GHOverpackFlag { get { return Get<bool>("GHOverpackFlag"); } set { this["GHOverpackFlag"] = value; } }
            public string GHPackagingType { get { return Get<string>("GHPackagingType"); } set { this["GHPackagingType"] = value; } }
            public int GHPackagingTypeQuantity { get { return Get<int>("GHPackagingTypeQuantity"); } set { this["GHPackagingTypeQuantity"] = value; } }
            public string GHPackingGroup { get { return Get<string>("GHPackingGroup"); } set { this["GHPackingGroup"] = value; } }
            public string GHPackingInstructions { get { return Get<string>("GHPackingInstructions"); } set { this["GHPackingInstructions"] = value; } }
            public string GHPackingType { get { return Get<string>("GHPackingType"); } set { this["GHPackingType"] = value; } }
            public string GHPhysicalForm { get { return Get<string>("GHPhysicalForm"); } set { this["GHPhysicalForm"] = value; } }
            public string GHPlaceOfSignature { get { return Get<string>("GHPlaceOfSignature"); } set { this["GHPlaceOfSignature"] = value; } }
            public string GHProperShippingName { get { return Get<string>("GHProperShippingName"); } set { this["GHProperShippingName"] = value; } }
            public decimal GHQuantity { get { return Get<decimal>("GHQuantity"); } set { this["GHQuantity"] = value; } }
            public decimal GHQValue { get { return Get<decimal>("GHQValue"); } set { this["GHQValue"] = value; } }
            public decimal GHRAActivity { get { return Get<decimal>("GHRAActivity"); } set { this["GHRAActivity"] = value; } }
            public string GHRAActivityMeasurement { get { return Get<string>("GHRAActivityMeasurement"); } set { this["GHRAActivityMeasurement"] = value; } }
            public string GHRAMaterialsIndicator { get { return Get<string>("GHRAMaterialsIndicator"); } set { this["GHRAMaterialsIndicator"] = value; } }
            public string GHRARadionuclideName { get { return Get<string>("GHRARadionuclideName"); } set { this["GHRARadionuclideName"] = value; } }
            public string GHRegulationIndicator { get { return Get<string>("GHRegulationIndicator"); } set { this["GHRegulationIndicator"] = value; } }
            public string GHRegulatoryQuantityCode { get { return Get<string>("GHRegulatoryQuantityCode"); } set { this["GHRegulatoryQuantityCode"] = value; } }
            public string GHReportableQuantity { get { return Get<string>("GHReportableQuantity"); } set { this["GHReportableQuantity"] = value; } }
            public string GHResponsibleParty { get { return Get<string>("GHResponsibleParty"); } set { this["GHResponsibleParty"] = value; } }
            public string GHSubriskClass { get { return Get<string>("GHSubriskClass"); } set { this["GHSubriskClass"] = value; } }
            public string GHSurfaceReading { get { return Get<string>("GHSurfaceReading"); } set { this["GHSurfaceReading"] = value; } }
            public string GHTechnicalName { get { return Get<string>("GHTechnicalName"); } set { this["GHTechnicalName"] = value; } }
            public string GHTransportationMode { get { return Get<string>("GHTransportationMode"); } set { this["GHTransportationMode"] = value; } }
            public int GHTransportIndex { get { return Get<int>("GHTransportIndex"); } set { this["GHTransportIndex"] = value; } }
            public string GHUNIDNumber { get { return Get<string>("GHUNIDNumber"); } set { this["GHUNIDNumber"] = value; } }
            public string GHUnitOfMeasure { get { return Get<string>("GHUnitOfMeasure"); } set { this["GHUnitOfMeasure"] = value; } }
            public string SiteName { get { return Get<string>("SiteName"); } set { this["SiteName"] = value; } }

            public bool IsGHConcentrationPercentNull() { return IsNull("GHConcentrationPercent"); }
            public bool IsGHConsignOfOverpacksNull() { return IsNull("GHConsignOfOverpacks"); }
            public bool IsGHDGPackageHeightNull() { return IsNull("GHDGPackageHeight"); }
            public bool IsGHDGPackageLengthNull() { return IsNull("GHDGPackageLength"); }
            public bool IsGHDGPackagesInShipmentNull() { return IsNull("GHDGPackagesInShipment"); }
            public bool IsGHDGPackageWidthNull() { return IsNull("GHDGPackageWidth"); }
            public bool IsGHNumberOfOverpacksNull() { return IsNull("GHNumberOfOverpacks"); }
            public bool IsGHOverpackFlagNull() { return IsNull("GHOverpackFlag"); }
            public bool IsGHQValueNull() { return IsNull("GHQValue"); }
            public bool IsGHRAActivityNull() { return IsNull("GHRAActivity"); }
            public bool IsGHRegulatoryQuantityCodeNull() { return IsNull("GHRegulatoryQuantityCode"); }
            public bool IsGHTransportIndexNull() { return IsNull("GHTransportIndex"); }
            public bool IsGHUnitOfMeasureNull() { return IsNull("GHUnitOfMeasure"); }
        }
    }
}
