/*
 * Lets a user build the list of hazardous-material items for the current package of a shipment
 * whose state lives in the session's dsBase object. Page_Load loads dsBase and, on the first
 * request, checks the power-user rule, fills the hazmat service radio list and the catalogue
 * dropdown, clears the edit form and binds the grid. Picking a catalogue item or a grid row's
 * Change command fills the form through SetItemSummary. Add_Click copies catalogue values plus the
 * user-edited fields into a new or matching hazmat row and adds the chosen hazmat special service
 * for the package. Remove deletes a row, and when none are left it drops the package's hazmat
 * special services and clears IsHazmat.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.dsBaseClass;
using System.Configuration;
using WeltaZo.Web.Core;
using WeltaZo.Web.Components;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Support;

namespace WeltaZo.Web
{
    public partial class PackageHazmat : SidePanelBasePage
    {
        /// <summary>
        /// Hazmat special-service names offered for carriers other than DALSALOR; also part of the set
        /// removed when the last item goes.
        /// </summary>
        static readonly string[] HazardousNames = { "Hazardous Materials", "Accessible Dangerous Goods", "Inaccessible Dangerous Goods" };
        /// <summary>
        /// DALSALOR-specific names. AllHazardousNames unions both lists, so removal clears any of them
        /// whatever the carrier is.
        /// </summary>
        static readonly string[] DalsalorHazardousNames = 
        {
            "Hazardous Materials",
            "Hazardous Materials Air Accessible",
            "Hazardous Materials Air Inaccessible",
            "International Dangerous Goods Accessible",
            "International Dangerous Goods Inaccessible",
        };

        /// <summary>
        /// Single space that FormatPackagingType returns for empty or placeholder packaging types,
        /// so the text box never gets an empty or encoded value.
        /// </summary>
        protected const string SPACE = " ";
        /// <summary>
        /// Text an empty GridView cell carries. FormatTechnicalName looks for its tail anywhere in
        /// the value, while FormatPackagingType needs an exact match.
        /// </summary>
        protected const string HTML_SPACE = "&nbsp;";
        /// <summary>
        /// URL-encoded space, which FormatPackagingType also treats as a blank packaging type.
        /// </summary>
        protected const string URL_SPACE = "%20";

        /// <summary>
        /// Shipment state read from Session["dsBase"] on every request; its hazmat and
        /// special-services tables are what this page edits.
        /// </summary>
        protected dsBaseClass dsBase;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // The form's browser autocomplete is turned off only when the
            // DisableShipmentPageBrowserAutocomplete setting equals bool.TrueString.
            if (SettingsHelper.ApplicationSettingEquals("DisableShipmentPageBrowserAutocomplete", bool.TrueString))
            {
                form1.Attributes.Add("autocomplete", "off");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The "as" cast gives null both when the session key is missing and when it holds
            // another type, and either case falls back to a new, empty dsBaseClass.
            dsBase = Session["dsBase"] as dsBaseClass;
            if (dsBase == null)
            {
                dsBase = new dsBaseClass();
            }

            // The lists and form are built only on the first GET, because rebuilding them on a
            // postback would wipe the radio choice, the dropdown selection and the typed values
            // held in view state.
            if (!Page.IsPostBack)
            {
                // With OnlyPowerUsersCanShipHazmat on, any group other than Power User or
                // Administrator (case-insensitive) gets a plain 403 text, and Response.End stops
                // the rest of the page from running.
                if (SettingsHelper.ShippingSettingEquals("OnlyPowerUsersCanShipHazmat", bool.TrueString)
                    && !CurrentUserGroup.Equals("Power User", StringComparison.OrdinalIgnoreCase)
                    && !CurrentUserGroup.Equals("Administrator", StringComparison.OrdinalIgnoreCase))
                {
                    Response.Write("Request could not be completed (403).");
                    Response.End();
                }

                // The radio options are built from the current special services first. InitItems
                // must fill the dropdown before ResetItemSummary disables the form and the grid is
                // bound.
                InitHazardousOptions();
                InitItems();
                ResetItemSummary();
                BindItemGrid();
            }

            // This runs on postbacks too, so the carrier panel's visibility always follows the
            // current TotalPackages.
            InitCarrierSpecific();
        }

        /// <summary>
        /// The grid binds straight to the session's hazmat table, so every add or remove must
        /// rebind for the change to show.
        /// </summary>
        protected void BindItemGrid()
        {
            ItemGridView.DataSource = dsBase.HazmatDataSet.HazmatTable;
            ItemGridView.DataBind();
        }

        /// <summary>
        /// Empties every form field and disables the editable controls, Cancel and Add, so nothing
        /// can be saved until SetItemSummary loads an item. It also puts the button caption back to
        /// "Add", which ends any edit started by the grid's Change command.
        /// </summary>
        protected void ResetItemSummary()
        {
            ItemID.Value = string.Empty;
            ItemTechnicalName.Text = string.Empty;
            ItemProperShippingName.Text = string.Empty;
            ItemClassDivisionNumber.Text = string.Empty;
            ItemSubClassRisk.Text = string.Empty;
            ItemUNID.Text = string.Empty;
            ItemLabelsRequired.Text = string.Empty;
            ItemPackingInstructions.Text = string.Empty;
            ItemPackagingType.Text = string.Empty;
            ItemQuantity.Text = string.Empty;
            ddlUnitOfMeasure.ClearSelection();

            ItemTechnicalName.Enabled = false;
            ItemPackagingType.Enabled = false;
            ItemQuantity.Enabled = false;
            ddlUnitOfMeasure.Enabled = false;
            Cancel.Enabled = false;
            Add.Enabled = false;
            Add.Text = "Add";
        }

        /// <summary>
        /// Offers only those carrier-specific hazmat names that the site's available special
        /// services include, keeping the array order. When no services are available, it shows a
        /// single disabled "Hazardous Materials" option. It then marks any option whose name
        /// already appears anywhere in the special-services table.
        /// </summary>
        protected void InitHazardousOptions()
        {
            var names = this.SelectHazardousNames();

            rblHazardousOptions.Items.Clear();
            var available = SpecialServiceContent.GetAvailable(dsBase.SiteName, dsBase.RequestedService);
            if (available.HasRows())
            {
                foreach (var hn in names)
                {
                    // Matches against the SpecialServiceName column, ignoring case, so "hazardous
                    // materials" in the data still offers the option.
                    if (available.Tables[0].AsEnumerable().Any(x => x["SpecialServiceName"].ToString().Equals(hn, StringComparison.OrdinalIgnoreCase)))
                    {
                        rblHazardousOptions.Items.Add(hn);
                    }
                }
            }
            else
            {
                rblHazardousOptions.Items.Add("Hazardous Materials");
                rblHazardousOptions.Enabled = false;
            }
            rblHazardousOptions.SelectedIndex = 0;

            // This second pass runs after SelectedIndex = 0, so an option that is already in use
            // is marked on top of the default first choice.
            foreach (var hn in names)
            {
                if (dsBase.SpecialServicesDataSet.SpecialServicesTable.AsEnumerable().Any(x => x.SpecialServiceName.Equals(hn, StringComparison.OrdinalIgnoreCase)))
                {
                    var item = rblHazardousOptions.Items.FindByValue(hn);
                    if (item != null)
                    {
                        item.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// The carrier panel shows only when all three hold: the carrier is FDX (case-insensitive),
        /// the ShowFdxDHPackagesInShipment app setting parses as true, and there is more than one
        /// package. A missing or unparseable setting keeps it hidden.
        /// </summary>
        protected void InitCarrierSpecific()
        {
            // Hidden first, so any failed condition below leaves it hidden on every request.
            CarrierContent.Visible = false;

            bool show_fdx;
            if (string.Compare("FDX", dsBase.CarrierAbbrev, ignoreCase: true) == 0 && bool.TryParse(ConfigurationManager.AppSettings["ShowFdxDHPackagesInShipment"], out show_fdx))
            {
                if (show_fdx && dsBase.TotalPackages > 1)
                {
                    CarrierContent.Visible = true;
                }
            }
        }

        /// <summary>
        /// Fills the catalogue dropdown from the site's global hazmat records, using each
        /// GHItemLookupID as both text and value. A placeholder with an empty value goes at index
        /// 0. If there are no records, the dropdown is left as it was. The detail view gets an
        /// empty dictionary so it renders no rows until an item is chosen.
        /// </summary>
        protected void InitItems()
        {
            var FilteredDataSet = new dsSpecialServices().GetAllGlobalHazmat(dsBase.SiteName);
            if (FilteredDataSet.Tables.Count > 0 && FilteredDataSet.Tables[0].Rows.Count > 0)
            {
                ddlHazmatItems.Items.Clear();
                // The empty value of this placeholder is what makes SetItemSummary() see "no item"
                // and what makes Add_Click report an unknown item.
                ddlHazmatItems.Items.Add(new ListItem("-- Select -- ", ""));

                var options = FilteredDataSet.Tables[0]
                    .AsEnumerable()
                    .Select(x => new ListItem(x["GHItemLookupID"].ToString()))
                    .ToArray();

                if (options.Count() > 0)
                {
                    ddlHazmatItems.Items.AddRange(options);
                }
            }

            ItemDetailView.DataSource = new Dictionary<string, string>();
            ItemDetailView.DataBind();
        }

        /// <summary>
        /// Rebuilds the form from the current dropdown choice and the typed technical name, unit
        /// and packaging type. The placeholder at index 0 gives an empty id and therefore a cleared
        /// form. Quantity is passed empty, so the catalogue quantity is used.
        /// </summary>
        protected void SetItemSummary()
        {
            SetItemSummary(
                (ddlHazmatItems.SelectedIndex > 0 ? ddlHazmatItems.SelectedItem.Text : string.Empty), 
                new UserEditItem
                { 
                    TechnicalName = ItemTechnicalName.Text,
                    Quantity = string.Empty,
                    UnitOfMeasure = ddlUnitOfMeasure.SelectedValue,
                    PackagingType = ItemPackagingType.Text
                });
        }

        /// <summary>
        /// Clears the form first so that no field keeps a value from an earlier item, then loads
        /// the catalogue record for the id into the detail view and the summary fields. Editable
        /// fields prefer the matching value in current when it is not blank. For example, a
        /// PackagingType of "Drum" against a catalogue "Box" shows "Drum", while a blank one shows
        /// "Box". A blank id leaves the form disabled with empty details.
        /// </summary>
        protected void SetItemSummary(string id, UserEditItem current)
        {
            ResetItemSummary();

            if (string.IsNullOrWhiteSpace(id))
            {
                ItemDetailView.DataSource = new Dictionary<string, string>();
                ItemDetailView.DataBind();
                return;
            }

            var source = new dsSpecialServices().SetGlobalHazmatProperties(CurrentSiteName, id);
            ItemDetailView.DataSource = source.ToStringDictionary();
            ItemDetailView.DataBind();

            // The hidden field carries the id across the postback to Add_Click and
            // GetNewOrExistingHazmatItem, which use it before the dropdown value.
            ItemID.Value = id;
            ItemProperShippingName.Text = Util.FormMessage(source.GHProperShippingName);
            // A technical name taken from the grid or typed by the user wins; an empty or "&nbsp;"
            // one falls back to the catalogue's GHTechnicalName.
            ItemTechnicalName.Text = Util.FormMessage((string.IsNullOrWhiteSpace(FormatTechnicalName(current.TechnicalName)) ? source.GHTechnicalName : current.TechnicalName));
            ItemClassDivisionNumber.Text = Util.FormMessage(source.GHClassDivisionNumber);
            ItemSubClassRisk.Text = Util.FormMessage(source.GHSubriskClass);
            ItemUNID.Text = Util.FormMessage(source.GHUNIDNumber);
            ItemLabelsRequired.Text = Util.FormMessage(source.GHLabelsRequired);
            ItemPackingInstructions.Text = Util.FormMessage(source.GHPackingInstructions);
            // FormatPackagingType turns a blank or an encoded-space result into a single space.
            ItemPackagingType.Text = FormatPackagingType(SelectFirst(current.PackagingType, source.GHPackagingType));
            ItemQuantity.Text = Util.FormMessage(SelectFirst(current.Quantity, source.GHQuantity.ToString()));
            // The unit is chosen by matching the list item's value, first the user's unit and
            // otherwise the catalogue's unit.
            AppHelper.SetListSelectionByValue(ddlUnitOfMeasure, SelectFirst(current.UnitOfMeasure, source.GHUnitOfMeasure));

            // Editing becomes possible only once an item has loaded; ResetItemSummary turns these
            // controls off again.
            ItemTechnicalName.Enabled = true;
            ItemPackagingType.Enabled = true;
            ItemQuantity.Enabled = true;
            ddlUnitOfMeasure.Enabled = true;
            Cancel.Enabled = true;
            Add.Enabled = true;
        }

        /// <summary>
        /// Gives an empty string for blank input or for any value containing the non-breaking-space
        /// entity, and otherwise the FormMessage result. In this file the result is only tested for
        /// blankness.
        /// </summary>
        protected string FormatTechnicalName(string technicalName)
        {
            if (string.IsNullOrWhiteSpace(technicalName))
            {
                return string.Empty;
            }

            // HTML_SPACE.Substring(1) is "nbsp;", so any technical name containing it, such as a
            // grid cell rendered as "&nbsp;" for an empty value, counts as empty and the catalogue
            // name is used instead.
            if (technicalName.IndexOf(HTML_SPACE.Substring(1), 0, StringComparison.OrdinalIgnoreCase) > -1)
            {
                return string.Empty;
            }

            return Util.FormMessage(technicalName);
        }

        /// <summary>
        /// Maps the three blank forms to one space. For example, "" becomes " ", "&amp;nbsp;"
        /// becomes " ", "%20" becomes " ", and "Drum" becomes FormMessage("Drum"). The comparisons
        /// are exact and case-sensitive, so "&amp;NBSP;" goes to FormMessage.
        /// </summary>
        protected string FormatPackagingType(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return SPACE;
            }

            if (value == HTML_SPACE)
            {
                return SPACE;
            }

            if (value == URL_SPACE)
            {
                return SPACE;
            }

            return Util.FormMessage(value);
        }

        /// <summary>
        /// Returns the first argument that is not null or whitespace, or an empty string. For
        /// example, SelectFirst("", " ", "kg") gives "kg", and SelectFirst(null, "") gives "".
        /// </summary>
        protected string SelectFirst(params string[] values)
        {
            if (values == null || values.Length == 0)
            {
                return string.Empty;
            }

            return values.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x)) ?? string.Empty;
        }

        protected void ddlHazmatItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The empty UserEditItem makes every field come from the catalogue, and the reset
            // inside SetItemSummary leaves the button as "Add".
            SetItemSummary(ddlHazmatItems.SelectedItem.Text, new UserEditItem());
        }

        protected void Cancel_Click(object sender, EventArgs e)
        {
            // Clears both the dropdown and the hidden ItemID, so a later Add has no item to save.
            ddlHazmatItems.ClearSelection();
            ResetItemSummary();
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            try
            {
                // The hidden ItemID set by SetItemSummary comes first, then the dropdown value.
                // When both are empty, as with the placeholder, the user sees an error and nothing
                // changes.
                var id = SelectFirst(ItemID.Value, ddlHazmatItems.SelectedItem.Value);
                if (string.IsNullOrEmpty(id))
                {
                    ClientScript.RegisterStartupScript(GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('error', 'Unknow item', 1);});", true);
                    return;
                }

                var technicalName = ItemTechnicalName.Text;

                // NOTE: ItemTechnicalName.Text will have the exact text entered by the user (cleaning not needed or required
                var available = new dsSpecialServices();
                // The catalogue record is loaded again here because most of the row's fields are
                // copied from it rather than from the form.
                var source = available.SetGlobalHazmatProperties(CurrentSiteName, id);

                bool isNew;
                var target = GetNewOrExistingHazmatItem(out isNew);

                // Only an existing row can have a stored file. PackageHazmatHelper.DeleteIfExists
                // keys that file by site, order, shipment, package, proper shipping name and
                // technical name, so a changed name means the old key has to go.
                if (!isNew)
                {
                    if (string.Compare(target.GHProperShippingName, source.GHProperShippingName, ignoreCase: true) != 0 ||
                        string.Compare(target.GHTechnicalName, source.GHTechnicalName, ignoreCase: true) != 0)
                    {
                        // NOTE: There were changes made by the user to the PSN or TechName, delete the original logfile
                        PackageHazmatHelper.DeleteIfExists(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage, target.GHProperShippingName, target.GHTechnicalName);
                    }

                    if (string.Compare(technicalName, source.GHTechnicalName, ignoreCase: true) != 0)
                    {
                        // NOTE: There was a change made to the TechName value only
                        PackageHazmatHelper.DeleteIfExists(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage, target.GHProperShippingName, technicalName);
                    }
                }

                // The row takes its quantity, unit, packaging type, technical name and DG package
                // count from the form; every other field comes from the catalogue record.
                target.SiteName = CurrentSiteName;
                target.GHRegulationIndicator = source.GHRegulationIndicator;
                target.GHProperShippingName = source.GHProperShippingName;
                target.GHTechnicalName = technicalName;
                target.GHClassDivisionNumber = source.GHClassDivisionNumber;
                target.GHSubriskClass = source.GHSubriskClass;
                target.GHUNIDNumber = source.GHUNIDNumber;
                target.GHADRItemNumber = source.GHADRItemNumber;
                target.GHQuantity = ItemQuantity.Text.MakeDecimalOrZero();
                target.GHUnitOfMeasure = ddlUnitOfMeasure.SelectedValue;
                target.GHReportableQuantity = source.GHReportableQuantity;
                target.GHAllPackedInOneFlag = source.GHAllPackedInOneFlag;
                // GHQValue is copied only when the catalogue says all packed in one; otherwise an
                // existing row keeps its earlier value.
                if (source.GHAllPackedInOneFlag) { target.GHQValue = source.GHQValue.MakeDecimalOrZero(); }
                // The overpack fields are set only when the catalogue indicator is on. An off
                // indicator leaves whatever the row already held.
                if (source.GHConsignOfOverpacks.GetIndicator()) { target.GHConsignOfOverpacks = "Y"; target.GHOverpackFlag = true; }
                target.GHPackingType = source.GHPackingType;
                target.GHPackingGroup = source.GHPackingGroup;
                target.GHPackingInstructions = source.GHPackingInstructions;
                target.GHPackagingType = ItemPackagingType.Text;
                target.GHLabelsRequired = source.GHLabelsRequired;
                target.GHTransportationMode = source.GHTransportationMode;
                target.GHCargoAircraftOnlyFlag = source.GHCargoAircraftOnlyFlag;
                target.GHHandlingInformation = source.GHHandlingInformation;
                target.GHAuthorizedContactName = source.GHAuthorizedContactName;
                target.GHAuthorizedContactTitle = source.GHAuthorizedContactTitle;
                target.GHEmergencyPhone = source.GHEmergencyPhone;
                target.GHEmergencyPhoneContact = source.GHEmergencyPhoneContact;
                target.GHRegulatoryQuantityCode = source.GHRegulatoryQuantityCode;
                target.GHPlaceOfSignature = source.GHPlaceOfSignature;
                target.GHDGPackagesInShipment = source.GHDGPackagesInShipment;
                target.GHCargoAircraftOnlyFlag = source.GHCargoAircraftOnlyFlag;
                target.GHConcentrationPercent = source.GHConcentrationPercent;
                target.GHNumberOfOverpacks = source.GHNumberOfOverpacks;
                target.GHOuterContPackingType = source.GHOuterContPackingType;
                target.GHDGAuthorization = source.GHDGAuthorization;
                target.GHRARadionuclideName = source.GHRARadionuclideName;
                target.GHRAActivity = source.GHRAActivity;
                target.GHRAActivityMeasurement = source.GHRAActivityMeasurement;
                target.GHTransportIndex = source.GHTransportIndex;
                target.GHSurfaceReading = source.GHSurfaceReading;
                target.GHDimUnits = source.GHDimUnits;
                target.GHPhysicalForm = source.GHPhysicalForm;
                target.GHChemicalFormFormula = source.GHChemicalFormFormula;
                target.GHRAMaterialsIndicator = source.GHRAMaterialsIndicator;
                target.GHResponsibleParty = source.GHResponsibleParty;
                target.GHInfectiousPhone = source.GHInfectiousPhone;
                target.GHA81Flag = source.GHA81Flag;
                target.GHDGPackageLength = source.GHDGPackageLength;
                target.GHDGPackageWidth = source.GHDGPackageWidth;
                target.GHDGPackageHeight = source.GHDGPackageHeight;
                // The DG package count from the text box is used, defaulting to 1 when
                // GetOptionalNumber yields no value. It replaces the catalogue value assigned
                // earlier.
                target.GHDGPackagesInShipment = StringsAndNumbers.GetOptionalNumber(txtDGPackagesInShipment.Text).GetValueOrDefault(1);

                // Commits the added or edited row in the session's table, so its row state becomes
                // Unchanged.
                dsBase.HazmatDataSet.HazmatTable.AcceptChanges();
                dsBase.IsHazmat = true;

                // The message must be chosen before ResetItemSummary puts the caption back to
                // "Add"; a "Save" caption comes from the grid's Change command.
                var message = Add.Text == "Save" ? "Item saved" : "Item added";

                // Adds the chosen hazmat special service for the package once at least one item
                // exists.
                EnsureHazmatSpecialService();

                BindItemGrid();
                ddlHazmatItems.ClearSelection();
                ResetItemSummary();
                ClientScript.RegisterStartupScript(GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('success', '" + message + "', 1);});", true);
            }
            catch (Exception ex)
            {
                // Any exception is wrapped as a TransactionException, logged, and shown as a
                // generic error. A row already added by MakeNew stays in the table.
                var exception = ex as TransactionException
                    ?? new TransactionException(ex);

                new TransactionExceptionLogger().Log(exception);

                ClientScript.RegisterStartupScript(GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('error', 'Unable to add item', 1);});", true);
            }
        }

        /// <summary>
        /// Looks up the row to update. With a hidden ItemID, it matches GHItemLookupID ignoring
        /// case, or else creates a row under that id. Without one, the key is the proper shipping
        /// name text followed by the technical name text, so "Paint" and "Resin" give "PaintResin".
        /// isNew tells Add_Click whether stored files may need deleting.
        /// </summary>
        private HazmatDataSet.HazmatTableRow GetNewOrExistingHazmatItem(out bool isNew)
        {
            isNew = false;

            if (!string.IsNullOrEmpty(ItemID.Value))
            {
                var byHazmatItemID = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => 
                    string.Compare(x.GHItemLookupID, ItemID.Value, ignoreCase: true) == 0);

                if (byHazmatItemID != null)
                {
                    return byHazmatItemID;
                }

                isNew = true;

                return MakeNew(ItemID.Value);
            }

            var byPSNTechName = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => 
                string.Compare(x.GHItemLookupID, (ItemProperShippingName.Text + ItemTechnicalName.Text), ignoreCase: true) == 0);

            if (byPSNTechName != null)
            {
                return byPSNTechName;
            }

            isNew = true;

            return MakeNew(ItemProperShippingName.Text + ItemTechnicalName.Text);
        }

        /// <summary>
        /// The row joins the table at once, holding only its lookup id; the caller fills in every
        /// other field afterwards.
        /// </summary>
        private HazmatDataSet.HazmatTableRow MakeNew(string id)
        {
            var row = dsBase.HazmatDataSet.HazmatTable.NewHazmatTableRow();
            row.GHItemLookupID = id;
            dsBase.HazmatDataSet.HazmatTable.AddHazmatTableRow(row);
            return row;
        }

        /// <summary>
        /// The CommandArgument is the grid row index, and an empty argument is ignored.
        /// </summary>
        protected void ItemGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandArgument == null || e.CommandArgument.ToString().Length == 0)
            {
                return;
            }

            int index = Convert.ToInt32(e.CommandArgument);

            if (string.Compare(e.CommandName, "Change", ignoreCase: true) == 0)
            {
                // The first data key is the row's GHItemLookupID. Cells 2, 4, 5 and 7 are read as
                // technical name, quantity, unit and packaging type, so they must match the grid's
                // column order.
                var id = ItemGridView.DataKeys[index].Values[0].ToString();

                SetItemSummary(id, new UserEditItem
                {
                    TechnicalName = ItemGridView.Rows[index].Cells[2].Text,
                    Quantity = ItemGridView.Rows[index].Cells[4].Text,
                    UnitOfMeasure = ItemGridView.Rows[index].Cells[5].Text,
                    PackagingType = ItemGridView.Rows[index].Cells[7].Text
                });
                // Set after SetItemSummary, whose reset would otherwise put the caption back to
                // "Add"; Add_Click uses "Save" to choose its message.
                Add.Text = "Save";
            }

            if (string.Compare(e.CommandName, "Remove", ignoreCase: true) == 0)
            {
                // Cells 1 and 2 hold the proper shipping name and technical name that key the
                // stored file. The file is deleted before the row is looked up.
                var propershippingname = ItemGridView.Rows[index].Cells[1].Text;
                var technicalname = ItemGridView.Rows[index].Cells[2].Text;

                PackageHazmatHelper.DeleteIfExists(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage, propershippingname, technicalname);

                var removeItem = ItemGridView.DataKeys[index].Values[0].ToString();

                // This lookup compares with ==, so it is case-sensitive, unlike
                // GetNewOrExistingHazmatItem; the screen refreshes only when a row is found.
                var removeRow = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => x.GHItemLookupID == removeItem);
                if (removeRow != null)
                {
                    dsBase.HazmatDataSet.HazmatTable.Rows.Remove(removeRow);
                    dsBase.HazmatDataSet.AcceptChanges();

                    // Removing the last item also takes the hazmat special services off the
                    // package and marks the shipment as not hazmat.
                    if (dsBase.HazmatDataSet.HazmatTable.Rows.Count == 0)
                    {
                        RemoveHazmatSpecialService();

                        dsBase.IsHazmat = false;
                    }

                    BindItemGrid();
                    ddlHazmatItems.ClearSelection();
                    ResetItemSummary();
                    ClientScript.RegisterStartupScript(GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('success', 'Removed', 1);});", true);
                }
            }
        }

        /// <summary>
        /// For each of the seven distinct names, it removes the first special-service row for the
        /// current package that has that name (case-insensitive), whichever carrier is in use.
        /// </summary>
        protected void RemoveHazmatSpecialService()
        {
            foreach (var hn in AllHazardousNames())
            {
                var existing = dsBase.SpecialServicesDataSet.SpecialServicesTable
                    .AsEnumerable()
                    .FirstOrDefault(x => x.CurrentPackage == dsBase.CurrentPackage && 
                        x.SpecialServiceName.Equals(hn, StringComparison.OrdinalIgnoreCase));

                if (existing != null)
                {
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.RemoveSpecialServicesTableRow(existing);
                    dsBase.SpecialServicesDataSet.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Adds the chosen radio option as a special service for the current package, unless one
        /// exists already, copying ShipmentPackageFlag from the site's available service. When
        /// there are no available services, nothing is added, not even for the disabled fallback
        /// option.
        /// </summary>
        protected void EnsureHazmatSpecialService()
        {
            var radioValue = rblHazardousOptions.SelectedValue;
            var available = SpecialServiceContent.GetAvailable(dsBase.SiteName, dsBase.RequestedService);
            if (available.HasRows())
            {
                var selected = available.Tables[0]
                    .AsEnumerable()
                    .FirstOrDefault(x => x["SpecialServiceName"].ToString().Equals(radioValue, StringComparison.OrdinalIgnoreCase));

                if (selected != null)
                {
                    var existing = dsBase.SpecialServicesDataSet.SpecialServicesTable
                        .AsEnumerable()
                        .FirstOrDefault(x => x.CurrentPackage == dsBase.CurrentPackage
                            && x.SpecialServiceName.Equals(radioValue, StringComparison.OrdinalIgnoreCase));

                    if (existing == null)
                    {
                        var ss = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
                        ss.SpecialServiceName = radioValue;
                        ss.CurrentPackage = dsBase.CurrentPackage;
                        ss.ShipmentPackageFlag = selected["ShipmentPackageFlag"].ToString();
                        dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(ss);
                        dsBase.SpecialServicesDataSet.AcceptChanges();
                    }
                }

                // For DALSALOR the generic "Hazardous Materials" service is added too, next to the
                // chosen option, when the site offers it.
                if (dsBase.CarrierAbbrev == "DALSALOR")
                {
                    var dalsalor_hm = "Hazardous Materials";
                    var dalsalor_selected = available.Tables[0]
                        .AsEnumerable()
                        .FirstOrDefault(x => x["SpecialServiceName"].ToString().Equals(dalsalor_hm, StringComparison.OrdinalIgnoreCase));
                    if (dalsalor_selected != null)
                    {
                        var dalsalor_existing = dsBase.SpecialServicesDataSet.SpecialServicesTable
                            .AsEnumerable()
                            .FirstOrDefault(x => x.CurrentPackage == dsBase.CurrentPackage
                                && x.SpecialServiceName.Equals(dalsalor_hm, StringComparison.OrdinalIgnoreCase));

                        if (dalsalor_existing == null)
                        {
                            var ss = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
                            ss.SpecialServiceName = dalsalor_hm;
                            ss.CurrentPackage = dsBase.CurrentPackage;
                            ss.ShipmentPackageFlag = dalsalor_selected["ShipmentPackageFlag"].ToString();
                            dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(ss);
                            dsBase.SpecialServicesDataSet.AcceptChanges();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Union drops the shared "Hazardous Materials" entry, so three plus five names give seven.
        /// The generic names come first, and duplicates are compared with the default
        /// case-sensitive comparer.
        /// </summary>
        public static IEnumerable<string> AllHazardousNames()
        {
            return HazardousNames.Union(DalsalorHazardousNames);
        }

        protected IEnumerable<string> SelectHazardousNames()
        {
            // The carrier test is exact and case-sensitive, unlike the case-insensitive FDX test
            // in InitCarrierSpecific.
            if (dsBase.CarrierAbbrev == "DALSALOR")
            {
                return DalsalorHazardousNames;
            }

            return HazardousNames;
        }

        /// <summary>
        /// Values from the grid or form that SetItemSummary prefers over the catalogue; any null or
        /// blank property falls back to the catalogue value.
        /// </summary>
        protected class UserEditItem
        {
            public string TechnicalName { get; set; }

            public string Quantity { get; set; }

            public string UnitOfMeasure { get; set; }

            public string PackagingType { get; set; }
        }
    }
}
