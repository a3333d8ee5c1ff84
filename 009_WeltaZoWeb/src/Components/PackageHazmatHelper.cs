/*
 * Reads and deletes hazardous-material rows for one package, which is found by site name, order
 * number, shipment number and package number through joins from sites down to packages.
 * DeleteIfExists removes the hazmat lines whose "shipping name + space + technical name" text
 * equals the given pair, and it acts only on packages whose status is blank, OPEN or VOID.
 * MergeOpenPackageItems reads every hazmat line of the current OPEN package named by a
 * dsBaseClass. It appends each line as a new row of that dataset's HazmatTable, turning nulls into
 * empty strings, false or converted numbers. Both methods open their own OleDb connection on
 * Connections.WeltaZo and share no state, so they can be called in any order.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Core;
using System;
using System.Data.OleDb;

namespace WeltaZo.Web.Components
{
    internal sealed class PackageHazmatHelper
    {
        static PackageHazmatHelper()
        {

        }

        /// <summary>
        /// The constructor is private and every member is static, so the class is only used through
        /// its static methods.
        /// </summary>
        private PackageHazmatHelper()
        {

        }

        /// <summary>
        /// When no row matches, nothing is deleted and no error is raised. If several hazmat lines
        /// on the same package carry the same name pair, one call deletes all of them.
        /// </summary>
        public static void DeleteIfExists(string siteName, string orderNumber, string shipmentNumber, int packageNumber,
            string properShippingName, string technicalName)
        {
            // The package number arrives as an int and is cast to varchar(50) so it is compared as
            // text. The last condition rebuilds the same "name space name" string from the stored
            // columns, with nulls treated as empty text.
            string deleteSql =
                @"delete rstPackageHazmat
from 
	rstSites (nolock) 
    inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
	inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID and [Status] in ('','OPEN','VOID')
	inner join rstPackageHazmat t (nolock) on t.Package_Id = rstPackages.PackageId
where 
	rstSites.SiteName = ? and 
	rstOrders.OrderNumber = ? and 
	rstShipments.ShipmentNumber = ? and 
    rstPackages.PackageNumber = cast(? as varchar(50)) and 
	IsNull(t.ProperShippingName,'') + ' ' + IsNull(t.TechnicalName,'') = ?
;";
            // Each call opens a new connection. The using blocks close the connection and dispose
            // the command even when the delete throws.
            using (OleDbConnection cnn = new OleDbConnection(Connections.WeltaZo))
            {
                cnn.Open();
                using (OleDbCommand cmd = new OleDbCommand(deleteSql, cnn))
                {
                    // OleDb binds "?" placeholders by position, not by name, so these five
                    // parameters must stay in the same order as the placeholders in the SQL. The
                    // "@" names are only labels.
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@orderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumber", shipmentNumber);
                    cmd.Parameters.AddWithValue("@packageNumber", packageNumber);
                    // Both parts go through ParamValueOrEmpty so that a null, blank or
                    // "&nbsp;"-only value becomes empty, matching the IsNull(...,'') form on the
                    // database side.
                    cmd.Parameters.AddWithValue("@description", ParamValueOrEmpty(properShippingName) + " " + ParamValueOrEmpty(technicalName));

                    // The count of affected rows is not used.
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Null, empty, whitespace-only and "&amp;nbsp;"-only input becomes an empty string, and
        /// any other value is returned exactly as given, with any embedded "&amp;nbsp;" left in
        /// place. For example, "&amp;nbsp; &amp;nbsp;" becomes " " after Replace, which is
        /// whitespace, so "" comes back, while "Acetone&amp;nbsp;" is returned unchanged. In
        /// DeleteIfExists the pair ("Acetone", null) gives "Acetone ", which matches a stored row
        /// whose TechnicalName is null.
        /// </summary>
        private static string ParamValueOrEmpty(string value)
        {
            // This first check also keeps the Replace call below from running on a null value.
            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }

            // fix &nbsp; values
            if (string.IsNullOrWhiteSpace(value.Replace("&nbsp;", "")))
            {
                return string.Empty;
            }

            return value;
        }

        /// <summary>
        /// Nothing here clears rows that are already in HazmatTable; new rows are appended after
        /// them.
        /// </summary>
        public static void MergeOpenPackageItems(dsBaseClass dsBase)
        {
            // A null dataset returns without touching the database.
            if (dsBase == null)
            {
                return;
            }

            // Unlike the delete, this query reads only packages whose status is exactly OPEN. The
            // same four keys pick the package.
            string selectSql =
                @"select
	SiteName, 
	t.RegulationIndicator,
	t.ProperShippingName,
	t.TechnicalName,
	t.ClassDivisionNumber,
	t.SubriskClass,
	t.UNIDNumber,
	t.ADRItemNumber,
	t.Quantity,
	t.UnitOfMeasure,
	t.ReportableQuantity,
	t.PackingType,
	t.PackingGroup,
	t.PackingInstructions,
	t.PackagingType,
	t.LabelsRequired,
	t.TransportationMode,
	t.HandlingInformation,
	t.AuthorizedContactName,
	t.AuthorizedContactTitle,
	t.EmergencyPhone,
	t.PlaceOfSignature,
	t.DGPackagesInShipment,
	t.CargoAircraftOnlyFlag,
	t.ConcentrationPercent,
	t.AllPackedInOneFlag,
	t.OverpackFlag,
	t.NumberOfOverpacks,
	t.ConsignOfOverpacks,
	t.OuterContPackingType,
	t.DGAuthorization,
	t.RARadionuclideName,
	t.RAActivity,
	t.RAActivityMeasurement,
	t.TransportIndex,
	t.SurfaceReading,
	t.DimUnits,
	t.PhysicalForm,
	t.ChemicalFormFormula,
	t.RAMaterialsIndicator,
	t.ResponsibleParty,
	t.InfectiousPhone,
	t.A81Flag,
	t.DGPackageLength,
	t.DGPackageWidth,
	t.DGPackageHeight,
	t.EmergencyPhoneContact,
	t.QValue,
	t.PackagingTypeQuantity,
	t.RegulatoryQuantityCode
from 
	rstSites (nolock) 
    inner join rstOrders (nolock) on rstSites.SiteID = rstOrders.Site_ID 
	inner join rstShipments (nolock) on rstOrders.OrderId = rstShipments.Order_Id 
	inner join rstPackages (nolock) on rstShipments.ShipmentID = rstPackages.Shipment_ID and [Status] = 'OPEN'
	inner join rstPackageHazmat t (nolock) on t.Package_Id = rstPackages.PackageId
where 
	rstSites.SiteName = ? and 
	rstOrders.OrderNumber = ? and 
	rstShipments.ShipmentNumber = ? and 
    rstPackages.PackageNumber = cast(? as varchar(50)) 
;";
            

            // The using blocks close the reader, command and connection even if a conversion below
            // throws partway through the rows.
            using (OleDbConnection cnn = new OleDbConnection(Connections.WeltaZo))
            {
                cnn.Open();
                using (OleDbCommand cmd = new OleDbCommand(selectSql, cnn))
                {
                    // Parameters bind by position in the order of the "?" placeholders.
                    // CurrentPackage fills the package-number slot, which the SQL casts to
                    // varchar(50).
                    cmd.Parameters.AddWithValue("@siteName", dsBase.SiteName);
                    cmd.Parameters.AddWithValue("@orderNumber", dsBase.OrderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumber", dsBase.ShipmentNumber);
                    cmd.Parameters.AddWithValue("@packageNumber", dsBase.CurrentPackage);
                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each record becomes one new typed row. String columns use
                            // ToString(), which turns a database null into an empty string.
                            HazmatDataSet.HazmatTableRow row = dsBase.HazmatDataSet.HazmatTable.NewHazmatTableRow();
                            row.SiteName = reader["SiteName"].ToString();
                            // The lookup id joins the two names with no separator. For example,
                            // "Acetone" with a null technical name gives "Acetone".
                            row.GHItemLookupID = reader["ProperShippingName"].ToString() + reader["TechnicalName"].ToString();
                            row.GHRegulationIndicator = reader["RegulationIndicator"].ToString();
                            row.GHProperShippingName = reader["ProperShippingName"].ToString();
                            row.GHTechnicalName = reader["TechnicalName"].ToString();
                            row.GHClassDivisionNumber = reader["ClassDivisionNumber"].ToString();
                            row.GHSubriskClass = reader["SubriskClass"].ToString();
                            row.GHUNIDNumber = reader["UNIDNumber"].ToString();
                            row.GHADRItemNumber = reader["ADRItemNumber"].ToString();
                            // Numeric columns go through InputHelper: integer columns are passed
                            // in their string form, and decimal columns are passed as the raw
                            // value.
                            row.GHQuantity = InputHelper.MakeDecimalOrZero(reader["Quantity"]);
                            row.GHUnitOfMeasure = reader["UnitOfMeasure"].ToString();
                            row.GHReportableQuantity = reader["ReportableQuantity"].ToString();
                            row.GHPackingType = reader["PackingType"].ToString();
                            row.GHPackingGroup = reader["PackingGroup"].ToString();
                            row.GHPackingInstructions = reader["PackingInstructions"].ToString();
                            row.GHPackagingType = reader["PackagingType"].ToString();
                            row.GHLabelsRequired = reader["LabelsRequired"].ToString();
                            row.GHTransportationMode = reader["TransportationMode"].ToString();
                            row.GHHandlingInformation = reader["HandlingInformation"].ToString();
                            row.GHAuthorizedContactName = reader["AuthorizedContactName"].ToString();
                            row.GHAuthorizedContactTitle = reader["AuthorizedContactTitle"].ToString();
                            row.GHEmergencyPhone = reader["EmergencyPhone"].ToString();
                            row.GHPlaceOfSignature = reader["PlaceOfSignature"].ToString();
                            row.GHDGPackagesInShipment = InputHelper.MakeInt32OrZero(reader["DGPackagesInShipment"].ToString());
                            // A flag column becomes false when it is null; otherwise it is unboxed
                            // straight to bool, which succeeds only if the column holds a boolean
                            // value.
                            row.GHCargoAircraftOnlyFlag = reader["CargoAircraftOnlyFlag"] != DBNull.Value && ((bool)reader["CargoAircraftOnlyFlag"]);
                            row.GHConcentrationPercent = InputHelper.MakeInt32OrZero(reader["ConcentrationPercent"].ToString());
                            row.GHAllPackedInOneFlag = reader["AllPackedInOneFlag"] != DBNull.Value && ((bool)reader["AllPackedInOneFlag"]);
                            row.GHOverpackFlag = reader["OverpackFlag"] != DBNull.Value && ((bool)reader["OverpackFlag"]);
                            row.GHNumberOfOverpacks = InputHelper.MakeInt32OrZero(reader["NumberOfOverpacks"].ToString());
                            row.GHConsignOfOverpacks = reader["ConsignOfOverpacks"].ToString();
                            row.GHOuterContPackingType = reader["OuterContPackingType"].ToString();
                            row.GHDGAuthorization = reader["DGAuthorization"].ToString();
                            row.GHRARadionuclideName = reader["RARadionuclideName"].ToString();
                            // RAActivity is assigned only when the converted value is above zero.
                            // Otherwise the row keeps whatever default the typed table gives that
                            // column.
                            if (InputHelper.MakeDecimalOrZero(reader["RAActivity"]) > 0M)
                            {
                                row.GHRAActivity = (InputHelper.MakeDecimalOrZero(reader["RAActivity"]));
                            }

                            row.GHRAActivityMeasurement = reader["RAActivityMeasurement"].ToString();
                            row.GHTransportIndex = InputHelper.MakeInt32OrZero(reader["TransportIndex"].ToString());
                            row.GHSurfaceReading = reader["SurfaceReading"].ToString();
                            row.GHDimUnits = reader["DimUnits"].ToString();
                            row.GHPhysicalForm = reader["PhysicalForm"].ToString();
                            row.GHChemicalFormFormula = reader["ChemicalFormFormula"].ToString();
                            row.GHRAMaterialsIndicator = reader["RAMaterialsIndicator"].ToString();
                            row.GHResponsibleParty = reader["ResponsibleParty"].ToString();
                            row.GHInfectiousPhone = reader["InfectiousPhone"].ToString();
                            row.GHA81Flag = reader["A81Flag"] != DBNull.Value && (bool)reader["A81Flag"];
                            row.GHDGPackageLength = InputHelper.MakeInt32OrZero(reader["DGPackageLength"].ToString());
                            row.GHDGPackageWidth = InputHelper.MakeInt32OrZero(reader["DGPackageWidth"].ToString());
                            row.GHDGPackageHeight = InputHelper.MakeInt32OrZero(reader["DGPackageHeight"].ToString());
                            row.GHEmergencyPhoneContact = reader["EmergencyPhoneContact"].ToString();
                            row.GHQValue = InputHelper.MakeDecimalOrZero(reader["QValue"]);
                            row.GHPackagingTypeQuantity = (InputHelper.MakeInt32OrZero(reader["PackagingTypeQuantity"].ToString()));
                            row.GHRegulatoryQuantityCode = reader["RegulatoryQuantityCode"].ToString();

                            dsBase.HazmatDataSet.HazmatTable.AddHazmatTableRow(row);
                        }
                        // AcceptChanges marks the rows just added as Unchanged, so later change
                        // tracking on the table does not treat them as new inserts. It also
                        // commits any other pending changes already in the table, and it runs even
                        // when no record was read.
                        dsBase.HazmatDataSet.HazmatTable.AcceptChanges();
                    }
                }
            }
        }
    }
}
