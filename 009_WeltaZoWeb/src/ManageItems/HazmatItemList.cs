/*
 * Reads, saves and deletes hazmat item records through OLE DB calls, and also runs a page for
 * editing bill-of-lading items. HazmatItemPagedFinder.GetPageData turns a zero-based row window
 * into one-based inclusive bounds and passes them to
 * HazmatItemDataSource.GetDataBySiteNameFiltered. That method reads the page rows from the first
 * result set and the total match count from the second. GetPageData stores that total in
 * HttpContext.Current.Items, and GetCount reads it back from there, so GetCount only returns a
 * real total when GetPageData has already run in the same request. The ManageBOL page does its
 * loading, saving and deleting through ManageItemHelper with ManageItemEnum.BOL, and a dropdown
 * value of "-1" stands for an item that has not been saved yet.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;
using WeltaZo.BLL;
using System.Web.Security;
using WeltaZo.Web.Components;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Helpers;
using ClosedXML.Excel;
using System.Web.UI.HtmlControls;
using System.Web.WebPages;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Web.ManageItems
{
    /// <summary>
    /// Holds one page of hazmat rows together with the count of every matching row, so a caller can
    /// size a pager without fetching all rows.
    /// </summary>
    class HazmatItemPagedData
    {
        /// <summary>
        /// Contains only the rows of the requested page.
        /// </summary>
        public WeltaZo.Plugins.dsBaseClass.HazmatDataSet.HazmatTableDataTable data;
        /// <summary>
        /// Counts all rows that match the site and filter, across every page; it is filled from the
        /// second result set of the filter procedure.
        /// </summary>
        public int TotalRecords;
    }

    /// <summary>
    /// The two methods share no fields; they pass the total only through HttpContext.Current.Items,
    /// which lasts for one request.
    /// </summary>
    class HazmatItemPagedFinder
    {
        /// <summary>
        /// Ignores both of its arguments and returns the total that GetPageData saved earlier in
        /// this request. When GetPageData has not run, the item is missing, the "is int" test fails
        /// and the result is 0.
        /// </summary>
        public int GetCount(string siteName, string filterText)
        {
            object s = HttpContext.Current.Items["HazmatItemPagedFinder.GetPageData"];
            if (s is int)
            {
                int result = (int)s;
                return (result);
            }
            return (0);
        }

        /// <summary>
        /// Turns a zero-based start index and a page size into one-based inclusive row bounds. For
        /// example, startRowIndex 20 with maximumRows 10 asks for rows 21 through 30.
        /// </summary>
        public System.Data.DataTable GetPageData(string siteName, string filterText, int startRowIndex, int maximumRows)
        {
            HazmatItemPagedData ires = HazmatItemDataSource.GetDataBySiteNameFiltered(siteName, filterText,
                                startRowIndex + 1, startRowIndex + maximumRows);
            // This key must match the key that GetCount reads, or GetCount will always return 0.
            HttpContext.Current.Items["HazmatItemPagedFinder.GetPageData"] = ires.TotalRecords;
            return (ires.data);
        }
    }

    /// <summary>
    /// Holds static database methods for hazmat items. Each method opens its own connection from
    /// DataSources.WeltaZo and disposes it before returning.
    /// </summary>
    class HazmatItemDataSource
    {
        #region HTML Data Source
        /// <summary>
        /// Sends every column of the row to the pelreto_SaveHazmatItem procedure; the procedure
        /// decides whether the row is inserted or updated. The parameter list has to stay in step
        /// with the procedure's declared parameters, so a column added to one side must be added to
        /// the other.
        /// </summary>
        public static void AddOrSave(WeltaZo.Plugins.dsBaseClass.HazmatDataSet.HazmatTableRow row)
        {
            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand("pelreto_SaveHazmatItem", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@SiteName", row.SiteName);
                    cmd.Parameters.AddWithValue("@GHItemLookupID", row.GHItemLookupID);
                    cmd.Parameters.AddWithValue("@GHRegulationIndicator", row.GHRegulationIndicator);
                    cmd.Parameters.AddWithValue("@GHProperShippingName", row.GHProperShippingName);
                    cmd.Parameters.AddWithValue("@GHTechnicalName", row.GHTechnicalName);
                    cmd.Parameters.AddWithValue("@GHClassDivisionNumber", row.GHClassDivisionNumber);
                    cmd.Parameters.AddWithValue("@GHSubriskClass", row.GHSubriskClass);
                    cmd.Parameters.AddWithValue("@GHUNIDNumber", row.GHUNIDNumber);
                    cmd.Parameters.AddWithValue("@GHADRItemNumber", row.GHADRItemNumber);
                    cmd.Parameters.AddWithValue("@GHQuantity", row.GHQuantity);
                    cmd.Parameters.AddWithValue("@GHUnitOfMeasure", row.GHUnitOfMeasure);
                    cmd.Parameters.AddWithValue("@GHRegulatoryQuantityCode", row.GHRegulatoryQuantityCode);
                    cmd.Parameters.AddWithValue("@GHReportableQuantity", row.GHReportableQuantity);
                    cmd.Parameters.AddWithValue("@GHPackingType", row.GHPackingType);
                    cmd.Parameters.AddWithValue("@GHPackingGroup", row.GHPackingGroup);
                    cmd.Parameters.AddWithValue("@GHPackingInstructions", row.GHPackingInstructions);
                    cmd.Parameters.AddWithValue("@GHPackagingType", row.GHPackagingType);
                    cmd.Parameters.AddWithValue("@GHLabelsRequired", row.GHLabelsRequired);
                    cmd.Parameters.AddWithValue("@GHTransportationMode", row.GHTransportationMode);
                    cmd.Parameters.AddWithValue("@GHHandlingInformation", row.GHHandlingInformation);
                    cmd.Parameters.AddWithValue("@GHAuthorizedContactName", row.GHAuthorizedContactName);
                    cmd.Parameters.AddWithValue("@GHAuthorizedContactTitle", row.GHAuthorizedContactTitle);
                    cmd.Parameters.AddWithValue("@GHEmergencyPhone", row.GHEmergencyPhone);
                    cmd.Parameters.AddWithValue("@GHPlaceOfSignature", row.GHPlaceOfSignature);
                    // This parameter is always sent as 0, whatever value the row holds for
                    // packages in shipment.
                    cmd.Parameters.AddWithValue("@GHDGPackagesInShipment", 0);
                    cmd.Parameters.AddWithValue("@GHCargoAircraftOnlyFlag", row.GHCargoAircraftOnlyFlag);
                    cmd.Parameters.AddWithValue("@GHConcentrationPercent", row.GHConcentrationPercent);
                    cmd.Parameters.AddWithValue("@GHAllPackedInOneFlag", row.GHAllPackedInOneFlag);
                    cmd.Parameters.AddWithValue("@GHOverpackFlag", row.GHOverpackFlag);
                    cmd.Parameters.AddWithValue("@GHNumberOfOverpacks", row.GHNumberOfOverpacks);
                    cmd.Parameters.AddWithValue("@GHConsignOfOverpacks", row.GHConsignOfOverpacks);
                    cmd.Parameters.AddWithValue("@GHOuterContPackingType", row.GHOuterContPackingType);
                    cmd.Parameters.AddWithValue("@GHDGAuthorization", row.GHDGAuthorization);
                    cmd.Parameters.AddWithValue("@GHRARadionuclideName", row.GHRARadionuclideName);
                    cmd.Parameters.AddWithValue("@GHRAActivity", row.GHRAActivity);
                    cmd.Parameters.AddWithValue("@GHRAActivityMeasurement", row.GHRAActivityMeasurement);
                    cmd.Parameters.AddWithValue("@GHTransportIndex", row.GHTransportIndex);
                    cmd.Parameters.AddWithValue("@GHSurfaceReading", row.GHSurfaceReading);
                    cmd.Parameters.AddWithValue("@GHDimUnits", row.GHDimUnits);
                    cmd.Parameters.AddWithValue("@GHPhysicalForm", row.GHPhysicalForm);
                    cmd.Parameters.AddWithValue("@GHChemicalFormFormula", row.GHChemicalFormFormula);
                    cmd.Parameters.AddWithValue("@GHRAMaterialsIndicator", row.GHRAMaterialsIndicator);
                    cmd.Parameters.AddWithValue("@GHResponsibleParty", row.GHResponsibleParty);
                    cmd.Parameters.AddWithValue("@GHInfectiousPhone", row.GHInfectiousPhone);
                    cmd.Parameters.AddWithValue("@GHA81Flag", row.GHA81Flag);
                    cmd.Parameters.AddWithValue("@GHDGPackageLength", row.GHDGPackageLength);
                    cmd.Parameters.AddWithValue("@GHDGPackageWidth", row.GHDGPackageWidth);
                    cmd.Parameters.AddWithValue("@GHDGPackageHeight", row.GHDGPackageHeight);
                    cmd.Parameters.AddWithValue("@GHEmergencyPhoneContact", row.GHEmergencyPhoneContact);
                    cmd.Parameters.AddWithValue("@GHQValue", row.GHQValue);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes the hazmat rows that match both the site and the lookup ID. A null siteName is
        /// sent as an empty string, and when no row matches nothing changes.
        /// </summary>
        public static void DeleteByLookupID(string siteName, string lookupID)
        {
            // This is a text batch with ? placeholders. OLE DB binds these by position, so the
            // parameter names below are ignored and only the order in which parameters are added
            // matters.
            string sqlText = "if exists(select 1 from rstGlobalHazmat where SiteName = ? and GHItemLookupID = ?) begin \r\n" +
                "\tdelete from rstGlobalHazmat where SiteName = ? and GHItemLookupID = ?\r\n" +
                "end ";

            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(sqlText, conn))
                {
                    cmd.CommandType = CommandType.Text;
                    // The first site and lookup pair fills the two markers in the exists test, and
                    // the second pair fills the two in the delete. Each ? needs its own parameter,
                    // so the values are added twice.
                    cmd.Parameters.AddWithValue("@siteNameA", siteName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@lookupIDA", lookupID);
                    cmd.Parameters.AddWithValue("@siteNameB", siteName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@lookupIDB", lookupID);
                    cmd.ExecuteNonQuery();
                }
            }

        }

        /// <summary>
        /// Despite their names, currentPage and endPage are one-based inclusive row bounds, for
        /// example 21 and 30 as computed by GetPageData. The procedure must return two result sets:
        /// first the page rows, then a single row whose first column holds the total count.
        /// </summary>
        public static HazmatItemPagedData GetDataBySiteNameFiltered(string siteName, string filterText,
            int currentPage, int endPage)
        {
            string sqlText = "pelreto_FilterHazmatItems";
            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(sqlText, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // A null siteName becomes an empty string, while filterText is passed on
                    // unchanged.
                    cmd.Parameters.AddWithValue("@siteName", siteName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@criteria", filterText);
                    cmd.Parameters.AddWithValue("@pageBegin", currentPage);
                    cmd.Parameters.AddWithValue("@pageEnd", endPage);
                    using (OleDbDataReader rdr = cmd.ExecuteReader())
                    {
                        HazmatItemPagedData ires = new HazmatItemPagedData();
                        ires.data = new HazmatDataSet.HazmatTableDataTable();
                        // Copies each column of the first result set into a typed row. Text
                        // columns use ToString, which turns DBNull into an empty string. Numeric
                        // and flag columns go through GetDecimalOrZero, GetNumberOrZero and
                        // GetIndicator instead.
                        while (rdr.Read())
                        {
                            WeltaZo.Plugins.dsBaseClass.HazmatDataSet.HazmatTableRow row = ires.data.NewHazmatTableRow();
                            {
                                row.SiteName = rdr["SiteName"].ToString();
                                row.GHItemLookupID = rdr["GHItemLookupID"].ToString();
                                row.GHRegulationIndicator = rdr["GHRegulationIndicator"].ToString();
                                row.GHProperShippingName = rdr["GHProperShippingName"].ToString();
                                row.GHTechnicalName = rdr["GHTechnicalName"].ToString();
                                row.GHClassDivisionNumber = rdr["GHClassDivisionNumber"].ToString();
                                row.GHSubriskClass = rdr["GHSubriskClass"].ToString();
                                row.GHUNIDNumber = rdr["GHUNIDNumber"].ToString();
                                row.GHADRItemNumber = rdr["GHADRItemNumber"].ToString();
                                row.GHQuantity = rdr["GHQuantity"].GetDecimalOrZero();
                                row.GHUnitOfMeasure = rdr["GHUnitOfMeasure"].ToString();
                                row.GHReportableQuantity = rdr["GHReportableQuantity"].ToString();
                                row.GHPackingType = rdr["GHPackingType"].ToString();
                                row.GHPackingGroup = rdr["GHPackingGroup"].ToString();
                                row.GHPackingInstructions = rdr["GHPackingInstructions"].ToString();
                                row.GHPackagingType = rdr["GHPackagingType"].ToString();
                                row.GHLabelsRequired = rdr["GHLabelsRequired"].ToString();
                                row.GHTransportationMode = rdr["GHTransportationMode"].ToString();
                                row.GHHandlingInformation = rdr["GHHandlingInformation"].ToString();
                                row.GHAuthorizedContactName = rdr["GHAuthorizedContactName"].ToString();
                                row.GHAuthorizedContactTitle = rdr["GHAuthorizedContactTitle"].ToString();
                                row.GHEmergencyPhone = rdr["GHEmergencyPhone"].ToString();
                                row.GHPlaceOfSignature = rdr["GHPlaceOfSignature"].ToString();
                                row.GHDGPackagesInShipment = rdr["GHDGPackagesInShipment"].GetNumberOrZero();
                                row.GHCargoAircraftOnlyFlag = rdr["GHCargoAircraftOnlyFlag"].GetIndicator();
                                row.GHConcentrationPercent = rdr["GHConcentrationPercent"].GetNumberOrZero();
                                row.GHAllPackedInOneFlag = rdr["GHAllPackedInOneFlag"].GetIndicator();
                                row.GHOverpackFlag = rdr["GHOverpackFlag"].GetIndicator();
                                row.GHNumberOfOverpacks = rdr["GHNumberOfOverpacks"].GetNumberOrZero();
                                row.GHConsignOfOverpacks = rdr["GHConsignOfOverpacks"].ToString();
                                row.GHOuterContPackingType = rdr["GHOuterContPackingType"].ToString();
                                row.GHDGAuthorization = rdr["GHDGAuthorization"].ToString();
                                row.GHRARadionuclideName = rdr["GHRARadionuclideName"].ToString();
                                // The result of GetNumberOrZero is cast to decimal because
                                // GHRAActivity is a decimal column.
                                row.GHRAActivity = (decimal)rdr["GHRAActivity"].GetNumberOrZero();
                                row.GHRAActivityMeasurement = rdr["GHRAActivityMeasurement"].ToString();
                                row.GHTransportIndex = rdr["GHTransportIndex"].GetNumberOrZero();
                                row.GHSurfaceReading = rdr["GHSurfaceReading"].ToString();
                                row.GHDimUnits = rdr["GHDimUnits"].ToString();
                                row.GHPhysicalForm = rdr["GHPhysicalForm"].ToString();
                                row.GHChemicalFormFormula = rdr["GHChemicalFormFormula"].ToString();
                                row.GHRAMaterialsIndicator = rdr["GHRAMaterialsIndicator"].ToString();
                                row.GHResponsibleParty = rdr["GHResponsibleParty"].ToString();
                                row.GHInfectiousPhone = rdr["GHInfectiousPhone"].ToString();
                                row.GHA81Flag = rdr["GHA81Flag"].GetIndicator();
                                row.GHDGPackageLength = rdr["GHDGPackageLength"].GetNumberOrZero();
                                row.GHDGPackageWidth = rdr["GHDGPackageWidth"].GetNumberOrZero();
                                row.GHDGPackageHeight = rdr["GHDGPackageHeight"].GetNumberOrZero();
                                row.GHEmergencyPhoneContact = rdr["GHEmergencyPhoneContact"].ToString();
                                row.GHRegulatoryQuantityCode = rdr["GHRegulatoryQuantityCode"].ToString();
                                row.GHQValue = rdr["GHQValue"].GetDecimalOrZero();
                            }
                            ires.data.AddHazmatTableRow(row);
                        }
                        // Moves to the second result set and reads its first row. The cast to int
                        // needs the procedure to return the count as a 32-bit integer. If that
                        // result set is missing or empty, reading rdr[0] throws.
                        rdr.NextResult();
                        rdr.Read();
                        ires.TotalRecords = (int)rdr[0];
                        // Returning from inside the using blocks still disposes the reader, the
                        // command and the connection.
                        return ires;
                    }
                }
            }

        }


        #endregion HTML Data Source
    }

    /// <summary>
    /// Gives the hazmat columns as plain properties, with the same names and mostly the same types
    /// as the typed row filled above. GHQValue is the only nullable member, whereas the reader path
    /// turns a missing value into zero.
    /// </summary>
    class HazmatItemDto
    {
        public string SiteName { get; set; }
        public string GHItemLookupID { get; set; }
        public string GHRegulationIndicator { get; set; }
        public string GHProperShippingName { get; set; }
        public string GHTechnicalName { get; set; }
        public string GHClassDivisionNumber { get; set; }
        public string GHSubriskClass { get; set; }
        public string GHUNIDNumber { get; set; }
        public string GHADRItemNumber { get; set; }
        public decimal GHQuantity { get; set; }
        public string GHUnitOfMeasure { get; set; }
        public string GHReportableQuantity { get; set; }
        public string GHPackingType { get; set; }
        public string GHPackingGroup { get; set; }
        public string GHPackingInstructions { get; set; }
        public string GHPackagingType { get; set; }
        public string GHLabelsRequired { get; set; }
        public string GHTransportationMode { get; set; }
        public string GHHandlingInformation { get; set; }
        public string GHAuthorizedContactName { get; set; }
        public string GHAuthorizedContactTitle { get; set; }
        public string GHEmergencyPhone { get; set; }
        public string GHPlaceOfSignature { get; set; }
        public int GHDGPackagesInShipment { get; set; }
        public bool GHCargoAircraftOnlyFlag { get; set; }
        public int GHConcentrationPercent { get; set; }
        public bool GHAllPackedInOneFlag { get; set; }
        public bool GHOverpackFlag { get; set; }
        public int GHNumberOfOverpacks { get; set; }
        public string GHConsignOfOverpacks { get; set; }
        public string GHOuterContPackingType { get; set; }
        public string GHDGAuthorization { get; set; }
        public string GHRARadionuclideName { get; set; }
        public decimal GHRAActivity { get; set; }
        public string GHRAActivityMeasurement { get; set; }
        public int GHTransportIndex { get; set; }
        public string GHSurfaceReading { get; set; }
        public string GHDimUnits { get; set; }
        public string GHPhysicalForm { get; set; }
        public string GHChemicalFormFormula { get; set; }
        public string GHRAMaterialsIndicator { get; set; }
        public string GHResponsibleParty { get; set; }
        public string GHInfectiousPhone { get; set; }
        public bool GHA81Flag { get; set; }
        public int GHDGPackageLength { get; set; }
        public int GHDGPackageWidth { get; set; }
        public int GHDGPackageHeight { get; set; }
        public string GHEmergencyPhoneContact { get; set; }
        public decimal? GHQValue { get; set; }
        public string GHRegulatoryQuantityCode { get; set; }
    }


    /// <summary>
    /// Lets the user edit bill-of-lading items for the current site. All loading, saving and
    /// deleting go through ManageItemHelper with ManageItemEnum.BOL. In ddlSelect, the value "-1"
    /// marks an unsaved item, and the other values are numeric item keys.
    /// </summary>
    [ViewableFormAttribute("Bill of Lading Items", "ManageItems/ManageBOLItems", true)]
    public class ManageBOL : BasePage
    {
        /// <summary>
        /// These protected fields are bound to controls with the same IDs in the page markup, so
        /// renaming either side breaks that link.
        /// </summary>
        protected HtmlForm Form1;
        protected dsHeaderLite dsHeader;
        protected DropDownList ddlSelect;
        protected TextBox GBOLItemLookupID;
        protected TextBox GBOLShippingUnits;
        protected TextBox GBOLShippingUnitsUOM;
        protected TextBox GBOLSubUnits;
        protected TextBox GBOLSubUnitsUOM;
        protected TextBox GBOLDescription;
        protected TextBox GBOLItemReference;
        protected TextBox GBOLNmfcItem;
        protected TextBox GBOLWeight;
        protected DropDownList ddlClass;
        protected CheckBox ContainsHazmat;
        protected TextBox GBOLHazmatContact;
        protected TextBox GBOLHazmatPhone;
        protected Button btnSave;
        protected Button btnDelete;
        protected Button DeleteCommand;
        protected Label PageFeedBack;

        /// <summary>
        /// On the first request, fills the item list, selects the item named by the itemLookupid
        /// query value, and loads its fields. The lookup ID box is left editable only for a new
        /// item. The delete-confirm script is registered on every request, including postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            object siteName = Session["SiteName"];
            if (!IsPostBack)
            {
                ManageItemHelper.FillList(CurrentSiteName, ddlSelect, ManageItemEnum.BOL);
                if (Request.QueryString["itemLookupid"] != null)
                {
                    // Matching is done by text, not value, because the query string carries the
                    // lookup ID and not the numeric key. If no entry has that text, nothing is
                    // explicitly selected.
                    SetListSelectionText(ddlSelect, Server.HtmlDecode(Request.QueryString["itemLookupid"]));
                    // s=1 is added by the redirect in btnSave_Click, so the saved message appears
                    // only after a successful save.
                    if (Request.QueryString["s"] != null && Request.QueryString["s"] == "1")
                    {
                        SetMessage(string.Format("Saved item {0}", ddlSelect.SelectedItem.Text));
                    }
                }
                SetData(ddlSelect.SelectedValue);
                GBOLItemLookupID.Enabled = ddlSelect.SelectedValue == "-1";
            }
            SetConfirmState();
        }

        /// <summary>
        /// Registers the startup script under the key "deleteConfirm". ClientScriptManager ignores
        /// a second registration with the same type and key, so calling this on every request is
        /// harmless. InitDeleteConfirm must be defined by script on the page.
        /// </summary>
        private void SetConfirmState()
        {
            base.ClientScript.RegisterClientScriptBlock(typeof(Page), "deleteConfirm",
                "$(document).ready(function() { InitDeleteConfirm();});", true);
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {

        }

        /// <summary>
        /// For "-1" it clears the form. Otherwise it parses the id as an int, which throws on
        /// non-numeric text, and loads that item. If the item is missing, it shows a message and
        /// leaves the fields as they were. If found, it copies the first row into the controls and
        /// locks the lookup ID.
        /// </summary>
        private void SetData(string id)
        {
            if (id == "-1")
            {
                ResetForm();
                return;
            }
            DataTable dt = ManageItemHelper.GetItem(int.Parse(id), ManageItemEnum.BOL);
            if (dt == null || dt.Rows.Count == 0)
            {
                SetMessage(string.Format("Unable to find item id: {0}", id));
                return;
            }
            GBOLItemLookupID.Text = dt.Rows[0]["GBOLItemLookupID"].ToString();
            // The delete button's tooltip names the loaded item, and ResetForm clears it again for
            // a new item.
            btnDelete.ToolTip = "Delete item " + GBOLItemLookupID.Text;
            GBOLShippingUnits.Text = dt.Rows[0]["GBOLShippingUnits"].ToString();
            GBOLShippingUnitsUOM.Text = dt.Rows[0]["GBOLShippingUnitsUOM"].ToString();
            GBOLSubUnits.Text = dt.Rows[0]["GBOLSubUnits"].ToString();
            GBOLSubUnitsUOM.Text = dt.Rows[0]["GBOLSubUnitsUOM"].ToString();
            GBOLDescription.Text = dt.Rows[0]["GBOLDescriptionOfGoods"].ToString();
            GBOLItemReference.Text = dt.Rows[0]["GBOLItemReference"].ToString();
            GBOLNmfcItem.Text = dt.Rows[0]["GBOLNmfcItem"].ToString();
            GBOLWeight.Text = dt.Rows[0]["GBOLWeight"].ToString();
            SetListSelectionText(ddlClass, dt.Rows[0]["GBOLFreightClass"].ToString());
            // A null flag counts as unchecked. Any other value goes through Convert.ToBoolean.
            ContainsHazmat.Checked = (dt.Rows[0]["GBOLHazmatFlag"] != DBNull.Value && Convert.ToBoolean(dt.Rows[0]["GBOLHazmatFlag"]));
            GBOLHazmatContact.Text = dt.Rows[0]["GBOLHazmatContact"].ToString();
            GBOLHazmatPhone.Text = dt.Rows[0]["GBOLHazmatPhone"].ToString();
            GBOLItemLookupID.Enabled = false;
        }

        /// <summary>
        /// Clears the selection first, so at most one entry is selected; a DropDownList throws when
        /// rendered with more than one selected item. When the text is not found, the list is left
        /// with no explicit selection.
        /// </summary>
        private void SetListSelectionText(DropDownList list, string text)
        {
            list.ClearSelection();
            ListItem li = list.Items.FindByText(text);
            if (li != null)
            {
                li.Selected = true;
            }
        }

        /// <summary>
        /// Works the same way as SetListSelectionText but matches on the item value instead of the
        /// text.
        /// </summary>
        private void SetListSelectionValue(DropDownList list, string value)
        {
            list.ClearSelection();
            ListItem li = list.Items.FindByValue(value);
            if (li != null)
            {
                li.Selected = true;
            }
        }

        /// <summary>
        /// Label.Text is rendered as raw HTML, so the message is HTML-encoded first. Passing false
        /// makes the encoder use numeric character references instead of named entities.
        /// </summary>
        private void SetMessage(string message)
        {
            PageFeedBack.Text = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(message, false);
        }

        /// <summary>
        /// Does nothing without a site in the session. Index 0 is never deleted. The item is
        /// deleted by its displayed text, which is the lookup ID, and not by its numeric value.
        /// Afterwards the page always redirects to new mode.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (Session["SiteName"] == null)
                return;
            if (ddlSelect.SelectedIndex > 0)
            {
                ManageItemHelper.DeleteItem(CurrentSiteName, ddlSelect.SelectedItem.Text, ManageItemEnum.BOL);
            }
            Response.Redirect("ManageBOLItems.aspx?mode=new");
        }

        /// <summary>
        /// For a new item, it rejects a lookup ID that already appears as text in the list. It then
        /// builds a single row using the schema from GetItemTable. GlobalBOLID is filled in only
        /// when an existing item is selected, so a new item is saved without it.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (ddlSelect.SelectedValue == "-1" && ManageItemHelper.ListItemTextExists(this.ddlSelect, GBOLItemLookupID.Text))
            {
                SetMessage(string.Format("Item Lookup {0} already exists. Lookup must be unique.", GBOLItemLookupID.Text));
                return;
            }

            DataTable dt = ManageItemHelper.GetItemTable(ManageItemEnum.BOL);
            DataRow row = dt.NewRow();
            if (ddlSelect.SelectedValue != "-1")
            {
                row["GlobalBOLID"] = int.Parse(ddlSelect.SelectedValue);
            }
            row["SiteName"] = CurrentSiteName;
            row["GBOLItemLookupID"] = GBOLItemLookupID.Text;
            // Blank or invalid numbers are saved as 0, because these fields are not marked as
            // required.
            row["GBOLShippingUnits"] = GetIntValue(GBOLShippingUnits, false);
            row["GBOLShippingUnitsUOM"] = GBOLShippingUnitsUOM.Text;
            row["GBOLSubUnits"] = GetIntValue(GBOLSubUnits, false);
            row["GBOLSubUnitsUOM"] = GBOLSubUnitsUOM.Text;
            row["GBOLDescriptionOfGoods"] = GBOLDescription.Text;
            row["GBOLItemReference"] = GBOLItemReference.Text;
            row["GBOLNmfcItem"] = GBOLNmfcItem.Text;
            row["GBOLWeight"] = GetIntValue(GBOLWeight, false);
            // The freight class is saved as the selected entry's text, which SetData later matches
            // by text when it reloads the item.
            row["GBOLFreightClass"] = ddlClass.SelectedItem.Text;
            row["GBOLHazmatFlag"] = ContainsHazmat.Checked;
            row["GBOLHazmatContact"] = GBOLHazmatContact.Text;
            row["GBOLHazmatPhone"] = GBOLHazmatPhone.Text;
            dt.Rows.Add(row);
            ManageItemHelper.SaveItem(dt, ManageItemEnum.BOL);
            // The lookup ID is inserted into the query string as typed. The redirect only happens
            // when IsUrlLocalToHost accepts the URL. Otherwise the postback finishes without a
            // redirect and the current page is rendered.
            string redirectUrl = "~/ManageItems/ManageBOLItems.aspx?mode=edit&itemLookupid="
                + GBOLItemLookupID.Text + "&s=1";
            if (new HttpRequestWrapper(Request).IsUrlLocalToHost(redirectUrl))
            {
                Response.Redirect(redirectUrl);
            }

        }

        protected void ddlSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetData(ddlSelect.SelectedValue);
        }

        /// <summary>
        /// Any parse failure, whether empty text, letters, or a value outside int range such as
        /// "3000000000", returns 0 when required is false. When required is true, it throws an
        /// ArgumentException that names the control's ID.
        /// </summary>
        private int GetIntValue(TextBox ctl, bool required)
        {
            try
            {
                return int.Parse(ctl.Text);
            }
            catch (Exception)
            {
                if (required == false)
                {
                    return 0;
                }
                throw new ArgumentException(string.Format("Numberic value is required ({0})", ctl.ID));
            }
        }

        /// <summary>
        /// Only visits the direct children of Form1. Controls nested inside panels or other
        /// containers are not reset. It empties and enables every text box, which makes the lookup
        /// ID editable again, clears list selections and unchecks check boxes.
        /// </summary>
        private void ResetForm()
        {
            btnDelete.ToolTip = string.Empty;
            HtmlForm form = this.Page.FindControl("Form1") as HtmlForm;
            if (form != null)
            {
                foreach (Control c in form.Controls)
                {
                    if (c is Label)
                    {
                        (c as Label).Enabled = true;
                    }
                    if (c is TextBox)
                    {
                        (c as TextBox).Text = string.Empty;
                        (c as TextBox).Enabled = true;
                    }
                    if (c is DropDownList)
                    {
                        (c as DropDownList).ClearSelection();
                    }
                    if (c is CheckBox)
                    {
                        (c as CheckBox).Checked = false;
                    }
                }
            }
        }
    }
}
